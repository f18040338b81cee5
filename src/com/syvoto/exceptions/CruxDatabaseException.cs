/*
 * Database error type; all detail lookup happens in the CruxException base constructor.
 */
using System;

namespace com.syvoto.exceptions
{
    public class CruxDatabaseException : CruxException
    {
        public CruxDatabaseException(String Message, String ErrorCode)
            : base(Message, ErrorCode)
        {

        }
    }
}
