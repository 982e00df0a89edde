// Stand-in for the ZALMEZO web services: the accounts, the GİB registry and the documents, in memory,
// and what the services read from a UBL-TR document or make of one.
using System.IO.Compression;
using System.Text;
using System.Xml.Linq;

namespace ZalmezoStandIn;

public class Account
{
    public string User, Password, Vkn, Alias, Title;
}

/// <summary>A despatch, a despatch answer or an invoice, as one account holds it (OUT sent, IN received).</summary>
public class Document
{
    public string Owner, Direction, Id, Uuid, Sender, Receiver, Supplier, Customer, From, To, Status, StatusDescription;
    public DateTime IssueDate, Created = DateTime.Now;
    public bool Read, Archived;
    public byte[] Content;

    public Document CopyFor(Account account, string direction)
    {
        var copy = (Document)MemberwiseClone();
        copy.Owner = account.Vkn;
        copy.Direction = direction;
        return copy;
    }
}

public class Store
{
    public readonly List<Account> Accounts;
    public readonly List<XElement> GibUsers;
    public readonly List<Document> Despatches = new(), Answers = new(), Invoices = new();
    public long Transaction;
    int counter;

    public Store(string dataDir)
    {
        Accounts = XDocument.Load(Path.Combine(dataDir, "accounts.xml")).Root.Elements("ACCOUNT").Select(a => new Account
        {
            User = (string)a.Attribute("USER_NAME"),
            Password = (string)a.Attribute("PASSWORD"),
            Vkn = (string)a.Attribute("VKN"),
            Alias = (string)a.Attribute("ALIAS"),
            Title = (string)a.Attribute("TITLE"),
        }).ToList();
        GibUsers = XDocument.Load(Path.Combine(dataDir, "gibusers.xml")).Root.Elements("GIBUSER").ToList();
    }

    public Account AccountOf(string vkn)
    {
        return Accounts.FirstOrDefault(a => a.Vkn == vkn);
    }

    /// <summary>A new document number: serial, year, counter.</summary>
    public string NewNumber(string serial)
    {
        return $"{serial}{DateTime.Now.Year}{++counter:D9}";
    }
}

public static class Ubl
{
    public static readonly XNamespace Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
    public static readonly XNamespace Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";

    public static XElement Read(byte[] content)
    {
        try
        {
            using var stream = new MemoryStream(content);
            return XDocument.Load(stream).Root;
        }
        catch (Exception ex)
        {
            throw new ServiceFault(30, "UBL okunamadı: " + ex.Message);
        }
    }

    /// <summary>Reads ID, UUID, issue date and the two parties (VKN or TCKN, name) of a UBL document.</summary>
    public static Document Describe(XElement ubl, string supplierParty, string customerParty)
    {
        return new Document
        {
            Id = (string)ubl.Element(Cbc + "ID"),
            Uuid = (string)ubl.Element(Cbc + "UUID"),
            IssueDate = DateTime.Parse((string)ubl.Element(Cbc + "IssueDate") ?? DateTime.Today.ToString("yyyy-MM-dd")),
            Sender = TaxNumber(ubl, supplierParty),
            Supplier = Name(ubl, supplierParty),
            Receiver = TaxNumber(ubl, customerParty),
            Customer = Name(ubl, customerParty),
        };
    }

    static XElement Party(XElement ubl, string role)
    {
        return ubl.Element(Cac + role)?.Element(Cac + "Party");
    }

    static string TaxNumber(XElement ubl, string role)
    {
        return Party(ubl, role)?.Elements(Cac + "PartyIdentification").Select(p => p.Element(Cbc + "ID"))
            .FirstOrDefault(id => (string)id.Attribute("schemeID") is "VKN" or "TCKN")?.Value;
    }

    static string Name(XElement ubl, string role)
    {
        return (string)Party(ubl, role)?.Element(Cac + "PartyName")?.Element(Cbc + "Name");
    }

    public static byte[] Bytes(XElement ubl)
    {
        return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + ubl);
    }

    /// <summary>The content as the caller asked for it: the XML, a ZIP that holds it, or a PDF page.</summary>
    public static (byte[] Value, string ContentType) Content(Document document, string type)
    {
        switch (type)
        {
            case "ZIP":
                using (var zip = new MemoryStream())
                {
                    using (var archive = new ZipArchive(zip, ZipArchiveMode.Create))
                    using (var entry = archive.CreateEntry(document.Id + ".xml").Open())
                        entry.Write(document.Content);
                    return (zip.ToArray(), "application/zip");
                }
            case "PDF":
                return (Pdf($"{document.Id} {document.Uuid} {document.IssueDate:yyyy-MM-dd}"), "application/pdf");
            default:
                return (document.Content, "application/xml");
        }
    }

    /// <summary>A plain one-page PDF that names the document; the real service's renderer is not rebuilt.</summary>
    static byte[] Pdf(string text)
    {
        string page = $"BT /F1 14 Tf 50 780 Td (ZALMEZO {text}) Tj ET";
        string[] objects =
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {page.Length} >>\nstream\n{page}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        int xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }
}
