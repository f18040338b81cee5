/*
 * Static helpers for the user screens. One exposes the configured password storage type. The other
 * saves a user through the user facade, passing that storage type and whether the
 * SavePreviousPasswords feature is on.
 */
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.DTOs;
using com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.configuration.FeatureManager;

namespace com.syvoto.controllers.Administration
{
    public class UserController
    {
        public static PasswordStorageType GetPasswordStorageType()
        {
            return CruxConfigurationManager.GetPasswordStorageType();
        }

        public static void SaveUser(UserInformation userInformation)
        {
            UserFacade UF = new UserFacade();
            PasswordStorageType PST = CruxConfigurationManager.GetPasswordStorageType();

            IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
            bool IsOldPasswordLogChallengeChecked = FM.IsFeatureSupported("SavePreviousPasswords");
            UF.SaveUser(userInformation, PST, IsOldPasswordLogChallengeChecked);
        }
    }

    
}
