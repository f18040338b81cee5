/*
 * Backs the page where a user's roles and departments are edited, along with the companies and
 * locations that user may represent. On first load it checks that the signed-in user may edit the
 * target user. It reads the company id that session page data holds, offers the choices available
 * for that company, then loads the values the user already has. Panel visibility and the edit flag
 * come from configuration and feature switches. ModifyDetails repeats the authorization check,
 * saves through the security manager, runs an optional post-processing plugin and navigates onward
 * only after the save call returned.
 */
using System.Collections.Generic;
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

namespace com.syvoto.controllers.Administration
{
    public class ManageUserDetailsController
    {
        private IManageUserDetails _view;

        public ManageUserDetailsController(IManageUserDetails view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {          
            if (!IsPostBack)
            {
                // check validity.
                CheckValidity();
                IFeatureManager FM = FeatureManagerFactory.GetFeatureManager();
                // Session page data holds the company id as an object whose text is parsed. A
                // non-numeric value makes int.Parse throw a FormatException.
                // ShowRepresentativePannels, ModifyDetails, OpenRelevantView and
                // NavigateToManageUsersScreen each parse the same session value again.
                int CompanyID = int.Parse(new SessionData().PageData.ToString());
                // populate the lists of allowed role, department, location and company representation.
                List<RoleInformation> PossibleRoles = this.GetRoles(CompanyID);
                List<DepartmentInformation> PossibleDepts = this.GetAllDepartments(CompanyID);
                List<CompanyInformation> PossibleCompanies = GetAllCompanies();
                List<LocationInformation> PossibleLocatiuons = GetAllLocations();
                this._view.AllPossibleRoles = PossibleRoles;
                this._view.AllPossibleDepartments = PossibleDepts;
                this._view.AllPossibleCompaniesToRepresent = PossibleCompanies;
                this._view.AllPossibleLocationsToRepresent = PossibleLocatiuons;

                // With the feature off, every role offered is also passed to DisableRole. With it
                // on, DisableRole is not set here.
                if (!FM.IsFeatureSupported("AllowUserSystemDefinedRoleAssociation"))
                {
                    this._view.DisableRole = PossibleRoles;
                }

                // now populate teh already allocated values to th lists
                int UserID = _view.ConcernedUserDetails.ConcernedUser.UserID;
                RoleFacade RF = new RoleFacade();
                DepartmentFacade DF = new DepartmentFacade();
                CompanyFacade CF = new CompanyFacade();
                LocationFacade LF = new LocationFacade();
                UserDetailsInformation Details = new UserDetailsInformation();
                ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
                // Roles come from the security manager, while departments, represented companies
                // and locations come from their facades. All four are gathered into one new object
                // and given to the view in a single assignment.
                Details.Roles = SM.GetRolesForUser(UserID);
                Details.Departments = DF.GetDepartmentsForUser(UserID);
                Details.CompaniesToRepresent = CF.GetCompaniesRepresentedBy(UserID);
                Details.LocationsToRepresent = LF.GetLocationsRepresentedBy(UserID);
                this._view.ConcernedUserDetails = Details;
                this.ShowRepresentativePannels();
                if (FM.IsFeatureSupported("EditUserDetail"))
                {
                    this._view.ModificationEnabled = true;
                }
                else
                {
                    this._view.ModificationEnabled = false;
                }
            }
        }

        /// <summary>
        /// A pane is shown only when configuration supports that kind of representation and the
        /// page's company is internal. For example, with company representatives allowed but an
        /// external company, both panes are hidden.
        /// </summary>
        private void ShowRepresentativePannels()
        {
            bool AreRepresenationsAllowed = CruxConfigurationManager.SupportCompanyRepresentatives();
            bool AreLocationRepresentationsAllowed = CruxConfigurationManager.SupportLocationRepresentatives();
            CompanyFacade CF = new CompanyFacade();
            var SM = CruxSecurityManagerFactory.GetSecurityManager();
            int CompanyID = int.Parse(new SessionData().PageData.ToString());
            bool IsInternalCompany = SM.IsCompanyInternal(CompanyID);
            this._view.IsCompanyRepresenativePaneVisible = AreRepresenationsAllowed && IsInternalCompany;
            this._view.IsLocationRepresenativePaneVisible = AreLocationRepresentationsAllowed && IsInternalCompany;
        }

        private List<LocationInformation> GetAllLocations()
        {
            LocationFacade LF = new LocationFacade();
            return LF.GetAllLocations();
        }

        /// <summary>
        /// Only the companies the security manager lists as external are returned, not every
        /// company.
        /// </summary>
        private List<CompanyInformation> GetAllCompanies()
        {
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            CompanyFacade CF = new CompanyFacade();
            return SM.GetAllExternalCompanies();
        }

        /// <summary>
        /// Called on first load and again at the start of ModifyDetails, so authorization is
        /// checked on the postback that saves, not only when the page first opens.
        /// </summary>
        private void CheckValidity()
        {
            SessionData CurrentUserSessionData = new SessionData();
            UserInformation CurrentUser = CurrentUserSessionData.CurrentUser;
            UserInformation UserToEdit = this._view.ConcernedUserDetails.ConcernedUser;
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            bool IsOperationAuthorized = SM.IsUserAuthorizedToEditUser(CurrentUser, UserToEdit);

            if (!IsOperationAuthorized)
            {
                NavigationController.OpenErrorPage("801");
            }
        }

        /// <summary>
        /// Gets roles based on the company
        /// </summary>
        /// <param name="companyid"></param>
        /// <returns></returns>
        private List<RoleInformation> GetRoles(int companyid)
        {
            SessionData CurrentSessionData = new SessionData();
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            RoleFacade RF = new RoleFacade();
            List<RoleInformation> FilteredRoles = new List<RoleInformation>();
            // Super administrators get every role of the company. Anyone else gets only what
            // GetNonSuperAdminisativeRoles returns for it.
            bool IsCurrentUserSuperAdmin = SM.IsUserSuperAdministrator(CurrentSessionData.CurrentUser);
            if (IsCurrentUserSuperAdmin)
            {
                FilteredRoles = SM.GetAllRolesByCompanyID(companyid);
            }
            else
            {
                FilteredRoles = SM.GetNonSuperAdminisativeRoles(companyid);
            }
            return FilteredRoles;
        }

        private List<DepartmentInformation> GetAllDepartments(int companyid)
        {
            DepartmentFacade DF = new DepartmentFacade();
            return DF.GetDepartments(companyid);
        }

        public void ModifyDetails()
        {
            CheckValidity();
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            //here the below is specifically set false.
            // if the operation is sucessful, only then set to true.
            bool IsOperationSucessful = false;
            int CompanyID = 0;
            try
            {
                CompanyID = int.Parse(new SessionData().PageData.ToString()); // we need this into userinformation object
                // The company id parsed just above is passed alongside the edited details, and a
                // parse failure lands in the catch below like any other error.
                SM.ModifyUserDetails(_view.ConcernedUserDetails, CompanyID); // integration point
                IsOperationSucessful = true;
                // The post-processor is looked up only after the modification returned; when none
                // is configured the lookup gives null and the step is skipped.
                // IsOperationSucessful is already true by then. If the processor throws, the error
                // is logged and shown, yet the page still navigates away.
                IProcessor<UserInformation> UserRoleProcessor = (IProcessor<UserInformation>)CruxConfigurationManager.GetProcessor("UserRoleProcessor");
                if (UserRoleProcessor != null)
                {
                    UserRoleProcessor.FirePostprocessAction(this._view.ConcernedUserDetails.ConcernedUser);
                }
            }
            catch (System.Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Application, ex.StackTrace);
                this._view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
            }

            if (IsOperationSucessful)
            {
                OpenRelevantView();
            }
        }

        /// <summary>
        /// Super administrators and administrators of the page's company go back to that company's
        /// user list. Any other user goes to the Administration view.
        /// </summary>
        private void OpenRelevantView()
        {
            SessionData CurrentUserSessionData = new SessionData();
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            UserInformation CurrentUser = CurrentUserSessionData.CurrentUser;
            int CompanyID = int.Parse(new SessionData().PageData.ToString());
            if (SM.IsUserSuperAdminOrCompanyAdmin(CurrentUser, CompanyID))
            {
                this.NavigateToManageUsersScreen();
            }
            else
            {
                NavigationController.OpenView("Administration");
            }
        }

        /// <summary>
        /// Fetches one user by id through the security manager for the page's own use.
        /// </summary>
        public UserInformation GetUserInformation(int concernedUserId)
        {
            ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
            UserFacade UF = new UserFacade();
            return SM.GetUser(concernedUserId);
        }

        /// <summary>
        /// Reopens the user list for the company id held in session page data.
        /// </summary>
        public void NavigateToManageUsersScreen()
        {
            int CompanyID = int.Parse(new SessionData().PageData.ToString());
            NavigationController.OpenView("ManageUsers", CompanyID);
        }
    }
}
