/*
 * Holds six static string properties and one static Exception property; being static, each has a
 * single value shared by every reader and writer in the process.
 */
using System;

namespace ConnectorClientSampleCommon.Entities
{
    public class ControlEntity
    {
        public static string loginEnter { get; set; }
        public static string checkUserEnter { get; set; }
        public static string sendInvoiceEnter { get; set; }
        public static string invoiceStatusEnter { get; set; }
        public static string getInvoiceEnter { get; set; }
        public static string gibUserListEnter { get; set; }
        public static Exception ifHaveError { get; set; }
    }
}
