/*
 * Holds a single static session ID shared by all derived entities.
 */
namespace ConnectorClientSampleCommon.Entities
{
    public class BaseEntity
    {
        public static string sessionID { get; set; }
    }
}
