/*
 * Holds a notification mode's id, name and interval, the interval kept as text.
 */
namespace com.syvoto.web.wrokflows.DTOs
{
    public class NotificationModeInfo
    {
        public long NotificationModeId { get; set; }

        public string ModeName { get; set; }

        public string NotificationInterval { get; set; }
    }
}
