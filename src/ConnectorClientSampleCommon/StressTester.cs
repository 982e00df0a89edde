/*
 * Wraps one worker's invoice-sending call for stress tests. A caller builds an instance with an
 * index and, optionally, a ManualResetEvent, then runs ThreadPoolCallbackNoLimit. That method
 * sends the given invoice files through the supplied library object, stores the returned string in
 * result and signals the event if one was given.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using CurrentZALMEZOConnectorClientLibrary;
using elbelia.common;


namespace ConnectorClientSampleCommon
{
    /// <summary>
    /// Stress Test
    /// </summary>
    public class StressTester
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public StressTester(int index, ManualResetEvent doneevent)
        {
            this.index = index;
            this.doneevent = doneevent;
            logger.Info("thread {0} initialized", index);
        }

        /// <summary>
        /// This overload leaves doneevent null, so the callback never signals; a caller must not
        /// wait on an event for this instance.
        /// </summary>
        public StressTester(int index)
        {
            this.index = index;
            logger.Info("thread {0} initialized", index);
        }

        public int index { get; set; }
        public string result { get; set; }
        public ManualResetEvent doneevent { get; set; }
        public int threadCount { get; set; }

        public void ThreadPoolCallbackNoLimit(string invoiceFindPath,  string[] invoiceFileName, CurrentZALMEZOConnectorClientLibrary.EFaturaZALMEZOConnectorLibrary testerParam, 
            Object threadContext)
        {
            logger.Info("thread {0} started", index);
            // The library object is passed in per call rather than owned here, so workers may
            // share one instance or each get their own.
            result = testerParam.SendInvoiceMultiple(invoiceFindPath, invoiceFileName);
            logger.Info("thread {0} result: {1}", index, result);
            // Set runs only after result is assigned, so a waiter woken by the event can read
            // result; if SendInvoiceMultiple throws, Set is not reached.
            if (doneevent != null)
                doneevent.Set();
        }
    }
}
