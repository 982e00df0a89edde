/*
 * Maps the part of a UBL 2.1 invoice that the program reads and writes onto classes for
 * XmlSerializer. It uses the same namespace layout as the despatch classes: the root in Invoice-2,
 * aggregates in cac, basic values in cbc and extensions in ext. The connector reads each invoice
 * file with DeserializeF, takes the party identifications, and sends the SerializeF result, so
 * elements these classes do not map still reach the service from SourceXml. A mapped field set to
 * null after reading is dropped from the output, because the class counts it as held.
 */
using System.Xml.Serialization;

// UBL-TR 1.2 e-Fatura (UBL 2.1 Invoice) sınıfları: bağlayıcıların kullandığı eleman ve tipler
namespace elbelia.common.Ubltr.Invoice21
{
    /// <summary>
    /// The class name differs from the root element name, so XmlRoot is what makes the document
    /// element Invoice.
    /// </summary>
    [XmlRoot("Invoice", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2")]
    [XmlType(Namespace = Ns.Cac)]
    public class InvoiceType : UblDocument<InvoiceType>
    {
        [XmlArray(Namespace = Ns.Ext), XmlArrayItem("UBLExtension", Namespace = Ns.Ext)] public UBLExtensionType[] UBLExtensions;
        [XmlElement(Namespace = Ns.Cbc)] public UBLVersionIDType UBLVersionID;
        [XmlElement(Namespace = Ns.Cbc)] public CustomizationIDType CustomizationID;
        [XmlElement(Namespace = Ns.Cbc)] public ProfileIDType ProfileID;
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public CopyIndicatorType CopyIndicator;
        [XmlElement(Namespace = Ns.Cbc)] public UUIDType UUID;
        [XmlElement(Namespace = Ns.Cbc)] public IssueDateType IssueDate;
        /// <summary>
        /// No IssueTime is mapped here. A source IssueTime is still written back from SourceXml,
        /// placed after the element that came before it in the source.
        /// </summary>
        [XmlElement(Namespace = Ns.Cbc)] public InvoiceTypeCodeType InvoiceTypeCode;
        [XmlElement("Note", Namespace = Ns.Cbc)] public NoteType[] Note;
        [XmlElement(Namespace = Ns.Cbc)] public DocumentCurrencyCodeType DocumentCurrencyCode;
        [XmlElement(Namespace = Ns.Cbc)] public LineCountNumericType LineCountNumeric;
        [XmlElement("AdditionalDocumentReference")] public DocumentReferenceType[] AdditionalDocumentReference;
        [XmlElement("Signature")] public SignatureType1[] Signature;
        /// <summary>
        /// The connector takes the sender's VKN or TCKN from this party's identifications and the
        /// receiver's from AccountingCustomerParty.
        /// </summary>
        public SupplierPartyType AccountingSupplierParty;
        public CustomerPartyType AccountingCustomerParty;
        /// <summary>
        /// Tax totals at document level may repeat, while each invoice line has a single TaxTotal
        /// of the same type.
        /// </summary>
        [XmlElement("TaxTotal")] public TaxTotalType[] TaxTotal;
        /// <summary>
        /// An invoice has one monetary total, and each of its amounts carries its own currencyID
        /// attribute.
        /// </summary>
        public MonetaryTotalType LegalMonetaryTotal;
        [XmlElement("InvoiceLine")] public InvoiceLineType[] InvoiceLine;
    }

    [XmlType(Namespace = Ns.Ext)]
    public class UBLExtensionType
    {
        public ExtensionContentType ExtensionContent;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class SignatureType1
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        public PartyType SignatoryParty;
        public AttachmentType DigitalSignatureAttachment;
    }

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
    /// There is no BuildingName here, unlike the despatch address; a BuildingName in the source is
    /// put back from SourceXml when the invoice is written.
    /// </summary>
    [XmlType(Namespace = Ns.Cac)]
    public class AddressType
    {
        [XmlElement(Namespace = Ns.Cbc)] public StreetNameType StreetName;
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
        /// <summary>
        /// TaxTypeCode is mapped only in this namespace's tax scheme.
        /// </summary>
        [XmlElement(Namespace = Ns.Cbc)] public TaxTypeCodeType TaxTypeCode;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ContactType
    {
        [XmlElement(Namespace = Ns.Cbc)] public TelephoneType Telephone;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TaxTotalType
    {
        [XmlElement(Namespace = Ns.Cbc)] public TaxAmountType TaxAmount;
        [XmlElement("TaxSubtotal")] public TaxSubtotalType[] TaxSubtotal;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TaxSubtotalType
    {
        [XmlElement(Namespace = Ns.Cbc)] public TaxableAmountType TaxableAmount;
        [XmlElement(Namespace = Ns.Cbc)] public TaxAmountType TaxAmount;
        [XmlElement(Namespace = Ns.Cbc)] public CalculationSequenceNumericType CalculationSequenceNumeric;
        /// <summary>
        /// Percent is a plain decimal with no currencyID; for example, a rate of 18 is written as
        /// 18.
        /// </summary>
        [XmlElement(Namespace = Ns.Cbc)] public PercentType1 Percent;
        public TaxCategoryType TaxCategory;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class TaxCategoryType
    {
        public TaxSchemeType TaxScheme;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class MonetaryTotalType
    {
        [XmlElement(Namespace = Ns.Cbc)] public LineExtensionAmountType LineExtensionAmount;
        [XmlElement(Namespace = Ns.Cbc)] public TaxExclusiveAmountType TaxExclusiveAmount;
        [XmlElement(Namespace = Ns.Cbc)] public TaxInclusiveAmountType TaxInclusiveAmount;
        [XmlElement(Namespace = Ns.Cbc)] public AllowanceTotalAmountType AllowanceTotalAmount;
        [XmlElement(Namespace = Ns.Cbc)] public PayableAmountType PayableAmount;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class InvoiceLineType
    {
        [XmlElement(Namespace = Ns.Cbc)] public IDType ID;
        [XmlElement(Namespace = Ns.Cbc)] public InvoicedQuantityType InvoicedQuantity;
        [XmlElement(Namespace = Ns.Cbc)] public LineExtensionAmountType LineExtensionAmount;
        /// <summary>
        /// Reuses the document-level TaxTotalType, so line totals have the same subtotal and
        /// category structure.
        /// </summary>
        public TaxTotalType TaxTotal;
        public ItemType Item;
        public PriceType Price;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class ItemType
    {
        [XmlElement(Namespace = Ns.Cbc)] public NameType1 Name;
    }

    [XmlType(Namespace = Ns.Cac)]
    public class PriceType
    {
        [XmlElement(Namespace = Ns.Cbc)] public PriceAmountType PriceAmount;
    }

    /// <summary>
    /// Empty subclasses give each cbc field its own schema type name, while the text and attributes
    /// come from the shared base types.
    /// </summary>
    public class ExtensionContentType : AnyContentType { }
    public class EmbeddedDocumentBinaryObjectType : BinaryObjectType { }
    public class IDType : IdentifierType { }
    public class UUIDType : IdentifierType { }
    public class UBLVersionIDType : IdentifierType { }
    public class CustomizationIDType : IdentifierType { }
    public class ProfileIDType : IdentifierType { }
    public class CopyIndicatorType : IndicatorType { }
    public class IssueDateType : DateType { }
    public class InvoiceTypeCodeType : TextType { }
    public class DocumentCurrencyCodeType : TextType { }
    public class TaxTypeCodeType : TextType { }
    public class IdentificationCodeType : TextType { }
    public class NoteType : TextType { }
    public class NameType1 : TextType { }
    public class StreetNameType : TextType { }
    public class CitySubdivisionNameType : TextType { }
    public class CityNameType : TextType { }
    public class WebsiteURIType : TextType { }
    public class URIType : TextType { }
    public class TelephoneType : TextType { }
    public class LineCountNumericType : NumericType { }
    public class CalculationSequenceNumericType : NumericType { }
    public class PercentType1 : NumericType { }
    public class TaxAmountType : AmountType { }
    public class TaxableAmountType : AmountType { }
    public class LineExtensionAmountType : AmountType { }
    public class TaxExclusiveAmountType : AmountType { }
    public class TaxInclusiveAmountType : AmountType { }
    public class AllowanceTotalAmountType : AmountType { }
    public class PayableAmountType : AmountType { }
    public class PriceAmountType : AmountType { }
    public class InvoicedQuantityType : QuantityType { }
}
