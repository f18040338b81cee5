namespace com.syvoto.configuration.FeatureManager
{
    public interface IFeatureManager
    {
        /// <summary>
        /// Verifies if the any applcaiton feature is enabled.
        /// </summary>
        /// <param name="FeatureName"></param>
        /// <returns></returns>
        bool IsFeatureSupported(string FeatureName);
    }
}
