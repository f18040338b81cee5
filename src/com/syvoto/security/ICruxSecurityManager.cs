using System;
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.configuration.DTOs;

namespace com.syvoto.security
{
    /// <summary>
    /// Security framework consists of 3 main parts: 
    /// Authentication i.e whether the user is who he claims to be. 
    /// Authorization i.e Whether the user has the required permission to be able to perform the tasks.
    /// Navigation Generation i.e generating the contextual navigation for the user based on the user's authentication and authorization rights.
    /// So, the enterprise applications will be using the following main methods provided in this interface.
    /// </summary>
    public interface ICruxSecurityManager
    {
        #region Authentication API Methods
        //This is to authenticate user with company name.
        bool AuthenticateUser(string UserName, string Password, string CompanyName);
        //this is to authenticate user without the company name.
        bool AuthenticateUser(string UserName, string Password);
        #endregion

        #region Authorization and Navigation API Methods
        /// <summary>
        /// A method to Validate the a given in the database and to retrieve the user's information.
        /// </summary>
        /// <param name="UserName">The user's name.</param>
        /// <param name="CompanyName">The name of the company to whcich the user belongs.</param>
        UserInformation GetUserFromCompany(string UserName, string CompanyName); 

        /// <summary>
        /// This method should be called by the Authenticated user to get the list of roles associated with him.
        /// </summary>
        List<RoleInformation> GetRolesForUser(String UserName, string CompanyName);
        
        /// <summary>
        /// Will determine if the given user is in the Given Role. 
        /// </summary>
        bool IsUserInRole(String UserName, string CompanyName, String RoleName); 

        /// <summary>
        /// Will determine if the given user is in the Given Role. 
        /// </summary>
        bool IsUserInRole(String UserName, string CompanyName, List<String> RoleNames); 
        
        /// <summary>
        /// This method tells if a given user has access to a given view.
        /// </summary>
        bool HasAccessToView(string UserName, string CompanyName, string ViewName); 
      
        /// <summary>
        /// This method returns the navigation items available to the given user.
        /// </summary>
        /// <returns>List of navigation items.</returns>
        List<NavigationInformation> GetNavigationItemsForUser(string UserName, string CompanyName);

        /// <summary>
        /// Unlike GetAllRoles() below, this overload returns only role names and is scoped to one
        /// company by its numeric id.
        /// </summary>
        List<string> GetAllRoles(int CompanyID);

        /// <summary>
        /// Administrative checks take a full UserInformation, so callers must first resolve the
        /// user, for example through GetUserFromCompany.
        /// </summary>
        bool IsUserSuperAdminOrCompanyAdmin(UserInformation currentuser, int CompanID);
        bool IsUserSuperAdministrator(UserInformation userInformation);
        /// <summary>
        /// Both checks compare the acting user with the target user, so the same account may appear
        /// as both arguments when users edit themselves.
        /// </summary>
        bool IsUserAuthorizedToEditUser(UserInformation currentUser, UserInformation userBeingModified);
        bool IsUserAdministrator(UserInformation userInformation);
        CompanyInformation GetCompayByUser(string UserName);
        bool IsUserAuthorizedToChangePassword(UserInformation currentUser, UserInformation userBeingModified);
        /// <summary>
        /// Matches users against a list of role names; how an empty list is treated is left to the
        /// provider.
        /// </summary>
        List<UserInformation> GetUsersByRole(List<string> RoleName);
        string GetApplicationPath();
        /// <summary>
        /// Privilege checks work by name, and GetRolesByPrivilage maps a privilege name back to the
        /// roles that hold it.
        /// </summary>
        bool DoesUserHavePrivilage(UserInformation user, string PrivilageName);
        List<string> GetRolesByPrivilage(string PrivilageName);
        /// <summary>
        /// Navigation and dashboard lookups are keyed by user name and company name, plus a section
        /// or dashboard name.
        /// </summary>
        List<ViewInformation> GetInternalViewsForUser(string UserName, string CompanyName, string sectionName);
        DashboardInformation GetDashboard(string UserName, string CompanyName, string dashboardName);
        #endregion Authorization API Methods

        #region User Administration APIs
        /// <summary>
        /// User administration queries and updates; implementations decide whether a missing user
        /// or company yields null.
        /// </summary>
        List<UserInformation> GetAllUsers();
        UserInformation GetUser(int UserID);
        List<UserInformation> GetUsers(int CompanyID);
        UserInformation GetUser(string UserName);
        CompanyInformation GetCompany(string CompanyName);
        CompanyInformation GetCompany(int CompanyID);
        List<CompanyInformation> GetAllCompanies();
        List<CompanyInformation> GetAllExternalCompanies();
        List<RoleInformation> GetAllRoles();
        List<CompanyTypeInformation> GetAllCompanyTypes();
        List<RoleInformation> GetAllRolesByCompanyID(int CompanyID);
        List<RoleInformation> GetNonSuperAdminisativeRoles(int CompanyID);
        List<RoleInformation> GetRolesForUser(int userid);
        bool IsCompanyInternal(int CompanyID);
        List<CompanyInformation> GetCompaniesForUser(int userid);
        List<CompanyInformation> GetComapniesForUser(string UserName);
        
        /// <summary>
        /// The first argument is passed through as an integer identifier for the user receiving the
        /// companies.
        /// </summary>
        void AssignCompaniesToUser(int userid, List<CompanyInformation> selectedCompanies);
        void ModifyUserDetails(UserDetailsInformation userDetailInformation, int companyID);
        /// <summary>
        /// Password expiry checks, typically consulted right after sign-in to decide whether to
        /// warn the user or force a reset.
        /// </summary>
        int DaysRemainingForPasswordExpiration(string userName);
        bool ResetPasswordRequired(string userName);
        /// <summary>
        /// Records a sign-in against the numeric user id rather than the user name.
        /// </summary>
        void SetLastLoginTime(int userId);
        bool ValidateUser(string userName);



        #endregion User Administration APIs
    }
}
