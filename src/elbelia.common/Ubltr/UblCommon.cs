using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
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
        /// <summary>DeserializeF'in okuduğu XML: SerializeF, sınıfın tutmadığı eleman ve öznitelikleri buradan geri koyar</summary>
        [XmlIgnore] public string SourceXml;
        // Okunan belgeden sınıfın tuttuğu kısım: nesneden silinen ya da boşaltılan eleman ve öznitelikler kaynaktan geri konmaz
        XElement held;

        public static T DeserializeF(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                var document = (T)Tools.GetXmlSerializer(typeof(T)).Deserialize(reader);
                // held is taken before SourceXml is set, so this SerializeF runs no Restore and
                // held is just what the classes keep. Swapping these two lines would make every
                // source element count as held.
                document.held = XDocument.Parse(document.SerializeF()).Root;
                document.SourceXml = xml;
                return document;
            }
        }

        public string SerializeF()
        {
            var prefixes = new XmlSerializerNamespaces();
            prefixes.Add("cac", Ns.Cac);
            prefixes.Add("cbc", Ns.Cbc);
            prefixes.Add("ext", Ns.Ext);
            XDocument output;
            using (var stream = new MemoryStream())
            {
                // Writing goes through an XDocument so that Restore can edit the tree before it
                // becomes text.
                Tools.GetXmlSerializer(typeof(T)).Serialize(stream, this, prefixes);
                stream.Position = 0;
                output = XDocument.Load(stream);
            }
            if (SourceXml != null)
                Restore(XDocument.Parse(SourceXml).Root, held, output.Root);
            using (var stream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte order mark. With one, GetString would leave a
                // U+FEFF character at the start of the returned string.
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                    output.Save(writer);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Kaynağın ne çıktıda ne sınıfın tuttuğu kısımda (held) olan her elemanını, kaynakta kendinden önce gelen elemanın arkasına koyar;
        /// eşleşen elemanlara (aynı ad, aynı adlı kardeşler arasında aynı sıra) held'de de olmayan eksik özniteliklerini verir ve içlerine iner.
        /// Nesnenin tuttuğu değerler olduğu gibi kalır.
        /// </summary>
        static void Restore(XElement source, XElement held, XElement output)
        {
            // Namespace declarations are skipped so that the serializer's cac, cbc and ext
            // prefixes are the ones written. An attribute that is in held but not in the output
            // was cleared on the object, so it stays out.
            foreach (var attribute in source.Attributes())
                if (!attribute.IsNamespaceDeclaration && output.Attribute(attribute.Name) == null && held?.Attribute(attribute.Name) == null)
                    output.SetAttributeValue(attribute.Name, attribute.Value);
            XElement previous = null;
            foreach (var element in source.Elements())
            {
                // Same-name siblings match by position: the second cbc:Note of the source meets
                // the second one of the output or of held.
                int index = element.ElementsBeforeSelf(element.Name).Count();
                var match = output.Elements(element.Name).ElementAtOrDefault(index);
                var kept = held?.Elements(element.Name).ElementAtOrDefault(index);
                if (match != null)
                    Restore(element, kept, match);
                else if (kept != null)
                    continue;
                else if (previous == null)
                    output.AddFirst(match = new XElement(element));
                else
                    previous.AddAfterSelf(match = new XElement(element));
                previous = match;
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
