    using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.DTOs;
using com.syvoto.configuration;

namespace com.syvoto.BusinessObjects.DatabaseQueries
{
    /// <summary>
    /// Defines all the linq to sql queries to perform operations on the database.
    /// </summary>
    public partial class Queries
    {
        #region GetUser
        /// <summary>
        /// Gets the User by username and password and the company
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <param name="CompanyName"></param>
        /// <returns></returns>
        public User GetUser(string UserName, string Password, string CompanyName)
        {
            return bc.Users.SingleOrDefault(p => p.UserName == UserName && p.Password == Password && p.Company.CompanyName == CompanyName);
        }

        /// <summary>
        /// Gets the User by username
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public User GetUser(string UserName)
        {
            return bc.Users.SingleOrDefault(p => p.UserName == UserName);
        }

        /// <summary>
        /// Gets the User by username and password
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public User GetUser(string UserName, string Password)
        {
            return bc.Users.SingleOrDefault(p => p.UserName == UserName && p.Password == Password);
        }

        /// <summary>
        /// Gets the User by username and company
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="CompanyName"></param>
        /// <returns></returns>
        public User GetUserFromCompany(string UserName, string CompanyName)
        {
            return bc.Users.SingleOrDefault(p => p.Company.CompanyName == CompanyName && p.UserName == UserName);
        }

        /// <summary>
        /// Gets the User by username
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public User GetUserFromCompany(string UserName)
        {
            return bc.Users.SingleOrDefault(p => p.UserName == UserName);
        }


        #endregion

        #region GetRoles
        /// <summary>
        /// Gets the roles not having a particular privilage
        /// </summary>
        /// <param name="companyid"></param>
        /// <param name="privilage"></param>
        /// <returns></returns>
        public IEnumerable<Role> GetRolesNotHavingPrivilage(int companyid, string privilage)
        {
            return from role in GetRoles(companyid).Except(GetRoles(privilage)) select role;
        }
        #endregion


        #region GetCompanyRepresentative

              /// <summary>
        /// Gets the company representative associations of a representative
        /// </summary>
        /// <param name="RepresentativeID"></param>
        /// <returns></returns>
        public IEnumerable<CompanyRepresentative> GetCompanyRepresentativeForUser(int RepresentativeID)
        {
            var allcompanyrepresentativelist = from allcompanies in bc.Companies
                                               from allcompanyrepresentatives in bc.CompanyRepresentatives
                                               where allcompanies.CompanyID == allcompanyrepresentatives.CompanyID && allcompanyrepresentatives.UserID == RepresentativeID
                                               select allcompanyrepresentatives;
            return allcompanyrepresentativelist;
        }
        #endregion

        #region Company
        /// <summary>
        /// Gets the company for a user.
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public CompanyInformation GetCompanyForUser(string UserName)
        {

            User user = GetUser(UserName);
            return ClassConverter.CopyCompanyToCompanyInformation(user.Company);
        }
        #endregion


        #region GetLocations

        /// <summary>
        /// Gets the locations for a company
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        public IEnumerable<Location> GetLocations(int CompanyID)
        {
            return from locations in bc.Locations where locations.CompanyID == CompanyID select locations;
        }

        /// <summary>
        /// Gets all the locations
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Location> GetAllLocations()
        {
            var locationList = from locations in bc.Locations
                               select locations;
            return locationList;
        }

        /// <summary>
        /// Gets a location by its ID
        /// </summary>
        /// <param name="LocationID"></param>
        /// <returns></returns>
        public Location GetLocation(int LocationID)
        {
            return bc.Locations.Single(p => p.LocationID == LocationID);
        }

        /// <summary>
        /// Gets a Location by its name and the name of its company.
        /// </summary>
        /// <param name="LocationName"></param>
        /// <param name="CompanyName"></param>
        /// <returns></returns>
        public Location GetLocation(string LocationName, string CompanyName)
        {
            return bc.Locations.SingleOrDefault(p => p.LocationName == LocationName && p.Company.CompanyName == CompanyName);
        }
        #endregion

        #region InserOperationsOnLocationDetails

        /// <summary>
        /// Inserts a new Location
        /// </summary>
        /// <param name="location"></param>
        public void InsertLocation(Location location)
        {
            this.bc.Locations.InsertOnSubmit(location);
            this.bc.SubmitChanges();
        }

