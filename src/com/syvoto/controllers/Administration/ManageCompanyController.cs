/*
 * Serves the page for one company, whose ID the view supplies. On the first load it checks whether
 * the session user is a super administrator or an administrator of that company, sends anyone else
 * to error page 803, and then shows the department and location links according to feature
 * switches. The Manage methods open the sub-screens and pass along the same company ID.
 */
using com.syvoto.configuration.FeatureManager;
using com.syvoto.security;
using com.syvoto.views.Administration;

namespace com.syvoto.controllers.Administration
{
    public class ManageCompanyController
    {
        private readonly IManageCompany _view;

        public ManageCompanyController(IManageCompany view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            // The check and the flags run only on the first request; postbacks rely on the view's
            // retained state.
            if (!IsPostBack)
            {
                CheckValidity();
                IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
                _view.ManageDepartments = featureManager.IsFeatureSupported("ManageDepartments");
                _view.ManageLocations = featureManager.IsFeatureSupported("ManageLocations");
            }
        }

        private void CheckValidity()
        {
            var securityManager = CruxSecurityManagerFactory.GetSecurityManager();

            var sessionData = new SessionData();
            var userInfo = sessionData.CurrentUser;

            var isUserSuperAdminOrCompanyAdmin = securityManager.IsUserSuperAdminOrCompanyAdmin(userInfo, _view.CompanyID);
            if (isUserSuperAdminOrCompanyAdmin == false)
                NavigationController.OpenErrorPage("803");
        }

        public void ManageLocations()
        {
            NavigationController.OpenView("ManageLocations", _view.CompanyID);
        }

        public void ManageDepartments()
        {
            NavigationController.OpenView("ManageDepartments", _view.CompanyID);
        }

        public void ManageUsers()
        {
            NavigationController.OpenView("ManageUsers", _view.CompanyID);
        }
	}
}
