/*
 * Links a notification state id to a state name and a workflow name.
 */
namespace com.syvoto.web.wrokflows.DTOs
{
    public class NotificationStateInfo
    {
        public long NotificationStateId { get; set; }

        public string StateName { get; set; }

        public string WorkflowName { get; set; }
    }
}
