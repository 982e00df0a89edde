// Stand-in for the ZALMEZO e-İrsaliye web service (/EIrsaliye): despatch advices and their answers.
using System.Globalization;
using System.Xml.Linq;

namespace ZalmezoStandIn;

public class IrsaliyeService : SoapService
{
    public IrsaliyeService(Store store) : base(store, "urn:zalmezo:eirsaliye", "ConnectorClientSampleCommon.ZalmezoIrsaliyeService") { }

    protected override XElement Dispatch(string operation, XElement request, Account account)
    {
        switch (operation)
        {
            case "CheckUserRequest":
                string identifier = V(request.Element(Ns + "USER"), "IDENTIFIER");
                return E("CheckUserResponse", Store.GibUsers.Where(u => (string)u.Attribute("IDENTIFIER") == identifier)
                    .Select(u => E("USER", E("IDENTIFIER", identifier), E("ALIAS", (string)u.Attribute("ALIAS")), E("TITLE", (string)u.Attribute("TITLE")))).ToList());
            case "LoadDespatchRequest":
                return LoadDespatch(request, account);
            case "SendDespatchRequest":
                return SendDespatch(request, account);
            case "GetDespatchRequest":
                return GetDespatch(request, account);
            case "GetDespatchStatusRequest":
                var wanted = request.Element(Ns + "DESPATCH");
                string uuid = V(wanted, "UUID"), direction = V(wanted.Element(Ns + "HEADER"), "DIRECTION");
                var despatch = Store.Despatches.FirstOrDefault(d => d.Owner == account.Vkn && d.Uuid == uuid && Matches(d.Direction, direction))
                    ?? throw new ServiceFault(50, "İrsaliye bulunamadı: " + uuid);
                return E("GetDespatchStatusResponse", E("DESPATCH_STATUS", E("STATUS", despatch.Status), E("STATUS_DESCRIPTION", despatch.StatusDescription)));
            case "MarkDespatchRequest":
                var mark = request.Element(Ns + "MARK");
                Find(Store.Despatches, account, All(mark, "DESPATCH")).ForEach(d => d.Read = (string)mark.Attribute("value") == "READ");
                return E("MarkDespatchResponse");
            case "ArchiveDespatchRequest":
                var archive = request.Element(Ns + "ARCHIVE");
                Find(Store.Despatches, account, All(archive, "DESPATCH")).ForEach(d => d.Archived = (string)archive.Attribute("value") == "ARCHIVE");
                return E("ArchiveDespatchResponse");
            case "SendDespatchResponseWithServerSignRequest":
                return SendDespatchResponseWithServerSign(request, account);
            case "SendDespatchResponseRequest":
                return SendDespatchUblResponse(request, account);
            case "GetDespatchResponseRequest":
                return GetDespatchResponse(request, account);
            case "MarkDespatchResponseRequest":
                var markResponse = request.Element(Ns + "MARK");
                Find(Store.Answers, account, All(markResponse, "DESPATCHRESPONSE")).ForEach(a => a.Read = (string)markResponse.Attribute("value") == "READ");
                return E("MarkDespatchResponseResponse");
            default:
                throw new ServiceFault(40, "Bilinmeyen işlem: " + operation);
        }
    }

    XElement LoadDespatch(XElement request, Account account)
    {
        bool generateId = V(request, "GENERATEDESPATCHIDONLOAD") == "true";
        foreach (var element in All(request, "DESPATCH"))
        {
            var despatch = ReadDespatch(element, account);
            if (generateId)
            {
                despatch.Id = Store.NewNumber(Or(V(element.Element(Ns + "HEADER"), "DESPATCHSERIAL_REQUESTED"), "ZAL"));
                var ubl = Ubl.Read(despatch.Content);
                ubl.SetElementValue(Ubl.Cbc + "ID", despatch.Id);
                despatch.Content = Ubl.Bytes(ubl);
            }
            (despatch.Status, despatch.StatusDescription) = ("LOAD", "TASLAK");
            Keep(despatch);
        }
        return E("LoadDespatchResponse", ReturnElement());
    }

