/*
 * Notification error type; its constructor only forwards to CruxException, which fills the details
 * from configuration.
 */
using System;

namespace com.syvoto.exceptions
{
    public class CruxNotificationException : CruxException
    {
        public CruxNotificationException(String Message, String ErrorCode)
            : base(Message, ErrorCode)
        {

        }
    }
}
