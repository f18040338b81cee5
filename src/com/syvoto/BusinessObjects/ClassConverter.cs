/*
 * Copies values between the LINQ to SQL rows of CruxBusinessObjectsDataContext and the DTOs, one
 * class pair per method. Row-to-DTO methods build a new DTO and copy in the name of a related row
 * (company, company type), so that related row must be reachable or the read throws
 * NullReferenceException. DTO-to-row methods write into the row the caller passes, so a row the
 * caller got from a context goes to the database at that context's next SubmitChanges. Company
 * types, privileges and security questions go from row to DTO only.
 */
using com.syvoto.DTOs;

namespace com.syvoto.BusinessObjects
{
    /// <summary>
    /// Maps between the rows mapped to the tables and the DTOs, one property at a time. The
    /// ...InformationTo... methods fill and return the row passed in; they leave its key alone.
    /// </summary>
    public class ClassConverter
    {
        /// <summary>
        /// The password is not put in the DTO, but the security answer is.
        /// </summary>
        public static UserInformation CopyUserToUserInformation(User user)
        {
            UserInformation userInformation = new UserInformation();
            userInformation.UserID = user.UserID;
            userInformation.UserName = user.UserName;
            userInformation.FirstName = user.FirstName;
            userInformation.MiddleName = user.MiddleName;
            userInformation.LastName = user.LastName;
            userInformation.UserComments = user.UserComments;
            userInformation.CompanyID = user.CompanyID;
            // Reads user.Company. On a row from a context with deferred loading, this fetches the
            // company if it is not loaded yet. A null company throws NullReferenceException. After
            // the read, the association counts as loaded, which matters for
            // CopyUserInformationToUser.
            userInformation.CompanyName = user.Company.CompanyName;
            userInformation.SecurityAnswer = user.SecurityAnswer;
            return userInformation;
        }

        /// <summary>
        /// Password and security answer are not copied: the form does not carry them.
        /// </summary>
        public static User CopyUserInformationToUser(UserInformation userInformation, User user)
        {
            user.UserName = userInformation.UserName;
            user.FirstName = userInformation.FirstName;
            user.MiddleName = userInformation.MiddleName;
            user.LastName = userInformation.LastName;
            user.UserComments = userInformation.UserComments;
            // User.CompanyID throws ForeignKeyReferenceAlreadyHasValueException when the value
            // differs and the user's Company has already been read or assigned. Example: a user
            // with CompanyID 3 whose Company was read, given CompanyID 5, throws here after the
            // name fields above are already written. An unchanged 3 passes, because the setter
            // returns early on equal values.
            user.CompanyID = userInformation.CompanyID;
            return user;
        }

        public static CompanyInformation CopyCompanyToCompanyInformation(Company company)
        {
            CompanyInformation companyInformation = new CompanyInformation();
            companyInformation.CompanyID = company.CompanyID;
            companyInformation.CompanyName = company.CompanyName;
            companyInformation.CompanyTypeID = company.CompanyTypeID;
            // company.CompanyType must be reachable. Reading it here also marks that association
            // as loaded.
            companyInformation.CompanyType = company.CompanyType.CompanyTypeName;
            companyInformation.CompanyBillingAddress = company.CompanyBillingAddress;
            companyInformation.CompanyMailingAddress = company.CompanyMailingAddress;
            companyInformation.CompanyComments = company.CompanyComments;
            return companyInformation;
        }

        public static Company CopyCompanyInformationToCompany(CompanyInformation companyInformation, Company company)
        {
            company.CompanyName = companyInformation.CompanyName;
            // This is the same guard as on User.CompanyID. Once company.CompanyType has been read,
            // as CopyCompanyToCompanyInformation does, a different CompanyTypeID throws instead of
            // moving the company to another type.
            company.CompanyTypeID = companyInformation.CompanyTypeID;
            company.CompanyBillingAddress = companyInformation.CompanyBillingAddress;
            company.CompanyMailingAddress = companyInformation.CompanyMailingAddress;
            company.CompanyComments = companyInformation.CompanyComments;
            return company;
        }

        /// <summary>
        /// This is a plain copy, because a company type row has no association to read.
        /// </summary>
        public static CompanyTypeInformation CopyCompanyTypeToCompanyTypeInformation(CompanyType companyType)
        {
            CompanyTypeInformation companyTypeInformation = new CompanyTypeInformation();
            companyTypeInformation.CompanyTypeID = companyType.CompanyTypeID;
            companyTypeInformation.CompanyTypeName = companyType.CompanyTypeName;
            companyTypeInformation.CompanyTypeComments = companyType.CompanyTypeComments;
            return companyTypeInformation;
        }

        public static DepartmentInformation CopyDepartmentToDepartmentInformation(Department department)
        {
            DepartmentInformation departmentInformation = new DepartmentInformation();
            departmentInformation.DepartmentID = department.DepartmentID;
            departmentInformation.DepartmentName = department.DepartmentName;
            departmentInformation.DepartmentDescription = department.DepartmentDescription;
            departmentInformation.DepartmentComments = department.DepartmentComments;
            departmentInformation.CompanyID = department.CompanyID;
            // department.Company must be reachable, and only its name is taken from it.
            departmentInformation.CompanyName = department.Company.CompanyName;
            return departmentInformation;
        }

