/*
 * Holds one department's ID, name, description and comments, the ID and name of its owning
 * company, and a read-only label that joins the name and description.
 */
namespace com.syvoto.DTOs
{
    public class DepartmentInformation
    {
        #region Private Fields 

        private string _DepartmentDescription;
        private string _DepartmentName;
        #endregion

        #region Public Properties
        public int DepartmentID { get; set; }
        public string DepartmentName
        {
            get { return _DepartmentName; }
            set { _DepartmentName = value; }
        }
        public string DepartmentDescription
        {
            get { return _DepartmentDescription; }
            set { _DepartmentDescription = value; }
        }
        /// <summary>
        /// Built from the backing fields on every read; name Sales and description Retail give
        /// "Sales: Retail", and a null part becomes empty text.
        /// </summary>
        public string DepartmentNameAndDescription
        {
            get { return _DepartmentName + ": " + _DepartmentDescription; }
        }
        public string DepartmentComments { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
        #endregion
    }

}
