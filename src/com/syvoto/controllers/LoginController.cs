/*
 * Drives the login page: the first load clears the access-denied flag, and Login authenticates the
 * user name and password read from the view, then picks one of four outcomes. Two optional
 * features decide the outcome: a forced password reset and password expiry. When a feature is off,
 * its default values lead to the normal sign-in path. SetSession fills the shared HTTP session
 * through SessionData before any branch that signs the user in or reads the current user. The
 * navigation helpers redirect through NavigationController.
 */
using System;
using System.Linq;
using com.syvoto.views;
using com.syvoto.security;
using System.Web.Security;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.configuration;

namespace com.syvoto.controllers
{
    public class LoginController
    {
        /// <summary>
        /// View that supplies the credentials and receives the login outcome flags; set once in the
        /// constructor.
        /// </summary>
        private ILogin _view;
        
        public LoginController(ILogin view)
        {
            _view = view;
        }
        public void InitView( bool IsPostBack)
        {
            // Only the first load resets the flag, so a denial set during a postback stays
            // visible.
            if (!IsPostBack)
            {
                _view.AccessDenied = false;
                
            }
        }
        public void Login()
        {
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();

            bool IsUserAuthenticated= securityManager.AuthenticateUser(_view.UserName,_view.Password);
            bool AccessIsDenied = !IsUserAuthenticated;
            // The flag is written on every attempt, so a successful login clears an earlier
            // denial.
            _view.AccessDenied = AccessIsDenied;
            if (IsUserAuthenticated)
            {
                Boolean IsResetPasswordRequired = false;
                IFeatureManager  featureManager = FeatureManagerFactory.GetFeatureManager();
                if (featureManager.IsFeatureSupported("AllowForgotPassword"))
                {
                    IsResetPasswordRequired = securityManager.ResetPasswordRequired(_view.UserName);
                }

                // These defaults apply when PasswordExpiry is off: -1 fails both >= tests against
                // the zero thresholds below, so the final else branch signs the user in normally.
                int DaysRemainingForPasswordExpiration = -1;
                int PasswordExpirationTime=0;
                int PasswordExpirationWarning=0;
                if (featureManager.IsFeatureSupported("PasswordExpiry"))
                {
                    DaysRemainingForPasswordExpiration = securityManager.DaysRemainingForPasswordExpiration(_view.UserName);
                    PasswordExpirationTime = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PasswordExpirationTime").Value);
                    PasswordExpirationWarning = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PasswordExpirationWarning").Value);
                }

                // A required reset is checked before expiry. SetSession must run before
                // CurrentUser is read, because that getter redirects to login when the session
                // holds no user. Every SessionData instance shares the same session, so the new
                // instance sees what SetSession stored, and its first-time flag of false is
                // overwritten with true.
                if (IsResetPasswordRequired)
                {
                    SetSession();
                    FormsAuthentication.SetAuthCookie(_view.UserName, false);
                    SessionData Data = new SessionData();
                    Data.IsFirstTimeLogin = true;
                    NavigationController.OpenView("ResetPassword", Data.CurrentUser.UserID);
                }
                else if (DaysRemainingForPasswordExpiration >= PasswordExpirationTime)
                {
                    // This branch redirects without SetSession or an auth cookie, so the user is
                    // not signed in.
                    NavigationController.OpenView("ResetPasswordAfterPasswordExpired");
                }
                else if (DaysRemainingForPasswordExpiration >= PasswordExpirationWarning)
                {
                    SetSession();
                    FormsAuthentication.SetAuthCookie(_view.UserName, false);
                    _view.IsPasswordExpirationWarningVisible = true;
                    // Example: with PasswordExpirationTime 90, PasswordExpirationWarning 75 and 80
                    // days returned, 80 >= 90 fails and 80 >= 75 passes, so 90 - 80 = 10 is shown.
                    // The user stays on the page with the cookie set and no redirect.
                    _view.PasswordExpirationWarningDays = PasswordExpirationTime - DaysRemainingForPasswordExpiration;
                }
                else
                {
                    SetSession();
                    // RedirectFromLoginPage issues a non-persistent auth cookie and redirects to
                    // the return URL or the configured default page.
                    FormsAuthentication.RedirectFromLoginPage(_view.UserName, false);
                }
            }
        }

     
        /// <summary>
        /// Looks up the company for the user name, then the user within that company, and stores
        /// the user, the role names, the company and a cleared first-time flag in the session. The
        /// company result is dereferenced, so it must not be null.
        /// </summary>
        private void SetSession()
        {
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            SessionData Data = new SessionData();
            com.syvoto.DTOs.CompanyInformation ComanyInfo = securityManager.GetCompayByUser(_view.UserName);

            com.syvoto.DTOs.UserInformation Userinfo = securityManager.GetUserFromCompany(_view.UserName, ComanyInfo.CompanyName);
            Data.CurrentUser = Userinfo;
            // Example: roles Admin and Editor become "Admin,Editor"; a user with no roles gets an
            // empty string.
            Data.CurrentUserRole = String.Join(",", securityManager.GetRolesForUser(Data.CurrentUser.UserID).Select(r=>r.RoleName).ToArray<string>());
            Data.CurrentCompany = ComanyInfo;
            Data.IsFirstTimeLogin = false;

            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
            if (featureManager.IsFeatureSupported("SetLastLoginTime"))
                securityManager.SetLastLoginTime(Userinfo.UserID);
        }

        /// <summary>
        /// Depends on an earlier SetSession in this session; otherwise the CurrentUser getter
        /// redirects to the login page.
        /// </summary>
        public void NavigateToResetPassword()
        {
            SessionData Data = new SessionData();
            NavigationController.OpenView("ResetPassword", Data.CurrentUser.UserID);
        }
        /// <summary>
        /// Stores nothing in the session itself. Pages that later read CurrentUser depend on an
        /// earlier SetSession, such as the one in Login's warning branch.
        /// </summary>
        public void SetDataInSession()
        {
            FormsAuthentication.RedirectFromLoginPage(_view.UserName, false);
        }
        public void NavigateToForgotPassword()
        {
            NavigationController.OpenView("ForgotPassword");
        }
    }
}
