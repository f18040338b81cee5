/*
 * Answers role, privilege, company-type and membership questions by joining entity sets through
 * their link tables (RolesByCompanyTypes, RolePrivilages, UserRoles, UserCompanies,
 * UserDepartments) and filtering on an ID or a name. Each method returns its LINQ query
 * unevaluated, so the lookup runs when the caller enumerates it, and runs again on each
 * enumeration. GetUserRolesForUser builds on GetRoles(int) and uses that query's role IDs as a
 * filter. As a result, a user's role links count for a company only when the role is listed for
 * the company's type. GetUsersInRoles is the only method that removes duplicates, and
 * GetCompaniesForUser is the only one that converts its rows, to CompanyInformation.
 */
using System.Collections.Generic;
using System.Linq;
using com.syvoto.DTOs;

namespace com.syvoto.BusinessObjects.DatabaseQueries
{
    /// <summary>
    /// The role, company type and privilege queries of Queries; a role applies to a company when
    /// it is listed for the company's type.
    /// </summary>
    public partial class Queries
    {
        #region Roles
        /// <summary>
        /// Gets the roles listed for the type of the company
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public IEnumerable<Role> GetRoles(int companyId)
        {
            // The three sets are crossed and then filtered by the where clause, which acts as a
            // join. A role qualifies when a RolesByCompanyTypes row links it to the CompanyTypeID
            // of the company with this ID. A company ID that matches nothing gives an empty
            // result.
            var roleList = from roles in bc.Roles
                           from rolesbycompanytypes in bc.RolesByCompanyTypes
                           from companies in bc.Companies
                           where roles.RoleID == rolesbycompanytypes.RoleID && rolesbycompanytypes.CompanyTypeID == companies.CompanyTypeID && companies.CompanyID == companyId
                           select roles;
            // GetUserRolesForUser nests this query, so a change to what it selects also changes
            // that method's filter.
            return roleList;
        }

        /// <summary>
        /// Gets the roles having the privilage
        /// </summary>
        /// <param name="privilageName"></param>
        /// <returns></returns>
        public IEnumerable<Role> GetRoles(string privilageName)
        {
            // Follows RolePrivilages from each role to its privileges and keeps the roles linked
            // to a privilege whose PrivilageName equals privilageName.
            var roleList = from roles in bc.Roles
                           from roleprivilages in bc.RolePrivilages
                           from privilages in bc.Privilages
                           where roles.RoleID == roleprivilages.RoleID && roleprivilages.PrivilageID == privilages.PrivilageID && privilages.PrivilageName == privilageName
                           select roles;
            return roleList;
        }

        /// <summary>
        /// Covers the roles the user holds through UserRoles in every company. GetUserRolesForUser
        /// narrows the same links to one company's type.
        /// </summary>
        public IEnumerable<Role> GetRolesForUser(int userId)
        {
            var roleList = from roles in bc.Roles
                           from userroles in bc.UserRoles
                           where roles.RoleID == userroles.RoleID && userroles.UserID == userId
                           select roles;
            return roleList;
        }

        /// <summary>
        /// Gets the roles of the user, found by username and company as in GetUserFromCompany
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="companyName"></param>
        /// <returns></returns>
        public IEnumerable<Role> GetRolesForUser(string userName, string companyName)
        {
            // Uses the same UserRoles join, but finds the user by UserName together with the name
            // of the company reached through the user's Company, not by ID.
            var roleList = from roles in bc.Roles
                           from userroles in bc.UserRoles
                           from users in bc.Users
                           where roles.RoleID == userroles.RoleID && userroles.UserID == users.UserID && users.UserName == userName && users.Company.CompanyName == companyName
                           select roles;
            return roleList;
        }

        /// <summary>
        /// Matches the company type by its name, whereas GetRoles(int) reaches the type through a
        /// company's CompanyTypeID.
        /// </summary>
        public IEnumerable<Role> GetRolesByCompanyType(string companyType)
        {
            var roleList = from roles in bc.Roles
                           from rolesbycompanytypes in bc.RolesByCompanyTypes
                           from companytypes in bc.CompanyTypes
                           where roles.RoleID == rolesbycompanytypes.RoleID && rolesbycompanytypes.CompanyTypeID == companytypes.CompanyTypeID && companytypes.CompanyTypeName == companyType
                           select roles;
            return roleList;
        }

