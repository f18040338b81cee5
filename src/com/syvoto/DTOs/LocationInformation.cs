/*
 * Holds one location's ID, name, address and comments, its owning company, and a read-only label
 * that joins the company and location names.
 */
namespace com.syvoto.DTOs
{
    public class LocationInformation
    {
        #region Private Fields
        private string _CompanyName;
        private string _LocationName;
        #endregion

        #region Public Properties

        public int LocationID { get; set; }
        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; }
        }
        public string LocationAddress { get; set; }
        public string LocationComments { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        /// <summary>
        /// Computed on each read; company HQ and location Depot give "HQ &gt; Depot", with null
        /// parts treated as empty strings.
        /// </summary>
        public string CompanyNameAndLocationName
        {
            get { return _CompanyName + " > " + _LocationName; }
        }
        #endregion
    }
}
