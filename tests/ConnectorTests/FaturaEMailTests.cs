/*
 * Tests the e-Fatura connector and the e-mail connector with the App.config Sender account. Fatura
 * and EMail only build connectors, so each test opens its own session when it needs one. Invoices
 * come from copies of Data/invoice.xml made by Env.Prepare. The tests check the connectors' return
 * values, the message boxes recorded by Env.CloseBoxes, and, for StressTester, the mailbox read
 * through a separate WCF client.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ConnectorClientSampleCommon;
using ConnectorClientSampleCommon.Entities;
using ConnectorClientSampleCommon.ZalmezoMessageService;
using CurrentZALMEZOConnectorClientLibrary;
using Xunit;

namespace ConnectorTests
{
    /// <summary>
    /// The e-Fatura connector through StressTester, and the jobs of EMailZALMEZOConnectorLibrary, against the stand-in.
    /// </summary>
    public class FaturaEMailTests
    {
        /// <summary>
        /// No session is opened here; callers call ZALMEZOGetSession themselves, and the
        /// session-fault test depends on that.
        /// </summary>
        static EFaturaZALMEZOConnectorLibrary Fatura()
        {
            return new EFaturaZALMEZOConnectorLibrary(Env.Url("EFatura")) { ZALMEZOLogin = Env.Setting("SenderUser"), ZALMEZOPassw = Env.Setting("SenderPassword") };
        }

        /// <summary>
        /// The password is a parameter so that a test can log in with a wrong one.
        /// </summary>
        static EMailZALMEZOConnectorLibrary EMail(string password)
        {
            return new EMailZALMEZOConnectorLibrary(Env.Url("EMail")) { ZALMEZOLogin = Env.Setting("SenderUser"), ZALMEZOPassw = password };
        }

        [Fact]
        public void StressTester_SendsTheInvoicesFromEachThread()
        {
            var fatura = Fatura();
            Assert.Matches("^[0-9a-f-]{36}$", fatura.ZALMEZOGetSession());
            string dir = Env.NewFolder();
            string[] ids = { Env.NewId("STR"), Env.NewId("STR") };
            // There is one unsignalled event per ID. WaitAll below passes only if every
            // StressTester sets the event it was given.
            var events = ids.Select(id => new ManualResetEvent(false)).ToArray();
            var testers = events.Select((done, i) => new StressTester(i, done)).ToArray();
            for (int i = 0; i < ids.Length; i++)
            {
                var files = new[] { Path.GetFileName(Env.Prepare("invoice.xml", dir, ids[i], Guid.NewGuid().ToString())) };
                // Copying the tester into a local makes each work item capture its own tester.
                // Reading testers[i] inside the lambda would use i after the loop, when it equals
                // 2 and is out of range.
                var tester = testers[i];
                // Both work items share one connector and therefore one session.
                ThreadPool.QueueUserWorkItem(context => tester.ThreadPoolCallbackNoLimit(dir, files, fatura, context));
            }

            // WaitAll returns false if either tester has not finished within 60 seconds.
            Assert.True(WaitHandle.WaitAll(events, TimeSpan.FromSeconds(60)));
            Assert.All(testers, t => Assert.StartsWith("OK ", t.result));
            // The mailbox is read through a separate client with HTTPS transport security, which
            // logs in on its own.
            var client = new EMessageZALMEZOPortClient(new BasicHttpBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(Env.Url("EMail")));
            var login = new LoginRequest { REQUEST_HEADER = new REQUEST_HEADERType(), USER_NAME = Env.Setting("SenderUser"), PASSWORD = Env.Setting("SenderPassword") };
            var mails = client.GetEMail(new GetEMailRequest { REQUEST_HEADER = new REQUEST_HEADERType { SESSION_ID = client.Login(login).SESSION_ID } });
            // Single fails if an ID has no mail or more than one. Each sent invoice must yield
            // exactly one mail with the expected receiver.
            foreach (string id in ids)
                Assert.Equal(("1234567801", "Örnek Alıcı Ticaret Ltd. Şti."), mails.Where(m => m.DOCUMENT_ID == id).Select(m => (m.COMPANY_TAX_NUMBER, m.COMPANY_NAME)).Single());
        }

        [Fact]
        public void SendInvoiceMultiple_WithoutASession_GivesTheSessionFault()
        {
            string dir = Env.NewFolder();
            string file = Path.GetFileName(Env.Prepare("invoice.xml", dir, Env.NewId("NOS"), Guid.NewGuid().ToString()));
            // No session was opened, so the returned text begins with the service's session fault.
            Assert.StartsWith("Aktif Session bulunamadi", Fatura().SendInvoiceMultiple(dir, new[] { file }));
        }

        [Fact]
        public void GetSession_GivesASessionOrShowsTheFault()
        {
            string session = null;
            // A working login shows no box and returns the session GUID.
            Assert.Empty(Env.CloseBoxes(() => session = EMail(Env.Setting("SenderPassword")).ZALMEZOGetSession()));
            Assert.Matches("^[0-9a-f-]{36}$", session);

            var wrong = EMail("yanlis");
            var boxes = Env.CloseBoxes(() => session = wrong.ZALMEZOGetSession());
            // A failed login returns an empty string and shows one box captioned with
            // ZALMEZOMessageSystemCaption.
            Assert.Equal("", session);
            Assert.Equal(wrong.ZALMEZOMessageSystemCaption, boxes.Single().Split('|')[0]);
            // ResponseErrorDetail is static and holds the raw fault XML. The assembly-wide
            // DisableTestParallelization keeps other tests from changing it before these checks.
            Assert.Contains("<REQUEST_ERRORType", CustomEntity.ResponseErrorDetail);
            Assert.Contains("Kullanıcı adı veya şifre hatalı</ERROR_LONG_DES>", CustomEntity.ResponseErrorDetail);
        }

        [Fact]
        public void CloseSession_EndsTheSessionThenShowsTheFault()
        {
            var email = EMail(Env.Setting("SenderPassword"));
            // closed starts at 1, so a call that never ran would fail the 0 check.
            int closed = 1;
            Assert.Empty(Env.CloseBoxes(() => { email.ZALMEZOGetSession(); closed = email.ZALMEZOCloseSession(); }));
            Assert.Equal(0, closed);

            // Closing the already ended session returns -1 and shows a box with the session fault.
            var boxes = Env.CloseBoxes(() => closed = email.ZALMEZOCloseSession());
            Assert.Equal(-1, closed);
            Assert.Contains("Aktif Session bulunamadi", boxes.Single());
        }

        [Fact]
        public void GetEMail_LogsInByItselfAndShowsEachInvoiceEMail()
        {
            string dir = Env.NewFolder();
            string[] ids = { Env.NewId("EML"), Env.NewId("EML") };
            var fatura = Fatura();
            fatura.ZALMEZOGetSession();
            // Two invoices are sent first so that GetEMail has mails to show for these IDs.
            Assert.StartsWith("OK ", fatura.SendInvoiceMultiple(dir, ids.Select(id => Path.GetFileName(Env.Prepare("invoice.xml", dir, id, Guid.NewGuid().ToString()))).ToArray()));

            // The e-mail connector gets no ZALMEZOGetSession call, so GetEMail must log in by
            // itself.
            int read = 1;
            var boxes = Env.CloseBoxes(() => read = EMail(Env.Setting("SenderPassword")).GetEMail());
            Assert.Equal(0, read);
            // The first box has an empty caption and gives the timing. Each later box describes
            // one mail.
            Assert.StartsWith("|GetInvoice Total second:", boxes[0]);
            Assert.All(boxes.Skip(1), b => Assert.Contains("Document Type: INVOICE", b));
            foreach (string id in ids)
                Assert.Contains("Supplier Tax Number: 3230512384", boxes.Single(b => b.Contains("Document Id: " + id)));
        }
    }
}
