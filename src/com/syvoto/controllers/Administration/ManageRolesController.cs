/*
 * Lists, edits and deletes security roles, switching the view between List and Edit modes. The
 * list shows all roles along with the add and edit feature switches. Opening a role loads it with
 * its current privileges and company types, plus every privilege and company type it could be
 * given. A role flagged as system generated cannot be opened for editing or deleted; either
 * attempt goes to error page 907.
 */
using System;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.DTOs;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.exceptions;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;
using com.syvoto.BusinessFacades;

namespace com.syvoto.controllers.Administration
{
    public class ManageRolesController
	{
        private IManageRoles _view;

        public ManageRolesController(IManageRoles view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            if (!IsPostBack)
            {
                SwitchToListMode();
            }
        }

        public void OpenRole(int RoleID)
        {
            var facade = new RoleFacade();
            RoleInformation role = new RoleInformation();
            var privilageFacade = new PrivilageFacade();
            var companyTypeFacade = new CompanyTypeFacade();

            role = facade.GetRole(RoleID);
            // This guard runs before the selectable lists are loaded, and the return leaves the
            // view's form mode unchanged.
            if (role.IsSystemGenerated)
            {
                NavigationController.OpenErrorPage("907");
                return;
            }
            
            _view.AllPossiblePrivilagesToRepresent = privilageFacade.GetPrivilages();
            _view.AllPossibleCompanyTypesToRepresent = companyTypeFacade.GetAllCompanyTypes();

            // The role's current company types and privileges are fetched separately and attached
            // to the role object, so the view receives one role with its assignments.
            role.CompanyTypes = companyTypeFacade.GetCompanyTypesForRole(RoleID);
            role.Privilages = privilageFacade.GetPrivilagesForRole(RoleID);
            _view.CurrentRole = role;
            _view.FormMode = FormMode.Edit;
        }

        public void SwitchToListMode()
        {
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
            _view.ErrorDetails = null;
            _view.CurrentRole = new RoleInformation();
            _view.IsAddRoleSupported = featureManager.IsFeatureSupported("AddRole");
            _view.IsEditRoleSupported = featureManager.IsFeatureSupported("EditRole");
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            // Unlike the department and location lists, roles are not scoped to a company; all
            // roles come from the security manager.
            _view.Roles = securityManager.GetAllRoles();
            _view.FormMode = FormMode.List;
        }

        public void SaveRole()
        {
            try
            {
                var facade = new RoleFacade();
                // The view's selected privilege and company type ID lists are passed separately
                // from the role object itself.
                facade.SaveRole(_view.CurrentRole, _view.SelectedPrivilagesIdList, _view.SelectedCompanyTypesIdList);

                SwitchToListMode();
            }
            catch (CruxDatabaseException ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError(ex.ErrorNameOrCode, ex.Message);
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }
        }


        public void CancelAddEdit()
        {
            SwitchToListMode();
        }

        public void DeleteRole(int RoleID)
        {
            try
            {
                var facade = new RoleFacade();

                // Should not delete system generated roles
                RoleInformation role = facade.GetRole(RoleID);
                // The role is read first, so this method never passes a system-generated role to
                // DeleteRole.
                if (role.IsSystemGenerated)
                    NavigationController.OpenErrorPage("907");
                else
                    facade.DeleteRole(RoleID);

                //Change back to List Mode!
                SwitchToListMode();
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }

        }

        /// <summary>
        /// Returns the role as stored, with no system-generated check and no change to the view.
        /// </summary>
        public RoleInformation GetRoleInformation(int concernedRoleId)
        {
            var facade = new RoleFacade();
            return facade.GetRole(concernedRoleId);
        }

        public void OpenRoleAdministrationView(int RoleID)
        {
            NavigationController.OpenView("ManageRole", RoleID);
        }

        public void RedirectToPreviousPage()
        {
            NavigationController.OpenView("Administration");
        }
	}
}
