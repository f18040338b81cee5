/*
 * Describes one mail notification action by its name, subject, template file and Notify flag, plus
 * the EmailNotificationInformation it sends with. The constructor sets the strings to empty. The
 * nested settings object exists from construction until a caller replaces it, possibly with null.
 */
namespace com.syvoto.configuration.DTOs
{
    public class EmailNotificationActionInformation
    {
        public string ActionName { get; set; }
        public string MailSubject { get; set; }
        public bool Notify { get; set; }
        public string NotificationTemplateFile { get; set; }

        private EmailNotificationInformation _EmailNotificationInformation = new EmailNotificationInformation();

        public EmailNotificationActionInformation()
        {
            NotificationTemplateFile = "";
            MailSubject = "";
            ActionName = "";
        }

        public EmailNotificationInformation EmailNotificationInformation
        {
            get { return _EmailNotificationInformation; }
            set { _EmailNotificationInformation = value; }
        }
    }
}