        public static Department CopyDeparmentInformationToDepartment(DepartmentInformation departmentInformation, Department department)
        {
            department.DepartmentName = departmentInformation.DepartmentName;
            department.DepartmentDescription = departmentInformation.DepartmentDescription;
            department.DepartmentComments = departmentInformation.DepartmentComments;
            // This is guarded like User.CompanyID, so a different id throws once
            // department.Company has been read. Setting department.Company instead moves the
            // department between the two companies' Departments sets and sets this id.
            department.CompanyID = departmentInformation.CompanyID;
            return department;
        }

        public static LocationInformation CopyLocationToLocationInfomration(Location location)
        {
            LocationInformation locationInformation = new LocationInformation();
            locationInformation.LocationID = location.LocationID;
            locationInformation.LocationName = location.LocationName;
            locationInformation.LocationAddress = location.LocationAddress;
            locationInformation.LocationComments = location.LocationComments;
            locationInformation.CompanyID = location.CompanyID;
            // location.Company must be reachable. Its name is the only value taken from it.
            locationInformation.CompanyName = location.Company.CompanyName;
            return locationInformation;
        }

        public static Location CopyLocationInformationToLocation(LocationInformation locationInformation, Location location)
        {
            location.LocationName = locationInformation.LocationName;
            location.LocationAddress = locationInformation.LocationAddress;
            location.LocationComments = locationInformation.LocationComments;
            // Location.CompanyID throws on a changed value once location.Company has been read or
            // assigned.
            location.CompanyID = locationInformation.CompanyID;
            return location;
        }

        public static SubLocationInformation CopySubLocationToSubLocationInfomration(SubLocation subLocation)
        {
            SubLocationInformation subLocationInformation = new SubLocationInformation();
            subLocationInformation.SubLocationID = subLocation.SubLocationID;
            subLocationInformation.SubLocationName = subLocation.SubLocationName;
            subLocationInformation.SubLocationAddress = subLocation.SubLocationAddress;
            subLocationInformation.SubLocationComments = subLocation.SubLocationComments;
            // The row's LocationID becomes the DTO's ParentLocationID. SubLocation has no
            // association, so no related row is read and no name is filled in.
            subLocationInformation.ParentLocationID = subLocation.LocationID;
            return subLocationInformation;
        }

        public static SubLocation CopySubLocationInformationToSubLocation(SubLocationInformation subLocationInformation, SubLocation subLocation)
        {
            subLocation.SubLocationName = subLocationInformation.SubLocationName;
            subLocation.SubLocationAddress = subLocationInformation.SubLocationAddress;
            subLocation.SubLocationComments = subLocationInformation.SubLocationComments;
            // SubLocation.LocationID has no association guard, so any value is accepted here.
            subLocation.LocationID = subLocationInformation.ParentLocationID;
            return subLocation;
        }

        public static RoleInformation CopyRoleToRoleInformation(Role role)
        {
            RoleInformation roleInformation = new RoleInformation();
            roleInformation.RoleID = role.RoleID;
            roleInformation.RoleName = role.RoleName;
            roleInformation.RoleDescription = role.RoleDescription;
            roleInformation.Comments = role.Comments;
            // The flag goes to the DTO, but CopyRoleInformationToRole never writes it back, so the
            // row keeps its flag whatever the DTO holds.
            roleInformation.IsSystemGenerated = role.IsSystemGenerated;
            return roleInformation;
        }

        /// <summary>
        /// IsSystemGenerated is not copied: the form does not carry it, and a system role is not
        /// edited.
        /// </summary>
        public static Role CopyRoleInformationToRole(RoleInformation roleInformation, Role role)
        {
            role.RoleName = roleInformation.RoleName;
            role.RoleDescription = roleInformation.RoleDescription;
            role.Comments = roleInformation.Comments;
            return role;
        }

        public static PrivilageInformation CopyPrivilageToPrivilageInformation(Privilage privilage)
        {
            PrivilageInformation privilageInformation = new PrivilageInformation();
            privilageInformation.PrivilageID = privilage.PrivilageID;
            privilageInformation.PrivilageName = privilage.PrivilageName;
            privilageInformation.PrivilageDescription = privilage.PrivilageDescription;
            return privilageInformation;
        }

        public static SecurityQuestionInformation CopySecurityQuestionToSecurityQuestionInformation(SecurityQuestion securityQuestion)
        {
            SecurityQuestionInformation securityQuestionInformation = new SecurityQuestionInformation();
            // The DTO's key property is named ID, not SecurityQuestionID.
            securityQuestionInformation.ID = securityQuestion.SecurityQuestionID;
            securityQuestionInformation.Question = securityQuestion.Question;
            return securityQuestionInformation;
        }
    }
}
