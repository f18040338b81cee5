/*
 * Answers whether a named feature is on by reading the Crux configuration document. It takes the
 * first Feature under CruxConfigurations/ApplicationFeatures whose Name matches exactly, case
 * included. A null document or no match gives false.
 */
using System.Linq;
using System.Xml.Linq;


namespace com.syvoto.configuration.FeatureManager
{
    public class FeatureManager : IFeatureManager
    {
        #region IFeatureManager Members

        public bool IsFeatureSupported(string FeatureName)
        {
            XDocument document = CruxConfigurationManager.LoadConfigFile();

            if (document != null)
            {
                var features = from p in document.Element("CruxConfigurations").Element("ApplicationFeatures").Elements("Feature")
                               where p.Attribute("Name").Value == FeatureName
                               select p;

                XElement feature = features.FirstOrDefault();

                if (feature != null)
                {
                    // bool.Parse accepts true or false in any letter case and throws
                    // FormatException otherwise.
                    return bool.Parse(feature.Attribute("Enabled").Value);
                 
                }
            }
                return false;
        }

        #endregion
    }
}
