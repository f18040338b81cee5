/*
 * Lists and edits the departments of the company whose ID the view holds, switching the view
 * between List and Edit modes. On the first load it applies the same
 * super-administrator-or-company-administrator check as the company page, then shows the list.
 * OpenDepartment loads one department into the form, CreateDepartment does this with ID 0, and
 * save or delete reload the list on success. Failures are logged and shown on the view rather than
 * rethrown.
 */
using System;
using com.syvoto.security;
using com.syvoto.views.Administration;
using com.syvoto.exceptions;
using com.syvoto.DTOs;
using com.syvoto.BusinessFacades;
using com.syvoto.views.Enums;
using com.syvoto.logging.Enums;
using com.syvoto.logging;

namespace com.syvoto.controllers.Administration
{
	public class ManageDepartmentsController
	{
        private IManageDepartments _view;

        public ManageDepartmentsController(IManageDepartments view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            if (!IsPostBack)
            {
                CheckValidity();
                SwitchToListMode();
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


        public void OpenDepartment(int DepartmentID)
        {
            var facade = new DepartmentFacade();
            var department = new DepartmentInformation();
            // The empty DepartmentInformation is replaced by the facade's result; because
            // CreateDepartment passes 0, whatever the facade returns for ID 0 becomes the blank
            // form.
            department = facade.GetDepartment(DepartmentID);
            _view.CurrentDepartment = department;
            _view.FormMode = FormMode.Edit;
        }

        public CompanyInformation GetCompanyForDepartment(int CompanyID)
        {
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            return securityManager.GetCompany(CompanyID);
        }

        public void CreateDepartment()
        {
            OpenDepartment(0);
        }

        public void SaveDepartment()
        {
            try
            {
                var facade = new DepartmentFacade();
                facade.SaveDepartment(_view.CurrentDepartment);

                SwitchToListMode();          
            }
            catch (CruxDatabaseException ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                // Unlike the other save handlers, this one passes the exception's Description, not
                // its Message, as the error text.
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError(ex.ErrorNameOrCode, ex.Description);
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }
        }

        /// <summary>
        /// Resets the form and the error, then reloads the departments of the view's company. It is
        /// called after every successful save or delete and on cancel.
        /// </summary>
        public void SwitchToListMode()
        {
            _view.ErrorDetails = null;
            _view.CurrentDepartment = new DepartmentInformation();
            var facade = new DepartmentFacade();
            _view.Departments = facade.GetDepartments(_view.CompanyID);
            _view.FormMode = FormMode.List;
        }

        public void CancelAddEdit()
        {
            SwitchToListMode();
        }

        public void DeleteDepartment(int DepartmentID)
        {
            try
            {
                var facade = new DepartmentFacade();
                facade.DeleteDepartment(DepartmentID);

                //Change back to List Mode!
                SwitchToListMode();
            }
            catch (Exception ex)
            {
                // Delete has no separate database-error handler, so every failure, including
                // database errors, is reported under code 101.
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }

        }

        public void RedirectToPreviousPage()
        {
            // The back action returns to the owning company's page, not to the administration
            // home.
            NavigationController.OpenView("ManageCompany", _view.CompanyID);
        }


	}
}
