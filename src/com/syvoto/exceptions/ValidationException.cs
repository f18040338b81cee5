/*
 * Validation error type; the base constructor loads the details for the given code.
 */
using System;

namespace com.syvoto.exceptions
{
    public class ValidationException : CruxException
    {
        public ValidationException(String Message, String ErrorCode)
            : base(Message, ErrorCode)
        {

        }
    }
}
