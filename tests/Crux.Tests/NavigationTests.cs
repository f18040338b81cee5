/*
 * Checks that the site menu, the dashboards and page access follow the roles of the signed-in
 * user, as the views in Crux.config declare them. A class fixture creates two extra users in
 * company Crux once for all tests of NavigationTests; the seeded admin is the third user. The menu
 * and dashboard markup is cut out of pages fetched over HTTP with regular expressions and then
 * searched for the expected links. One check calls the security manager in-process after
 * WebHost.Begin.
 */
using System.Text.RegularExpressions;
using com.syvoto.security;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>
    /// Two users of company Crux beside the seeded admin (SuperAdministrator): one with the role
    /// Administrator and one with no role; written with parameterized SQL through the registered provider.
    /// </summary>
    public class NavigationUsers
    {
        public const string Password = "Nav1gation";
        /// <summary>
        /// A static field is evaluated once when the type is first used, so both user names share
        /// one unique suffix.
        /// </summary>
        private static readonly string Suffix = TestData.Unique("");
        public readonly string Administrator = "navadmin." + Suffix, NoRole = "navplain." + Suffix;

        /// <summary>
        /// xUnit builds this fixture once for the NavigationTests class and passes it to the
        /// constructor, so both users exist before any test runs.
        /// </summary>
        public NavigationUsers()
        {
            AddUser(Administrator, "Administrator");
            AddUser(NoRole, "");
        }

        private static void AddUser(string name, string role)
        {
            // The users belong to the existing company Crux, so the dashboards are fetched for the
            // same company name the admin uses.
            TestData.NewUser(name, Password, TestData.CompanyID("Crux"), new[] { role });
        }
    }

    /// <summary>The menu on Site.master and Common/DefaultDashboard.aspx, filtered by the roles of the views in Crux.config.</summary>
    public class NavigationTests : IClassFixture<NavigationUsers>
    {
        private readonly NavigationUsers users;
        public NavigationTests(NavigationUsers users) { this.users = users; }

        private static string Menu(Browser browser)
        {
            // Singleline lets . cross line breaks, and the lazy .*? ends the match at the first
            // </ul> after the navigation list opens. Match.Value is an empty string when nothing
            // matches, so the Contains assertions then fail.
            return Regex.Match(browser.Get("/CruxHome.aspx").Html, "<ul class=\"navigation\">.*?</ul>", RegexOptions.Singleline).Value;
        }

        private static string Dashboard(Browser browser, string name)
        {
            // Cuts out the table holding the dashboard items, from its opening tag to the first
            // </table>.
            return Regex.Match(browser.Get("/Common/DefaultDashboard.aspx?dashboard=" + name).Html, "<table[^>]*dtlDashboardItems.*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void MenuAndDashboardShowTheItemsOfTheUsersRolesOnly()
        {
            var admin = new Browser().SignIn("admin", "admin");
            string menu = Menu(admin);
            Assert.Contains("href=\"/CruxHome.aspx\">Home</a>", menu);
            Assert.Contains("href=\"/Common/DefaultDashboard.aspx?dashboard=Main\">Dashboard</a>", menu);
            Assert.Contains("href=\"/Administration/ManageCompanies.aspx\">Manage companies</a>", menu);
            // The admin must not see "Company dashboard", which the Administrator user sees at
            // step 220.
            Assert.DoesNotContain("Company dashboard", menu);
            // IndexOf returns -1 for a missing item, so this also fails if any of the three is
            // absent.
            Assert.True(menu.IndexOf(">Home<") < menu.IndexOf(">Dashboard<") && menu.IndexOf(">Dashboard<") < menu.IndexOf(">Administration<"));

            string dashboard = Dashboard(admin, "Main");
            // Dashboard tiles are links whose href calls script with an HTML-encoded URL and fixed
            // arguments; the test matches that exact markup.
            Assert.Contains("/Administration/Default.aspx&quot;,false,false,false,true,null)\">Administration</a>", dashboard);
            Assert.Contains("/Administration/ManageCompanies.aspx&quot;,false,false,false,true,null)\">Manage companies</a>", dashboard);
            // Tiles here are expected to use the no_image picture.
            Assert.Contains("src=\"/appimages/no_image.JPG\"", dashboard);
            Assert.DoesNotContain("Company dashboard", dashboard);

            var administrator = new Browser().SignIn(users.Administrator, NavigationUsers.Password);
            menu = Menu(administrator);
            Assert.Contains("href=\"/Common/DefaultDashboard.aspx?dashboard=Company\">Company dashboard</a>", menu);
            Assert.DoesNotContain("Manage companies", menu);

            dashboard = Dashboard(administrator, "Main");
            Assert.Contains("/Common/DefaultDashboard.aspx?dashboard=Company&quot;,false,false,false,true,null)\">Company dashboard</a>", dashboard);
            Assert.DoesNotContain("Manage companies", dashboard);
            Assert.Contains(">Change your company</a>", Dashboard(administrator, "Company"));

            // The in-process security manager needs WebHost.Begin first. Asking for a dashboard
            // name that is not configured must give null DasboardItems rather than an empty list.
            WebHost.Begin();
            Assert.Null(CruxSecurityManagerFactory.GetSecurityManager().GetDashboard("admin", "Crux", "NoSuchDashboard").DasboardItems);
        }

        [Fact]
        public void ADashboardTileThatOpensAnotherDashboardShowsThatDashboardsItems()
        {
            var administrator = new Browser().SignIn(users.Administrator, NavigationUsers.Password).Get("/Common/DefaultDashboard.aspx?dashboard=Main");
            // Follows the Company dashboard tile from the Main dashboard and keeps only the item
            // table of the page it opens.
            string items = Regex.Match(administrator.ClickCrossPageLink("Company dashboard").Html, "<table[^>]*dtlDashboardItems.*?</table>", RegexOptions.Singleline).Value;
            Assert.Equal("/Common/DefaultDashboard.aspx?dashboard=Company", administrator.Url.PathAndQuery);
            Assert.Contains(">Change your company</a>", items);
            Assert.DoesNotContain(">Administration</a>", items);
        }

        [Fact]
        public void APageOpensOnlyToTheRolesThatItsViewNames()
        {
            var administrator = new Browser().SignIn(users.Administrator, NavigationUsers.Password).Get("/Administration/ManageCompanies.aspx");
            // An Administrator requesting a page whose view they lack must be redirected to error
            // 804 with its message.
            Assert.Equal("/Common/Error.aspx?id=804", administrator.Url.PathAndQuery);
            Assert.Contains(">You are not authorized to open this page.<", administrator.Html);
            // The same URL opens for the admin and stays at the requested address.
            Assert.Equal("/Administration/ManageCompanies.aspx", new Browser().SignIn("admin", "admin").Get("/Administration/ManageCompanies.aspx").Url.PathAndQuery);
        }
    }
}
