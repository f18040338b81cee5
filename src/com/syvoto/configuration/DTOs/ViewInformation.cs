/*
 * Describes one view: its name, title, URL, image URL and section, plus a dashboard flag and
 * dashboard name, an internal flag and a role rule. The auto-properties start null or false.
 * IsInternal starts true and the role rule starts as an or-rule with no names. So a view built
 * without settings is internal and carries no role names.
 */
using com.syvoto.configuration.Enums;

namespace com.syvoto.configuration.DTOs
{
    public class ViewInformation
    {
        public string ViewImageUrl
        {
            get;
            set;
        }
        public string ViewName
        {
            get;
            set;
        }
        public string ViewUrl
        {
            get;
            set;
        }

        public bool IsDashboard
        {
            get;
            set;
        }

        public string DashboardName
        {
            get;
            set;
        }

        public string ViewSection
        {
            get;
            set;
        }

        public string ViewTitle
        {
            get;
            set;
        }

        private bool _IsInternal = true;
        private RoleConfigurationInformation _RoleConfigurationInformation = new RoleConfigurationInformation();

        public bool IsInternal
        {
            get { return _IsInternal; }
            set { _IsInternal = value; }
        }

        public RoleConfigurationInformation RoleConfigurationInformation
        {
            get { return _RoleConfigurationInformation; }
            set { _RoleConfigurationInformation = value; }
        }
    }
}
