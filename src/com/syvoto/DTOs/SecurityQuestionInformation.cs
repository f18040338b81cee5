namespace com.syvoto.DTOs
{
    /// <summary>
    /// Pairs a security question's ID with its text.
    /// </summary>
    public class SecurityQuestionInformation
    {
        #region Public Properties 

        public int ID { get; set; }
        public string Question { get; set; }
        #endregion
    }
}
