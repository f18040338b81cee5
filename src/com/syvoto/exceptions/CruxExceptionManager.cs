/*
 * Factory methods build database and notification exceptions from a code alone, taking both
 * message and code from the configured entry.
 */
using System;
using com.syvoto.DTOs.Configuration;

namespace com.syvoto.exceptions
{
	public class CruxExceptionManager
	{
        public static CruxDatabaseException CreateNewDatabaseException(String ErrorCode)
        {
            ErrorInformation errorInformation = com.syvoto.exceptions.CruxApplicationErrorManager.GetApplicationError(ErrorCode);
            // The exception constructor looks the code up again, this time using the code returned
            // by the first lookup rather than the argument.
            return new CruxDatabaseException(errorInformation.ErrorDescription, errorInformation.ErrorNameOrCode);
        }
        public static CruxNotificationException CreateNewNotificationException(String ErrorCode)
        {
            ErrorInformation errorInformation = com.syvoto.exceptions.CruxApplicationErrorManager.GetApplicationError(ErrorCode);
            return new CruxNotificationException(errorInformation.ErrorDescription, errorInformation.ErrorNameOrCode);
        }
	}
}
