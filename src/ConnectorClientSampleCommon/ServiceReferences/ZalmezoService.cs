/*
 * WCF reference for the e-Fatura SOAP port, limited to the Login and SendInvoice operations, with
 * a thin ClientBase wrapper that forwards both calls. SendInvoice takes a header, sender and
 * receiver parties, and one or more invoices as base64 content. It returns the server's
 * transaction id. Faults carry REQUEST_ERRORType. All elements use this file's own namespace.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// ZALMEZO e-Fatura web servisi (EFaturaZALMEZOPort, SOAP 1.1) servis referansı
namespace ConnectorClientSampleCommon.ZalmezoService
{
    internal static class ServiceNs
    {
        /// <summary>
        /// Every contract, wrapper and XmlType in this file takes its namespace from this one
        /// constant.
        /// </summary>
        public const string Uri = "urn:zalmezo:efatura";
    }

    [ServiceContract(Namespace = ServiceNs.Uri)]
    public interface EFaturaZALMEZOPort
    {
        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        LoginResponse Login(LoginRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        SendInvoiceResponse SendInvoice(SendInvoiceRequest request);
    }

    /// <summary>
    /// The binding and address are supplied by the caller. Each method forwards to Channel.
    /// </summary>
    public class EFaturaZALMEZOPortClient : ClientBase<EFaturaZALMEZOPort>
    {
        /// <summary>
        /// Credentials are set before the channel first opens, since they cannot change afterwards.
        /// </summary>
        public EFaturaZALMEZOPortClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
            // Windows transport credentials: the current user's (Mono's HTTP channel takes them from UserName)
            ClientCredentials.UserName.UserName = System.Environment.UserName;
        }

        public LoginResponse Login(LoginRequest request) { return Channel.Login(request); }
        public SendInvoiceResponse SendInvoice(SendInvoiceRequest request) { return Channel.SendInvoice(request); }
    }

    [MessageContract(WrapperName = "LoginRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LoginRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public string USER_NAME;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 2)] public string PASSWORD;
    }

    [MessageContract(WrapperName = "LoginResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LoginResponse
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public string SESSION_ID;
    }

    [MessageContract(WrapperName = "SendInvoiceRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendInvoiceRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        /// <summary>
        /// SENDER and RECEIVER share one type, so each is written with vkn and alias attributes.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public SendInvoiceRequestPARTY SENDER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 2)] public SendInvoiceRequestPARTY RECEIVER;
        /// <summary>
        /// Each invoice is a repeated INVOICE element after the two parties, as the Order values
        /// require.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 3), XmlElement("INVOICE")] public INVOICE[] INVOICE;
    }

    [MessageContract(WrapperName = "SendInvoiceResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendInvoiceResponse
    {
        /// <summary>
        /// A successful send returns only the server's transaction id.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_RETURNType REQUEST_RETURN;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class REQUEST_HEADERType
    {
        public string SESSION_ID;
        public string CLIENT_TXN_ID;
        /// <summary>
        /// ACTION_DATE is written only when ACTION_DATESpecified is true.
        /// </summary>
        public System.DateTime ACTION_DATE;
        [XmlIgnore] public bool ACTION_DATESpecified;
        public string REASON;
        public string APPLICATION_NAME;
        public string HOSTNAME;
        public string CHANNEL_NAME;
        public string COMPRESSED;
    }

    /// <summary>
    /// SOAP fault detayı (REQUEST_ERROR)
    /// </summary>
    [XmlType(Namespace = ServiceNs.Uri)]
    public class REQUEST_ERRORType
    {
        public int ERROR_CODE;
        public string ERROR_LONG_DES;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class REQUEST_RETURNType
    {
        public long INTL_TXN_ID;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class GIBUSER
    {
        public string IDENTIFIER;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class SendInvoiceRequestPARTY
    {
        /// <summary>
        /// These two values are attributes of the party element, not child elements.
        /// </summary>
        [XmlAttribute] public string vkn;
        [XmlAttribute] public string alias;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class base64Binary
    {
        [XmlAttribute(Namespace = "http://www.w3.org/2005/05/xmlmime")] public string contentType;
        /// <summary>
        /// The bytes are written as base64 text under the xmlmime contentType attribute.
        /// </summary>
        [XmlText] public byte[] Value;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class INVOICE
    {
        /// <summary>
        /// An invoice carries only its content, with no id or header of its own.
        /// </summary>
        public base64Binary CONTENT;
    }
}
