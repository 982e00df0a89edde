// Stand-in for the ZALMEZO e-Fatura (/EFatura) and e-Mail notification (/EMail) web services.
using System.Xml.Linq;

namespace ZalmezoStandIn;

public class FaturaService : SoapService
{
    public FaturaService(Store store) : base(store, "urn:zalmezo:efatura", "ConnectorClientSampleCommon.ZalmezoService") { }

    protected override XElement Dispatch(string operation, XElement request, Account account)
    {
        if (operation != "SendInvoiceRequest")
            throw new ServiceFault(40, "Bilinmeyen işlem: " + operation);
        foreach (var element in All(request, "INVOICE"))
        {
            byte[] content = Convert.FromBase64String(V(element, "CONTENT") ?? "");
            var invoice = Ubl.Describe(Ubl.Read(content), "AccountingSupplierParty", "AccountingCustomerParty");
            invoice.Owner = account.Vkn;
            invoice.Direction = "OUT";
            invoice.Content = content;
            invoice.From = Or((string)request.Element(Ns + "SENDER")?.Attribute("alias"), account.Alias);
            invoice.To = Or((string)request.Element(Ns + "RECEIVER")?.Attribute("alias"), Store.AccountOf(invoice.Receiver)?.Alias);
            Store.Invoices.Add(invoice);
        }
        return E("SendInvoiceResponse", ReturnElement());
    }
}

/// <summary>The e-mail notifications that the service makes for the invoices sent to it, one per invoice.</summary>
public class EMailService : SoapService
{
    public EMailService(Store store) : base(store, "urn:zalmezo:emessage", "ConnectorClientSampleCommon.ZalmezoMessageService") { }

    protected override XElement Dispatch(string operation, XElement request, Account account)
    {
        if (operation != "GetEMailRequest")
            throw new ServiceFault(40, "Bilinmeyen işlem: " + operation);
        string type = Or(V(request.Element(Ns + "EMAIL_SEARCH_KEY"), "DOCUMENT_TYPE"), "INVOICE");
        return E("GetEMailResponse", Store.Invoices.Where(i => i.Owner == account.Vkn && type == "INVOICE").Select(i => E("EMAIL",
            E("DOCUMENT_TYPE", "INVOICE"),
            E("DOCUMENT_TYPE_DESC", "e-Fatura"),
            E("DOCUMENT_ID", i.Id),
            E("DOCUMENT_UUID", i.Uuid),
            E("SUPPLIER_TAX_NUMBER", i.Sender),
            E("SUPPLIER_NAME", i.Supplier),
            E("SUPPLIER_ALIAS", i.From),
            E("COMPANY_TAX_NUMBER", i.Receiver),
            E("COMPANY_NAME", i.Customer),
            E("CAMPAIGN_TYPE_DESC", "Fatura bildirimi"),
            E("PACKAGE_STATUS_DESC", "İŞLENDİ"),
            E("RELAY_STATUS", "RELAYED"),
            E("RELAY_STATUS_DESC", "E-posta sunucusuna iletildi"),
            E("DELIVERY_STATUS", "DELIVERED"),
            E("DELIVERY_STATUS_DESC", "Alıcıya teslim edildi"))).ToList());
    }
}