    XElement SendDespatch(XElement request, Account account)
    {
        foreach (var element in All(request, "DESPATCH"))
        {
            var despatch = ReadDespatch(element, account);
            (despatch.Status, despatch.StatusDescription) = ("201", "GÖNDERIM BAŞARILI.");
            Keep(despatch);
            var receiver = Store.AccountOf(despatch.Receiver);
            if (receiver == null)
                continue;
            var received = despatch.CopyFor(receiver, "IN");
            (received.Status, received.StatusDescription) = ("106", "KABUL/RED YANITI BEKLIYOR..");
            Keep(received);
        }
        return E("SendDespatchResponse");
    }

    /// <summary>A despatch of the request: ID, UUID, date and parties from its UBL, the header's fields where given.</summary>
    Document ReadDespatch(XElement element, Account account)
    {
        var header = element.Element(Ns + "HEADER");
        byte[] content = Convert.FromBase64String(V(element, "CONTENT") ?? "");
        var despatch = Ubl.Describe(Ubl.Read(content), "DespatchSupplierParty", "DeliveryCustomerParty");
        despatch.Owner = account.Vkn;
        despatch.Direction = "OUT";
        despatch.Content = content;
        despatch.Sender = Or(V(header, "SENDER"), despatch.Sender);
        despatch.Receiver = Or(V(header, "RECEIVER"), despatch.Receiver);
        despatch.From = Or(V(header, "FROM"), account.Alias);
        despatch.To = Or(V(header, "TO"), Store.AccountOf(despatch.Receiver)?.Alias);
        return despatch;
    }

    void Keep(Document despatch)
    {
        Store.Despatches.RemoveAll(d => d.Owner == despatch.Owner && d.Direction == despatch.Direction && d.Uuid == despatch.Uuid);
        Store.Despatches.Add(despatch);
    }

    XElement GetDespatch(XElement request, Account account)
    {
        var key = request.Element(Ns + "DESPATCH_SEARCH_KEY");
        bool archived = V(key, "ISARCHIVED") == "true";
        var found = Store.Despatches.Where(d => d.Owner == account.Vkn && d.Archived == archived
                && Matches(d.Direction, V(key, "DIRECTION")) && Matches(d.Uuid, V(key, "UUID"))
                && Within(d.IssueDate, key, "START_DATE", "END_DATE") && Within(d.Created.Date, key, "CR_START_DATE", "CR_END_DATE"))
            .OrderByDescending(d => d.Created).ToList();
        int limit = int.Parse(V(key, "LIMIT") ?? "0");
        bool headerOnly = V(request, "HEADER_ONLY") == "Y";
        return E("GetDespatchResponse", found.Take(limit > 0 ? limit : found.Count).Select(d => E("DESPATCH",
            E("ID", d.Id),
            E("UUID", d.Uuid),
            E("HEADER", E("DIRECTION", d.Direction), E("ISSUE_DATE", d.IssueDate.ToString("yyyy-MM-dd")), E("SENDER", d.Sender), E("RECEIVER", d.Receiver),
                E("SUPPLIER", d.Supplier), E("CUSTOMER", d.Customer), E("FROM", d.From), E("TO", d.To), E("STATUS", d.Status), E("STATUS_DESCRIPTION", d.StatusDescription)),
            headerOnly ? null : Content(d, V(request, "DESPATCH_CONTENT_TYPE")))).ToList());
    }

    XElement Content(Document document, string type)
    {
        var (value, contentType) = Ubl.Content(document, type);
        return Binary("CONTENT", value, contentType);
    }

