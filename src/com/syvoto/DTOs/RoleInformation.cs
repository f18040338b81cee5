/*
 * Holds one role: its ID, name, description and comments, administrative, super-administrative and
 * system-generated flags, two company-type IDs, and lists of the company types and privileges
 * attached to it. Both lists start as empty List instances rather than null, so callers can add to
 * them at once. Assigning a list replaces the stored reference.
 */
using System.Collections.Generic;

namespace com.syvoto.DTOs
{
    public class RoleInformation
    {
        #region Private Fields
        private string _RoleDescription;
        private string _RoleName;
        #endregion

        #region Public Properties

        public int RoleID { get; set; }
        public string RoleName
        {
            get { return _RoleName; }
            set { _RoleName = value; }
        }
        public string RoleDescription
        {
            get { return _RoleDescription; }
            set { _RoleDescription = value; }
        }
        /// <summary>
        /// Rebuilt on each read as the name, a colon and space, then the description; null parts
        /// become empty text.
        /// </summary>
        public string RoleNameAndDescription
        {
            get { return _RoleName + ": " + _RoleDescription; }
        }
        public string Comments { get; set; }
        public bool PerformAdministrativeTasks { get; set; }
        public bool PerformSuperAdminsitrativeTasks { get; set; }
        /// <summary>
        /// RolesByCompanyTypeID and CompanyTypeID are separate values, and no code here keeps them
        /// consistent with the CompanyTypes list.
        /// </summary>
        public int RolesByCompanyTypeID { get; set; }
        public int CompanyTypeID { get; set; }
        public List<CompanyTypeInformation> CompanyTypes
        {
            get
            {
                return _CompanyTypes;
            }
            set
            {
                _CompanyTypes = value;
            }
        }
        public List<PrivilageInformation> Privilages
        {
            get
            {
                return _Privilages;
            }
            set
            {
                _Privilages = value;
            }
        }
        public bool IsSystemGenerated { get; set; }
        #endregion

        #region Private Fields
        private List<CompanyTypeInformation> _CompanyTypes = new List<CompanyTypeInformation>();
        private List<PrivilageInformation> _Privilages = new List<PrivilageInformation>();
        #endregion
    }
}
