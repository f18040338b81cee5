/*
 * Lets an administrator choose which companies a user is assigned to. On first load it fills the
 * view with every user, every company and the selected user's current assignments, and reads a
 * feature switch that decides whether saving is allowed. Later requests either reload the
 * assignments for another user or save the edited list. A save goes ahead only if the list
 * includes the user's own company.
 */
using System.Collections.Generic;
using System.Linq;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.DTOs;
using com.syvoto.security;
using com.syvoto.views.Administration;

namespace com.syvoto.controllers.Administration
{
    public class AssignCompaniesToUserController
    {
        private readonly IAssignCompanyToUser _view;

        public AssignCompaniesToUserController(IAssignCompanyToUser view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            
            if (!IsPostBack)
            {
                var SM = CruxSecurityManagerFactory.GetSecurityManager();
                this._view.AllUsers = SM.GetAllUsers();
                this._view.AllowedCompanies = SM.GetAllCompanies();

                // The view's userid must already be set on first load, because the current
                // assignments are loaded for it.
                this._view.AssignedCompanies = SM.GetCompaniesForUser(this._view.userid);
                IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
                _view.isSaveAllowed = FM.IsFeatureSupported("AllowSaveOnAssignCompanyToUser");
            }
        }

        public void PopulateAssignedCompanies(int userid)
        {
            var SM = CruxSecurityManagerFactory.GetSecurityManager();
            this._view.AssignedCompanies = SM.GetCompaniesForUser(userid);
        }

        public void SaveCompanySettingsForUser()
        {
            var SM = CruxSecurityManagerFactory.GetSecurityManager();
            List<CompanyInformation> CIs = this._view.AssignedCompanies;
            UserInformation user=SM.GetUser(this._view.userid);
            List<int> assignedCompanyIds = CIs.Select(p=>p.CompanyID).ToList();
            
            // For example, a user whose own CompanyID is 5, with only companies 3 and 7 ticked, is
            // sent to the error page, and the return skips AssignCompaniesToUser. Ticking 5 as
            // well lets the save go ahead.
            if (!assignedCompanyIds.Contains(user.CompanyID))
            {
                NavigationController.OpenErrorPage("908");  
                return;
            }

            SM.AssignCompaniesToUser(this._view.userid, CIs);
        }
    }

}
