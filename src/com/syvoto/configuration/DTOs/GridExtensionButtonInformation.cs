/*
 * Describes a button added to a named grid: its action URL, tooltip and image.
 */
namespace com.syvoto.configuration.DTOs
{
    public class GridExtensionButtonInformation
    {
        public string GridName { get; set; }
        public string ActionURL { get; set; }
        public string Tooltip { get; set; }
        public string Image { get; set; }
    }
}
