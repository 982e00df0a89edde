/*
 * Maps the part of a UBL 2.1 despatch advice that the program reads and writes onto classes for
 * XmlSerializer. The root takes the DespatchAdvice-2 namespace, aggregate classes take cac through
 * XmlType, basic values go into cbc through each field's XmlElement, and extensions sit in ext.
 * Reading and writing go through the inherited DeserializeF and SerializeF, which put back source
 * elements these classes do not map, so an element needs a field here only when code must read or
 * change it. The order of fields in each class is the order in which their elements are written.
 */
using System.Xml.Serialization;

// UBL-TR 1.2 e-İrsaliye (UBL 2.1 DespatchAdvice) sınıfları: bağlayıcının kullandığı eleman ve tipler
namespace elbelia.common.Ubltr.DespatchAdvice21
{
    /// <summary>
    /// Fields without a namespace of their own, such as DespatchSupplierParty and Shipment, take
    /// cac from XmlType, while only the root element itself uses the DespatchAdvice-2 namespace.
    /// </summary>
    [XmlRoot("DespatchAdvice", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:DespatchAdvice-2")]
    [XmlType(Namespace = Ns.Cac)]
    public class DespatchAdviceType : UblDocument<DespatchAdviceType>
    {
        /// <summary>
        /// Written as one ext:UBLExtensions wrapper that holds an ext:UBLExtension for each item; a
        /// null array writes no wrapper.
        /// </summary>
        [XmlArray(Namespace = Ns.Ext), XmlArrayItem("UBLExtension", Namespace = Ns.Ext)] public UBLExtensionType[] UBLExtensions;
        [XmlElement(Namespace = Ns.Cbc)] public UBLVersionIDType UBLVersionID;
        [XmlElement(Namespace = Ns.Cbc)] public CustomizationIDType CustomizationID;
        [XmlElement(Namespace = Ns.Cbc)] public ProfileIDType ProfileID;
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public CopyIndicatorType CopyIndicator;
        [XmlElement(Namespace = Ns.Cbc)] public UUIDType UUID;
        [XmlElement(Namespace = Ns.Cbc)] public IssueDateType IssueDate;
        [XmlElement(Namespace = Ns.Cbc)] public IssueTimeType IssueTime;
        [XmlElement(Namespace = Ns.Cbc)] public DespatchAdviceTypeCodeType DespatchAdviceTypeCode;
        /// <summary>
        /// Naming the element on an array field makes XmlSerializer write one Note per item with no
        /// wrapper, and reading collects every Note in order.
        /// </summary>
        [XmlElement("Note", Namespace = Ns.Cbc)] public NoteType[] Note;
        [XmlElement(Namespace = Ns.Cbc)] public LineCountNumericType LineCountNumeric;
        [XmlElement("OrderReference")] public OrderReferenceType[] OrderReference;
        [XmlElement("AdditionalDocumentReference")] public DocumentReferenceType[] AdditionalDocumentReference;
        [XmlElement("Signature")] public SignatureType1[] Signature;
        public SupplierPartyType DespatchSupplierParty;
        public CustomerPartyType DeliveryCustomerParty;
        public ShipmentType Shipment;
        /// <summary>
        /// Lines are read and written in document order. Each line may carry its own Shipment
        /// elements, which reuse ShipmentType, so goods items and delivery data can also sit at
        /// line level.
        /// </summary>
        [XmlElement("DespatchLine")] public DespatchLineType[] DespatchLine;
    }

    /// <summary>
    /// ExtensionContent holds the element inside it as an untyped XmlElement through
    /// AnyContentType, so its XML is not mapped to fields.
    /// </summary>
    [XmlType(Namespace = Ns.Ext)]
    public class UBLExtensionType
    {
        public ExtensionContentType ExtensionContent;
    }

    /// <summary>
    /// This has the same name as the Invoice21 class but is a separate type in this namespace, so
    /// signature objects cannot be passed between invoice and despatch documents.
    /// </summary>
    [XmlType(Namespace = Ns.Cac)]
    public class SignatureType1
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        public PartyType SignatoryParty;
        public AttachmentType DigitalSignatureAttachment;
    }

    /// <summary>
    /// An attachment either embeds base64 content, with its file name, MIME and encoding
    /// attributes, or points to an external URI.
    /// </summary>
    [XmlType(Namespace = Ns.Cac)]
    public class AttachmentType
    {
        [XmlElement(Namespace = Ns.Cbc)] public EmbeddedDocumentBinaryObjectType EmbeddedDocumentBinaryObject;
        public ExternalReferenceType ExternalReference;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ExternalReferenceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public URIType URI;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class DocumentReferenceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public IssueDateType IssueDate;
        public AttachmentType Attachment;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class OrderReferenceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public IssueDateType IssueDate;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class SupplierPartyType
    {
        public PartyType Party;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class CustomerPartyType
    {
        public PartyType Party;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PartyType
    {
        [XmlElement(Namespace = Ns.Cbc)] public WebsiteURIType WebsiteURI;
        /// <summary>
        /// Each identification keeps its schemeID attribute next to its value, so a given
        /// identifier is found by filtering on schemeID rather than by position.
        /// </summary>
        [XmlElement("PartyIdentification")] public PartyIdentificationType[] PartyIdentification;
        public PartyNameType PartyName;
        public AddressType PostalAddress;
        public PartyTaxSchemeType PartyTaxScheme;
        public ContactType Contact;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PartyIdentificationType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PartyNameType
    {
        [XmlElement(Namespace = Ns.Cbc)] public NameType1 Name;
    }

    /// <summary>
    /// Serves both a party's postal address and the delivery address; unlike the invoice address
    /// class, it maps BuildingName.
    /// </summary>
    [XmlType(Namespace = Ns.Cac)]
    public class AddressType
    {
        [XmlElement(Namespace = Ns.Cbc)] public StreetNameType StreetName;
        [XmlElement(Namespace = Ns.Cbc)] public BuildingNameType BuildingName;
        [XmlElement(Namespace = Ns.Cbc)] public CitySubdivisionNameType CitySubdivisionName;
        [XmlElement(Namespace = Ns.Cbc)] public CityNameType CityName;
        public CountryType Country;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class CountryType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IdentificationCodeType IdentificationCode;
        [XmlElement(Namespace = Ns.Cbc)] public NameType1 Name;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PartyTaxSchemeType
    {
        public TaxSchemeType TaxScheme;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TaxSchemeType
    {
        [XmlElement(Namespace = Ns.Cbc)] public NameType1 Name;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ContactType
    {
        [XmlElement(Namespace = Ns.Cbc)] public TelephoneType Telephone;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ShipmentType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement("GoodsItem")] public GoodsItemType[] GoodsItem;
        [XmlElement("ShipmentStage")] public ShipmentStageType[] ShipmentStage;
        public DeliveryType Delivery;
        [XmlElement("TransportHandlingUnit")] public TransportHandlingUnitType[] TransportHandlingUnit;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class GoodsItemType
    {
        [XmlElement(Namespace = Ns.Cbc)] public ValueAmountType ValueAmount;
        /// <summary>
        /// These invoice lines use this namespace's InvoiceLineType, which has no tax total, not
        /// the Invoice21 class of the same name.
        /// </summary>
        [XmlElement("InvoiceLine")] public InvoiceLineType[] InvoiceLine;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ShipmentStageType
    {
        public TransportMeansType TransportMeans;
        /// <summary>
        /// Any number of drivers may be listed for each stage, while the vehicle plate sits under
        /// TransportMeans.
        /// </summary>
        [XmlElement("DriverPerson")] public PersonType[] DriverPerson;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TransportMeansType
    {
        public RoadTransportType RoadTransport;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class RoadTransportType
    {
        [XmlElement(Namespace = Ns.Cbc)] public LicensePlateIDType LicensePlateID;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PersonType
    {
        [XmlElement(Namespace = Ns.Cbc)] public FirstNameType FirstName;
        [XmlElement(Namespace = Ns.Cbc)] public FamilyNameType FamilyName;
        [XmlElement(Namespace = Ns.Cbc)] public TitleType Title;
        [XmlElement(Namespace = Ns.Cbc)] public NationalityIDType NationalityID;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class DeliveryType
    {
        public AddressType DeliveryAddress;
        public PartyType CarrierParty;
        public DespatchType Despatch;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class DespatchType
    {
        /// <summary>
        /// The date mapping writes only the yyyy-MM-dd part of the DateTime and the time mapping
        /// writes only its time of day, so the other part of each value is dropped on output.
        /// </summary>
        [XmlElement(Namespace = Ns.Cbc)] public ActualDespatchDateType ActualDespatchDate;
        [XmlElement(Namespace = Ns.Cbc)] public ActualDespatchTimeType ActualDespatchTime;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TransportHandlingUnitType
    {
        [XmlElement("TransportEquipment")] public TransportEquipmentType[] TransportEquipment;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TransportEquipmentType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class DespatchLineType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public DeliveredQuantityType DeliveredQuantity;
        public OrderLineReferenceType OrderLineReference;
        public ItemType Item;
        [XmlElement("Shipment")] public ShipmentType[] Shipment;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class OrderLineReferenceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public LineIDType LineID;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ItemType
    {
        [XmlElement(Namespace = Ns.Cbc)] public NameType1 Name;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class InvoiceLineType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public InvoicedQuantityType InvoicedQuantity;
        [XmlElement(Namespace = Ns.Cbc)] public LineExtensionAmountType LineExtensionAmount;
        public ItemType Item;
        public PriceType Price;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PriceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public PriceAmountType PriceAmount;
    }

    /// <summary>
    /// Each remaining class is an empty subclass of a shared value type. This gives every cbc field
    /// its own named schema type while its text and attributes come from the base: identifiers keep
    /// schemeID, amounts keep currencyID and quantities keep unitCode.
    /// </summary>
    public class ExtensionContentType : AnyContentType { }
    public class EmbeddedDocumentBinaryObjectType : BinaryObjectType { }
    public class IDType : IdentifierType { }
    public class UUIDType : IdentifierType { }
    public class UBLVersionIDType : IdentifierType { }
    public class CustomizationIDType : IdentifierType { }
    public class ProfileIDType : IdentifierType { }
    public class LineIDType : IdentifierType { }
    public class LicensePlateIDType : IdentifierType { }
    public class NationalityIDType : IdentifierType { }
    /// <summary>
    /// The bool is written as true or false.
    /// </summary>
    public class CopyIndicatorType : IndicatorType { }
    public class IssueDateType : DateType { }
    public class ActualDespatchDateType : DateType { }
    public class IssueTimeType : TimeType { }
    public class ActualDespatchTimeType : TimeType { }
    public class DespatchAdviceTypeCodeType : TextType { }
    public class IdentificationCodeType : TextType { }
    public class NoteType : TextType { }
    public class NameType1 : TextType { }
    public class StreetNameType : TextType { }
    public class BuildingNameType : TextType { }
    public class CitySubdivisionNameType : TextType { }
    public class CityNameType : TextType { }
    public class WebsiteURIType : TextType { }
    public class URIType : TextType { }
    public class TelephoneType : TextType { }
    public class FirstNameType : TextType { }
    public class FamilyNameType : TextType { }
    public class TitleType : TextType { }
    /// <summary>
    /// Numeric, amount and quantity values are decimals, so a value such as 12.50 does not pass
    /// through binary floating point.
    /// </summary>
    public class LineCountNumericType : NumericType { }
    public class ValueAmountType : AmountType { }
    public class LineExtensionAmountType : AmountType { }
    public class PriceAmountType : AmountType { }
    public class DeliveredQuantityType : QuantityType { }
    public class InvoicedQuantityType : QuantityType { }
}
