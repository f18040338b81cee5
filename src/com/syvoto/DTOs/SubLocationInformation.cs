namespace com.syvoto.DTOs
{
    /// <summary>
    /// Sub-location under a location, linked by ParentLocationID rather than by an object
    /// reference.
    /// </summary>
    public class SubLocationInformation
    {
        #region Public Properties

        public int SubLocationID { get; set; }
        public string SubLocationName { get; set; }
        public string SubLocationAddress { get; set; }
        public string SubLocationComments { get; set; }
        public int ParentLocationID { get; set; }
        #endregion
    }
}
