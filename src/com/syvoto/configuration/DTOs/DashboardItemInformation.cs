/*
 * Pairs a dashboard item title with the ViewInformation it shows.
 */
namespace com.syvoto.configuration.DTOs
{
    public class DashboardItemInformation
    {
        public string Title { get; set; }
        public ViewInformation View { get; set; }
    }
}
