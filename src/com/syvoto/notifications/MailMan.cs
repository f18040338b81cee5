/*
 * Sends templated notification mail over SMTP using per-action settings from
 * CruxConfigurationManager. SendMail looks up the action, stops unless notifications are enabled,
 * then configures an SmtpClient and sends what FormMail builds. FormMail fills the configured
 * subject and a template file's text by replacing each [Key] placeholder with its value. The
 * public string-based Replace overloads load the settings themselves and return filled text
 * without sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.configuration.DTOs;
using com.syvoto.configuration;
using System.Net.Mail;
using System.Net;
using System.Web;
using System.IO;

namespace com.syvoto.notifications
{
    public class MailMan
    {
        /// <summary>
        /// When notifications are switched off nothing is sent and no error is raised; the using
        /// blocks dispose the message and client even if Send throws.
        /// </summary>
        public static void SendMail(string ActionName, List<KeyValuePair<string, string>> TagsAndValues, List<string> Receipients)
        {
            EmailNotificationActionInformation emailNotificationInformation = CruxConfigurationManager.GetEmailNotificationSettings(ActionName);
            if (OkToSendEmail(emailNotificationInformation))
            {
                string smtpServer = emailNotificationInformation.EmailNotificationInformation.SmtpServer;
                string userName = emailNotificationInformation.EmailNotificationInformation.UserName;
                string password = emailNotificationInformation.EmailNotificationInformation.EmailPassword;
                string fromAddress = emailNotificationInformation.EmailNotificationInformation.FromAddress;
                bool useSsl = emailNotificationInformation.EmailNotificationInformation.UseSSL;
                int port = emailNotificationInformation.EmailNotificationInformation.Port;

                using (SmtpClient smtp = new SmtpClient(smtpServer))
                {
                    smtp.Credentials = new NetworkCredential(userName, password);
                    smtp.Port = port;
                    smtp.EnableSsl = useSsl;

                    using (MailMessage message = FormMail(fromAddress, Receipients, TagsAndValues, emailNotificationInformation))
                    {
                        smtp.Send(message);
                    }
                }
            }
        }

        /// <summary>
        /// Sends nothing itself: the caller owns the returned MailMessage and must dispose it, as
        /// SendMail does.
        /// </summary>
        public static MailMessage FormMail(string FromAddress, List<string> Receipients, List<KeyValuePair<string, string>> TagsAndValues, EmailNotificationActionInformation emailNotificationActionInformation)
        {
            string subject = ReplaceTagsInSubject(TagsAndValues, emailNotificationActionInformation);
            string body = ReplaceTagsInBody(TagsAndValues, emailNotificationActionInformation);

            MailAddress from = new MailAddress(FromAddress);
            MailMessage message = new MailMessage();
            // The same SendInHtml flag makes ReplaceTagsInBody HTML-encode values, so the body
            // format and its escaping stay in step.
            message.IsBodyHtml = emailNotificationActionInformation.EmailNotificationInformation.SendInHtml;
            foreach (string address in Receipients)
            {
                message.To.Add(address);
            }
            message.From = from;
            message.Subject = subject;
            message.Body = body;
            return message;
        }

        /// <summary>
        /// Both the per-action Notify and the shared settings' Notify must be true; either one
        /// false disables the mail.
        /// </summary>
        private static bool OkToSendEmail(EmailNotificationActionInformation emailNotificationActionInformation)
        {
            return emailNotificationActionInformation.Notify && emailNotificationActionInformation.EmailNotificationInformation.Notify;
        }

        private static string ReplaceTagsInSubject(List<KeyValuePair<string, string>> TagsAndValues, EmailNotificationActionInformation notificationInformation)
        {
            string subject = notificationInformation.MailSubject;
            foreach (KeyValuePair<string, string> TagAndValue in TagsAndValues)
            {
                // Tags are replaced in list order without encoding; for example, subject "Welcome
                // [FullName]" with FullName=Ann becomes "Welcome Ann", and a value containing a
                // later pair's tag gets replaced again.
                subject = subject.Replace(Constants.PlaceHolderOpenBracket + TagAndValue.Key + Constants.PlaceHolderClosingBracket, TagAndValue.Value);
            }
            return subject;
        }

        /// <summary>
        /// Fetches the action's settings and delegates to the private overload, which rereads the
        /// template file on every call.
        /// </summary>
        public static string ReplaceTagsInBody(List<KeyValuePair<string, string>> TagsAndValues, string ActionName)
        {
            EmailNotificationActionInformation notificationInformation = CruxConfigurationManager.GetEmailNotificationSettings(ActionName);
            return ReplaceTagsInBody(TagsAndValues, notificationInformation);
        }

        public static string ReplaceTagsInSubject(List<KeyValuePair<string, string>> TagsAndValues, string ActionName)
        {
            EmailNotificationActionInformation notificationInformation = CruxConfigurationManager.GetEmailNotificationSettings(ActionName);
            return ReplaceTagsInSubject(TagsAndValues, notificationInformation);
        }

        private static string ReplaceTagsInBody(List<KeyValuePair<string, string>> TagsAndValues, EmailNotificationActionInformation emailNotificationInformation)
        {
            string FullPath = GetTemplatePath(emailNotificationInformation);
            string body = File.ReadAllText(FullPath);
            bool sendInHtml = emailNotificationInformation.EmailNotificationInformation.SendInHtml;

            foreach (KeyValuePair<string, string> TagAndValue in TagsAndValues)
            {
                // For HTML mail a value such as a<b becomes a&lt;b, so its characters show as text
                // rather than being read as markup.
                string value = sendInHtml ? WebUtility.HtmlEncode(TagAndValue.Value) : TagAndValue.Value;
                body = body.Replace(Constants.PlaceHolderOpenBracket+TagAndValue.Key+Constants.PlaceHolderClosingBracket, value);
            }
            return body;
        }

        /// <summary>
        /// Builds appPath/TemplateFolder/file and maps it to disk with Server.MapPath, which relies
        /// on HttpContext.Current, so bodies can only be formed during a web request.
        /// </summary>
        private static string GetTemplatePath(EmailNotificationActionInformation notificationInformation)
        {
            string AppRelativePath = CruxConfigurationManager.GetApplicationPath() + "/" +
                notificationInformation.EmailNotificationInformation.TemplateFolder +
                "/" + notificationInformation.NotificationTemplateFile;
            return HttpContext.Current.Server.MapPath(AppRelativePath);
        }
    }
}
