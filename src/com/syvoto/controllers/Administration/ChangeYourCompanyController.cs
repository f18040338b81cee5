/*
 * Fills the company-switch screen on its first load with the companies the session's current user
 * may access, and preselects the session's current company. GetCompanyInformation looks up one
 * company's details by ID through the security manager.
 */
using com.syvoto.views.Administration;
using com.syvoto.DTOs;
using com.syvoto.security;

namespace com.syvoto.controllers.Administration
{
	public class ChangeYourCompanyController
	{
        private readonly IChangeYourCompany _view;

        public ChangeYourCompanyController(IChangeYourCompany view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack, int UserID)
        {
            // This runs only on the first request, so a postback keeps the user's selection
            // instead of resetting it to the session company.
            if (!IsPostBack)
            {
                var userFacade = new BusinessFacades.UserFacade();
                var sessionData = new SessionData();
                var securityManager = CruxSecurityManagerFactory.GetSecurityManager();
                _view.AllowedCompanies = securityManager.GetCompaniesForUser(sessionData.CurrentUser.UserID);
                _view.SelectCompanyID = sessionData.CurrentCompany.CompanyID;
            }
        }

        public CompanyInformation GetCompanyInformation(int companyID)
        {
            var securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            return securityManager.GetCompany(companyID);
        }
	}
}