        /// <summary>
        /// The reverse of GetRolesByCompanyType: returns the company types whose
        /// RolesByCompanyTypes rows list this role.
        /// </summary>
        public IEnumerable<CompanyType> GetCompanyTypesForRole(int roleId)
        {
            var companyTypes = from companytypes in bc.CompanyTypes
                               from rolesbycompanytypes in bc.RolesByCompanyTypes
                               where companytypes.CompanyTypeID == rolesbycompanytypes.CompanyTypeID && rolesbycompanytypes.RoleID == roleId
                               select companytypes;
            return companyTypes;
        }

        /// <summary>
        /// The reverse of GetRoles(string): returns the privileges linked to this role through
        /// RolePrivilages.
        /// </summary>
        public IEnumerable<Privilage> GetPrivilagesForRole(int roleId)
        {
            var privilageList = from privilages in bc.Privilages
                                from roleprivilages in bc.RolePrivilages
                                where privilages.PrivilageID == roleprivilages.PrivilageID && roleprivilages.RoleID == roleId
                                select privilages;
            return privilageList;
        }
        #endregion

        #region Users
        /// <summary>
        /// Gets the users holding any of the roles, each user once
        /// </summary>
        /// <param name="roleNames"></param>
        /// <returns></returns>
        public IEnumerable<User> GetUsersInRoles(List<string> roleNames)
        {
            // A user holding two of the named roles yields one join row per UserRoles link, so
            // Distinct is needed to collapse them. For example, roleNames {"A","B"} and a user
            // linked to both give that user once. An empty list matches no role, so no users are
            // returned.
            var userList = (from users in bc.Users
                            from userroles in bc.UserRoles
                            from roles in bc.Roles
                            where users.UserID == userroles.UserID && userroles.RoleID == roles.RoleID && roleNames.Contains(roles.RoleName)
                            select users).Distinct();
            return userList;
        }

        public IEnumerable<CompanyInformation> GetCompaniesForUser(int userId)
        {
            // Returns the companies the user is linked to through UserCompanies rows.
            var companyList = from companies in bc.Companies
                              from usercompanies in bc.UserCompanies
                              where companies.CompanyID == usercompanies.CompanyID && usercompanies.UserID == userId
                              select companies;
            // ClassConverter converts each company entity to a CompanyInformation as the result is
            // enumerated, so callers receive DTOs rather than entities.
            return companyList.Select(company => ClassConverter.CopyCompanyToCompanyInformation(company));
        }

        /// <summary>
        /// Gets the user's role associations for the roles that apply to the company
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public IEnumerable<UserRole> GetUserRolesForUser(int userId, int companyId)
        {
            // roleIds stays an unevaluated query here. It is composed into the filter below and
            // runs only when that result is enumerated.
            var roleIds = GetRoles(companyId).Select(role => role.RoleID);
            // Keeps only the user's links to roles listed for the company's type. For example, if
            // roles 1 and 2 are listed and the user is linked to 2 and 5, only the link to role 2
            // is returned.
            var userRoleList = from userroles in bc.UserRoles
                               where userroles.UserID == userId && roleIds.Contains(userroles.RoleID)
                               select userroles;
            return userRoleList;
        }

        /// <summary>
        /// Gets the user's department associations for the departments of the company
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public IEnumerable<UserDepartment> GetUserDepartmentsForUser(int userId, int companyId)
        {
            // Joins the user's UserDepartments rows to their Departments and keeps those whose
            // department's CompanyID is companyId. Departments carry their company directly,
            // whereas roles reach a company only through its type.
            var userDepartmentList = from userdepartments in bc.UserDepartments
                                     from departments in bc.Departments
                                     where userdepartments.DepartmentID == departments.DepartmentID && userdepartments.UserID == userId && departments.CompanyID == companyId
                                     select userdepartments;
            return userDepartmentList;
        }
        #endregion
    }
}
