/*
 * WCF reference for the e-Mail notification SOAP port. The port offers Login, Logout and GetEMail,
 * each declaring the REQUEST_ERROR fault and using the XmlSerializer. A thin ClientBase wrapper
 * forwards the calls and returns GetEMail's list directly. The messages are wrapped, ordered
 * elements in this file's own namespace. A GetEMail request carries a REQUEST_HEADER and an
 * optional document-type filter, and the reply is a flat list of EMAIL records.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// ZALMEZO e-Posta bildirim web servisi (EMessageZALMEZOPort, SOAP 1.1) servis referansı
namespace ConnectorClientSampleCommon.ZalmezoMessageService
{
    internal static class ServiceNs
    {
        /// <summary>
        /// This namespace is separate from the e-İrsaliye and e-Fatura ones, so the header and
        /// fault types here are distinct types on the wire.
        /// </summary>
        public const string Uri = "urn:zalmezo:emessage";
    }

    [ServiceContract(Namespace = ServiceNs.Uri)]
    public interface EMessageZALMEZOPort
    {
        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        LoginResponse Login(LoginRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        LogoutResponse Logout(LogoutRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        GetEMailResponse GetEMail(GetEMailRequest request);
    }

    /// <summary>
    /// Credentials are set in the constructor, before the channel opens and they become read-only.
    /// </summary>
    public class EMessageZALMEZOPortClient : ClientBase<EMessageZALMEZOPort>
    {
        public EMessageZALMEZOPortClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
            // Windows transport credentials: the current user's (Mono's HTTP channel takes them from UserName)
            ClientCredentials.UserName.UserName = System.Environment.UserName;
        }

        public LoginResponse Login(LoginRequest request) { return Channel.Login(request); }
        public LogoutResponse Logout(LogoutRequest request) { return Channel.Logout(request); }
        /// <summary>
        /// Returns only the EMAIL array. A reply with no EMAIL elements yields an empty array
        /// rather than null.
        /// </summary>
        public EMAIL[] GetEMail(GetEMailRequest request) { return Channel.GetEMail(request).EMAIL ?? new EMAIL[0]; }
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

    [MessageContract(WrapperName = "LogoutRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LogoutRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
    }

    [MessageContract(WrapperName = "LogoutResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LogoutResponse { }

    [MessageContract(WrapperName = "GetEMailRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetEMailRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        /// <summary>
        /// The search key is optional content. When its type is left unspecified, the request
        /// filters on nothing beyond the header.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public GetEMailRequestEMAIL_SEARCH_KEY EMAIL_SEARCH_KEY;
    }

    [MessageContract(WrapperName = "GetEMailResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetEMailResponse
    {
        /// <summary>
        /// Each e-mail record is a repeated EMAIL element directly under the wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0), XmlElement("EMAIL")] public EMAIL[] EMAIL;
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

    /// <summary>
    /// INVOICE is the only document type this enum can express.
    /// </summary>
    [XmlType(Namespace = ServiceNs.Uri)]
    public enum DocumentTypeType { INVOICE }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class GetEMailRequestEMAIL_SEARCH_KEY
    {
        /// <summary>
        /// DOCUMENT_TYPE is sent only when DOCUMENT_TYPESpecified is true. Otherwise the element is
        /// left out.
        /// </summary>
        public DocumentTypeType DOCUMENT_TYPE;
        [XmlIgnore] public bool DOCUMENT_TYPESpecified;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class EMAIL
    {
        /// <summary>
        /// In EMAIL the document type has no Specified flag, so it is always expected.
        /// </summary>
        public DocumentTypeType DOCUMENT_TYPE;
        public string DOCUMENT_TYPE_DESC;
        public string DOCUMENT_ID;
        public string DOCUMENT_UUID;
        public string SUPPLIER_TAX_NUMBER;
        public string SUPPLIER_NAME;
        public string SUPPLIER_ALIAS;
        public string COMPANY_TAX_NUMBER;
        public string COMPANY_NAME;
        public string CAMPAIGN_TYPE_DESC;
        public string PACKAGE_STATUS_DESC;
        public string PACKAGE_ERROR_DESC;
        public string RELAY_STATUS;
        public string RELAY_STATUS_DESC;
        public string DELIVERY_STATUS;
        public string DELIVERY_STATUS_DESC;
        public string UNDELIVERY_REASON;
        /// <summary>
        /// READ_DATE is a plain string, so this client does not parse or check its format.
        /// </summary>
        public string READ_DATE;
    }
}
