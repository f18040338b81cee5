using System;
using com.syvoto.DTOs.Configuration;

namespace com.syvoto.exceptions
{
	public class CruxExceptionManager
	{
        /// <summary>
        /// Builds the exception but does not throw it. Callers must throw the returned value.
        /// </summary>
        public static CruxDatabaseException CreateNewDatabaseException(String ErrorCode)
        {
            // The configured description becomes the message. The configured name or code, not the
            // argument, is passed on for the second lookup in the constructor.
            ErrorInformation e = com.syvoto.exceptions.CruxApplicationErrorManager.GetApplicationError(ErrorCode);
            CruxDatabaseException e1 = new CruxDatabaseException(e.ErrorDescription, e.ErrorNameOrCode);
            return e1;
        }
        public static CruxNotificationException CreateNewNotificationException(String ErrorCode)
        {
            ErrorInformation e = com.syvoto.exceptions.CruxApplicationErrorManager.GetApplicationError(ErrorCode);
            CruxNotificationException e1 = new CruxNotificationException(e.ErrorDescription, e.ErrorNameOrCode);
            return e1;
        }
	}
}
