/*
 * Changes the password of a user whose password has expired. ResetPassword runs its checks in
 * order and saves only when all pass, then redirects to the login page. First the new and
 * confirmed passwords must be equal and the current password must authenticate. Next, when
 * SavePreviousPasswords is on, the new password must not match a recent saved one, and it must
 * pass the password manager's policy. Each failed check puts an error record on the view and stops
 * the chain, so nothing is saved and no redirect happens.
 */
using System;
using com.syvoto.views;
using com.syvoto.BusinessFacades;
using com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.configuration;
using com.syvoto.security;
using com.syvoto.exceptions;
using com.syvoto.configuration.PasswordManager;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.configuration.FeatureManager;

namespace com.syvoto.controllers
{
    public class ResetPasswordAfterPasswordExpiredController
    {
        /// <summary>
        /// Supplies the user name and the current, new and confirmed passwords, and receives
        /// ErrorDetails.
        /// </summary>
        private IResetPasswordAfterPasswordExpired _view;
        public ResetPasswordAfterPasswordExpiredController(IResetPasswordAfterPasswordExpired view)
        {
            _view = view;
        }
        public void NavigateToLoginPage()
        {
            NavigationController.OpenView("Login");
        }
        public void ResetPassword()
        {
            // Set only after a successful save, so the login redirect happens only on success.
            bool IsDone = false;
            if (PasswordConfirmationOk())
            {
                if (IsCurrentPasswordMatched())
                {
                    // A false result has already put error 912 on the view, so no else branch is
                    // needed here. This check runs outside the try, so an exception thrown inside
                    // it is not turned into error 101.
                    if (ValidatePasswordWithLastSavedPassword())
                    {

                        try
                        {
                            IPasswordManager PasswordManager = PasswordManagerFactory.GetPasswordManager();
                            // A policy failure raises PasswordException and becomes error 103 with
                            // its message. Any other failure, from validation or saving, is logged
                            // with its stack trace and shown as error 101.
                            PasswordManager.ValidatePassword(_view.NewPassword);
                            SaveNewPassword();
                            IsDone = true;
                        }
                        catch (com.syvoto.configuration.PasswordManager.PasswordException Ex)
                        {
                            _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("103", Ex.Message);
                        }
                        catch (Exception Ex)
                        {
                            ApplicationLogger.LogApplicationMessage(Ex.Message, ApplicationLogType.Error, Ex.StackTrace);
                            _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", Ex.Message);
                        }
                    }
                }
                else
                {
                    // This error is read through the configuration manager, not the application
                    // error manager used by the other branches.
                    _view.ErrorDetails = CruxConfigurationManager.GetErrorInformation("914");
                }
            }
            else
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("802");

            if (IsDone)
                NavigateToLoginPage();
        }

        private bool IsCurrentPasswordMatched()
        {
           
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();

            if (securityManager.AuthenticateUser(_view.UserName, _view.CurrentPassWord))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Passes the configured storage type, the history count and the SavePreviousPasswords flag
        /// to the facade, which performs the reset. A non-numeric NumberOfSavedPassword makes
        /// Convert.ToInt32 throw, and ResetPassword reports that as error 101.
        /// </summary>
        private void SaveNewPassword()
        {
            PasswordFacade PasswordAdmin = new PasswordFacade();
            
            PasswordStorageType passwordStorageType = CruxConfigurationManager.GetPasswordStorageType();
            int NoOfSavedPasswords = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("NumberOfSavedPassword").Value);
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
            bool ValidatePreviousPasswords = featureManager.IsFeatureSupported("SavePreviousPasswords");
            PasswordAdmin.ResetPassword(_view.UserName, _view.NewPassword, passwordStorageType, NoOfSavedPasswords, ValidatePreviousPasswords);
            
        }
        /// <summary>
        /// Returns true without any check when SavePreviousPasswords is off. Otherwise the new
        /// password is compared against the last NumberOfSavedPassword saved passwords. On a match,
        /// the placeholders in the error record are filled, the record is set on the view, and the
        /// method returns false.
        /// </summary>
        private bool ValidatePasswordWithLastSavedPassword()
        {
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
            if (featureManager.IsFeatureSupported("SavePreviousPasswords"))
            {
                int NoOfSavedPasswords = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("NumberOfSavedPassword").Value);
                PasswordFacade PasswordAdmin = new PasswordFacade();
                PasswordStorageType passwordStorageType = CruxConfigurationManager.GetPasswordStorageType();
                if (PasswordAdmin.IsPasswordUsedBefore(_view.NewPassword, _view.UserName, passwordStorageType, NoOfSavedPasswords))
                {
                    com.syvoto.DTOs.Configuration.ErrorInformation ErrorInfo = CruxApplicationErrorManager.GetApplicationError("912");
                    // Example: with NumberOfSavedPassword 5, "{0}" in all four texts becomes "5".
                    // The fetched record is changed in place.
                    ErrorInfo.ShortDescription = ErrorInfo.ShortDescription.Replace("{0}", Convert.ToString(NoOfSavedPasswords));
                    ErrorInfo.ErrorDescription = ErrorInfo.ErrorDescription.Replace("{0}", Convert.ToString(NoOfSavedPasswords));
                    ErrorInfo.RecommendedAction = ErrorInfo.RecommendedAction.Replace("{0}", Convert.ToString(NoOfSavedPasswords));
                    ErrorInfo.ProbableCause = ErrorInfo.ProbableCause.Replace("{0}", Convert.ToString(NoOfSavedPasswords));
                    _view.ErrorDetails = ErrorInfo;
                    return false;
                }
                else
                    return true;
            }
           return true;
        }
        private bool PasswordConfirmationOk()
        {
            // Plain string comparison; two null values count as equal, so the check passes.
            if (_view.NewPassword != _view.ConfirmedNewPassword)
                return false;
            return true;
        }
    }
}