    /// <summary>The documents of the account named by ID or UUID; an unknown one is a fault.</summary>
    List<Document> Find(List<Document> documents, Account account, IEnumerable<XElement> wanted)
    {
        var found = new List<Document>();
        foreach (var reference in wanted)
        {
            string id = V(reference, "ID"), uuid = V(reference, "UUID");
            var matches = documents.Where(d => d.Owner == account.Vkn && (Given(uuid) ? d.Uuid == uuid : d.Id == id)).ToList();
            if (matches.Count == 0)
                throw new ServiceFault(50, "Belge bulunamadı: " + Or(uuid, id));
            found.AddRange(matches);
        }
        return found;
    }

    Document Received(Account account, string uuid)
    {
        return Store.Despatches.FirstOrDefault(d => d.Owner == account.Vkn && d.Direction == "IN" && d.Uuid == uuid)
            ?? throw new ServiceFault(50, "Gelen irsaliye bulunamadı: " + uuid);
    }

    static (string, string) Outcome(bool rejected, bool partly)
    {
        return rejected ? ("203", "RED EDİLDİ") : partly ? ("202", "KISMEN KABUL EDİLDİ.") : ("202", "KABUL EDİLDİ.");
    }

    static bool Positive(string quantity)
    {
        return decimal.Parse(Or(quantity, "0"), CultureInfo.InvariantCulture) > 0;
    }

    XElement SendDespatchResponseWithServerSign(XElement request, Account account)
    {
        foreach (var response in All(request, "DESPATCHLINERESPONSE"))
        {
            var despatch = Received(account, V(response, "UUID"));
            var lines = All(response, "RESPONSELINES").ToList();
            bool rejected = V(response, "STATUS") == "RED";
            var answer = new Document { Id = Store.NewNumber("IRY"), Uuid = Guid.NewGuid().ToString(), IssueDate = DateTime.Today };
            answer.Content = Ubl.Bytes(ReceiptAdvice(answer, despatch, V(response, "STATUS"), lines));
            Answer(answer, despatch, Outcome(rejected, !rejected && lines.Any(l => Positive(V(l, "REJECTEDQUANTITY")))));
        }
        return E("SendDespatchResponseWithServerSignResponse");
    }

    XElement SendDespatchUblResponse(XElement request, Account account)
    {
        foreach (var response in All(request, "DESPATCHUBLRESPONSE"))
        {
            var despatch = Received(account, V(response, "UUID"));
            byte[] content = Convert.FromBase64String(V(response, "CONTENT") ?? "");
            var ubl = Ubl.Read(content);
            var answer = Ubl.Describe(ubl, "DespatchSupplierParty", "DeliveryCustomerParty");
            answer.Content = content;
            Answer(answer, despatch, Outcome(false, ubl.Descendants(Ubl.Cbc + "RejectedQuantity").Any(q => Positive(q.Value))));
        }
        return E("SendDespatchResponseResponse");
    }

    /// <summary>Keeps an answer as sent (OUT) by the receiver of the despatch and, where the despatch's sender
    /// is an account, as received (IN) by it; the despatch's status shows the outcome.</summary>
    void Answer(Document answer, Document despatch, (string, string) outcome)
    {
        answer.Owner = despatch.Owner;
        answer.Direction = "OUT";
        answer.Sender = despatch.Receiver;
        answer.Receiver = despatch.Sender;
        answer.Supplier = despatch.Supplier;
        answer.Customer = despatch.Customer;
        answer.From = despatch.To;
        answer.To = despatch.From;
        answer.Status = "1300";
        Store.Answers.Add(answer);
        var sender = Store.AccountOf(despatch.Sender);
        if (sender != null)
            Store.Answers.Add(answer.CopyFor(sender, "IN"));
        foreach (var d in Store.Despatches.Where(d => d.Uuid == despatch.Uuid))
            (d.Status, d.StatusDescription) = outcome;
    }

