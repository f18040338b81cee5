/*
 * Carries one setting as a Key string paired with a Value string.
 */
namespace com.syvoto.configuration.DTOs
{
    public class ApplicationCustomSetting
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
