using System.Web;
using com.syvoto.controllers;

namespace com.syvoto.items.navigationstrip
{
    /// <summary>
    /// The breadcrumb nodes of the site's pages. Nodes that a page re-creates with its own query
    /// string are kept in the user's session, so each user's trail leads back to his own pages.
    /// </summary>
    public static class UrlTreeNodeItems
    {
        public static readonly UrlTreeNode Home = CreateNode("Home", "/CruxHome.aspx", "Home", null);
        public static readonly UrlTreeNode Admin = CreateNode("Administration", "/Administration/Default.aspx", "Admin", Home);
        public static readonly UrlTreeNode ManageOrganization = CreateNode("Manage Companies", "/Administration/ManageCompanies.aspx", "ManageOrganization", Admin);
        public static readonly UrlTreeNode ChangeYourCompany = CreateNode("Change Your Company", "/Administration/ChangeYourCompany.aspx", "ChangeYourCompany", Admin);
        public static readonly UrlTreeNode AssignCompanyToUser = CreateNode("Assign Companies To User", "/Administration/AssignCompaniesToUser.aspx", "AssignCompanyToUser", Admin);
        public static readonly UrlTreeNode EmailNotification = CreateNode("E-mail Notification", "/Administration/EmailNotification.aspx", "EmailNotification", Admin);
        public static readonly UrlTreeNode ManageRole = CreateNode("Manage Roles", "/Administration/ManageRoles.aspx", "ManageRole", Admin);

        public static UrlTreeNode ManageMyOrganization
        {
            get { return Get("ManageMyOrganization") ?? ManageMyOrganizationOf(new SessionData().CurrentCompany.CompanyID); }
            set { Set("ManageMyOrganization", value); }
        }

        /// <summary>
        /// The Manage My Company node of the company a page shows: the session's where it leads to that
        /// company, else a new one under Administration.
        /// </summary>
        public static UrlTreeNode ManageMyOrganizationOf(int companyID)
        {
            string url = "/Administration/ManageCompany.aspx?id=" + companyID;
            UrlTreeNode node = Get("ManageMyOrganization");
            return node != null && node.Url == url ? node : CreateNode("Manage My Company", url, "ManageMyCompany", Admin);
        }

        public static UrlTreeNode ManageLocation
        {
            get { return Get("ManageLocation") ?? CreateNode("Manage Location", "/Administration/ManageLocations.aspx", "ManageLocation", ManageMyOrganization); }
            set { Set("ManageLocation", value); }
        }

        public static UrlTreeNode ManageSubLocation
        {
            get { return Get("ManageSubLocation") ?? CreateNode("Manage SubLocation", "/Administration/ManageSubLocations.aspx", "ManageSubLocation", ManageLocation); }
            set { Set("ManageSubLocation", value); }
        }

        public static UrlTreeNode ManageDepartment
        {
            get { return Get("ManageDepartment") ?? CreateNode("Manage Department", "/Administration/ManageDepartments.aspx", "ManageDepartment", ManageMyOrganization); }
            set { Set("ManageDepartment", value); }
        }

        /// <summary>
        /// Null until the user has opened a company's users.
        /// </summary>
        public static UrlTreeNode ManageUser
        {
            get { return Get("ManageUser"); }
            set { Set("ManageUser", value); }
        }

        public static UrlTreeNode ManageUserDetail
        {
            get { return Get("ManageUserDetail") ?? CreateNode("Manage User Details", "/Administration/ManageUserDetails.aspx", "ManageUserDetails", ManageUser); }
            set { Set("ManageUserDetail", value); }
        }

        public static UrlTreeNode ResetPassword
        {
            get { return Get("ResetPassword") ?? CreateNode("Reset Password", "/Administration/ResetPassword.aspx", "ResetPassword", Admin); }
            set { Set("ResetPassword", value); }
        }

        public static UrlTreeNode CreateNode(string title, string url, string name, UrlTreeNode parent)
        {
            return new UrlTreeNode { Title = title, Url = url, Name = name, Parent = parent };
        }

        /// <summary>
        /// The last node of a trail: the form the page shows now, which has no address of its own.
        /// </summary>
        public static UrlTreeNode CreateLeafUrlTreeNode(string title, UrlTreeNode parent)
        {
            return CreateNode(title, null, title, parent);
        }

        /// <summary>
        /// Shows the trail from Home to the node in the page's address bar.
        /// </summary>
        public static void SetSiteNavigation(VistaAddressBar addressBar, UrlTreeNode node)
        {
            addressBar.Tree = node;
        }

        private static UrlTreeNode Get(string name)
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Session == null)
                return null;
            return context.Session["UrlTreeNode." + name] as UrlTreeNode;
        }

        private static void Set(string name, UrlTreeNode node)
        {
            HttpContext context = HttpContext.Current;
            if (context != null && context.Session != null)
                context.Session["UrlTreeNode." + name] = node;
        }
    }
}
