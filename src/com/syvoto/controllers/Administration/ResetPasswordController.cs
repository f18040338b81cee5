/*
 * Changes a user's password: the signed-in user's own, or another user's when the security manager
 * authorizes it. On first load it sets two view flags and checks authorization. ResetPassword runs
 * a chain of checks in a fixed order: authorization, confirmation match, current password for a
 * change of one's own password, and reuse against the saved password history. Only after those
 * does it apply the password manager's rules and store the new password. Success clears the
 * first-login flag in session and navigates to a view chosen by whether the user changed their own
 * password.
 */
using System;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.configuration.PasswordManager;
using com.syvoto.DTOs.Configuration;
using com.syvoto.exceptions;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.views.Administration;
using com.syvoto.DTOs;

namespace com.syvoto.controllers.Administration
{
    public class ResetPasswordController
    {
        private IResetPassword _view;

        public ResetPasswordController(IResetPassword view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            if(!IsPostBack)
            {
                CheckValidity();
            }
        }

        private void CheckValidity()
        {
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            SessionData CurrentSessionData = new SessionData();
            var UF = new UserFacade();
            ForgotPasswordFacade FF = new ForgotPasswordFacade();
            UserInformation CurrentUser = CurrentSessionData.CurrentUser;
            UserInformation UserToEdit = SM.GetUser(this._view.UserID);
            //here you need to diable the control. otherwise User can introduce many holes while looking at
            // the drop downs used. one of the major holes is that when a user is first logging in , he can change
            // someone elses password by passing some other elseses id. that is dangerous. if the user logs in the first time,
            // the userid should not matter to the page. he should be directly allowed to chnage the password.
            // we need some way to stop the tampering with the password.
            if (CurrentUser.UserID == this._view.UserID)
            {
                this._view.EnableDisableControl = true;
            }
            else
            {
                this._view.EnableDisableControl = false;
            }

            // The security question list is loaded only on a first-time login for a user with no
            // stored security answer. SaveNewPassword tests the same condition to decide whether
            // the chosen question and answer are saved with the password.
            if (CurrentSessionData.IsFirstTimeLogin && string.IsNullOrEmpty(UserToEdit.SecurityAnswer))
            {
                this._view.EnableDisableControlForFirstTimer = true;
                this._view.SecurityQuestionList = FF.GetAllSecurityQuestions();
            }
            else
            {
                this._view.EnableDisableControlForFirstTimer = false;
            }

            if (!SM.IsUserAuthorizedToChangePassword(CurrentUser, UserToEdit))
            {
                NavigationController.OpenErrorPage("805");
            }
        }

        public void ResetPassword()
        {
            bool IsPasswordChanged = false;
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            // Authorization is checked again here on the postback, not only when the page first
            // loads.
            if (!SM.IsUserAuthorizedToChangePassword(new SessionData().CurrentUser, SM.GetUser(this._view.UserID)))
            {
                NavigationController.OpenErrorPage("805");
            }

            // Each failed check puts its own error on the view and leaves IsPasswordChanged false,
            // so no redirect happens. ValidatePasswordWithLastSavedPassword sets its error itself
            // before returning false.
            if(this.PasswordConfirmationOk())
            {
                if(this.IsCurrentPasswordMatched())
                {
                    if (ValidatePasswordWithLastSavedPassword())
                    {
                        try
                        {
                            IPasswordManager pm = PasswordManagerFactory.GetPasswordManager();
                            // The password manager's rules apply only after the confirmation,
                            // current-password and history checks have passed. A PasswordException
                            // from them becomes error 103 with its message, and SaveNewPassword is
                            // never called.
                            pm.ValidatePassword(this._view.NewPassword);
                            SaveNewPassword();
                            IsPasswordChanged = true;

                            // The first-login flag is cleared only after a successful save, so a
                            // failed attempt keeps the first-login security question step.
                            SessionData CurrentSessionData = new SessionData();
                            CurrentSessionData.IsFirstTimeLogin = false;
                        }
                        catch (PasswordException pex)
                        {
                            this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("103", pex.Message);
                        }
                        catch (System.Exception ex)
                        {
                            ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Application, ex.StackTrace);
                            this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
                        }
                    }
                }
                else
                {
                    //Current Password doesn't match
                    this._view.ErrorDetails = CruxConfigurationManager.GetErrorInformation("906");
                }
            }
            else
            {
                this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("802");
            }

            if(IsPasswordChanged)
            {
                RedirectToRelevantView();
            }
        }