        /// <summary>
        /// Synchronizes the new and deleted elements which are awaiting submission to the database
        /// </summary>
        public void SubmitChanges()
        {
            this.bc.SubmitChanges();
        }

        /// <summary>
        /// Deletes a Location
        /// </summary>
        /// <param name="location"></param>
        public void DeleteLocation(Location location)
        {
            this.bc.Locations.DeleteOnSubmit(location);
            this.bc.SubmitChanges();
        }
        #endregion

        #region SubLocation
        /// <summary>
        /// Gets the sublocations for a location
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SubLocation> GetSubLocations(int LocationID)
        {
            return from subLocations in bc.SubLocations where subLocations.LocationID == LocationID select subLocations;
        }

        /// <summary>
        /// Gets a sublocation by its ID
        /// </summary>
        /// <param name="SubLocationID"></param>
        /// <returns></returns>
        public SubLocation GetSubLocation(int SubLocationID)
        {
            return bc.SubLocations.Single(p => p.SubLocationID == SubLocationID);
        }

        /// <summary>
        /// Inserts a new SubLocation
        /// </summary>
        /// <param name="subLocation"></param>
        public void InserSubLocation(SubLocation subLocation)
        {
            this.bc.SubLocations.InsertOnSubmit(subLocation);
            this.bc.SubmitChanges();
        }


        /// <summary>
        /// Deletes a SubLocation
        /// </summary>
        /// <param name="subLocation"></param>
        public void DeleteSubLocation(SubLocation subLocation)
        {
            this.bc.SubLocations.DeleteOnSubmit(subLocation);
            this.bc.SubmitChanges();
        }
        #endregion

        #region Companies

        /// <summary>
        /// Gets the list of companies
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Company> GetCompanies()
        {
            IEnumerable<Company> companies = from company in this.bc.Companies
                                           select company;
            return companies;
        }

        /// <summary>
        /// Gets Companies by there type.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Company> GetCompaniesByType(string CompanyType)
        {
            var companies = from allcompanies in bc.Companies 
                                              where allcompanies.CompanyType.CompanyTypeName == CompanyType
                                              select allcompanies;
            
            return companies;            
        }

        /// <summary>
        /// Gets a company by its ID
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        public Company GetCompany(int CompanyID)
        {
            return bc.Companies.Single(p => p.CompanyID == CompanyID);
        }

        /// <summary>
        /// Gets a Company by its Name.
        /// </summary>
        /// <param name="CompanyName"></param>
        /// <returns></returns>
        public Company GetCompany(string CompanyName)
        {
            return bc.Companies.SingleOrDefault(p => p.CompanyName == CompanyName);
        }

        /// <summary>
        /// Deletes a company.
        /// </summary>
        /// <param name="company"></param>
        public void DeleteCompany(Company company, bool ImmediateSubmit)
        {
            this.bc.Companies.DeleteOnSubmit(company);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }
        
        /// <summary>
        /// Inserts a Company.
        /// </summary>
        /// <param name="company"></param>
        public void InsertCompany(Company company)
        {
            this.bc.Companies.InsertOnSubmit(company);
            this.bc.SubmitChanges();
        }
        #endregion
      
        #region Department
        
        /// <summary>
        /// Gets the departments for a company
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        public IEnumerable<Department> GetDepartments(int CompanyID)
        {
            return from department in bc.Departments where department.CompanyID == CompanyID select department;
        }

       /// <summary>
        /// Gets the departments for a user
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public IEnumerable<Department> GetDepartmentsForUser(int UserID)
        {
            var departments = from department in bc.Departments
                              from userdepartments in bc.UserDepartments
                              where department.DepartmentID == userdepartments.DepartmentID && userdepartments.UserID == UserID
                              select department;
            return departments;
        }

        /// <summary>
        /// Gets a department by its ID
        /// </summary>
        /// <param name="DepartmentID"></param>
        /// <returns></returns>
        public Department GetDepartment(int DepartmentID)
        {
            return bc.Departments.Single(p => p.DepartmentID == DepartmentID);
        }

        /// <summary>
        /// Gets a department by its name and the name of its company.
        /// </summary>
        /// <param name="CompanyName"></param>
        /// <param name="DepartmentName"></param>
        /// <returns></returns>
        public Department GetDepartment(string CompanyName, string DepartmentName)
        {
            return bc.Departments.SingleOrDefault(p => p.DepartmentName == DepartmentName && p.Company.CompanyName == CompanyName);
        }

