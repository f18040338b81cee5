using System;
using com.syvoto.DTOs.Configuration;
using com.syvoto.configuration;

namespace com.syvoto.exceptions
{
    public class CruxApplicationErrorManager
    {
        /// <summary>
        /// Looks up configured error details by name or code and returns them unchanged.
        /// </summary>
        public static ErrorInformation GetApplicationError(String NameOrCode)
        {
            ErrorInformation o = CruxConfigurationManager.GetErrorInformation(NameOrCode);
            return o;
        }

        /// <summary>
        /// Replaces only ErrorDescription. The other fields stay as configured. The change is
        /// written onto the object the configuration lookup returned.
        /// </summary>
        public static ErrorInformation GetApplicationError(String NameOrCode, String DescriptionToOverride)
        {
            ErrorInformation o = CruxConfigurationManager.GetErrorInformation(NameOrCode);
            o.ErrorDescription = DescriptionToOverride;
            return o;
        }

    }
}
