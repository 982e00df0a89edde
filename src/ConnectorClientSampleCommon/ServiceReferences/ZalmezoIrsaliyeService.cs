/*
 * Hand-written WCF reference for the e-İrsaliye SOAP port. It contains a service contract, a thin
 * ClientBase wrapper over it, wrapped message contracts for each operation, and the XmlSerializer
 * types that those messages carry, all in one XML namespace. Login yields a SESSION_ID, and every
 * other request carries a REQUEST_HEADER with a SESSION_ID field. Faults arrive as
 * FaultException<REQUEST_ERRORType>. The types here share names with those in the e-Fatura and
 * e-Mail references, but they live in different XML namespaces and CLR namespaces, so they cannot
 * be exchanged.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// ZALMEZO e-İrsaliye web servisi (EIrsaliyeZALMEZOPort, SOAP 1.1) servis referansı
namespace ConnectorClientSampleCommon.ZalmezoIrsaliyeService
{
    /// <summary>
    /// This single namespace constant is used by the contract, the wrapper elements, the body
    /// members and every XmlType. Changing it changes the qualified name of every element sent and
    /// expected.
    /// </summary>
    internal static class ServiceNs
    {
        public const string Uri = "urn:zalmezo:eirsaliye";
    }

    /// <summary>
    /// Without explicit actions, WCF derives each SOAP action from the namespace, the contract name
    /// and the operation name, for example "urn:zalmezo:eirsaliye/EIrsaliyeZALMEZOPort/Login".
    /// </summary>
    [ServiceContract(Namespace = ServiceNs.Uri)]
    public interface EIrsaliyeZALMEZOPort
    {
        /// <summary>
        /// SupportFaults lets the XmlSerializer read the REQUEST_ERROR fault detail into
        /// REQUEST_ERRORType. Every operation in this contract declares the same fault.
        /// </summary>
        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        LoginResponse Login(LoginRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        LogoutResponse Logout(LogoutRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        CheckUserResponse CheckUser(CheckUserRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        SendDespatchResponse SendDespatch(SendDespatchRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        LoadDespatchResponse LoadDespatch(LoadDespatchRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        GetDespatchResponse GetDespatch(GetDespatchRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        GetDespatchStatusResponse GetDespatchStatus(GetDespatchStatusRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        MarkDespatchResponse MarkDespatch(MarkDespatchRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        ArchiveDespatchResponse ArchiveDespatch(ArchiveDespatchRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        SendDespatchResponseWithServerSignResponse SendDespatchResponseWithServerSign(SendDespatchResponseWithServerSignRequest request);

        /// <summary>
        /// The operation is named SendDespatchResponse on the wire, while the .NET member is
        /// SendDespatchUblResponse. Its messages are SendDespatchResponseRequest and
        /// SendDespatchResponseResponse, which differ from the SendDespatchResponse class returned
        /// by SendDespatch.
        /// </summary>
        [OperationContract(Name = "SendDespatchResponse"), XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        SendDespatchResponseResponse SendDespatchUblResponse(SendDespatchResponseRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        GetDespatchResponseResponse GetDespatchResponse(GetDespatchResponseRequest request);

        [OperationContract, XmlSerializerFormat(SupportFaults = true), FaultContract(typeof(REQUEST_ERRORType), Name = "REQUEST_ERROR")]
        MarkDespatchResponseResponse MarkDespatchResponse(MarkDespatchResponseRequest request);
    }

    /// <summary>
    /// The binding and address are passed in, so no configuration file section is read. Each method
    /// forwards to Channel, which ClientBase opens on first use.
    /// </summary>
    public class EIrsaliyeZALMEZOPortClient : ClientBase<EIrsaliyeZALMEZOPort>
    {
        /// <summary>
        /// Credentials are set in the constructor because ClientBase makes them read-only once the
        /// channel factory opens.
        /// </summary>
        public EIrsaliyeZALMEZOPortClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
            // Windows transport credentials: the current user's (Mono's HTTP channel takes them from UserName)
            ClientCredentials.UserName.UserName = System.Environment.UserName;
        }

        public LoginResponse Login(LoginRequest request) { return Channel.Login(request); }
        public LogoutResponse Logout(LogoutRequest request) { return Channel.Logout(request); }
        /// <summary>
        /// Returns only the USER array. The ?? turns a null array into an empty one, so callers can
        /// enumerate the result without a null check.
        /// </summary>
        public GIBUSER[] CheckUser(CheckUserRequest request) { return Channel.CheckUser(request).USER ?? new GIBUSER[0]; }
        public SendDespatchResponse SendDespatch(SendDespatchRequest request) { return Channel.SendDespatch(request); }
        public LoadDespatchResponse LoadDespatch(LoadDespatchRequest request) { return Channel.LoadDespatch(request); }
        /// <summary>
        /// As with CheckUser, a response with no DESPATCH elements comes back as an empty array
        /// rather than null.
        /// </summary>
        public DESPATCH[] GetDespatch(GetDespatchRequest request) { return Channel.GetDespatch(request).DESPATCH ?? new DESPATCH[0]; }
        public GetDespatchStatusResponse GetDespatchStatus(GetDespatchStatusRequest request) { return Channel.GetDespatchStatus(request); }
        public MarkDespatchResponse MarkDespatch(MarkDespatchRequest request) { return Channel.MarkDespatch(request); }
        public ArchiveDespatchResponse ArchiveDespatch(ArchiveDespatchRequest request) { return Channel.ArchiveDespatch(request); }
        public SendDespatchResponseWithServerSignResponse SendDespatchResponseWithServerSign(SendDespatchResponseWithServerSignRequest request) { return Channel.SendDespatchResponseWithServerSign(request); }
        public SendDespatchResponseResponse SendDespatchUblResponse(SendDespatchResponseRequest request) { return Channel.SendDespatchUblResponse(request); }
        /// <summary>
        /// A missing DESPATCHRESPONSE array becomes an empty array here too. The methods that do
        /// not return arrays hand back the whole response object.
        /// </summary>
        public DESPATCHRESPONSE[] GetDespatchResponse(GetDespatchResponseRequest request) { return Channel.GetDespatchResponse(request).DESPATCHRESPONSE ?? new DESPATCHRESPONSE[0]; }
        public MarkDespatchResponseResponse MarkDespatchResponse(MarkDespatchResponseRequest request) { return Channel.MarkDespatchResponse(request); }
    }

    #region Messages

    /// <summary>
    /// IsWrapped puts the body inside one LoginRequest element. The Order values fix the child
    /// sequence as REQUEST_HEADER, USER_NAME, PASSWORD.
    /// </summary>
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

    /// <summary>
    /// Empty response classes produce an empty wrapper element, so the call either returns normally
    /// or throws a fault.
    /// </summary>
    [MessageContract(WrapperName = "LogoutResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LogoutResponse { }

    [MessageContract(WrapperName = "CheckUserRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class CheckUserRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public GIBUSER USER;
    }

    [MessageContract(WrapperName = "CheckUserResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class CheckUserResponse
    {
        /// <summary>
        /// XmlElement on an array writes each item as a repeated sibling USER element with no
        /// enclosing array element. For example, two users give two USER elements directly under
        /// the wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0), XmlElement("USER")] public GIBUSER[] USER;
    }

    [MessageContract(WrapperName = "SendDespatchRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendDespatchRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public SendDespatchRequestRECEIVER RECEIVER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 2), XmlElement("DESPATCH")] public DESPATCH[] DESPATCH;
    }

    [MessageContract(WrapperName = "SendDespatchResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendDespatchResponse { }

    [MessageContract(WrapperName = "LoadDespatchRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LoadDespatchRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        /// <summary>
        /// A plain bool has no Specified partner, so it is always sent, and it is false unless set.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public bool GENERATEDESPATCHIDONLOAD;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 2), XmlElement("DESPATCH")] public DESPATCH[] DESPATCH;
    }

    [MessageContract(WrapperName = "LoadDespatchResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class LoadDespatchResponse
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_RETURNType REQUEST_RETURN;
    }

    [MessageContract(WrapperName = "GetDespatchRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetDespatchRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public GetDespatchRequestDESPATCH_SEARCH_KEY DESPATCH_SEARCH_KEY;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 2)] public string HEADER_ONLY;
        /// <summary>
        /// An enum member is always sent, by name. If nothing is assigned it holds its first value,
        /// XML.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 3)] public DESPATCH_CONTENT_TYPE DESPATCH_CONTENT_TYPE;
    }

    [MessageContract(WrapperName = "GetDespatchResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetDespatchResponse
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0), XmlElement("DESPATCH")] public DESPATCH[] DESPATCH;
    }

    [MessageContract(WrapperName = "GetDespatchStatusRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetDespatchStatusRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public DESPATCH DESPATCH;
    }

    [MessageContract(WrapperName = "GetDespatchStatusResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetDespatchStatusResponse
    {
        /// <summary>
        /// The reply holds a single status and its description rather than a list.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public DESPATCH_STATUSType DESPATCH_STATUS;
    }

    [MessageContract(WrapperName = "MarkDespatchRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class MarkDespatchRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public MarkDespatchRequestMARK MARK;
    }

    [MessageContract(WrapperName = "MarkDespatchResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class MarkDespatchResponse { }

    [MessageContract(WrapperName = "ArchiveDespatchRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class ArchiveDespatchRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public ArchiveDespatchRequestARCHIVE ARCHIVE;
    }

    [MessageContract(WrapperName = "ArchiveDespatchResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class ArchiveDespatchResponse { }

    [MessageContract(WrapperName = "SendDespatchResponseWithServerSignRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendDespatchResponseWithServerSignRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        /// <summary>
        /// The line responses are sent as repeated DESPATCHLINERESPONSE elements.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1), XmlElement("DESPATCHLINERESPONSE")] public DESPATCHLINERESPONSE[] DESPATCHLINERESPONSE;
    }

    [MessageContract(WrapperName = "SendDespatchResponseWithServerSignResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendDespatchResponseWithServerSignResponse { }

    [MessageContract(WrapperName = "SendDespatchResponseRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendDespatchResponseRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1), XmlElement("DESPATCHUBLRESPONSE")] public DESPATCHUBLRESPONSE[] DESPATCHUBLRESPONSE;
    }

    [MessageContract(WrapperName = "SendDespatchResponseResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class SendDespatchResponseResponse { }

    [MessageContract(WrapperName = "GetDespatchResponseRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetDespatchResponseRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public GetDespatchResponseRequestDESPATCHRESPONSE_SEARCH_KEY DESPATCHRESPONSE_SEARCH_KEY;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 2)] public string HEADER_ONLY;
        /// <summary>
        /// The C# member is DESPATCHRESPONSE_CONTENT_TYPE, and that is also its element name, while
        /// it reuses the DESPATCH_CONTENT_TYPE enum.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 3)] public DESPATCH_CONTENT_TYPE DESPATCHRESPONSE_CONTENT_TYPE;
    }

    [MessageContract(WrapperName = "GetDespatchResponseResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class GetDespatchResponseResponse
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0), XmlElement("DESPATCHRESPONSE")] public DESPATCHRESPONSE[] DESPATCHRESPONSE;
    }

    [MessageContract(WrapperName = "MarkDespatchResponseRequest", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class MarkDespatchResponseRequest
    {
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 0)] public REQUEST_HEADERType REQUEST_HEADER;
        [MessageBodyMember(Namespace = ServiceNs.Uri, Order = 1)] public MarkDespatchResponseRequestMARK MARK;
    }

    [MessageContract(WrapperName = "MarkDespatchResponseResponse", WrapperNamespace = ServiceNs.Uri, IsWrapped = true)]
    public class MarkDespatchResponseResponse { }

    #endregion

    #region Types

    /// <summary>
    /// The XmlSerializer writes the fields in declaration order. ACTION_DATE is written only when
    /// ACTION_DATESpecified is true, and on reading, the flag is set when the element is present.
    /// </summary>
    [XmlType(Namespace = ServiceNs.Uri)]
    public class REQUEST_HEADERType
    {
        public string SESSION_ID;
        public string CLIENT_TXN_ID;
        public DateTime ACTION_DATE;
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
        /// <summary>
        /// This is the detail of the REQUEST_ERROR fault, read from
        /// FaultException&lt;REQUEST_ERRORType&gt;.Detail.
        /// </summary>
        public int ERROR_CODE;
        public string ERROR_LONG_DES;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class REQUEST_RETURNType
    {
        /// <summary>
        /// The server's transaction id comes back as a 64-bit integer.
        /// </summary>
        public long INTL_TXN_ID;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class GIBUSER
    {
        public string IDENTIFIER;
        public string ALIAS;
        public string TITLE;
    }

    /// <summary>
    /// XmlText on a byte array writes the bytes as base64 element text, so bytes 1, 2, 3 become
    /// "AQID". The contentType attribute is written in the xmlmime namespace.
    /// </summary>
    [XmlType(Namespace = ServiceNs.Uri)]
    public class base64Binary
    {
        [XmlAttribute(Namespace = "http://www.w3.org/2005/05/xmlmime")] public string contentType;
        [XmlText] public byte[] Value;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCH
    {
        public string ID;
        public string UUID;
        public DESPATCHHEADER HEADER;
        /// <summary>
        /// CONTENT holds the document bytes in the base64 form described above.
        /// </summary>
        public base64Binary CONTENT;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCHHEADER
    {
        public string DIRECTION;
        /// <summary>
        /// The "date" data type sends only the calendar day. The time of day is dropped on write
        /// and read back as midnight.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime ISSUE_DATE;
        public string SENDER;
        public string RECEIVER;
        public string SUPPLIER;
        public string CUSTOMER;
        public string FROM;
        public string TO;
        /// <summary>
        /// STATUS and STATUS_DESCRIPTION are the values printed for each despatch listed after
        /// sending.
        /// </summary>
        public string STATUS;
        public string STATUS_DESCRIPTION;
        /// <summary>
        /// This bool has no Specified flag, so it is always written.
        /// </summary>
        public bool EARCHIVE;
        public string DESPATCHSERIAL_REQUESTED;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class SendDespatchRequestRECEIVER
    {
        /// <summary>
        /// vkn and alias are written as attributes on the RECEIVER element, not as child elements.
        /// </summary>
        [XmlAttribute] public string vkn;
        [XmlAttribute] public string alias;
    }

    /// <summary>
    /// Enum values travel as their names: XML, PDF or ZIP.
    /// </summary>
    [XmlType(Namespace = ServiceNs.Uri)]
    public enum DESPATCH_CONTENT_TYPE { XML, PDF, ZIP }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class GetDespatchRequestDESPATCH_SEARCH_KEY
    {
        /// <summary>
        /// LIMIT has no Specified flag, so it is always sent, and it is 0 unless set.
        /// </summary>
        public int LIMIT;
        public string UUID;
        public string DIRECTION;
        /// <summary>
        /// Each date filter and ISARCHIVED is sent only when its Specified flag is true. A key with
        /// no flags set sends only LIMIT and any non-null strings.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime START_DATE;
        [XmlIgnore] public bool START_DATESpecified;
        [XmlElement(DataType = "date")] public DateTime END_DATE;
        [XmlIgnore] public bool END_DATESpecified;
        [XmlElement(DataType = "date")] public DateTime CR_START_DATE;
        [XmlIgnore] public bool CR_START_DATESpecified;
        [XmlElement(DataType = "date")] public DateTime CR_END_DATE;
        [XmlIgnore] public bool CR_END_DATESpecified;
        public bool ISARCHIVED;
        [XmlIgnore] public bool ISARCHIVEDSpecified;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCH_STATUSType
    {
        public string STATUS;
        public string STATUS_DESCRIPTION;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public enum MarkDespatchRequestMARKValue { READ, UNREAD }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class MarkDespatchRequestMARK
    {
        [XmlElement("DESPATCH")] public DESPATCH[] DESPATCH;
        /// <summary>
        /// value is an attribute of MARK, and it is written only when valueSpecified is true, so
        /// READ or UNREAD must be chosen explicitly.
        /// </summary>
        [XmlAttribute] public MarkDespatchRequestMARKValue value;
        [XmlIgnore] public bool valueSpecified;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public enum ArchiveDespatchRequestARCHIVEValue { ARCHIVE, DEARCHIVE }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class ArchiveDespatchRequestARCHIVE
    {
        [XmlElement("DESPATCH")] public DESPATCH[] DESPATCH;
        /// <summary>
        /// ARCHIVE or DEARCHIVE is written only when valueSpecified is true.
        /// </summary>
        [XmlAttribute] public ArchiveDespatchRequestARCHIVEValue value;
        [XmlIgnore] public bool valueSpecified;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCHLINERESPONSE
    {
        public string UUID;
        public string STATUS;
        /// <summary>
        /// Each response line is a repeated RESPONSELINES element inside its DESPATCHLINERESPONSE.
        /// </summary>
        [XmlElement("RESPONSELINES")] public DESPATCHRESPONSELINE[] RESPONSELINES;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCHRESPONSELINE
    {
        public string LINENUMBER;
        public string DESPATCHLINEID;
        /// <summary>
        /// The four quantities are decimals without Specified flags, so each one is always sent,
        /// and each is 0 unless set.
        /// </summary>
        public decimal ACCEPTEDQUANTITY;
        public decimal REJECTEDQUANTITY;
        public decimal OVERSUPPLYQUANTITY;
        public decimal SHORTQUANTITY;
        public string REJECTREASON;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCHUBLRESPONSE
    {
        public string UUID;
        public base64Binary CONTENT;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCHRESPONSE
    {
        public string ID;
        public string UUID;
        public DESPATCHRESPONSEHEADER HEADER;
        public base64Binary CONTENT;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class DESPATCHRESPONSEHEADER
    {
        /// <summary>
        /// This status code is an int, while DESPATCHHEADER carries its status as a string.
        /// </summary>
        public int GIB_STATUS_CODE;
        public string SENDER;
        public string RECEIVER;
        public string SUPPLIER;
        public string CUSTOMER;
        public string FROM;
        public string TO;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class GetDespatchResponseRequestDESPATCHRESPONSE_SEARCH_KEY
    {
        public string ID;
        public string UUID;
        public string DIRECTION;
        public string TO;
        public string RECEIVER;
        /// <summary>
        /// The date bounds are sent only when their Specified flags are set, and only the day part
        /// is sent.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime START_DATE;
        [XmlIgnore] public bool START_DATESpecified;
        [XmlElement(DataType = "date")] public DateTime END_DATE;
        [XmlIgnore] public bool END_DATESpecified;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public class MarkDespatchResponseRequestMARK
    {
        [XmlElement("DESPATCHRESPONSE")] public DESPATCHRESPONSE[] DESPATCHRESPONSE;
        /// <summary>
        /// The value attribute is sent only when valueSpecified is true.
        /// </summary>
        [XmlAttribute] public MarkDespatchResponseRequestMARKValue value;
        [XmlIgnore] public bool valueSpecified;
    }

    [XmlType(Namespace = ServiceNs.Uri)]
    public enum MarkDespatchResponseRequestMARKValue { READ, UNREAD }

    #endregion
}
