/*
 * Holds static process-wide state: two arrays of GIBUSER records, an action name, a long
 * millisecond count and an error detail text.
 */
using System;
using ConnectorClientSampleCommon.ZalmezoService;

namespace ConnectorClientSampleCommon.Entities
{
    public class CustomEntity
    {
        public static GIBUSER[] vknUser { get; set; }
        public static GIBUSER[] gibUserList { get; set; }
        public static String ActionName { get; set; }
        public static long ActionElapsedMs { get; set; }
        public static String ResponseErrorDetail { get; set; }
    }
}
