namespace com.syvoto.configuration.PasswordManager
{
    public interface IPasswordManager
    {
        /// <summary>
        /// Verifies if the password is compliant as per the guideline
        /// </summary>
        /// <param name="password"></param>
        void ValidatePassword(string password);
    }
}
