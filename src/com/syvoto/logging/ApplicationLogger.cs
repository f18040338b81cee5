/*
 * A static entry point fills a DTO with the text, log type, stack trace and current time, then
 * hands it to the facade. The facade inserts one row per call before this method returns.
 */
using System;

namespace com.syvoto.logging
{
    public class ApplicationLogger
    {
        public static void LogApplicationMessage(string messagetext, Enums.ApplicationLogType applicationlogtype, string stacktrace)
        {
            //Create Applicaiton Log Message
            //Save to  database

            ApplicationLogMessageFacade applicationMessageFacade = new ApplicationLogMessageFacade();

            DTOs.ApplicationLogMessageInformation applicationLogMessage = new DTOs.ApplicationLogMessageInformation();

            applicationLogMessage.MessageText = messagetext;
            // Stores the member name, e.g. Security gives "Security"; a value outside the enum
            // stores its digits instead.
            applicationLogMessage.MessageTypeOrSource = applicationlogtype.ToString();
            applicationLogMessage.MessageStackTrace = stacktrace;
            // Local server time, not UTC.
            applicationLogMessage.MessageDateTime = DateTime.Now;
            applicationMessageFacade.AddApplicationLogMessage(applicationLogMessage);
        }
    }
}
