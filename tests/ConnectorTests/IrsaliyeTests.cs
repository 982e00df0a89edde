/*
 * Tests the e-İrsaliye connector with two App.config accounts, Sender and Receiver. Despatches are
 * copies of files in Data with fresh IDs and UUIDs, either loaded as drafts or sent to the
 * Receiver. Results are checked through the lists the Test_ methods return, the files they write
 * under Env.Work, and the lines they log into Env.Log, which tests empty with ClearLog just before
 * the call they check. Several Test_ methods look up fixed IDs or UUIDs on their own, so some
 * tests load documents under exactly those values first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using ConnectorClientSampleCommon.ZalmezoIrsaliyeService;
using CurrentZALMEZOConnectorClientLibrary;
using Xunit;

namespace ConnectorTests
{
    /// <summary>
    /// The e-İrsaliye jobs of EIrsaliyeZALMEZOConnectorLibrary against the stand-in service.
    /// </summary>
    public class IrsaliyeTests
    {
        static readonly XNamespace Cac = elbelia.common.Ubltr.Ns.Cac, Cbc = elbelia.common.Ubltr.Ns.Cbc;

        /// <summary>Sends count despatches from the Sender to the Receiver account; gives their IDs and UUIDs.</summary>
        static List<(string Id, string Uuid)> SendToReceiver(int count)
        {
            string dir = Env.NewFolder();
            // Each despatch gets an ID in the "ANS" series and a new UUID, kept together so
            // callers can address the despatch either way.
            var despatches = Enumerable.Range(0, count).Select(i => (Id: Env.NewId("ANS"), Uuid: Guid.NewGuid().ToString())).ToList();
            var files = despatches.Select(d => Path.GetFileName(Env.Prepare("despatch.xml", dir, d.Id, d.Uuid))).ToArray();
            // createUUID: false keeps the UUIDs written into the files, so the returned UUIDs
            // match the ones the service stores. Any message box during sending fails the test.
            Assert.Empty(Env.CloseBoxes(() => Env.Irsaliye("Sender").SendDespatchMultiple(dir, files, createUUID: false)));
            return despatches;
        }

        /// <summary>
        /// Document contents come back as UTF-8 bytes.
        /// </summary>
        static string Text(byte[] content)
        {
            return Encoding.UTF8.GetString(content);
        }

        [Fact]
        public void Session_OpensClosesAndRefusesAWrongPassword()
        {
            var connector = Env.Irsaliye("Sender");
            // Closing the open session returns 0.
            Assert.Equal(0, connector.ZALMEZOCloseSession());
            Env.ClearLog();
            connector.Test_GetDespatch();
            // Once the session is closed, listing despatches does not throw; the connector logs
            // the request error with the session fault instead.
            Assert.Contains(Env.Log, l => l.StartsWith("requestError XML:") && l.Contains("Aktif Session bulunamadi"));

            var wrong = new EIrsaliyeZALMEZOConnectorLibrary(Env.Url("EIrsaliye")) { ZALMEZOLogin = Env.Setting("SenderUser"), ZALMEZOPassw = "yanlis" };
            // A wrong password returns the fault text in place of a session ID.
            Assert.Equal("Kullanıcı adı veya şifre hatalı", wrong.ZALMEZOGetSession());
        }

        [Fact]
        public void SendDespatchMultiple_SendsEachFileOutAndToTheReceiver()
        {
            string dir = Env.NewFolder();
            string[] ids = { Env.NewId("SND"), Env.NewId("SND") };
            var files = ids.Select(id => Path.GetFileName(Env.Prepare("despatch.xml", dir, id, Guid.NewGuid().ToString()))).ToArray();
            var sender = Env.Irsaliye("Sender");
            // Here createUUID keeps its default, unlike SendToReceiver.
            Assert.Empty(Env.CloseBoxes(() => sender.SendDespatchMultiple(dir, files)));

            var sent = sender.Test_GetDespatch(limit: 100);
            // The Receiver account sees the same despatches in its incoming list.
            var received = Env.Irsaliye("Receiver").Test_GetDespatch(direction: "IN", limit: 100);
            foreach (string id in ids)
            {
                // Each sent despatch shows status "201" on the Sender side.
                Assert.Equal("201", sent.Single(d => d.ID == id).HEADER.STATUS);
                var despatch = received.Single(d => d.ID == id);
                // The tuple holds the sender and receiver tax numbers and the sending alias.
                Assert.Equal(("3230512384", "1234567801", "urn:mail:defaultgb@edmbilisim.com.tr"), (despatch.HEADER.SENDER, despatch.HEADER.RECEIVER, despatch.HEADER.FROM));
            }
        }

        [Fact]
        public void LoadDespatchMulti_LoadsDraftsAndNumbersThemWhenAsked()
        {
            string id = Env.NewId("LOD");
            string file = Env.Prepare("despatch.xml", Env.NewFolder(), id, Guid.NewGuid().ToString());
            var sender = Env.Irsaliye("Sender");
            // The same file is loaded three times as drafts under the same ID, so three LOAD
            // entries carry that ID.
            sender.Test_LoadDespatchMultiTest(file, 3);
            Assert.Equal(3, sender.Test_GetDespatch(limit: 100).Count(d => d.ID == id && d.HEADER.STATUS == "LOAD"));

            // With numbering on load, the service replaces the ID with a new one in the "NUM"
            // series for each of the three copies.
            sender.Test_LoadDespatchMultiTest(file, 3, generateDespatchNumberOnLoad: true, serialRequested: "NUM");
            // limit: 3 takes the first three entries of the list, so the check expects the three
            // just numbered to come first.
            var numbered = sender.Test_GetDespatch(true, limit: 3);
            Assert.Equal(3, numbered.Select(d => d.ID).Distinct().Count());
            // The numbers follow the same pattern as Env.NewId: serial, year, nine digits.
            Assert.All(numbered, d => Assert.Matches("^NUM" + DateTime.Now.Year + @"\d{9}$", d.ID));
            // The stored content is rewritten to carry the assigned number, not the file's
            // original ID.
            Assert.Contains("<cbc:ID>" + numbered[0].ID + "</cbc:ID>", Text(numbered[0].CONTENT.Value));
        }

        [Fact]
        public void GetDespatch_WritesTheListAndEachContentType()
        {
            string id = Env.NewId("GET"), uuid = Guid.NewGuid().ToString();
            var sender = Env.Irsaliye("Sender");
            // despatchUUID makes the draft load under the UUID written into the file.
            sender.Test_LoadDespatchMultiTest(Env.Prepare("despatch.xml", Env.NewFolder(), id, uuid), despatchUUID: uuid);

            // Each call rewrites "GetDespatch - List.txt" in Env.Work, one tab-separated key=value
            // line per despatch, so the check reads the current type's list.
            foreach (string type in new[] { "XML", "ZIP", "PDF" })
            {
                Assert.Equal(id, sender.Test_GetDespatch(true, uuid, type).Single().ID);
                Assert.StartsWith("UUID=" + uuid + "\tID=" + id + "\tSTATUS=LOAD\tSTATUS_DESCRIPTION=TASLAK\tFROM=urn:mail:defaultgb@edmbilisim.com.tr",
                    File.ReadAllText(Path.Combine(Env.Work, "GetDespatch - List.txt")));
            }
            // Content files go to Env.Work, not to the test's folder, named by ID with the
            // extension of their type.
            Assert.Equal(id, XDocument.Load(Path.Combine(Env.Work, id + ".xml")).Root.Element(Cbc + "ID").Value);
            using (var zip = ZipFile.OpenRead(Path.Combine(Env.Work, id + ".zip")))
            using (var entry = new StreamReader(zip.GetEntry(id + ".xml").Open()))
                Assert.Contains(uuid, entry.ReadToEnd());
            string pdf = File.ReadAllText(Path.Combine(Env.Work, id + ".pdf"));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains(id, pdf);

            Env.ClearLog();
            // An unknown UUID gives an empty list and a "0 adet, OK" log line, not a fault.
            Assert.Empty(sender.Test_GetDespatch(uuid: Guid.NewGuid().ToString()));
            Assert.Contains("0 adet, OK", Env.Log);
        }

        [Fact]
        public void GetDespatchStatus_LogsTheStatusOfItsDespatchOrTheFault()
        {
            // Test_GetDespatchStatus(null) queries this UUID by itself, as the logged fault below
            // shows.
            const string uuid = "406d6ee2-a549-46d6-8891-b5cab81b3cae";
            Env.ClearLog();
            Env.Irsaliye("Receiver").Test_GetDespatchStatus(null);
            // The Receiver account has no despatch with this UUID, so the connector logs the
            // not-found fault.
            Assert.Contains(Env.Log, l => l.StartsWith("requestError XML:") && l.Contains("İrsaliye bulunamadı: " + uuid));

            var sender = Env.Irsaliye("Sender");
            // Loading a Sender draft under the same UUID makes the status query succeed.
            sender.Test_LoadDespatchMultiTest(Env.Prepare("despatch.xml", Env.NewFolder(), Env.NewId("STA"), uuid), despatchUUID: uuid);
            Env.ClearLog();
            sender.Test_GetDespatchStatus(null);
            Assert.Contains("Ok LOAD (TASLAK)", Env.Log);
        }

        [Fact]
        public void MarkDespatch_MarksItsDespatchesAndFaultsOnAnUnknownOne()
        {
            var sender = Env.Irsaliye("Sender");
            string dir = Env.NewFolder();
            // These are the IDs the mark methods look up, so each is loaded as a draft first.
            foreach (string id in new[] { "ARD2020000000001", "ZALMEZO2015000000037", "ZALMEZO2015000000038", "ZALMEZO2015000000039" })
                sender.Test_LoadDespatchMultiTest(Env.Prepare("despatch.xml", dir, id, Guid.NewGuid().ToString()));
            Env.ClearLog();
            sender.Test_MarkDespatch_asRead();
            sender.Test_MarkDespatch_asUnread();
            // Log must equal this exact sequence, so any extra or missing line fails the test.
            Assert.Equal(new[] { "MARK Despatch test...", "Ok", "Ok2", "UNMARK Despatch test...", "Ok" }, Env.Log);

            Env.ClearLog();
            Env.Irsaliye("Receiver").Test_MarkDespatch_asRead();
            // The Receiver account has none of these documents, so marking logs a not-found fault
            // for the first ID.
            Assert.Contains(Env.Log, l => l.Contains("Belge bulunamadı: ARD2020000000001"));
        }

        [Fact]
        public void ArchiveDespatch_TakesThemOutOfTheListAndDeArchiveBringsThemBack()
        {
            // The archive methods act on this UUID and on the fixed ID below, so both drafts are
            // loaded under those values.
            const string uuid = "63e00f3b-5741-430d-b43a-7e4e0ae8021d";
            var sender = Env.Irsaliye("Sender");
            string dir = Env.NewFolder();
            sender.Test_LoadDespatchMultiTest(Env.Prepare("despatch.xml", dir, "YSN2017000000004", Guid.NewGuid().ToString()));
            sender.Test_LoadDespatchMultiTest(Env.Prepare("despatch.xml", dir, Env.NewId("ARC"), uuid), despatchUUID: uuid);
            // The count covers both drafts, matched by fixed ID or by UUID, across up to 1000
            // listed despatches.
            Func<int> listed = () => sender.Test_GetDespatch(limit: 1000).Count(d => d.ID == "YSN2017000000004" || d.UUID == uuid);

            Assert.Equal(2, listed());
            sender.Test_ArchiveDespatch();
            Assert.Equal(0, listed());
            sender.Test_DeArchiveDespatch();
            Assert.Equal(2, listed());
        }

        [Fact]
        public void SendDespatchResponseWithServerSign_AnswersEachReceivedDespatch()
        {
            var despatches = SendToReceiver(3);
            var receiver = Env.Irsaliye("Receiver");
            // The three answers are accept, reject and partial accept, each addressing a despatch
            // by UUID.
            receiver.Test_SendDespatchResponseWithServerSign_KABUL(despatches[0].Uuid);
            receiver.Test_SendDespatchResponseWithServerSign_RED(despatches[1].Uuid);
            receiver.Test_SendDespatchResponseWithServerSign_KISMIKABUL(despatches[2].Uuid);

            var sent = Env.Irsaliye("Sender").Test_GetDespatch(limit: 100);
            // Each Sender-side status description must follow the same order as the despatches.
            Assert.Equal(new[] { "KABUL EDİLDİ.", "RED EDİLDİ", "KISMEN KABUL EDİLDİ." }, despatches.Select(d => sent.Single(s => s.UUID == d.Uuid).HEADER.STATUS_DESCRIPTION));
            // Contents are downloaded and parsed, so the answers can be matched by the despatch ID
            // they reference.
            var answers = receiver.Test_GetDespatchResponse(downloadcontent: true).Select(a => XDocument.Parse(Text(a.CONTENT.Value)).Root).ToList();
            var red = answers.Single(a => a.Element(Cac + "DespatchDocumentReference").Element(Cbc + "ID").Value == despatches[1].Id);
            // The rejection carries its reason on the receipt line.
            Assert.Equal("COK FENA RED EDERIZ", red.Element(Cac + "ReceiptLine").Element(Cbc + "RejectReason").Value);
            Assert.Single(answers, a => a.Element(Cac + "DespatchDocumentReference").Element(Cbc + "ID").Value == despatches[2].Id);

            Env.ClearLog();
            // Passing an ID where a UUID is expected makes the lookup fail, and the connector logs
            // the not-found text with that ID.
            receiver.Test_SendDespatchResponseWithServerSign_KABUL(despatches[0].Id);
            Assert.Contains(Env.Log, l => l.Contains("Gelen irsaliye bulunamadı: " + despatches[0].Id));
        }

        [Fact]
        public void SendDespatchUblResponse_StoresTheReceiptAdviceOfTheDespatch()
        {
            var despatch = SendToReceiver(1)[0];
            var receiver = Env.Irsaliye("Receiver");
            // The receipt advice is given by full path, resolved from the Data folder.
            receiver.Test_SendDespatchUblResponse(despatch.Uuid, "KABUL", Path.GetFullPath(Path.Combine("Data", "receiptadvice.xml")));

            var answer = receiver.Test_GetDespatchResponse(downloadcontent: true).Select(a => XDocument.Parse(Text(a.CONTENT.Value)).Root)
                .Single(a => a.Element(Cac + "DespatchDocumentReference").Element(Cbc + "ID").Value == despatch.Uuid);
            Assert.Equal(despatch.Id, answer.Element(Cac + "AdditionalDocumentReference").Element(Cbc + "ID").Value);
            Assert.Equal("100", answer.Element(Cac + "ReceiptLine").Element(Cbc + "ReceivedQuantity").Value);
            Assert.Equal("1234567801", answer.Element(Cac + "DeliveryCustomerParty").Descendants(Cbc + "ID").First().Value);
            Assert.Equal("3230512384", answer.Element(Cac + "DespatchSupplierParty").Descendants(Cbc + "ID").First().Value);
            // Sending the UBL response also sets the Sender-side status description of the
            // despatch.
            Assert.Equal("KABUL EDİLDİ.", Env.Irsaliye("Sender").Test_GetDespatch(uuid: despatch.Uuid).Single().HEADER.STATUS_DESCRIPTION);
        }

        [Fact]
        public void GetDespatchResponse_WritesTheListAndTheContentFiles()
        {
            var despatch = SendToReceiver(1)[0];
            var receiver = Env.Irsaliye("Receiver");
            // The IDs listed before answering let the new answer be picked out. Single fails if
            // more than one new answer appears.
            var before = receiver.Test_GetDespatchResponse().Select(a => a.ID).ToList();
            receiver.Test_SendDespatchResponseWithServerSign_KABUL(despatch.Uuid);

            var answer = receiver.Test_GetDespatchResponse(true, "ZIP").Single(a => !before.Contains(a.ID));
            // The list file has one tab-separated key=value line per answer, including the GIB
            // status code and the two aliases.
            Assert.Contains("UUID=" + answer.UUID + "\tID=" + answer.ID + "\tGIB_STATUS_CODE=1300\tFROM=urn:mail:defaultpk@alici.example\tTO=urn:mail:defaultgb@edmbilisim.com.tr",
                File.ReadAllText(Path.Combine(Env.Work, "GetDespatchResponse - List.txt")));
            // The ZIP holds one entry, named by the answer ID, that references the despatch ID.
            using (var zip = ZipFile.OpenRead(Path.Combine(Env.Work, answer.ID + ".zip")))
            using (var entry = new StreamReader(zip.GetEntry(answer.ID + ".xml").Open()))
                Assert.Contains("<cbc:ID>" + despatch.Id + "</cbc:ID>", entry.ReadToEnd());
        }

        [Fact]
        public void MarkDespatchResponse_MarksItsAnswers()
        {
            var despatch = SendToReceiver(1)[0];
            // The answers are sent through a direct WCF client logged in as the Receiver, with one
            // session header reused for both calls.
            var client = new EIrsaliyeZALMEZOPortClient(new BasicHttpBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(Env.Url("EIrsaliye")));
            var login = new LoginRequest { REQUEST_HEADER = new REQUEST_HEADERType(), USER_NAME = Env.Setting("ReceiverUser"), PASSWORD = Env.Setting("ReceiverPassword") };
            var header = new REQUEST_HEADERType { SESSION_ID = client.Login(login).SESSION_ID };
            string dir = Env.NewFolder();
            // These are the IDs the response mark methods look up. Prepare writes each into a copy
            // of the receipt advice template.
            foreach (string id in new[] { "IRSsadlkfjhaps", "IRSaefaefr" })
            {
                var content = new base64Binary { Value = File.ReadAllBytes(Env.Prepare("receiptadvice.xml", dir, id, Guid.NewGuid().ToString())) };
                client.SendDespatchUblResponse(new SendDespatchResponseRequest { REQUEST_HEADER = header, DESPATCHUBLRESPONSE = new[] { new DESPATCHUBLRESPONSE { UUID = despatch.Uuid, CONTENT = content } } });
            }

            var receiver = Env.Irsaliye("Receiver");
            Env.ClearLog();
            receiver.Test_MarkDespatchResponse_asRead();
            receiver.Test_MarkDespatchResponse_asUnread();
            // Log must equal this exact sequence, as with the despatch marks.
            Assert.Equal(new[] { "MARK DespatchResponse test...", "Ok", "Ok2", "UNMARK DespatchResponse test...", "Ok" }, Env.Log);
        }
    }
}
