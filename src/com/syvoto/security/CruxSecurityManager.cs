/*
 * Answers authentication and authorization questions for users within companies, and passes user,
 * company and role lookups through to the data and facade layers. Password checks hash the input
 * first when the configured storage type is Encrypted, and the two-argument login tries the shared
 * master password before a normal user lookup. Access to views, navigation items and dashboard
 * items is decided by each item's role configuration. HasAccessAsPerRoleConfiguration dispatches
 * that configuration to an any-of, all-of or single-role check against the user's roles in that
 * company. Administrative checks combine super-administrator and administrator role lists with
 * company membership. The class has no fields and each method builds its own Queries or facade
 * object, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.DTOs;
using com.syvoto.configuration;
using com.syvoto.BusinessObjects;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration.DTOs;
using com.syvoto.configuration.Enums;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.security.EncryptionAndHashing;
using com.syvoto.security.EncryptionAndHashing.Enums;

namespace com.syvoto.security
{
    public class CruxSecurityManager:ICruxSecurityManager
    {

        /// <summary>
        /// Company-scoped login check: the password is hashed when storage is Encrypted before the
        /// lookup, and the result is true only when one user matches name, password and company
        /// together. Unlike the two-argument overload, the master password is not tried here.
        /// </summary>
        public bool AuthenticateUser(string UserName, string Password,string CompanyName)
        {
            Queries sq = new Queries();
            if (CruxConfigurationManager.GetPasswordStorageType() == PasswordStorageType.Encrypted)
            {
                Password = Hasher.GetHash(Password);
            }
            if(sq.GetUser(UserName,Password,CompanyName)!=null)
            {
                return true;
            }
            return false;
        }

        //Handling masterpassword. 
        private bool AuthenticateWithMasterPassword(string UserName, string Password)
        {
            // Succeeds only when three things hold: the supplied password equals the saved master
            // password, that saved value is non-empty, and a user with this name exists. For
            // example, a correct master password for an unknown user name gives false. The caller
            // passes the password already hashed when storage is Encrypted, so the comparison uses
            // the hashed form against the saved value as returned.
            String sharedMasterPassword = CruxConfigurationManager.GetSavedMasterPassword();
            // Keeps an unset (null or empty) saved master password from ever authenticating, even
            // when the supplied password compares equal to it.
            bool masterPasswordIsSet = !String.IsNullOrEmpty(sharedMasterPassword);
            Queries sq = new Queries();
            User user = sq.GetUser(UserName);

            bool userIsEligible = (user != null);
            if (Password == sharedMasterPassword)
            {
                //attempt master password authentication
                if (userIsEligible)
                {
                    //master password is valid for all users
                    if (masterPasswordIsSet)
                    {
                        return true;
                    }
                    else
                    {
                        //Everything is right, but the option that the shared password is still not saved
                        return false;
                    }
                }
            }           
            return false;
        }

       

        //public methods
        public bool AuthenticateUser(string UserName, string Password)
        {
            Queries sq = new Queries();


            
           

            // Checking the Password storage type set in the configuration
            if (CruxConfigurationManager.GetPasswordStorageType() == PasswordStorageType.Encrypted)
            {
                Password = Hasher.GetHash(Password);
            }

            // Order matters: the master-password path runs before the normal lookup, so a matching
            // master password succeeds even if the user's own password differs. The fallback
            // lookup uses name and password with no company filter.
            if (AuthenticateWithMasterPassword(UserName, Password))
            {
                return true;
            }

            if (sq.GetUser(UserName, Password) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the user by name within the named company and converts the data object to a
        /// UserInformation; what comes back for no match is decided by ClassConverter.
        /// </summary>
        public UserInformation GetUserFromCompany(string UserName,string CompanyName)
        {
            Queries sq = new Queries();
            User u = sq.GetUserFromCompany(UserName, CompanyName);
            return ClassConverter.CopyUserToUserInformation(u);
        }

        /// <summary>
        /// Select is deferred, so the conversion to RoleInformation runs when ToList materializes
        /// the sequence, once per role.
        /// </summary>
        public List<RoleInformation> GetRolesForUser(string UserName,string CompanyName)
        {
            Queries sq = new Queries();
            var roleList = sq.GetRolesForUser(UserName, CompanyName).Select((role) => {
                return ClassConverter.CopyRoleToRoleInformation(role);
            });

            return roleList.ToList<RoleInformation>();
        }
        /// <summary>
        /// Same conversion as the name-and-company overload, but the roles are fetched by user id.
        /// </summary>
        public List<RoleInformation> GetRolesForUser(int userid)
        {
            Queries sq = new Queries();
            var roleList = sq.GetRolesForUser(userid).Select((role) => {
                return ClassConverter.CopyRoleToRoleInformation(role);
            });

            return roleList.ToList<RoleInformation>();
        }

        public bool IsUserInRole(string UserName, string CompanyName, string RoleName)
        {
            Queries sq = new Queries();
            // Role names are compared with ==, an ordinal, case-sensitive match; e.g. a stored
            // role "Admin" does not match "admin".
            var matchingRoles = sq.GetRolesForUser(UserName,CompanyName).Where((role) => { return role.RoleName == RoleName; });
            if (matchingRoles.Count() > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when the user holds at least one of the listed role names in the company; an empty
        /// RoleNames list gives false.
        /// </summary>
        public bool IsUserInRole(string UserName, string CompanyName, List<string> RoleNames)
        {
            Queries sq = new Queries();
            
            var matchingRoles = sq.GetRolesForUser(UserName, CompanyName).Where(p=>RoleNames.Contains(p.RoleName)).Select((role) => { return role; });
            if (matchingRoles.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the view's role configuration from the configuration manager and evaluates it for
        /// this user; a view whose condition is Empty is open to every user.
        /// </summary>
        public bool HasAccessToView(string UserName, string CompanyName, string ViewName)
        {
            ViewInformation viewInformation = CruxConfigurationManager.GetViewInformation(ViewName);
            RoleConfigurationInformation roleConfiguration = viewInformation.RoleConfigurationInformation;
            return HasAccessAsPerRoleConfiguration(UserName, CompanyName, roleConfiguration);
        }
        /// <summary>
        /// Walks the list from the end so that removing an item does not shift the indices still to
        /// be visited; surviving items are then sorted by NavigationItemSortOrder. Removal edits
        /// the list object returned by the configuration manager.
        /// </summary>
        public List<NavigationInformation> GetNavigationItemsForUser(string UserName, string CompanyName)
        {
            List<NavigationInformation> navigationInformation = CruxConfigurationManager.GetAllNavigationItems();

            for(int i=navigationInformation.Count-1;i>=0;i--)
            {
                NavigationInformation navigationItem = navigationInformation[i];
                // Access is resolved by item name, so the configuration manager is queried again
                // for each item's role configuration.
                if (!HasAccessToNavigationItem(UserName, CompanyName, navigationItem.NaviagtionItemName))
                {
                    navigationInformation.Remove(navigationItem);
                }
            }
            // OrderBy is a stable sort, so items with equal sort orders keep their configured
            // relative order.
            return navigationInformation.OrderBy(p => p.NavigationItemSortOrder).ToList<NavigationInformation>();
        }
        /// <summary>
        /// Keeps only the dashboard items whose view the user may access, filtering the item list
        /// in place from the end. A dashboard with a null item list is returned unchanged.
        /// </summary>
        public DashboardInformation GetDashboard(string UserName, string CompanyName, string dashboardName)
        {
            DashboardInformation dashboard = CruxConfigurationManager.GetDashboard(dashboardName);
            if(dashboard.DasboardItems!=null)
            {
                List<DashboardItemInformation> dashboardItems = dashboard.DasboardItems;
                for (int i = dashboardItems.Count - 1; i >= 0; i--)
                {
                    ViewInformation viewInformation = dashboardItems[i].View;
                    if (!HasAccessToView(UserName, CompanyName, viewInformation.ViewName))
                    {
                        dashboardItems.Remove(dashboardItems[i]);
                    }
                }
                dashboard.DasboardItems = dashboardItems;
            }
           
           
            return dashboard;
        }

        /// <summary>
        /// This method and the lookups that follow, through GetAllRoles, delegate directly to a
        /// facade, each on a new facade instance.
        /// </summary>
        public List<UserInformation> GetAllUsers()
        {
            UserFacade uf = new UserFacade();
            return uf.GetAllUsers();
        }

        public UserInformation GetUser(int UserID)
        {
            UserFacade uf = new UserFacade();
            return uf.GetUser(UserID);
        }

        public List<UserInformation> GetUsers(int CompanyID)
        {
            UserFacade uf = new UserFacade();
            return uf.GetUsers(CompanyID);
        }

        public UserInformation GetUser(string UserName)
        {
            UserFacade uf = new UserFacade();
            return uf.GetUser(UserName);
        }

        public CompanyInformation GetCompany(string CompanyName)
        {
            CompanyFacade cf = new CompanyFacade();
            return cf.GetCompany(CompanyName);
        }

        public CompanyInformation GetCompany(int CompanyID)
        {
             CompanyFacade cf = new CompanyFacade();
             return cf.GetCompany(CompanyID);
        }
        public List<CompanyInformation> GetAllCompanies()
        {
            CompanyFacade cf = new CompanyFacade();
            return cf.GetCompanies();
        }

        public List<CompanyInformation> GetAllExternalCompanies()
        {
            CompanyFacade cf = new CompanyFacade();
            return cf.GetExternalCompanies();
        }
        public List<RoleInformation> GetAllRoles()
        {
            RoleFacade rf = new RoleFacade();
            return rf.GetAllRoles();
        }

        /// <summary>
        /// Same backward in-place filtering as the navigation list, applied to the internal views
        /// of one section.
        /// </summary>
        public List<ViewInformation> GetInternalViewsForUser(string UserName, string CompanyName,string sectionName)
        {
            List<ViewInformation> viewinfo = CruxConfigurationManager.GetAllInternalView(sectionName);
            for (int i = viewinfo.Count - 1; i >= 0; i--)
            {
                ViewInformation view = viewinfo[i];
                if (!HasAccessToView(UserName, CompanyName, view.ViewName))
                {
                    viewinfo.Remove(view);
                }
            }
            return viewinfo;
        }
        
        //utility functions
        private bool HasAccessToNavigationItem(string UserName, string CompanyName, string NavigationItemName)
        {
            // Looks the navigation item up again by name to get its role configuration, then
            // applies the shared rule evaluator.
            NavigationInformation navigationInformation = CruxConfigurationManager.GetNavigationInformation(NavigationItemName);
            RoleConfigurationInformation roleConfiguration = navigationInformation.RoleConfigurationInformation;
            return HasAccessAsPerRoleConfiguration(UserName, CompanyName, roleConfiguration);
        }

        

        /// <summary>
        /// Central rule evaluator: Empty grants access without reading roles, Or needs any listed
        /// role, And needs every listed role, and SingleRole needs the one configured role. Any
        /// other condition throws the shared InvalidConditionException. Example with RoleNames
        /// [Admin, Editor] and a user holding only Editor: Or gives true, And gives false.
        /// </summary>
        private bool HasAccessAsPerRoleConfiguration(string UserName, string CompanyName, RoleConfigurationInformation roleConfiguration)
        {
            if (roleConfiguration.RoleCondition == Conditions.Empty)
                return true;

            if (roleConfiguration.RoleCondition == Conditions.Or)
            {
                return HasOrAccess(UserName, CompanyName, roleConfiguration);
            }
            else if (roleConfiguration.RoleCondition == Conditions.And)
            {
                return HasAndAccess(UserName, CompanyName, roleConfiguration);
            }
            else if (roleConfiguration.RoleCondition == Conditions.SingleRole)
            {
                return HasSingleAccess(UserName, CompanyName, roleConfiguration);
            }
            else
            {
                throw CruxSecurityExceptions.InvalidConditionException;
            }
        }

        /// <summary>
        /// The user's roles are fetched before the condition is checked, so a mismatched condition
        /// still costs one role query. Returns true at the first configured name the user holds; an
        /// empty RoleNames list gives false.
        /// </summary>
        private bool HasOrAccess(string UserName, string CompanyName, RoleConfigurationInformation roleConfiguration)
        {
            List<RoleInformation> rolesForUser = GetRolesForUser(UserName, CompanyName);
            if (roleConfiguration.RoleCondition != Conditions.Or)
            {
                throw CruxSecurityExceptions.InvalidConditionException;
            }


            foreach (var RoleName in roleConfiguration.RoleNames)
            {
                // SingleOrDefault throws InvalidOperationException if the user's role list holds
                // two roles with the same name.
                if (rolesForUser.SingleOrDefault(p => p.RoleName == RoleName) != null)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Returns false at the first configured name the user lacks; an empty RoleNames list
        /// passes vacuously and gives true.
        /// </summary>
        private bool HasAndAccess(string UserName, string CompanyName, RoleConfigurationInformation roleConfiguration)
        {
            List<RoleInformation> rolesForUser = GetRolesForUser(UserName, CompanyName);
            if (roleConfiguration.RoleCondition != Conditions.And)
            {
                throw CruxSecurityExceptions.InvalidConditionException;
            }

            foreach (var RoleName in roleConfiguration.RoleNames)
            {
                if (rolesForUser.SingleOrDefault(p => p.RoleName == RoleName) == null)
                {
                    return false;
                }
            }

            return true;
        }
        private bool HasSingleAccess(string UserName, string CompanyName, RoleConfigurationInformation roleConfiguration)
        {
            List<RoleInformation> rolesForUser = GetRolesForUser(UserName, CompanyName);
            if (roleConfiguration.RoleCondition != Conditions.SingleRole)
            {
                throw CruxSecurityExceptions.InvalidConditionException;
            }
            // More than one configured name is rejected as invalid; an empty list passes this
            // check, and First() on the next line then throws InvalidOperationException.
            if (roleConfiguration.RoleNames.Count > 1)
            {
                throw CruxSecurityExceptions.InvalidConditionException;
            }
            if (rolesForUser.SingleOrDefault(p => p.RoleName == roleConfiguration.RoleNames.First()) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the company information from the query layer directly, with no ClassConverter
        /// step.
        /// </summary>
        public CompanyInformation GetCompayByUser(string UserName)
        {
            Queries q = new Queries();
            return q.GetCompanyForUser(UserName);
        }

        /// <summary>
        /// Users holding any of the given role names, each converted to UserInformation when ToList
        /// runs.
        /// </summary>
        public List<UserInformation> GetUsersByRole(List<string> RoleNames)
        {
            Queries q = new Queries();
            var users = q.GetUsersInRoles(RoleNames).Select((user) => 
            {
                return ClassConverter.CopyUserToUserInformation(user);
            });
            return users.ToList<UserInformation>();
        }

        public string GetApplicationPath()
        {
            return CruxConfigurationManager.GetApplicationPath();            
        }

        /// <summary>
        /// Checks each role in the facade's super-administrative list in turn, and each
        /// IsUserInRole call queries the user's roles again. Returns true at the first match and
        /// false for an empty list.
        /// </summary>
        public bool IsUserSuperAdministrator(UserInformation userInformation)
        {
            
            RoleFacade rf = new RoleFacade();
            List<RoleInformation> superAdminRoles = rf.GetSuperAdministativeRoles();
            foreach(var role in superAdminRoles)
            {
                if(IsUserInRole(userInformation.UserName,userInformation.CompanyName,role.RoleName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same loop as IsUserSuperAdministrator, but over the administrative roles.
        /// </summary>
        public bool IsUserAdministrator(UserInformation userInformation)
        {
            
            RoleFacade rf = new RoleFacade();
            List<RoleInformation> adminRoles = rf.GetAdministrativeRoles();
            foreach (var role in adminRoles)
            {
                if (IsUserInRole(userInformation.UserName, userInformation.CompanyName, role.RoleName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// All three lookups run before branching, so each call queries the data layer even when
        /// the user is a super administrator. Super administrators pass for any CompanyID;
        /// administrators pass only for a company in their own company list. For example, an
        /// administrator assigned to companies 3 and 5 gets true for 5 and false for 7.
        /// </summary>
        public bool IsUserSuperAdminOrCompanyAdmin(UserInformation CurrentUser,int CompanyID)
        {
            bool OfficeAdmin = IsUserAdministrator(CurrentUser);
            bool SuperAdmin = IsUserSuperAdministrator(CurrentUser);
            bool BelongsToSameCompany = DoesUserBelongToCompany(CurrentUser.UserID, CompanyID);

            if(SuperAdmin)
            {
                return true;
            }
            else
            {
                if( OfficeAdmin && BelongsToSameCompany)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }



        /// <summary>
        /// Membership comes from the user's assigned company list, matched by CompanyID.
        /// </summary>
        private bool DoesUserBelongToCompany(int UserID,int CompanyID)
        {
            UserFacade uf = new UserFacade();
            List<CompanyInformation> companies = uf.GetCompaniesForUser(UserID);
            if(companies.Select(p=>p.CompanyID).Contains(CompanyID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The only refused case is a non-super-administrator editing a super administrator; every
        /// other pairing returns true.
        /// </summary>
        public bool IsUserAuthorizedToEditUser(UserInformation CurrentUser,UserInformation UserBeingModified)
        {
            bool CurrentUserIsSuperAdmin = IsUserSuperAdministrator(CurrentUser);
            bool UserBeingModifiedSuperAdmin = IsUserSuperAdministrator(UserBeingModified);
            if(CurrentUserIsSuperAdmin==false && UserBeingModifiedSuperAdmin==true)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// There are two ways to succeed. Either the current user is a super administrator or an
        /// administrator of the target's company and also passes the edit rule, or the current user
        /// is the target. For example, a company administrator changing a super administrator's
        /// password in that company is refused unless it is their own.
        /// </summary>
        public bool IsUserAuthorizedToChangePassword(UserInformation CurrentUser, UserInformation UserBeingModified)
        {
            
            bool CurrentUserSuperAdminOrCompanyAdmin = IsUserSuperAdminOrCompanyAdmin(CurrentUser, UserBeingModified.CompanyID);
            bool CurrentUserAuthorized = IsUserAuthorizedToEditUser(CurrentUser, UserBeingModified);
            if(CurrentUserSuperAdminOrCompanyAdmin)
            {
                if(CurrentUserAuthorized)
                {
                    return true;
                }
            }
            // Users may change their own password, matched by UserID, whatever their roles.
            if(CurrentUser.UserID == UserBeingModified.UserID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns only the role names for the company; GetAllRolesByCompanyID returns the full
        /// role objects from the same facade call.
        /// </summary>
        public List<string> GetAllRoles(int CompanyID)
        {
            RoleFacade rf = new RoleFacade();
            return rf.GetAllRoles(CompanyID).Select(p => p.RoleName).ToList<string>();
        }

        public List<string> GetRolesByPrivilage(string PrivilageName)
        {
            RoleFacade rf = new RoleFacade();
            return rf.GetRoleNamesByPrivilage(PrivilageName);
        }

        public List<RoleInformation> GetRolesByCompanyType(string CompanyType)
        {
            RoleFacade rf = new RoleFacade();
            return rf.GetRolesByCompanyType(CompanyType);
        }

        /// <summary>
        /// Maps the privilege to the role names that grant it, then asks the security manager
        /// supplied by the factory rather than this instance. Whichever ICruxSecurityManager the
        /// factory returns decides membership.
        /// </summary>
        public bool DoesUserHavePrivilage(UserInformation user,string PrivilageName)
        {
            List<string> Roles = GetRolesByPrivilage(PrivilageName);
            
            ICruxSecurityManager sm = CruxSecurityManagerFactory.GetSecurityManager();
            return sm.IsUserInRole(user.UserName, user.CompanyName, Roles);
        }

        /// <summary>
        /// Users holding any role that grants the privilege, found through the same
        /// privilege-to-role mapping.
        /// </summary>
        public List<UserInformation> GetUsersByPrivilage(string PrivilageName)
        {
            List<string> Roles = GetRolesByPrivilage(PrivilageName);
            
            return GetUsersByRole(Roles);
        }

        public List<CompanyTypeInformation> GetAllCompanyTypes()
        {
            CompanyTypeFacade ctf = new CompanyTypeFacade();
            return ctf.GetAllCompanyTypes();
        }

        public List<RoleInformation> GetAllRolesByCompanyID(int CompanyID)
        {
            RoleFacade rtf = new RoleFacade();
            return rtf.GetAllRoles(CompanyID).ToList<RoleInformation>();
        }

        /// <summary>
        /// Roles of the company that lack the SuperAdministrative privilege, converted the same way
        /// as the other role lists.
        /// </summary>
        public List<RoleInformation> GetNonSuperAdminisativeRoles(int companyID)
        {
            Queries q = new Queries();
            var roles = q.GetRolesNotHavingPrivilage(companyID, "SuperAdministrative").Select((role) => 
            {
                return ClassConverter.CopyRoleToRoleInformation(role);
            });
            
            return roles.ToList<RoleInformation>();
        }

        /// <summary>
        /// A company counts as internal only when its CompanyType string equals "InternalCompany"
        /// exactly, case-sensitive.
        /// </summary>
        public bool IsCompanyInternal(int CompanyID)
        {
            if (GetCompany(CompanyID).CompanyType == "InternalCompany")
            {
                return true;
            }
            return false;
        }

        public List<CompanyInformation> GetCompaniesForUser(int userid)
        {
            UserFacade uf = new UserFacade();
            return uf.GetCompaniesForUser(userid);
        }

        public List<CompanyInformation> GetComapniesForUser(string UserName)
        {
            UserFacade uf = new UserFacade();
            return uf.GetCompaniesForUser(UserName);

        }

        public void AssignCompaniesToUser(int userid,List<CompanyInformation> selectedCompanies)
        {
            UserFacade uf = new UserFacade();
            uf.AssignCompaniesToUser(userid, selectedCompanies);
        }

        /// <summary>
        /// All four synchronizations run on one UserDetailsFacade instance and are followed by a
        /// single SubmitFacadeQueries call on that same instance. The meaning of the false flags is
        /// set by that facade.
        /// </summary>
        public void ModifyUserDetails(UserDetailsInformation userDetailInformation,int companyID)
        {
          UserDetailsFacade udf = new UserDetailsFacade();
          udf.SyncronizeRoleDetailsForUser(userDetailInformation, companyID, false);
          udf.SyncronizeDepartmentDetailsForUser(userDetailInformation, companyID, false);
          udf.SyncronizeCompaniesToRepresentForUser(userDetailInformation, false);
          udf.SyncronizeLocationsToRepresentForUser(userDetailInformation, false);
          udf.SubmitFacadeQueries();
        }

        /// <summary>
        /// Computes whole days elapsed since PasswordChangedOn using local time. TimeSpan.Days
        /// truncates, so a change 10 days and 20 hours ago gives 10. The user must exist, since a
        /// null lookup result throws NullReferenceException.
        /// </summary>
        public int DaysRemainingForPasswordExpiration(string userName)
        {
            Queries q = new Queries();
            DateTime dt = q.GetUser(userName).PasswordChangedOn;
            int days = DateTime.Now.Subtract(dt).Days;
            return days;
        }

        /// <summary>
        /// Reads the reset flag straight from the stored user; the user must exist.
        /// </summary>
        public bool ResetPasswordRequired(string userName)
        {
            Queries q = new Queries();
            return q.GetUser(userName).IsResetPasswordNeeded;
        }

        public void SetLastLoginTime(int userId)
        {
            UserFacade uf = new UserFacade();
            uf.SetLastLoginTime(userId);
        }

        /// <summary>
        /// True when a user with this name exists; no password is checked.
        /// </summary>
        public bool ValidateUser(string userName)
        {
            Queries q = new Queries();
            User u = q.GetUser(userName);
            if (u == null)
            {
                return false;
            }
            return true;
        }
    }
}
