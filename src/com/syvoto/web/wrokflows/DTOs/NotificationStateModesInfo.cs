/*
 * Pairs a user name with a notification state id and a mode id, under its own id.
 */
namespace com.syvoto.web.wrokflows.DTOs
{
    public class NotificationStateModesInfo
    {
        public long NotificationStateModeId { get; set; }

        public string UserName { get; set; }

        public long NotificationStateId { get; set; }

        public long NotificationModeId { get; set; }
    }
}
