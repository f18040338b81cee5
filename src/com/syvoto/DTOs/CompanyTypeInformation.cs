/*
 * Holds one company type's ID, name and comments as unchecked auto-properties.
 */
namespace com.syvoto.DTOs
{
    public class CompanyTypeInformation
    {
        public int CompanyTypeID { get; set; }
        public string CompanyTypeName { get; set; }
        public string CompanyTypeComments { get; set; }
    }
}
