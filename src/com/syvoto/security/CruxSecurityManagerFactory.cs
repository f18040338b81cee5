using System;
using com.syvoto.configuration;

namespace com.syvoto.security
{
    public class CruxSecurityManagerFactory
    {
        /// <summary>
        /// This methods reads the configuration information provided in the config file.
        /// This configuration information helps detrmine which security manager to be used.
        /// </summary>
        public static ICruxSecurityManager GetSecurityManager()
        {
            // The setting must hold a type name and an assembly name separated by a comma, in that
            // order; a value with no comma makes the index of 1 below throw.
            string Settings = CruxConfigurationManager.GetClassDetailsForSecurityManager("CruxSecurityProvider");
            string[] ClassAndAssemblies = Settings.Split(',');

            string TypeName = ClassAndAssemblies[0].Trim();
            string AssemblyName = ClassAndAssemblies[1].Trim();

            // The provider is loaded by name at run time, so the type needs a public parameterless
            // constructor and must implement ICruxSecurityManager, or the cast after Unwrap
            // throws.
            System.Runtime.Remoting.ObjectHandle objectHandle = Activator.CreateInstance(AssemblyName, TypeName);

            //Return the object.
            return (ICruxSecurityManager)objectHandle.Unwrap();
        }
    }
}
