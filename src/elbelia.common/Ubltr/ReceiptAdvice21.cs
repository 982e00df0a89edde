/*
 * Maps the few receipt advice fields the program reads: its identity, issue date and time, the
 * referenced despatch document and any additional references, each with an optional
 * DocumentTypeCode. The inherited reader keeps the unmapped content in SourceXml.
 */
using System.Xml.Serialization;

// UBL-TR 1.2 İrsaliye Yanıtı (UBL 2.1 ReceiptAdvice) sınıfları: bağlayıcının kullandığı eleman ve tipler
namespace elbelia.common.Ubltr.ReceiptAdvice21
{
    [XmlRoot("ReceiptAdvice", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:ReceiptAdvice-2")]
    [XmlType(Namespace = Ns.Cac)]
    public class ReceiptAdviceType : UblDocument<ReceiptAdviceType>
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public UUIDType UUID;
        [XmlElement(Namespace = Ns.Cbc)] public IssueDateType IssueDate;
        [XmlElement(Namespace = Ns.Cbc)] public IssueTimeType IssueTime;
        public DocumentReferenceType DespatchDocumentReference;
        [XmlElement("AdditionalDocumentReference")] public DocumentReferenceType[] AdditionalDocumentReference;

        /// <summary>
        /// Forwards to DeserializeF, so the result keeps SourceXml and a later SerializeF puts the
        /// unmapped content back.
        /// </summary>
        public static ReceiptAdviceType Deserialize(string xml)
        {
            return DeserializeF(xml);
        }
    }

    [XmlType(Namespace = Ns.Cac)]
    public class DocumentReferenceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public IssueDateType IssueDate;
        [XmlElement(Namespace = Ns.Cbc)] public DocumentTypeCodeType DocumentTypeCode;
    }

    public class IDType : IdentifierType { }
    public class UUIDType : IdentifierType { }
    public class IssueDateType : DateType { }
    public class IssueTimeType : TimeType { }
    public class DocumentTypeCodeType : TextType { }
}
