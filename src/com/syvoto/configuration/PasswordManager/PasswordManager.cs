/*
 * Checks a password only for presence. If the configuration document loads and the password is
 * null or empty, it throws PasswordException with the message set for CruxPasswordProvider. In
 * every other case it returns.
 */
using System.Xml.Linq;

namespace com.syvoto.configuration.PasswordManager
{
    public class PasswordManager : IPasswordManager
    {
        #region IPasswordManager Members

        public void ValidatePassword(string password)
        {
            XDocument document = CruxConfigurationManager.LoadConfigFile();

            if (document != null && string.IsNullOrEmpty(password))
            {
                  string errorMessage =  CruxConfigurationManager.GetErrorMessageForPasswordManager("CruxPasswordProvider");

                  throw new PasswordException(errorMessage);

            }
        }

        #endregion
    }
}
