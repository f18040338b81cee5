/*
 * Groups a titled dashboard with its list of item entries, which starts null.
 */
using System.Collections.Generic;

namespace com.syvoto.configuration.DTOs
{
    public class DashboardInformation
    {
        public string Title { get; set; }
        public List<DashboardItemInformation> DasboardItems { get; set; }
    }
}
