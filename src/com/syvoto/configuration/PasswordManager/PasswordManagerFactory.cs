using System;

namespace com.syvoto.configuration.PasswordManager
{
    public class PasswordManagerFactory
    {
        /// <summary>
        /// Builds a fresh instance on every call from the provider entry CruxPasswordProvider,
        /// written as "assembly, class".
        /// </summary>
        public static IPasswordManager GetPasswordManager()
        {
            string ClassDefinition = CruxConfigurationManager.GetClassDetailsForPasswordManager("CruxPasswordProvider");

            // An entry without a comma throws IndexOutOfRangeException at the second index.
            string[] strArr = ClassDefinition.Split(',');

            string AssemblyName = strArr[0].Trim();
            string ProviderClassName = strArr[1].Trim();

            System.Runtime.Remoting.ObjectHandle objHandle = System.Activator.CreateInstance(ProviderClassName, AssemblyName);

            // The cast throws InvalidCastException when the configured class does not implement
            // IPasswordManager.
            IPasswordManager interfaceAuthProvider = (IPasswordManager)objHandle.Unwrap();

            return interfaceAuthProvider;
        }
    }
}
