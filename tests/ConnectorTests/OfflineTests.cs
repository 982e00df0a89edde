/*
 * Tests that need no service run: helper functions in Tools, enum descriptions, the status message
 * tables, and UBL classes round-tripped through XML. DespatchFactory and InvoiceFactory subclass
 * the connectors only to reach their test-object builders and are built with a localhost URL. The
 * assembly attribute makes test classes run one at a time, because they share Env's in-memory log
 * and other static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ConnectorClientSampleCommon.Enums;
using CurrentZALMEZOConnectorClientLibrary;
using elbelia.common;
using elbelia.common.Ubltr;
using Xunit;
using Despatch = elbelia.common.Ubltr.DespatchAdvice21;
using Invoice = elbelia.common.Ubltr.Invoice21;
using Receipt = elbelia.common.Ubltr.ReceiptAdvice21;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    public class OfflineTests
    {
        /// <summary>
        /// Described has a description attribute and Plain has none, which covers both branches of
        /// ToDescription.
        /// </summary>
        enum Sample { [EnumDescription("Açıklamalı")] Described, Plain }

        class DespatchFactory : EIrsaliyeZALMEZOConnectorLibrary
        {
            public DespatchFactory() : base("https://localhost/") { }
            /// <summary>
            /// The builder takes serial "ABC", start number 7 and count 2, so it makes numbers 7
            /// and 8.
            /// </summary>
            public List<Despatch.DespatchAdviceType> Create() { return CreateDespatchAdviceTypeTestObject("ABC", 7, 2); }
        }

        class InvoiceFactory : EMailZALMEZOConnectorLibrary
        {
            public InvoiceFactory() : base("https://localhost/") { }
            /// <summary>
            /// Serial "FTR", start 3, count 1 makes a single invoice.
            /// </summary>
            public List<Invoice.InvoiceType> Create() { return CreateInvoiceTypeTestObject("FTR", 3, 1); }
        }

        [Theory]
        [InlineData(1234.56, "TRY", "Yazı ile BİNİKİYÜZOTUZDÖRT TL ELLİALTI Kr.")]
        [InlineData(100.05, "USD", "Yazı ile YÜZ USD BEŞ Cent.")]
        [InlineData(0.75, "EUR", "Yazı ile YETMİŞBEŞ Cent.")]
        [InlineData(2000000, "TRY", "Yazı ile İKİMİLYON TL SIFIR Kr.")]
        public void GetCurrencyText_WritesAmountInWords(double amount, string currency, string expected)
        {
            Assert.Equal(expected, Tools.GetCurrencyText(amount, currency));
        }

        [Fact]
        public void GetNthIndex_FindsNthOccurrenceOrMinusOne()
        {
            // The second '.' in "a.b.c" is at index 3, with occurrences counted from 1. There is
            // no third, so the result is -1.
            Assert.Equal(3, Tools.GetNthIndex("a.b.c", '.', 2));
            Assert.Equal(-1, Tools.GetNthIndex("a.b.c", '.', 3));
        }

        [Fact]
        public void LogError_LogsAndListsEachInnerException()
        {
            Env.ClearLog();
            // The returned text numbers each exception level from 1, outer first.
            var text = Tools.logError(NLog.LogManager.GetLogger("test"), new Exception("dış", new InvalidOperationException("iç")));
            Assert.Contains("Hata:1: System.Exception: dış", text);
            Assert.Contains("Hata:2: System.InvalidOperationException: iç", text);
            // The logged entry is the logger name, "|", then the same text, exactly once.
            Assert.Equal(new[] { "test|" + text }, Env.Log);
        }

        [Fact]
        public void ToDescription_UsesAttributeElseName()
        {
            Assert.Equal("Açıklamalı", Sample.Described.ToDescription());
            Assert.Equal("Plain", Sample.Plain.ToDescription());
        }

        [Fact]
        public void StatusMessageTables_GiveTexts()
        {
            // Both tables are keyed by the status code as a string.
            Assert.Equal("ZARF BAŞARIYLA İŞLENDİ", Consts.GIBservicemsg._getMessageDict["1200"]);
            Assert.Equal("KABUL EDİLDİ.", Consts.EDMservicemsg._getMessageDict["202"]);
        }

        [Fact]
        public void DespatchTestObjects_RoundTripThroughUbl()
        {
            var created = new DespatchFactory().Create();
            Assert.Equal(2, created.Count);
            foreach (var despatch in created)
            {
                string xml = despatch.SerializeF();
                var root = XDocument.Parse(xml).Root;
                Assert.Equal(XName.Get("DespatchAdvice", "urn:oasis:names:specification:ubl:schema:xsd:DespatchAdvice-2"), root.Name);
                Assert.Equal(despatch.ID.Value, root.Element(XName.Get("ID", Ns.Cbc)).Value);

                var read = Despatch.DespatchAdviceType.DeserializeF(xml);
                Assert.Equal(despatch.ID.Value, read.ID.Value);
                Assert.Equal(despatch.UUID.Value, read.UUID.Value);
                // The builder dates each despatch today.
                Assert.Equal(DateTime.Today, read.IssueDate.Value);
                Assert.Equal("3230512384", read.DespatchSupplierParty.Party.PartyIdentification[0].ID.Value);
                Assert.Equal("VKN", read.DeliveryCustomerParty.Party.PartyIdentification[0].ID.schemeID);
                Assert.Equal("96 TTT 69", read.Shipment.ShipmentStage[0].TransportMeans.RoadTransport.LicensePlateID.Value);
                // Each despatch has 10 lines, and the tenth has a quantity of 900.
                Assert.Equal(10, read.DespatchLine.Length);
                Assert.Equal(900m, read.DespatchLine[9].DeliveredQuantity.Value);
            }
            // With start 7, the second despatch gets number 8, padded to nine digits after the
            // serial and year.
            Assert.Equal("ABC" + DateTime.Now.Year + "000000008", created[1].ID.Value);
        }

        [Fact]
        public void UblFiles_KeepWhatTheirClassesDoNotHoldButNotWhatTheObjectDropped()
        {
            // Shape compares element names and attributes but not text, so the changed UUID does
            // not alter the shape; AssertRoundTrip checks it separately.
            AssertRoundTrip<Despatch.DespatchAdviceType>("despatch.xml", (d, uuid) => d.UUID.Value = uuid);
            AssertRoundTrip<Invoice.InvoiceType>("invoice.xml", (d, uuid) => d.UUID.Value = uuid);
            AssertRoundTrip<Receipt.ReceiptAdviceType>("receiptadvice.xml", (d, uuid) => d.UUID.Value = uuid);

            // what the object removed or cleared stays out
            var despatch = Despatch.DespatchAdviceType.DeserializeF(System.IO.File.ReadAllText(System.IO.Path.Combine("Data", "despatch.xml")));
            // Keeping one line, nulling a reference and clearing an attribute must each drop the
            // matching XML from the output.
            despatch.DespatchLine = despatch.DespatchLine.Take(1).ToArray();
            despatch.OrderReference = null;
            despatch.Shipment.ShipmentStage[0].TransportMeans.RoadTransport.LicensePlateID.schemeID = null;
            var written = XDocument.Parse(despatch.SerializeF()).Root;
            Assert.Single(written.Elements(XName.Get("DespatchLine", Ns.Cac)));
            Assert.Empty(written.Elements(XName.Get("OrderReference", Ns.Cac)));
            Assert.Null(written.Descendants(XName.Get("LicensePlateID", Ns.Cbc)).Single().Attribute("schemeID"));
            // The Note's languageID comes from the source file and must still be written.
            Assert.Equal("tr", written.Element(XName.Get("Note", Ns.Cbc)).Attribute("languageID").Value);
        }

        /// <summary>
        /// The document is read into its class, its UUID is changed, and it is written back. Equal
        /// shapes mean no element or attribute was lost or added, and the UUID check proves edits
        /// reach the output.
        /// </summary>
        static void AssertRoundTrip<T>(string file, Action<T, string> setUuid) where T : UblDocument<T>
        {
            var source = XDocument.Load(System.IO.Path.Combine("Data", file));
            var document = UblDocument<T>.DeserializeF(source.ToString());
            string uuid = Guid.NewGuid().ToString();
            setUuid(document, uuid);
            var output = XDocument.Parse(document.SerializeF());
            Assert.Equal(Shape(source), Shape(output));
            Assert.Equal(uuid, output.Root.Element(XName.Get("UUID", Ns.Cbc)).Value);
        }

        /// <summary>Each element's name and its attributes (namespace declarations aside), in document order.</summary>
        static List<string> Shape(XDocument ubl)
        {
            // Names include the namespace URI, not the prefix, and attributes are sorted. Prefix
            // choice, attribute order and namespace declarations therefore do not affect the
            // comparison.
            return ubl.Root.DescendantsAndSelf().Select(e => e.Name + string.Concat(e.Attributes().Where(a => !a.IsNamespaceDeclaration)
                .OrderBy(a => a.Name.ToString()).Select(a => " " + a.Name + "=" + a.Value))).ToList();
        }

        [Fact]
        public void InvoiceTestObjects_RoundTripThroughUbl()
        {
            var invoice = new InvoiceFactory().Create().Single();
            // A plain XmlSerializer is used instead of SerializeF, so the class must also work
            // with standard serialization.
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Invoice.InvoiceType));
            var text = new System.IO.StringWriter();
            serializer.Serialize(text, invoice);
            Assert.Equal(XName.Get("Invoice", "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2"), XDocument.Parse(text.ToString()).Root.Name);

            var read = (Invoice.InvoiceType)serializer.Deserialize(new System.IO.StringReader(text.ToString()));
            Assert.Equal(invoice.ID.Value, read.ID.Value);
            Assert.Equal(invoice.UUID.Value, read.UUID.Value);
            Assert.Equal("Örnek Tedarikçi A.Ş.", read.AccountingSupplierParty.Party.PartyName.Name.Value);
            Assert.Equal("3230512384", read.AccountingCustomerParty.Party.PartyIdentification[0].ID.Value);
            Assert.Equal(23600m, read.LegalMonetaryTotal.PayableAmount.Value);
            Assert.Equal(18m, read.InvoiceLine.Single().TaxTotal.TaxSubtotal[0].Percent.Value);
            // The embedded attachment must come back with the same bytes.
            Assert.Equal(invoice.AdditionalDocumentReference[0].Attachment.EmbeddedDocumentBinaryObject.Value, read.AdditionalDocumentReference[0].Attachment.EmbeddedDocumentBinaryObject.Value);
        }
    }
}
