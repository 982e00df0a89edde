/*
 * Adds two static string arrays beside BaseEntity's shared session ID.
 */
namespace ConnectorClientSampleCommon.Entities
{
    public class InvoiceEntity : BaseEntity
    {
        public static string[] invoiceStatusElements { get; set; }
        public static string[] invoiceElements { get; set; }
    }
}
