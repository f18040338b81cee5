/*
 * Drives the administration landing page: InitView decides which menu entries are visible from the
 * viewed user's roles and from feature switches, and each Open method navigates to a named view.
 * Visibility is recomputed on every request, postback or not, so a role or feature change shows on
 * the next request. Where the target screen needs context, an ID is passed along with the view
 * name.
 */
using com.syvoto.views.Administration;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.security;

namespace com.syvoto.controllers.Administration
{
	public class DefaultAdministrationController
	{
        private IDefaultAdministration _view;

        public DefaultAdministrationController(IDefaultAdministration view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            var userFacade = new BusinessFacades.UserFacade();
            var userInfo = securityManager.GetUser(_view.UserID);
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();

            // Only super administrators see company management and company-to-user assignment, and
            // Manage Roles also needs the ManageRoles feature.
            var isUserSuperAdmin = securityManager.IsUserSuperAdministrator(userInfo);
            _view.ShowManageAllCompanies = isUserSuperAdmin;
            _view.ShowCompaniesToUsers = isUserSuperAdmin;
            _view.ShowManageMyCompany = securityManager.IsUserAdministrator(userInfo);
            _view.ShowResetMyPassword = featureManager.IsFeatureSupported("ResetMyPassword");
            _view.ShowManageRoles = (isUserSuperAdmin && featureManager.IsFeatureSupported("ManageRoles"));
            _view.ShowEmalNotification = featureManager.IsFeatureSupported("EmailNotifications");
        }

        public void OpenManageCompanies()
        {
            NavigationController.OpenView("ManageCompanies");
        }

        public void OpenManageMyCompany(int CompanyID)
        {
            var sessionData = new SessionData();
            var userInfo = sessionData.CurrentUser;
            NavigationController.OpenView("ManageCompany", CompanyID);
        }

        public void OpenResetMyPassword()
        {
            var sessionData = new SessionData();
            var userInfo = sessionData.CurrentUser;
            // The password view gets the session user's ID, not _view.UserID, so it targets the
            // logged-in user.
            NavigationController.OpenView("ResetPassword", userInfo.UserID);
        }

        public void OpenManageRoles()
        {
            NavigationController.OpenView("ManageRoles");
        }

        public void AssignUsersToCompanies()
        {
            NavigationController.OpenView("AssignCompaniesToUser");
        }

        public void OpenEmailNotification()
        {
            NavigationController.OpenView("EmailNotification");
        }
	}
}
