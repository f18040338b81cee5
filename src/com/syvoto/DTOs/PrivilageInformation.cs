namespace com.syvoto.DTOs
{
    /// <summary>
    /// Plain holder for a single privilege; the spelling of the name is used as it stands.
    /// </summary>
    public class PrivilageInformation
    {
        public int PrivilageID { get; set; }
        public string PrivilageName { get; set; }
        public string PrivilageDescription { get; set; }
    }
}
