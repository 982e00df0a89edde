/*
 * Static helpers shared by the connector tests. The static constructor sends every NLog message
 * into an in-memory target, which the tests read and empty through Log and ClearLog. It also
 * creates the working folder named by the "Path" app setting. Settings and service URLs come from
 * App.config, and Irsaliye returns a connector whose login has already been checked. NewId,
 * NewFolder and Prepare give each test fresh document numbers, folders and copies of the files
 * under Data dated today. CloseBoxes runs code that may show message boxes, closing and recording
 * each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CurrentZALMEZOConnectorClientLibrary;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace ConnectorTests
{
    /// <summary>
    /// The settings of App.config, what the library logged, the test documents and the message boxes.
    /// </summary>
    public static class Env
    {
        static readonly XNamespace Cbc = elbelia.common.Ubltr.Ns.Cbc;
        /// <summary>
        /// The "${message}" layout keeps only the message text, with no level, time or logger
        /// columns, so tests can match log lines such as "Ok" directly.
        /// </summary>
        static readonly MemoryTarget memory = new MemoryTarget { Layout = "${message}" };
        /// <summary>
        /// Random is not safe for concurrent calls, so NewId takes a lock on this instance before
        /// each use.
        /// </summary>
        static readonly Random random = new Random();

        static Env()
        {
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(memory);
            // Replacing the configuration applies to the whole process, so every logger in the
            // library now writes into memory.
            NLog.LogManager.Configuration = config;
            // CreateDirectory does nothing if the folder already exists, so repeated runs reuse
            // it.
            Directory.CreateDirectory(Work);
        }

        public static string Work
        {
            // A relative "Path" setting is resolved against the current directory each time the
            // property is read.
            get { return Path.GetFullPath(ConfigurationManager.AppSettings["Path"]); }
        }

        public static string Setting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static string Url(string service)
        {
            // The setting is followed directly by the service name, with no separator inserted
            // between them.
            return Setting("ZalmezoUrl") + service;
        }

        public static List<string> Log
        {
            // The copy is taken under the lock, so the caller gets a snapshot that later logging
            // cannot change.
            get { lock (memory.Logs) return memory.Logs.ToList(); }
        }

        public static void ClearLog()
        {
            lock (memory.Logs) memory.Logs.Clear();
        }

        /// <summary>An e-İrsaliye connector logged in as the Sender or the Receiver account.</summary>
        public static EIrsaliyeZALMEZOConnectorLibrary Irsaliye(string account)
        {
            var connector = new EIrsaliyeZALMEZOConnectorLibrary(Url("EIrsaliye")) { ZALMEZOLogin = Setting(account + "User"), ZALMEZOPassw = Setting(account + "Password") };
            // A working login returns a 36-character GUID of lowercase hex and hyphens. A failed
            // one returns the fault text instead, which makes this assert fail.
            Assert.Matches("^[0-9a-f-]{36}$", connector.ZALMEZOGetSession());
            return connector;
        }

        public static string NewId(string serial)
        {
            // The ID is the serial, then the four-digit year, then nine zero-padded digits in
            // 0..999999999. For example, "STR" with 42 gives "STR", the year, "000000042". The
            // digits are random, so uniqueness is likely but not guaranteed.
            lock (random) return serial + DateTime.Now.Year + random.Next(1000000000).ToString("D9");
        }

        public static string NewFolder()
        {
            // A GUID-named subfolder of Work keeps each test's files apart from every other
            // test's.
            return Directory.CreateDirectory(Path.Combine(Work, Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>Writes a copy of a test document into dir with the given ID and UUID, dated today.</summary>
        public static string Prepare(string dataFile, string dir, string id, string uuid)
        {
            // The template is read from the relative Data folder.
            var ubl = XDocument.Load(Path.Combine("Data", dataFile));
            // ID and UUID must be direct children of the root, or Element returns null and the
            // assignment throws.
            ubl.Root.Element(Cbc + "ID").Value = id;
            ubl.Root.Element(Cbc + "UUID").Value = uuid;
            // Every IssueDate at any depth is reset, nested document references included.
            foreach (var date in ubl.Descendants(Cbc + "IssueDate"))
                date.Value = DateTime.Today.ToString("yyyy-MM-dd");
            string path = Path.Combine(dir, id + ".xml");
            // XDocument.ToString leaves out the XML declaration, so the written file has none.
            File.WriteAllText(path, ubl.ToString());
            return path;
        }

        /// <summary>Runs the action, closing each message box that it shows; gives "caption|text" of each.</summary>
        public static List<string> CloseBoxes(Action action)
        {
            var shown = new List<string>();
            // A Windows Forms timer ticks only while this thread pumps messages, as a modal
            // message box does inside action, so boxes are caught while they are open.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The forms are copied first, because Close removes each one from OpenForms during
                // the loop.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    // The private field is read only if the form's type has it; otherwise text is
                    // null and the entry ends with "|".
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                    shown.Add(form.Text + "|" + text);
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing in finally stops the timer even when action throws, so no later forms
                // are closed by it.
                timer.Dispose();
            }
            return shown;
        }
    }
}