    XElement ReceiptAdvice(Document answer, Document despatch, string status, List<XElement> lines)
    {
        XNamespace ra = "urn:oasis:names:specification:ubl:schema:xsd:ReceiptAdvice-2", cac = Ubl.Cac, cbc = Ubl.Cbc;
        XElement Party(string role, string vkn, string name) => new XElement(cac + role, new XElement(cac + "Party",
            new XElement(cac + "PartyIdentification", new XElement(cbc + "ID", new XAttribute("schemeID", vkn?.Length == 11 ? "TCKN" : "VKN"), vkn)),
            new XElement(cac + "PartyName", new XElement(cbc + "Name", name))));
        XElement Quantity(string name, string value) => new XElement(cbc + name, new XAttribute("unitCode", "NIU"), Or(value, "0"));
        return new XElement(ra + "ReceiptAdvice",
            new XAttribute(XNamespace.Xmlns + "cac", cac), new XAttribute(XNamespace.Xmlns + "cbc", cbc),
            new XElement(cbc + "UBLVersionID", "2.1"),
            new XElement(cbc + "CustomizationID", "TR1.2"),
            new XElement(cbc + "ProfileID", "TEMELIRSALIYE"),
            new XElement(cbc + "ID", answer.Id),
            new XElement(cbc + "CopyIndicator", "false"),
            new XElement(cbc + "UUID", answer.Uuid),
            new XElement(cbc + "IssueDate", answer.IssueDate.ToString("yyyy-MM-dd")),
            new XElement(cbc + "IssueTime", DateTime.Now.ToString("HH:mm:ss")),
            new XElement(cbc + "ReceiptAdviceTypeCode", "SEVK"),
            new XElement(cbc + "Note", status),
            new XElement(cac + "DespatchDocumentReference", new XElement(cbc + "ID", despatch.Id), new XElement(cbc + "IssueDate", despatch.IssueDate.ToString("yyyy-MM-dd"))),
            Party("DeliveryCustomerParty", despatch.Receiver, despatch.Customer),
            Party("DespatchSupplierParty", despatch.Sender, despatch.Supplier),
            lines.Select((line, i) => new XElement(cac + "ReceiptLine",
                new XElement(cbc + "ID", i + 1),
                Quantity("ReceivedQuantity", V(line, "ACCEPTEDQUANTITY")),
                Quantity("ShortQuantity", V(line, "SHORTQUANTITY")),
                Quantity("RejectedQuantity", V(line, "REJECTEDQUANTITY")),
                Given(V(line, "REJECTREASON")) ? new XElement(cbc + "RejectReason", V(line, "REJECTREASON")) : null,
                Quantity("OversupplyQuantity", V(line, "OVERSUPPLYQUANTITY")),
                new XElement(cac + "DespatchLineReference", new XElement(cbc + "LineID", Or(V(line, "DESPATCHLINEID"), V(line, "LINENUMBER")))))));
    }

    XElement GetDespatchResponse(XElement request, Account account)
    {
        var key = request.Element(Ns + "DESPATCHRESPONSE_SEARCH_KEY");
        bool headerOnly = V(request, "HEADER_ONLY") == "Y";
        return E("GetDespatchResponseResponse", Store.Answers.Where(a => a.Owner == account.Vkn
                && Matches(a.Id, V(key, "ID")) && Matches(a.Uuid, V(key, "UUID")) && Matches(a.Direction, V(key, "DIRECTION"))
                && Matches(a.To, V(key, "TO")) && Matches(a.Receiver, V(key, "RECEIVER")) && Within(a.IssueDate, key, "START_DATE", "END_DATE"))
            .Select(a => E("DESPATCHRESPONSE",
                E("ID", a.Id),
                E("UUID", a.Uuid),
                E("HEADER", E("GIB_STATUS_CODE", a.Status), E("SENDER", a.Sender), E("RECEIVER", a.Receiver), E("SUPPLIER", a.Supplier),
                    E("CUSTOMER", a.Customer), E("FROM", a.From), E("TO", a.To)),
                headerOnly ? null : Content(a, V(request, "DESPATCHRESPONSE_CONTENT_TYPE")))).ToList());
    }
}
