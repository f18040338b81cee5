/*
 * Exception carrying the message given for a failed password check.
 */
using System;

namespace com.syvoto.configuration.PasswordManager
{
    public class PasswordException : System.Exception
    {
        public PasswordException(string errorMessage) : base(errorMessage)
        {
            
        }
    }
}
