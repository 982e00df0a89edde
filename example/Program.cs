/*
 * Runs each of three connector libraries once from the command line, using one base URL, user and
 * password for all three. For e-İrsaliye it sets the despatch document's issue date to today,
 * saves that copy in the configured output folder, and loads and sends it. For e-Fatura it passes
 * the invoice file to one StressTester work item and waits for it to finish. For e-Mail it calls
 * GetEMail while a timer closes any open forms. Each connector opens its own session before use.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ConnectorClientSampleCommon;
using CurrentZALMEZOConnectorClientLibrary;
using elbelia.common.Ubltr.DespatchAdvice21;

namespace Example
{
    /// <summary>
    /// Uses the connectors once each: e-İrsaliye, e-Fatura through StressTester, e-Mail.
    /// Usage: Example.exe BASEURL USER PASSWORD [DESPATCH.xml] [INVOICE.xml]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than three arguments the program prints usage to standard error and exits
            // with code 2.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: Example.exe BASEURL USER PASSWORD [DESPATCH.xml] [INVOICE.xml]");
                return 2;
            }
            // TrimEnd then adding "/" leaves exactly one trailing slash, so "base//" and "base"
            // both become "base/" before a service name such as "EIrsaliye" is appended.
            string url = args[0].TrimEnd('/') + "/", user = args[1], password = args[2];
            // The optional fourth argument replaces despatch.xml next to the executable.
            // GetFullPath makes the path absolute, so GetFileName and GetDirectoryName give usable
            // parts later.
            string despatchFile = Path.GetFullPath(args.Length > 3 ? args[3] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "despatch.xml"));
            string invoiceFile = Path.GetFullPath(args.Length > 4 ? args[4] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "invoice.xml"));
            // The "Path" app setting must be present. CreateDirectory creates the folder if it is
            // missing and returns it unchanged if it already exists.
            string output = Directory.CreateDirectory(ConfigurationManager.AppSettings["Path"]).FullName;

            // e-İrsaliye: today's copy of the despatch, loaded as a draft, then sent.
            var irsaliye = new EIrsaliyeZALMEZOConnectorLibrary(url + "EIrsaliye") { ZALMEZOLogin = user, ZALMEZOPassw = password };
            Console.WriteLine("e-İrsaliye session: " + irsaliye.ZALMEZOGetSession());
            try
            {
                var despatch = DespatchAdviceType.DeserializeF(File.ReadAllText(despatchFile));
                despatch.IssueDate.Value = DateTime.Today;
                string todaysDespatch = Path.Combine(output, Path.GetFileName(despatchFile));
                File.WriteAllText(todaysDespatch, despatch.SerializeF());
                // Loading takes the full path of the copy, while sending takes the folder and a
                // list of bare file names.
                irsaliye.Test_LoadDespatchMultiTest(todaysDespatch);
                irsaliye.SendDespatchMultiple(output, new[] { Path.GetFileName(todaysDespatch) });
                foreach (var item in irsaliye.Test_GetDespatch())
                    Console.WriteLine($"despatch ID={item.ID} UUID={item.UUID} STATUS={item.HEADER.STATUS} {item.HEADER.STATUS_DESCRIPTION}");
            }
            finally
            {
                // The finally block closes the session even when reading, loading or sending
                // throws.
                irsaliye.ZALMEZOCloseSession();
            }

            // e-Fatura: one StressTester thread sends the invoice.
            var fatura = new EFaturaZALMEZOConnectorLibrary(url + "EFatura") { ZALMEZOLogin = user, ZALMEZOPassw = password };
            Console.WriteLine("e-Fatura session: " + fatura.ZALMEZOGetSession());
            var done = new ManualResetEvent(false);
            // Main waits on the event handed to the tester, so it blocks until the tester sets it.
            var tester = new StressTester(1, done);
            ThreadPool.QueueUserWorkItem(context => tester.ThreadPoolCallbackNoLimit(Path.GetDirectoryName(invoiceFile), new[] { Path.GetFileName(invoiceFile) }, fatura, context));
            done.WaitOne();
            // The result is read only after WaitOne returns.
            Console.WriteLine("stress result: " + tester.result);

            // e-Mail: the invoice e-mails, one message box each; each box closes itself after two seconds.
            var email = new EMailZALMEZOConnectorLibrary(url + "EMail") { ZALMEZOLogin = user, ZALMEZOPassw = password };
            Console.WriteLine("e-Mail session: " + email.ZALMEZOGetSession());
            // This timer raises Tick on the message loop, so it fires while a message box pumps
            // messages inside GetEMail. The using block disposes it once GetEMail returns.
            using (var timer = new System.Windows.Forms.Timer { Interval = 2000 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The open forms are copied into an ArrayList first, because closing a form
                    // removes it from Application.OpenForms while the loop is still enumerating
                    // it.
                    foreach (Form box in new ArrayList(Application.OpenForms))
                        box.Close();
                };
                timer.Start();
                email.GetEMail();
            }
            email.ZALMEZOCloseSession();
            return 0;
        }
    }
}
