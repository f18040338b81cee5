/*
 * Looks up error details by name or code through the configuration manager, optionally replacing
 * the description on the returned ErrorInformation before handing it back.
 */
using System;
using com.syvoto.DTOs.Configuration;
using com.syvoto.configuration;

namespace com.syvoto.exceptions
{
    public class CruxApplicationErrorManager
    {
        public static ErrorInformation GetApplicationError(String NameOrCode)
        {
            return CruxConfigurationManager.GetErrorInformation(NameOrCode);
        }

        public static ErrorInformation GetApplicationError(String NameOrCode, String DescriptionToOverride)
        {
            ErrorInformation errorInformation = CruxConfigurationManager.GetErrorInformation(NameOrCode);
            // Only ErrorDescription is replaced; the other fields keep their configured values.
            errorInformation.ErrorDescription = DescriptionToOverride;
            return errorInformation;
        }

    }
}
