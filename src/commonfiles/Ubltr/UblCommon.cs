using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace elbelia.common.Ubltr
{
    /// <summary>
    /// UBL 2.1 ortak bileşen isim alanları
    /// </summary>
    public static class Ns
    {
        public const string Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
        public const string Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
        public const string Ext = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2";
    }

    /// <summary>
    /// UBL-TR belgelerinin (fatura, irsaliye, irsaliye yanıtı) XML okuma ve yazma işlemleri
    /// </summary>
    public abstract class UblDocument<T> where T : UblDocument<T>
    {
        public static T DeserializeF(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)Tools.GetXmlSerializer(typeof(T)).Deserialize(reader);
        }

        public string SerializeF()
        {
            var prefixes = new XmlSerializerNamespaces();
            prefixes.Add("cac", Ns.Cac);
            prefixes.Add("cbc", Ns.Cbc);
            prefixes.Add("ext", Ns.Ext);
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                    Tools.GetXmlSerializer(typeof(T)).Serialize(writer, this, prefixes);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }

    // cbc: alanlarının değer tipleri
    public class TextType { [XmlText] public string Value; }
    public class IdentifierType { [XmlAttribute] public string schemeID; [XmlText] public string Value; }
    public class IndicatorType { [XmlText] public bool Value; }
    public class DateType { [XmlText(DataType = "date")] public DateTime Value; }
    public class TimeType { [XmlText(DataType = "time")] public DateTime Value; }
    public class NumericType { [XmlText] public decimal Value; }
    public class AmountType { [XmlAttribute] public string currencyID; [XmlText] public decimal Value; }
    public class QuantityType { [XmlAttribute] public string unitCode; [XmlText] public decimal Value; }
    public class BinaryObjectType
    {
        [XmlAttribute] public string characterSetCode;
        [XmlAttribute] public string encodingCode;
        [XmlAttribute] public string filename;
        [XmlAttribute] public string mimeCode;
        [XmlText(DataType = "base64Binary")] public byte[] Value;
    }
    public class AnyContentType { [XmlAnyElement] public XmlElement Any; }
}
