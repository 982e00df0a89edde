/*
 * Adds five static string properties beside the inherited session ID; each holds text, compressed
 * included, and is shared process-wide.
 */
namespace ConnectorClientSampleCommon.Entities
{
    public class LoginEntity : BaseEntity
    {
        public static string actionDate { get; set; }
        public static string applicationName { get; set; }
        public static string channelName { get; set; }
        public static string compressed { get; set; }
        public static string hostName { get; set; }
    }
}
