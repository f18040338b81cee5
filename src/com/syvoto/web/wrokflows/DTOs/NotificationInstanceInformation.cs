/*
 * Describes one user notification for a workflow instance and state, with its subject, body and a
 * flag saying whether it was sent.
 */
namespace com.syvoto.web.wrokflows.DTOs
{
    public class NotificationInstanceInformation
    {
        public int UserNotificationID { get; set; }

        public string UserName { get; set; }

  
        public int WorkflowInstanceID { get; set; }

  
        public string WorkflowName { get; set; }


        public string StateName { get; set; }

 
        public string NotificationSubject { get; set; }

  
        public string NotificationBody { get; set; }

  
        public bool NotificationSent { get; set; }
    }
}
