/*
 * Controls one company's user list and its add, edit and delete actions. The company id comes from
 * the view. The view switches between list mode, which reloads the users and the feature-switch
 * driven action flags, and edit mode for a single user. Opening, saving and deleting a user first
 * ask the security manager whether the signed-in user may edit the target. A configurable
 * UserProcessor plugin is called after a new user is saved and before a user is deleted.
 */
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.contracts.Plugins;
using com.syvoto.DTOs;
using com.syvoto.exceptions;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;

namespace com.syvoto.controllers.Administration
{
    public class ManageUsersController
    {
        private readonly IManageUsers _view;

        public ManageUsersController(IManageUsers view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            if (!IsPostBack)
            {
                this.CheckValidity();
                this.SwitchToListMode();
            }
        }

        /// <summary>
        /// Page-level check: the signed-in user must be a super administrator or an administrator
        /// of the view's company.
        /// </summary>
        private void CheckValidity()
        {
            var SM = CruxSecurityManagerFactory.GetSecurityManager();
            SessionData SessionData = new SessionData();
            UserInformation CurrentUser = SessionData.CurrentUser;
            if (!SM.IsUserSuperAdminOrCompanyAdmin(CurrentUser, this._view.CompanyID))
            {
                NavigationController.OpenErrorPage("803");
            }
        }

        /// <summary>
        /// Loads the user into the view and switches to edit mode. An id of 0 or below, as used for
        /// a new user, always allows editing the user name. For an existing user, for example id
        /// 42, the EditUserName feature switch decides.
        /// </summary>
        public void OpenUser(int UserID)
        {
            CheckValidity(UserID);
            var SM = CruxSecurityManagerFactory.GetSecurityManager();
            UserInformation user = SM.GetUser(UserID);
            IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
            this._view.CurrentUser = user;
            this._view.FormMode = FormMode.EditView;
            if (UserID > 0)
            {
                if (FM.IsFeatureSupported("EditUserName"))
                {
                    this._view.IsEditUserNameSupported = true;
                }
                else
                {
                    this._view.IsEditUserNameSupported = false;
                }
            }
            else
            {
                this._view.IsEditUserNameSupported = true;
            }
        }

        public void CreateUser()
        {
            OpenUser(0);   //Zero indicates a new user is being created.
        }

        public void SaveUser()
        {
            try
            {
                CheckValidity(this._view.CurrentUser.UserID);
                UserController.SaveUser(this._view.CurrentUser);
                UserInformation ConcernedUSer = this._view.CurrentUser;
                ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
                // The saved user is looked up again by user name, and that stored record, not the
                // view's copy, is what the post-processor receives.
                var User = SM.GetUser(ConcernedUSer.UserName);
                // Post-processing runs only when the view's user has id 0, that is a creation.
                // Saving an existing user does not call the plugin.
                if (this._view.CurrentUser.UserID == 0)
                {
                    IProcessor<UserInformation> UserProcessor = (IProcessor<UserInformation>)CruxConfigurationManager.GetProcessor("UserProcessor");
                    if (UserProcessor != null)
                    {
                        UserProcessor.FirePostprocessAction(User);
                    }
                }
                this.SwitchToListMode();
            }
            catch (CruxDatabaseException ce)
            {
                ApplicationLogger.LogApplicationMessage(ce.Message, ApplicationLogType.Application, ce.StackTrace);
                this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError(ce.ErrorNameOrCode);
            }
            catch (CruxNotificationException cEmail)
            {
                ApplicationLogger.LogApplicationMessage(cEmail.Message, ApplicationLogType.EmailNotification, cEmail.StackTrace);
                this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError(cEmail.ErrorNameOrCode);
            }
            catch (System.Exception e)
            {
                ApplicationLogger.LogApplicationMessage(e.Message, ApplicationLogType.Application, e.StackTrace);
                this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", e.Message);
            }
        }

        /// <summary>
        /// Resets the view to list mode. It clears any error, replaces CurrentUser with an empty
        /// object, refreshes each action flag from its feature switch and reloads the company's
        /// users. A successful save or delete and every cancel end here.
        /// </summary>
        public void SwitchToListMode()
        {
            IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
            this._view.ErrorDetails = null;
            this._view.CurrentUser = new UserInformation();
            this._view.IsAddUserSupported = FM.IsFeatureSupported("AddUser");
            this._view.IsEditUserSupported = FM.IsFeatureSupported("EditUser");
            this._view.IsEditUserDetailSupported = FM.IsFeatureSupported("ShowEditUserDetailAction");
            this._view.IsResetUserPasswordSupported = FM.IsFeatureSupported("ResetUserPassword");
            this._view.IsDeleteUserSupported = FM.IsFeatureSupported("DeleteUser");
            var SM = CruxSecurityManagerFactory.GetSecurityManager();
            this._view.Users = SM.GetUsers(this._view.CompanyID);
            this._view.FormMode = FormMode.ListView;
        }

        public void CancelAddEdit()
        {
            this.SwitchToListMode();
        }

        public void DeleteUser(int UserID)
        {
            try
            {
                // Order matters: the edit and self-delete checks run first. The user record is
                // read before deletion so the pre-processor receives it. Only then is the user
                // deleted and the list reloaded.
                CheckValidityForDelete(UserID);
                UserFacade UF = new UserFacade();
                ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
                UserInformation User = SM.GetUser(UserID);
                IProcessor<UserInformation> UserProcessor = (IProcessor<UserInformation>)CruxConfigurationManager.GetProcessor("UserProcessor");
                if (UserProcessor != null)
                {
                    UserProcessor.FirePreprocessAction(User);
                }
                UF.DeleteUser(UserID);
                this.SwitchToListMode();
            }
            catch (System.Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Application, ex.StackTrace);
                this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }
        }

        private void CheckValidity(int UserID)
        {
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            UserInformation UserToCheckWith = SM.GetUser(UserID);
            SessionData CurrentUserSessionData = new SessionData();
            UserInformation CurrentUser = CurrentUserSessionData.CurrentUser;
            bool IsAllowed = SM.IsUserAuthorizedToEditUser(CurrentUser, UserToCheckWith);
            if (!IsAllowed)
            {
                NavigationController.OpenErrorPage("801");
            }
        }

        /// <summary>
        /// Adds to the edit check a rule against deleting one's own account. For example, signed-in
        /// user 7 deleting user 7 is sent to the error page.
        /// </summary>
        private void CheckValidityForDelete(int UserID)
        {
            this.CheckValidity(UserID);
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            UserInformation UserToCheckWith = SM.GetUser(UserID);
            SessionData CurrentUserSessionData = new SessionData();
            UserInformation CurrentUser = CurrentUserSessionData.CurrentUser;
            if (CurrentUser.UserID == UserToCheckWith.UserID)
            {
                NavigationController.OpenErrorPage("806");
            }
        }

        public void ManageUserDetails(int userid)
        {
            // The target page receives the user id as its view parameter.
            NavigationController.OpenView("ManageUserDetails", userid);
        }

        public void ResetUserPassword(int userid)
        {
            NavigationController.OpenView("ResetPassword", userid);
        }

        /// <summary>
        /// Returns the whole company record for the given id, not just its name.
        /// </summary>
        public CompanyInformation GetCompanyName(int CompanyID)
        {
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            return SM.GetCompany(CompanyID);
        }

        public void RedirectToPreviousPage()
        {
            // Returns to the company management view for the company this list belongs to.
            NavigationController.OpenView("ManageCompany", _view.CompanyID);
        }
    } 

}