        /// <summary>
        /// Inserts a new Department
        /// </summary>
        /// <param name="department"></param>
        public void InsertDepartment(Department department)
        {
            this.bc.Departments.InsertOnSubmit(department);
            this.bc.SubmitChanges();
        }

        /// <summary>
        /// Deletes a Department
        /// </summary>
        /// <param name="department"></param>
        public void DeleteDepartment(Department department)
        {
            this.bc.Departments.DeleteOnSubmit(department);
            this.bc.SubmitChanges();
        }

        /// <summary>
        /// Deletes a list of departments
        /// </summary>
        /// <param name="departments"></param>
        public void DeleteDepartments(IEnumerable<Department> departments, bool ImmediateSubmit)
        {
            this.bc.Departments.DeleteAllOnSubmit(departments);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }
        #endregion

        #region Users

        /// <summary>
        /// Gets the users for a company
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        public IEnumerable<User> GetUsers(int CompanyID)
        {
            var userList = (from p in from user in GetAllUsers()
                             from usercompanies in bc.UserCompanies
                             select new { user, usercompanies }
                            where p.user.UserID == p.usercompanies.UserID
                            where p.usercompanies.CompanyID == CompanyID
                            select p.user);
            return userList;
        }
        
        /// <summary>
        /// Gets the list of all users
        /// </summary>
        /// <returns></returns>
        public IEnumerable<User> GetAllUsers()
        {
            var userList = from user in bc.Users
                           select user;
            return userList;
        }
         /// <summary>
        /// Gets the user by user ID.
        /// </summary>
        /// <returns></returns>
        public User GetUser(int UserID)
        {
            var users = from p in GetAllUsers()
                       where p.UserID == UserID
                       select p;
            return users.Single<User>();
        }

        /// <summary>
        /// Inserts a User
        /// </summary>
        /// <param name="user"></param>
        public void InsertUser(User user)
        {
            this.bc.Users.InsertOnSubmit(user);
            this.bc.SubmitChanges();
        }

        /// <summary>
        /// Deletes a User
        /// </summary>
        /// <param name="user"></param>
        public void DeleteUser(User user)
        {
            this.bc.Users.DeleteOnSubmit(user);
            this.bc.SubmitChanges();
        }
        #endregion

        #region AssociateUsers & Roles & CompanyRepresentatives & LocationRepresentatives & Department