        /// <summary>
        /// When password history is enabled, the new password is compared with the last N stored
        /// passwords of the user, where N comes from the NumberOfSavedPassword setting. On a match,
        /// every {0} in the four text fields of error 912 is replaced by N. With N = 5, for
        /// example, each {0} becomes 5. When the feature is off, the check always passes.
        /// </summary>
        private bool ValidatePasswordWithLastSavedPassword()
        {
            IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
            if (FM.IsFeatureSupported("SavePreviousPasswords"))
            {
                int NumberOfHistoryPasswordsToCheckAgainst = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("NumberOfSavedPassword").Value);
                PasswordFacade PF = new PasswordFacade();
                PasswordStorageType PST = CruxConfigurationManager.GetPasswordStorageType();
                if (PF.IsPasswordUsedBefore(this._view.NewPassword, this._view.UserID, PST, NumberOfHistoryPasswordsToCheckAgainst))
                {
                    ErrorInformation Error = CruxApplicationErrorManager.GetApplicationError("912");
                    Error.ShortDescription = Error.ShortDescription.Replace("{0}", Convert.ToString(NumberOfHistoryPasswordsToCheckAgainst));
                    Error.ErrorDescription = Error.ErrorDescription.Replace("{0}", Convert.ToString(NumberOfHistoryPasswordsToCheckAgainst));
                    Error.RecommendedAction = Error.RecommendedAction.Replace("{0}", Convert.ToString(NumberOfHistoryPasswordsToCheckAgainst));
                    Error.ProbableCause = Error.ProbableCause.Replace("{0}", Convert.ToString(NumberOfHistoryPasswordsToCheckAgainst));
                    this._view.ErrorDetails = Error;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // dont check anything. just return true
                return true;
            }
        }

        /// <summary>
        /// Only a change of one's own password requires the current password, which is checked by
        /// authenticating the signed-in user's name with it. When the target is another user, this
        /// check passes without any current password.
        /// </summary>
        private bool IsCurrentPasswordMatched()
        {
            SessionData CurrentSessionData = new SessionData();
            UserInformation CurrentUser = CurrentSessionData.CurrentUser;
            if (CurrentUser.UserID == this._view.UserID)
            {
                ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
                if (SM.AuthenticateUser(CurrentUser.UserName, this._view.CurrentPassWord))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Users who changed their own password go to Administration. Otherwise the user list opens
        /// for the company of the edited user, found through the user facade.
        /// </summary>
        public void RedirectToRelevantView()
        {
            UserFacade UF = new UserFacade();
            UserInformation UserToEdit = UF.GetUser(this._view.UserID);
            SessionData CurrentSessionData = new SessionData();
            if (this._view.UserID == CurrentSessionData.CurrentUser.UserID)
            {
                NavigationController.OpenView("Administration");
            }
            else
            {
                NavigationController.OpenView("ManageUsers", UserToEdit.CompanyID);
            }

        }

        /// <summary>
        /// The history count and feature switch are read here as well and handed to the facade with
        /// the storage type. The first-login branch mirrors the condition in CheckValidity and also
        /// stores the selected security question and answer. The other branch resets only the
        /// password.
        /// </summary>
        private void SaveNewPassword()
        {
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            UserInformation User = SM.GetUser(this._view.UserID);
            PasswordFacade PF = new PasswordFacade();
            PasswordStorageType PST = CruxConfigurationManager.GetPasswordStorageType();
            IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
            bool IsOldPasswordLogChallengeChecked = FM.IsFeatureSupported("SavePreviousPasswords");
            int NumberOfHistoryPasswordsToCheckAgainst = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("NumberOfSavedPassword").Value);

            SessionData CurrentSessionData = new SessionData();
            if (CurrentSessionData.IsFirstTimeLogin && string.IsNullOrEmpty(User.SecurityAnswer))
            {
                PF.ResetPassword(this._view.UserID, this._view.NewPassword, PST, this._view.SelectedSecurityQuestionId, this._view.Answer, NumberOfHistoryPasswordsToCheckAgainst, IsOldPasswordLogChallengeChecked);
            }
            else
            {
                PF.ResetPassword(this._view.UserID, this._view.NewPassword, PST, NumberOfHistoryPasswordsToCheckAgainst, IsOldPasswordLogChallengeChecked);
            }
        }

        /// <summary>
        /// C# string inequality compares ordinally and case-sensitively, so "Abc" and "abc" do not
        /// match, while two null values count as equal.
        /// </summary>
        private bool PasswordConfirmationOk()
        {
            if(this._view.NewPassword != this._view.ConfirmedNewPassword)
            {
                return false;
            }
            return true;
        }
    }
}
