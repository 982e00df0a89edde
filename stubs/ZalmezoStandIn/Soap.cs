// Stand-in for the ZALMEZO web services: the SOAP envelope, sessions and faults that every service shares.
using System.Xml.Linq;

namespace ZalmezoStandIn;

public class ServiceFault : Exception
{
    public int Code { get; }
    public ServiceFault(int code, string message) : base(message) { Code = code; }
}

public abstract class SoapService
{
    public const string SessionDestroyed = "Aktif Session bulunamadi";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace XmlMime = "http://www.w3.org/2005/05/xmlmime";

    protected readonly Store Store;
    readonly Dictionary<string, Account> sessions = new();
    protected readonly XNamespace Ns;
    readonly XNamespace faultNs;

    /// <param name="ns">the service's message namespace</param>
    /// <param name="proxyNamespace">the CLR namespace of the client's proxy: Mono's WCF client reads a fault
    /// detail with DataContractSerializer, so REQUEST_ERRORType is written as that serializer writes it</param>
    protected SoapService(Store store, string ns, string proxyNamespace)
    {
        Store = store;
        Ns = ns;
        faultNs = "http://schemas.datacontract.org/2004/07/" + proxyNamespace;
    }

    /// <summary>Answers one operation; request is the body's element, account the session's.</summary>
    protected abstract XElement Dispatch(string operation, XElement request, Account account);

    public async Task Handle(HttpContext context)
    {
        var envelope = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
        var request = envelope.Root.Element(Soap + "Body").Elements().First();
        // SOAP 1.1 routes on the SOAPAction header: its operation's request element must be the body's
        string action = context.Request.Headers["SOAPAction"].ToString().Trim('"');
        XElement answer;
        try
        {
            if (action.Substring(action.LastIndexOf('/') + 1) + "Request" != request.Name.LocalName)
                throw new ServiceFault(40, "Bilinmeyen işlem: " + action);
            lock (Store)
                answer = Answer(request.Name.LocalName, request);
        }
        catch (ServiceFault fault)
        {
            context.Response.StatusCode = 500;
            answer = new XElement(Soap + "Fault",
                new XElement("faultcode", "s:Client"),
                new XElement("faultstring", fault.Message),
                new XElement("detail", new XElement(faultNs + "REQUEST_ERRORType",
                    new XElement(faultNs + "ERROR_CODE", fault.Code),
                    new XElement(faultNs + "ERROR_LONG_DES", fault.Message))));
        }
        context.Response.ContentType = "text/xml; charset=utf-8";
        // one request a connection: Mono's client can hang on a kept-alive connection that it reuses
        context.Response.Headers.Connection = "close";
        var reply = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", answer));
        await context.Response.WriteAsync(reply.ToString(SaveOptions.DisableFormatting));
    }

    XElement Answer(string operation, XElement request)
    {
        if (operation == "LoginRequest")
        {
            var account = Store.Accounts.FirstOrDefault(a => a.User == V(request, "USER_NAME") && a.Password == V(request, "PASSWORD"))
                ?? throw new ServiceFault(10, "Kullanıcı adı veya şifre hatalı");
            string sessionId = Guid.NewGuid().ToString();
            sessions[sessionId] = account;
            return E("LoginResponse", E("SESSION_ID", sessionId));
        }
        string session = V(request.Element(Ns + "REQUEST_HEADER"), "SESSION_ID") ?? "";
        if (!sessions.TryGetValue(session, out var owner))
            throw new ServiceFault(20, SessionDestroyed + ": " + session);
        if (operation == "LogoutRequest")
        {
            sessions.Remove(session);
            return E("LogoutResponse");
        }
        return Dispatch(operation, request, owner);
    }

    /// <summary>An element of the service's namespace; a single null content leaves it out.</summary>
    protected XElement E(string name, params object[] content)
    {
        return content.Length == 1 && content[0] == null ? null : new XElement(Ns + name, content);
    }

    protected string V(XElement parent, string name)
    {
        return parent?.Element(Ns + name)?.Value;
    }

    protected IEnumerable<XElement> All(XElement parent, string name)
    {
        return parent?.Elements(Ns + name) ?? Enumerable.Empty<XElement>();
    }

    protected static bool Given(string value)
    {
        return !string.IsNullOrEmpty(value);
    }

    protected static string Or(string value, string otherwise)
    {
        return Given(value) ? value : otherwise;
    }

    /// <summary>True when the search key does not ask for the field, or asks for this value.</summary>
    protected static bool Matches(string value, string wanted)
    {
        return !Given(wanted) || value == wanted;
    }

    protected bool Within(DateTime date, XElement key, string start, string end)
    {
        return (V(key, start) is not string from || date >= DateTime.Parse(from)) && (V(key, end) is not string to || date <= DateTime.Parse(to));
    }

    protected XElement Binary(string name, byte[] value, string contentType)
    {
        return E(name, new XAttribute(XNamespace.Xmlns + "xmime", XmlMime), new XAttribute(XmlMime + "contentType", contentType), Convert.ToBase64String(value));
    }

    protected XElement ReturnElement()
    {
        return E("REQUEST_RETURN", E("INTL_TXN_ID", ++Store.Transaction));
    }
}
