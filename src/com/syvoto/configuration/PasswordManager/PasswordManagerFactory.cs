namespace com.syvoto.configuration.PasswordManager
{
    public class PasswordManagerFactory
    {
        /// <summary>
        /// Builds a fresh instance on every call from the provider entry CruxPasswordProvider,
        /// written as "class, assembly".
        /// </summary>
        public static IPasswordManager GetPasswordManager()
        {
            string ClassDefinition = CruxConfigurationManager.GetClassDetailsForPasswordManager("CruxPasswordProvider");

            // An entry without a comma throws IndexOutOfRangeException at the second index.
            string[] typeAndAssembly = ClassDefinition.Split(',');

            string TypeName = typeAndAssembly[0].Trim();
            string AssemblyName = typeAndAssembly[1].Trim();

            System.Runtime.Remoting.ObjectHandle objHandle = System.Activator.CreateInstance(AssemblyName, TypeName);

            // The cast throws InvalidCastException when the configured class does not implement
            // IPasswordManager.
            return (IPasswordManager)objHandle.Unwrap();
        }
    }
}
