namespace com.syvoto.DTOs
{
    /// <summary>
    /// User record with the company the user belongs to; the user name is the e-mail address.
    /// </summary>
    public class UserInformation
    {
        #region Public Properties

        public int UserID { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Read-only display text: first and last name joined by a space.
        /// </summary>
        public string FullName
        {
            get { return FirstName + " " + LastName; }
        }
        /// <summary>
        /// Read-only: mail goes to the user name.
        /// </summary>
        public string UserEmailAddress
        {
            get { return UserName; }
        }
        public string UserComments { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string SecurityAnswer { get; set; }
        #endregion
    }
}
