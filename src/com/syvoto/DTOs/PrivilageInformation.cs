namespace com.syvoto.DTOs
{
    /// <summary>
    /// Plain holder for a single privilege.
    /// </summary>
    public class PrivilageInformation
    {
        public int PrivilageID { get; set; }
        public string PrivilageName { get; set; }
        public string PrivilageDescription { get; set; }
    }
}
