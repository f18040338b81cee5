/*
 * Carries one application log entry as plain get/set properties over private fields: an integer
 * ID, message text, a type-or-source label, a stack trace and a timestamp. No property checks or
 * changes the value it stores.
 */
using System;

namespace com.syvoto.DTOs
{
    public class ApplicationLogMessageInformation
    {
        private int _MessageID;
        private string _MessageText;
        private string _MessageTypeOrSource;
        private string _MessageStackTrace;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, the same as the field's default, so an unset
        /// timestamp reads as that minimum rather than the current time.
        /// </summary>
        private DateTime _MessageDateTime = new DateTime();

        public int MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        public string MessageText
        {
            get { return _MessageText; }
            set { _MessageText = value; }
        }

        public string MessageTypeOrSource
        {
            get { return _MessageTypeOrSource; }
            set { _MessageTypeOrSource = value; }
        }

        public string MessageStackTrace
        {
            get { return _MessageStackTrace; }
            set { _MessageStackTrace = value; }
        }

        public DateTime MessageDateTime
        {
            get { return _MessageDateTime; }
            set { _MessageDateTime = value; }
        }
    }
}
