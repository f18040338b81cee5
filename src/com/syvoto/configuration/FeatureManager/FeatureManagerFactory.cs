using System;

namespace com.syvoto.configuration.FeatureManager
{
    public class FeatureManagerFactory
    {
        /// <summary>
        /// Builds a fresh instance on every call from the provider entry named CruxFeatureProvider.
        /// </summary>
        public static IFeatureManager GetFeatureManager()
        {
            string ClassDefinition = CruxConfigurationManager.GetClassDetailsForFeatureManager("CruxFeatureProvider");

            // The entry must read "assembly, class"; without a comma the second index throws
            // IndexOutOfRangeException.
            string[] strArr = ClassDefinition.Split(',');

            string AssemblyName = strArr[0].Trim();
            string ProviderClassName = strArr[1].Trim();

            // The class is loaded by name at run time, so its assembly must be reachable by the
            // application.
            System.Runtime.Remoting.ObjectHandle objHandle = System.Activator.CreateInstance(ProviderClassName, AssemblyName);

            // The cast throws InvalidCastException when the configured class does not implement
            // IFeatureManager.
            IFeatureManager interfaceAuthProvider = (IFeatureManager)objHandle.Unwrap();

            return interfaceAuthProvider;
        }
    }
}
