/*
 * Builds the FullName, UserName and Password tag values for a new account and sends them through
 * MailMan under the CreateUser action, which supplies the subject and template text.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;

namespace com.syvoto.notifications
{
    public class CreateUserNotification
    {
        public void SendCreateUserNotificationToUser(UserInformation user, string RandomPassword)
        {
            List<KeyValuePair<string, string>> tagAndValues = new List<KeyValuePair<string, string>>();
            tagAndValues.Add(new KeyValuePair<string, string>("FullName", user.FullName));
            tagAndValues.Add(new KeyValuePair<string, string>("UserName", user.UserName));
            tagAndValues.Add(new KeyValuePair<string, string>("Password", RandomPassword));
            List<string> receipients = new List<string>();
            // Mail goes to the stored email address, while the user name only fills the UserName
            // tag.
            receipients.Add(user.UserEmailAddress);
            MailMan.SendMail("CreateUser", tagAndValues, receipients);
        }
    }
}
