/*
 * Builds the feature manager named by the CruxFeatureProvider entry, read as "class, assembly".
 * Each call makes a new instance through Activator.CreateInstance from the assembly and type
 * names. It then unwraps the handle and casts it, so the type must implement IFeatureManager.
 */
namespace com.syvoto.configuration.FeatureManager
{
    public class FeatureManagerFactory
    {
        public static IFeatureManager GetFeatureManager()
        {
            string ClassDefinition = CruxConfigurationManager.GetClassDetailsForFeatureManager("CruxFeatureProvider");

            // The entry must read "class, assembly"; without a comma the second index throws
            // IndexOutOfRangeException.
            string[] typeAndAssembly = ClassDefinition.Split(',');

            string TypeName = typeAndAssembly[0].Trim();
            string AssemblyName = typeAndAssembly[1].Trim();

            System.Runtime.Remoting.ObjectHandle objHandle = System.Activator.CreateInstance(AssemblyName, TypeName);

            return (IFeatureManager)objHandle.Unwrap();
        }
    }
}
