namespace com.syvoto.DTOs
{
    /// <summary>
    /// Company record with its type (ID and name) and addresses.
    /// </summary>
    public class CompanyInformation
    {
        #region Public Properties

        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
        public int CompanyTypeID { get; set; }
        /// <summary>
        /// The company type's name, e.g. "InternalCompany" or "ExternalCompany".
        /// </summary>
        public string CompanyType { get; set; }
        public string CompanyBillingAddress { get; set; }
        public string CompanyMailingAddress { get; set; }
        public string CompanyComments { get; set; }
        #endregion
    }
}
