/*
 * Builds the FullName, UserName and Password tag values for a forgotten-password mail and passes
 * them to MailMan under the ForgotPassword action, which fills that action's configured subject
 * and template.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;

namespace com.syvoto.notifications
{
    public class CreateForgotPasswordNotification
    {
        public void SendForgotPasswordNotificationToUser(string fullName, string RandomPassword, string userName)
        {
            List<KeyValuePair<string, string>> tagAndValues = new List<KeyValuePair<string, string>>();
            tagAndValues.Add(new KeyValuePair<string, string>("FullName", fullName));
            tagAndValues.Add(new KeyValuePair<string, string>("UserName", userName));
            tagAndValues.Add(new KeyValuePair<string, string>("Password", RandomPassword));
            List<string> receipients = new List<string>();
            // The user name itself is the only recipient, so it must be a valid mail address, or
            // adding it to MailMessage.To in MailMan.FormMail throws.
            receipients.Add(userName);
            MailMan.SendMail("ForgotPassword",tagAndValues,receipients);
        }
    }
}
