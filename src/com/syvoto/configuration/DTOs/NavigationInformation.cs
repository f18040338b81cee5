/*
 * Describes one navigation entry: its name, linked view name and URL, description, sort order,
 * internal flag and role rule. The constructor makes the strings empty, marks the view internal
 * and gives it a fresh role rule with no role names. Sort order is left at zero.
 */
namespace com.syvoto.configuration.DTOs
{
    public class NavigationInformation
    {
        public string NaviagtionItemName { get; set; }
        public string ConnectedViewName { get; set; }
        public string ConnectedViewURL { get; set; }
        public string NavigationItemDescription { get; set; }
        public int NavigationItemSortOrder { get; set; }

        public RoleConfigurationInformation RoleConfigurationInformation { get; set; }

        public bool IsNavigationViewInternal { get; set; }

        public NavigationInformation()
        {
            IsNavigationViewInternal = true;
            this.RoleConfigurationInformation = new RoleConfigurationInformation();
            NavigationItemDescription = "";
            ConnectedViewURL = "";
            ConnectedViewName = "";
            NaviagtionItemName = "";
        }
    }
}