        /// <summary>
        /// Associate users to roles
        /// </summary>
        /// <param name="userRole"></param>
        public void AssignRolesToUser(UserRole userRole, bool ImmediateSubmit)
        {
            this.bc.UserRoles.InsertOnSubmit(userRole);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Associates representative to companies
        /// </summary>
        /// <param name="companyRepresentative"></param>
        public void AssignRepresentativeToCompany(CompanyRepresentative companyRepresentative, bool ImmediateSubmit)
        {
            this.bc.CompanyRepresentatives.InsertOnSubmit(companyRepresentative);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Associates representative to locations
        /// </summary>
        /// <param name="locationRepresentative"></param>
        public void AssignRepresentativeToLocation(LocationRepresentative locationRepresentative, bool ImmediateSubmit)
        {
            this.bc.LocationRepresentatives.InsertOnSubmit(locationRepresentative);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes an association between a user and a role.
        /// </summary>
        /// <param name="userRole"></param>
        public void RemoveUserFromRole(UserRole userRole, bool ImmediateSubmit)
        {
            this.bc.UserRoles.DeleteOnSubmit(userRole);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes an association between a company representative and a company.
        /// </summary>
        /// <param name="companyRepresentative"></param>
        public void RemoveCompanyRepresentative(CompanyRepresentative companyRepresentative, bool ImmediateSubmit)
        {
            this.bc.CompanyRepresentatives.DeleteOnSubmit(companyRepresentative);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes an association between a location representative and a location.
        /// </summary>
        /// <param name="locationRepresentative"></param>
        public void RemoveLocationRepresentative(LocationRepresentative locationRepresentative, bool ImmediateSubmit)
        {
            this.bc.LocationRepresentatives.DeleteOnSubmit(locationRepresentative);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes an association between a user and a Department.
        /// </summary>
        /// <param name="userDepartment"></param>
        public void RemoveUserFromDepartment(UserDepartment userDepartment, bool ImmediateSubmit)
        {
            this.bc.UserDepartments.DeleteOnSubmit(userDepartment);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

        /// <summary>
        /// Associate users to Department
        /// </summary>
        /// <param name="userDepartment"></param>
        public void AssignDepartmentToUser(UserDepartment userDepartment, bool ImmediateSubmit)
        {
            this.bc.UserDepartments.InsertOnSubmit(userDepartment);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }

               #endregion

        #region CompanyType
        /// <summary>
        /// Gets all company types
        /// </summary>
        public IEnumerable<CompanyType> GetAllCompanyTypes()
        {
            return from companyType in bc.CompanyTypes select companyType;
        }
        #endregion

        #region Location

        /// <summary>
        /// Returns a sublocation for a particular location id and sublocation name.
        /// </summary>
        /// <param name="LocationID"></param>
        /// <param name="SubLocationName"></param>
        /// <returns></returns>
        public SubLocation GetSubLocation(int LocationID, string SubLocationName)
        {
            return bc.SubLocations.SingleOrDefault(p => p.LocationID == LocationID && p.SubLocationName == SubLocationName);
        }

        /// <summary>
        /// Gets Locations by there Companies type.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Location> GetLocationsByCompanyType(string CompanyType)
        {
            var allCompanyLocationsList = from alllocations in bc.Locations
                                              where alllocations.Company.CompanyType.CompanyTypeName == CompanyType
                                              select alllocations;

            return allCompanyLocationsList;
        }

        #endregion



        #region ForCompanyType

        /// <summary>
        /// Companies represented by a user
        /// </summary>
        /// <param name="RepresentativeID"></param>
        /// <returns></returns>
        public IEnumerable<Company> GetCompaniesRepresentedBy(int RepresentativeID)
        {
            var allRepresentedCompanyList = from allcompanies in bc.Companies
                                            from allcompanyrepresentatives in bc.CompanyRepresentatives
                                            where allcompanies.CompanyID == allcompanyrepresentatives.CompanyID && allcompanyrepresentatives.UserID == RepresentativeID
                                            select allcompanies;
            return allRepresentedCompanyList;
        }
        #endregion

        #region ForLocationRepresentative

        /// <summary>
        /// Gets the locations represented by the representative
        /// </summary>
        /// <param name="RepresentativeID"></param>
        /// <returns></returns>
        public IEnumerable<Location> GetLocationsRepresentedBy(int RepresentativeID)
        {
            var allLocationRepresentedList = from allLocations in bc.Locations
                                             from allLocationRepresentatives in bc.LocationRepresentatives
                                             where allLocations.LocationID == allLocationRepresentatives.LocationID && allLocationRepresentatives.UserID == RepresentativeID
                                             select allLocations;
            return allLocationRepresentedList;
        }


        /// <summary>
        /// Gets the location representative associations of the representative
        /// </summary>
        /// <param name="RepresentativeID"></param>
        /// <returns></returns>
        public IEnumerable<LocationRepresentative> GetLocationRepresentativeForUser(int RepresentativeID)
        {
            var alllocationrepresentativelist = from alllocations in bc.Locations
                                                from alllocationrepresenatatives in bc.LocationRepresentatives
                                                where alllocations.LocationID == alllocationrepresenatatives.LocationID && alllocationrepresenatatives.UserID == RepresentativeID
                                                select alllocationrepresenatatives;
            return alllocationrepresentativelist;
        }

        #endregion

        #region InsertDetailsInRoleTable

        /// <summary>
        /// Inserts a role.
        /// </summary>
        /// <param name="role"></param>
        public void InsertRole(Role role, bool SubmitChanges)
        {
            this.bc.Roles.InsertOnSubmit(role);
            if (SubmitChanges)
            {
                this.bc.SubmitChanges();
            }
        }
        #endregion

        #region PopulateRolesAndPrivilages
        /// <summary>
        /// Gets all the roles from the role list.
        /// </summary>
        public IEnumerable<Role> GetAllRoles()
        {
            var roleLists = from role in bc.Roles
                            select role;
            return roleLists;
        }

        /// <summary>
        /// Gets all the Privilages from the Privilages List.
        /// </summary>
        public IEnumerable<Privilage> GetAllPrivilages()
        {
            var privilages = from privilage in bc.Privilages
                                select privilage;
            return privilages;
        }
        #endregion

        #region Role
        /// <summary>
        /// Gets a role based on its id.
        /// </summary>
        public Role GetRole(int RoleID)
        {
            return bc.Roles.Single(p => p.RoleID == RoleID);
        }

        /// <summary>
        /// Gets a role by its name.
        /// </summary>
        /// <param name="RoleName"></param>
        /// <returns></returns>
        public Role GetRole(string RoleName)
        {
            return bc.Roles.SingleOrDefault(p => p.RoleName == RoleName);
        }
      
        /// <summary>
        /// Deletes a role.
        /// </summary>
        /// <param name="role"></param>
        public void DeleteRole(Role role)
        {
            this.bc.Roles.DeleteOnSubmit(role);
            this.bc.SubmitChanges();
        }
        #endregion

        #region RolePrivilageAssociation
        /// <summary>
        /// Deletes an association between a role and a privilage.
        /// </summary>
        /// <param name="rolePrivilage"></param>
        public void RemovePrivilagesFromRole(RolePrivilage rolePrivilage, bool SubmitChanges)
        {
            this.bc.RolePrivilages.DeleteOnSubmit(rolePrivilage);
            if (SubmitChanges)
            {
                this.bc.SubmitChanges();
            }

        }
        #endregion

        #region PrivilageCompanyTypeAssociation
        /// <summary>
        /// Removes a company type from role.
        /// </summary>
        /// <param name="rolesByCompanyType"></param>
        public void RemoveCompanyTypesFromRole(RolesByCompanyType rolesByCompanyType, bool SubmitChanges)
        {
            this.bc.RolesByCompanyTypes.DeleteOnSubmit(rolesByCompanyType);
            if (SubmitChanges)
            {
                this.bc.SubmitChanges();
            }

        }
        #endregion

        #region DeleteCompanyAssociationForUser
        /// <summary>
        /// Removes a user company association.
        /// </summary>
        /// <param name="usercompany"></param>
        public void DeleteCompanyAssociationForUser(UserCompany usercompany, bool immediateSubmit)
        {
            this.bc.UserCompanies.DeleteOnSubmit(usercompany);
            if (immediateSubmit)
            {
                this.bc.SubmitChanges();
            }

        }

        /// <summary>
        /// Gets the company association for a user.
        /// </summary>
        /// <param name="userid"></param>
        public IEnumerable<UserCompany> GetUserCompanyForUser(Int32 userid)
        {
            var usercompanylist = (from allusercompanies in bc.UserCompanies
                                   where allusercompanies.UserID == userid
                                   select allusercompanies);
            return usercompanylist;

        }
        #endregion

        #region AssignCompanyToUser
        /// <summary>
        /// Assigns user to company.
        /// </summary>
        /// <param name="usercompany"></param>
        public void AssignUserToCompany(UserCompany usercompany, bool ImmediateSubmit)
        {
            this.bc.UserCompanies.InsertOnSubmit(usercompany);
            if (ImmediateSubmit)
            {
                this.bc.SubmitChanges();
            }
        }
        #endregion

        #region SecurityQuestion 
        /// <summary>
        /// Gets all security Question from db.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SecurityQuestion> GetAllSecurityQuestions()
        {
            var securityQuestionList = from question in bc.SecurityQuestions 
                                       select question;
            return securityQuestionList;
        }
        #endregion 

        #region ChangedPassword
        /// <summary>
        /// Insert Last Used Password.
        /// </summary>
        /// <param name="changedPassword"></param>
        public void InsertPassword(ChangedPassword changedPassword)
        {
            this.bc.ChangedPasswords.InsertOnSubmit(changedPassword);
        }

        /// <summary>
        /// Gets the changed password by user id.
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public IEnumerable<ChangedPassword> GetChangedPasswordByUserID(int userID)
        {
            var changedPasswords = from password in bc.ChangedPasswords
                                  where password.UserID == userID
                                  select password;
            return changedPasswords;
        }

        /// <summary>
        /// Deletes the last Used password for a particular user.
        /// </summary>
        /// <param name="passwordList"></param>
        public void DeleteSavedPassword(List<ChangedPassword> passwordList)
        {
            this.bc.ChangedPasswords.DeleteAllOnSubmit(passwordList);
        }
        #endregion

        #region CruxBusinessObjectDataContextObject
        //DataContext object, used to edit tables.
        private CruxBusinessObjectsDataContext bc = new CruxBusinessObjectsDataContext(CruxConfigurationManager.GetCruxDBConnectionString());

            #endregion
    }
}
