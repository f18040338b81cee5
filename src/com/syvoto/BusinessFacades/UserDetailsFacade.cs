/*
 * Brings a user's stored role, department, company-representative and location-representative
 * links into line with the lists held in a UserDetailsInformation. Each sync method reads the
 * user's current links and queues removal of those absent from the incoming list. It then queues
 * creation of incoming entries that are not yet stored. All methods share one Queries instance, so
 * changes queued with ImmediateSubmit false stay pending until a later SubmitChanges on that same
 * instance, for example through SubmitFacadeQueries. Calling several sync methods with false and
 * then SubmitFacadeQueries commits them together in one submit.
 */
using System.Linq;
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.BusinessObjects;

namespace com.syvoto.BusinessFacades
{
    public class UserDetailsFacade
    {
        /// <summary>
        /// Shared by every method here; changes queued by one sync call are committed by whichever
        /// later call submits on this instance.
        /// </summary>
        Queries queries = new Queries();

        /// <summary>
        /// Diffs by RoleID: with stored roles {1,2} and incoming {2,3}, role 1 is queued for
        /// removal, role 3 is queued for assignment and role 2 is left untouched. companyid limits
        /// which stored roles are read.
        /// </summary>
        public void SyncronizeRoleDetailsForUser(UserDetailsInformation userdetailsInformation, int companyid, bool ImmediateSubmit)
        {
            IEnumerable<UserRole> dbUserRolesByUserID = queries.GetUserRolesForUser(userdetailsInformation.ConcernedUser.UserID, companyid);

            foreach (UserRole dbUserRole in dbUserRolesByUserID)
            {
                // SingleOrDefault throws if the incoming list holds the same RoleID more than
                // once, so incoming roles must be distinct.
                if (userdetailsInformation.Roles.SingleOrDefault(p => p.RoleID == dbUserRole.RoleID) == null)
                {
                    // Passing false only queues the removal; nothing is written until a submit on
                    // the shared instance.
                    queries.RemoveUserFromRole(dbUserRole, false);
                }
            }
            foreach (RoleInformation role in userdetailsInformation.Roles)
            {
                // A role already stored is skipped here, so re-sending an unchanged list queues no
                // new rows.
                if (dbUserRolesByUserID.SingleOrDefault(p => p.RoleID == role.RoleID) == null)
                {
                    var userrole = new UserRole();
                    userrole.UserID = userdetailsInformation.ConcernedUser.UserID;
                    userrole.RoleID = role.RoleID;
                    queries.AssignRolesToUser(userrole, false);
                }
            }
            // With ImmediateSubmit false the caller must later submit through this same facade
            // instance, otherwise the queued changes are never written.
            if (ImmediateSubmit)
                queries.SubmitChanges();
        }

        /// <summary>
        /// Same two-pass diff as roles, keyed by DepartmentID and scoped by companyid; duplicate
        /// DepartmentIDs in the incoming list make SingleOrDefault throw.
        /// </summary>
        public void SyncronizeDepartmentDetailsForUser(UserDetailsInformation userdetailsInformation, int companyid, bool ImmediateSubmit)
        {
            IEnumerable<UserDepartment> dbUserDepartmentsForUser = queries.GetUserDepartmentsForUser(userdetailsInformation.ConcernedUser.UserID, companyid);
            foreach (UserDepartment dbUserDepartment in dbUserDepartmentsForUser)
            {
                if (userdetailsInformation.Departments.SingleOrDefault(p => p.DepartmentID == dbUserDepartment.DepartmentID) == null)
                {
                    queries.RemoveUserFromDepartment(dbUserDepartment, false);
                }
            }
            foreach (DepartmentInformation department in userdetailsInformation.Departments)
            {
                if (dbUserDepartmentsForUser.SingleOrDefault(p => p.DepartmentID == department.DepartmentID) == null)
                {
                    UserDepartment userdepartment = new UserDepartment();
                    userdepartment.UserID = userdetailsInformation.ConcernedUser.UserID;
                    userdepartment.DepartmentID = department.DepartmentID;
                    queries.AssignDepartmentToUser(userdepartment, false);
                }
            }
            if (ImmediateSubmit)
                queries.SubmitChanges();
        }

        /// <summary>
        /// Commits everything the sync methods queued with ImmediateSubmit false.
        /// </summary>
        public void SubmitFacadeQueries()
        {
            queries.SubmitChanges();
        }

        /// <summary>
        /// Same diff keyed by CompanyID; unlike roles and departments, the stored links are read
        /// for the user without a company filter.
        /// </summary>
        public void SyncronizeCompaniesToRepresentForUser(UserDetailsInformation userDetailsInformation, bool ImmediateSubmit)
        {
            IEnumerable<CompanyRepresentative> dbCompanyRepresentativeByUserID = queries.GetCompanyRepresentativeForUser(userDetailsInformation.ConcernedUser.UserID);
            foreach (CompanyRepresentative dbCompanyRepresentative in dbCompanyRepresentativeByUserID)
            {
                if (userDetailsInformation.CompaniesToRepresent.SingleOrDefault(p => p.CompanyID == dbCompanyRepresentative.CompanyID) == null)
                {
                    queries.RemoveCompanyRepresentative(dbCompanyRepresentative, false);
                }
            }
            foreach (CompanyInformation company in userDetailsInformation.CompaniesToRepresent)
            {
                if (dbCompanyRepresentativeByUserID.SingleOrDefault(p => p.CompanyID == company.CompanyID) == null)
                {
                    CompanyRepresentative companyrepresentative = new CompanyRepresentative();
                    companyrepresentative.UserID = userDetailsInformation.ConcernedUser.UserID;
                    companyrepresentative.CompanyID = company.CompanyID;
                    queries.AssignRepresentativeToCompany(companyrepresentative, false);
                }
            }
            if (ImmediateSubmit)
                queries.SubmitChanges();
        }

        /// <summary>
        /// Same diff keyed by LocationID, also read for the user without a company filter.
        /// </summary>
        public void SyncronizeLocationsToRepresentForUser(UserDetailsInformation userDetailsInformation, bool ImmediateSubmit)
        {
            IEnumerable<LocationRepresentative> dbLocationRepresentatives = queries.GetLocationRepresentativeForUser(userDetailsInformation.ConcernedUser.UserID);
            foreach (LocationRepresentative dbLocationRepresentative in dbLocationRepresentatives)
            {
                if (userDetailsInformation.LocationsToRepresent.SingleOrDefault(p => p.LocationID == dbLocationRepresentative.LocationID) == null)
                {
                    queries.RemoveLocationRepresentative(dbLocationRepresentative, false);
                }
            }
            foreach (LocationInformation location in userDetailsInformation.LocationsToRepresent)
            {
                if (dbLocationRepresentatives.SingleOrDefault(p => p.LocationID == location.LocationID) == null)
                {
                    LocationRepresentative locationRepresentative = new LocationRepresentative();
                    locationRepresentative.UserID = userDetailsInformation.ConcernedUser.UserID;
                    locationRepresentative.LocationID = location.LocationID;
                    queries.AssignRepresentativeToLocation(locationRepresentative, false);
                }
            }
            if (ImmediateSubmit)
                queries.SubmitChanges();
        }
    }
}
