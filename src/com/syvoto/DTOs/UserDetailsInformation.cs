/*
 * Bundles one user with the departments, roles, companies and locations tied to that user. Every
 * member starts non-null: the user is a fresh UserInformation and each collection is an empty
 * list, so a new instance can be filled by adding items without null checks. The setters store the
 * given reference directly, so the getter returns that same list and later changes to it show
 * through.
 */
using System.Collections.Generic;

namespace com.syvoto.DTOs
{
    public class UserDetailsInformation 
    {
        #region Public Properties 

        public UserInformation ConcernedUser
        {
            get
            {
                return _ConcernedUser;
            }
            set
            {
                _ConcernedUser = value;
            }
        }
        public List<DepartmentInformation> Departments
        {
            get
            {
                return _Departments;
            }
            set
            {
                _Departments = value;
            }
        }
        public List<RoleInformation> Roles
        { 
            get 
            { 
                return _Roles; 
            }
            set 
            { 
                _Roles = value; 
            }
        }
        public List<CompanyInformation> CompaniesToRepresent
        { 
            get 
            { 
                return _CompaniesToRepresent; 
            }
            set 
            { 
                _CompaniesToRepresent = value; 
            }
        }
        public List<LocationInformation> LocationsToRepresent
        { 
            get 
            { 
                return _LocationsToRepresent; 
            }
            set 
            { 
                _LocationsToRepresent = value; 
            }
        }
        #endregion

        #region Private Fields

        private List<CompanyInformation> _CompaniesToRepresent = new List<CompanyInformation>();
        /// <summary>
        /// Field initializers run even without a declared constructor, so ConcernedUser stays
        /// non-null unless a caller assigns null.
        /// </summary>
        private UserInformation _ConcernedUser = new UserInformation();
        private List<DepartmentInformation> _Departments = new List<DepartmentInformation>();
        private List<LocationInformation> _LocationsToRepresent = new List<LocationInformation>();
        private List<RoleInformation> _Roles = new List<RoleInformation>();
        #endregion
    }
}
