/*
 * Lists and edits the locations of the company whose ID the view holds, switching the view between
 * List and Edit modes. The first load checks whether the session user is a super administrator or
 * an administrator of that company, sends others to error page 803, and then shows the list.
 * Saving and deleting reload the list on success; on failure they log the exception and set an
 * error on the view. From the list, a location's sub-locations open in their own view, keyed by
 * the location ID.
 */
using System;
using com.syvoto.BusinessFacades;
using com.syvoto.DTOs;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.exceptions;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;

namespace com.syvoto.controllers.Administration
{
    public class ManageLocationsController
	{
        private IManageLocations _view;

        public ManageLocationsController(IManageLocations view)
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

        public void OpenLocation(int LocationID)
        {
            var facade = new LocationFacade();
            var location = new LocationInformation();
            // CreateLocation passes 0, so the facade's result for ID 0 becomes the blank form.
            location = facade.GetLocation(LocationID);
            _view.CurrentLocation = location;
            _view.FormMode = FormMode.Edit;
        }

        public void CreateLocation()
        {
            OpenLocation(0);
        }

        public void SaveLocation()
        {
            try
            {
                var facade = new LocationFacade();
                facade.SaveLocation(_view.CurrentLocation);

                SwitchToListMode();          
            }
            catch (CruxDatabaseException ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                // A database failure keeps its own error name or code; any other exception is
                // reported as code 101.
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError(ex.ErrorNameOrCode, ex.Message);
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }
        }

        public void SwitchToListMode()
        {
            _view.ErrorDetails = null;
            _view.CurrentLocation = new LocationInformation();
            var facade = new LocationFacade();
            // The list is scoped to the view's CompanyID, so the view must have that ID set before
            // this runs.
            _view.Locations = facade.GetLocations(_view.CompanyID);
            _view.FormMode = FormMode.List;
        }

        public void CancelAddEdit()
        {
            SwitchToListMode();
        }

        public void DeleteLocation(int LocationID)
        {
            try
            {
                var facade = new LocationFacade();
                facade.DeleteLocation(LocationID);

                //Change back to List Mode!
                SwitchToListMode();
            }
            catch (Exception ex)
            {
                // Delete has only the general handler, so database errors are also reported under
                // code 101.
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
                _view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }

        }

        public void OpenSubLocationView(int LocationID)
        {
            // Only the location ID is passed on; the sub-location screen scopes its list by
            // location.
            NavigationController.OpenView("ManageSubLocations", LocationID);
        }

        public CompanyInformation GetCompanyForLocation(int CompanyID)
        {
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            // Looks up the company by the given ID and reads no view state.
            return securityManager.GetCompany(CompanyID);
        }

        public void RedirectToPreviousPage()
        {
            // The back action returns to the owning company's page.
            NavigationController.OpenView("ManageCompany", _view.CompanyID);
        }


	}
}
