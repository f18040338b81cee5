/*
 * Handles the forgotten-password page. On first load it lists the security questions.
 * ResetPassword then checks that the user name is known, checks the chosen question and answer
 * against what is stored, and only then asks the facade to reset the password with the configured
 * storage type and password history settings. Each outcome sets either the mail-sent flag or an
 * error on the view.
 */
using System;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.exceptions;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.views;

namespace com.syvoto.controllers
{
    public class ForgotPasswordController
    {
        private IForgotPassword _view;

        public ForgotPasswordController(IForgotPassword view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            if (!IsPostBack)
            {
                var FF = new ForgotPasswordFacade();
                this._view.SecurityQuestionList = FF.GetAllSecurityQuestions();
            }
        }

        public void NavigateToLoginPage()
        {
            NavigationController.OpenView("Login");
        }

        public static PasswordStorageType GetPasswordStorageType()
        {
            return CruxConfigurationManager.GetPasswordStorageType();
        }

        public void ResetPassword()
        {
            PasswordStorageType PST = CruxConfigurationManager.GetPasswordStorageType();
            // The storage type, history count and SavePreviousPasswords switch are read before any
            // validation, and the facade receives them only when a reset is actually requested.
            int NumberOfHistoryPasswordsToCheckAgainst = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("NumberOfSavedPassword").Value);
            IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
            bool IsOldPasswordLogChallengeChecked = FM.IsFeatureSupported("SavePreviousPasswords");
            ForgotPasswordFacade FF = new ForgotPasswordFacade();
            ICruxSecurityManager SM = new CruxSecurityManager();
            bool IsValidUser = SM.ValidateUser(this._view.UserName);

            if(IsValidUser)
            {
                // Two-step check: an unknown user name gives error 913, while a known user with
                // the wrong question or answer gives error 911. Neither case resets anything.
                bool IsValidPasswordResetRequest = FF.ValidateDetails(this._view.UserName, this._view.SelectedSecurityQuestionId, this._view.Answer);
                if(IsValidPasswordResetRequest)
                {
                    try
                    {
                        FF.ResetPassword(this._view.UserName, PST, NumberOfHistoryPasswordsToCheckAgainst, IsOldPasswordLogChallengeChecked);
                        // On success the mail-sent message is shown and any earlier error is
                        // cleared. A failure inside the reset is logged and shown as error 101
                        // with the exception message.
                        this._view.EnableMailSentMessage = true;
                        this._view.ErrorDetails = null;
                    }
                    catch (System.Exception ex)
                    {
                        ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Application, ex.StackTrace);
                        this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
                    }                    
                }
                else
                {
                    this._view.ErrorDetails = CruxConfigurationManager.GetErrorInformation("911");
                    return; 
                }               
            }
            else
            {
                this._view.ErrorDetails = CruxConfigurationManager.GetErrorInformation("913");
            }         
        }
    }
}
