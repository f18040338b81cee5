/*
 * Tests drive the company administration pages over HTTP with the Browser helper, signed in as the
 * seeded admin/admin account or as users of the CompanyUsers fixture. xUnit builds that fixture
 * once for CompanyTests and passes it to the constructor, so every test shares Home, Second and
 * their three users, all named with one suffix from TestData.Unique. Tests that add, edit or
 * delete companies make their own uniquely named ones, while the assignment test leaves Plain
 * assigned to Second as well. Pages are checked only by matching their HTML text and their URLs.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>
    /// Two companies of their own (Home, Second) and users of Home: an administrator (no super administrator)
    /// assigned to both companies, and two users without roles assigned to Home only.
    /// </summary>
    public class CompanyUsers
    {
        public const string Password = "Passw0rd";
        /// <summary>
        /// Static, so every instance made in a run shares this one value, and each company and user
        /// name of the fixture ends with it.
        /// </summary>
        public static readonly string Suffix = TestData.Unique("");
        public readonly string Home = "Home " + Suffix, Second = "Second " + Suffix, Admin = "coadmin." + Suffix, Plain = "coplain." + Suffix, Single = "cosingle." + Suffix;
        /// <summary>
        /// Set from TestData.NewCompany in the constructor; tests compare them with the id in page
        /// URLs.
        /// </summary>
        public readonly int HomeID, SecondID;

        public CompanyUsers()
        {
            // Companies are added first because each user is added with their IDs.
            HomeID = AddCompany(Home);
            SecondID = AddCompany(Second);
            // The administrator belongs to Home and also to Second, which ChangeYourCompany then
            // offers him.
            AddUser(Admin, "Administrator", HomeID, SecondID);
            // Plain and Single get one empty role name and Home only; the assignment test later
            // changes Plain, while Single keeps a single company.
            AddUser(Plain, "", HomeID);
            AddUser(Single, "", HomeID);
        }

        private static int AddCompany(string name)
        {
            return TestData.NewCompany(name, "InternalCompany");
        }

        private static void AddUser(string name, string role, int companyID, params int[] others)
        {
            // The role goes in a one-element array; others lists companies beyond companyID and is
            // empty for Plain and Single.
            TestData.NewUser(name, Password, companyID, new[] { role }, others);
        }
    }

    /// <summary>
    /// Administration/Default.aspx, ManageCompanies.aspx, ManageCompany.aspx, ChangeYourCompany.aspx and
    /// AssignCompaniesToUser.aspx over HTTP, as the seeded admin or as the users of CompanyUsers.
    /// </summary>
    public class CompanyTests : IClassFixture<CompanyUsers>
    {
        private const string Companies = "/Administration/ManageCompanies.aspx";
        private readonly CompanyUsers data;
        public CompanyTests(CompanyUsers data) { this.data = data; }

        /// <summary>
        /// Adds a company through the list's form and asserts that saving returns to the list,
        /// where callers then find its row; the type defaults to InternalCompany.
        /// </summary>
        private static Browser AddCompany(Browser browser, string name, string type = "InternalCompany")
        {
            browser.Get(Companies).Click("btnAddNewCompany").Set("txtCompanyName", name).Select("drpCompanyType", type).Click("btnSave");
            Assert.EndsWith(Companies, browser.Url.AbsolutePath);
            return browser;
        }

        /// <summary>Chooses a user in the list; the list posts the form back on a change.</summary>
        private static Browser ChooseUser(Browser browser, string user)
        {
            // Returns the browser on the posted-back page, which shows the chosen user's company
            // boxes for Ticked and Box to read.
            return browser.Select("drpallusers", user).Click("__EVENTARGUMENT");
        }

        /// <summary>The companies ticked in the check list, and the name and value of the box of one company.</summary>
        private static string[] Ticked(Browser browser)
        {
            // Group 1 holds the input's attributes and group 2 the text of the label right after
            // it; only boxes whose attributes contain checked count, and labels are HTML-decoded
            // so they compare with plain fixture names.
            return Regex.Matches(browser.Html, "<input([^>]*)/>\\s*<label[^>]*>([^<]*)</label>").Cast<Match>()
                .Where(m => m.Groups[1].Value.Contains("checked")).Select(m => WebUtility.HtmlDecode(m.Groups[2].Value)).ToArray();
        }

        private static Match Box(Browser browser, string company)
        {
            // Group 1 is the box's form field name and group 2 its value, taken from the input
            // just before the label with exactly that company name; the name is escaped so spaces
            // and dots match literally.
            return Regex.Match(browser.Html, "<input[^>]*name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\"[^>]*/>\\s*<label[^>]*>" + Regex.Escape(company) + "</label>");
        }

        [Fact]
        public void AddingACompanyShowsItInTheListWithItsType()
        {
            string name = TestData.Unique("Added ");
            Browser browser = new Browser().SignIn("admin", "admin").Get(Companies).Click("btnAddNewCompany");
            // The type list must offer ExternalCompany before the test picks it.
            Assert.Contains(">ExternalCompany</option>", browser.Html);
            browser.Set("txtCompanyName", name).Select("drpCompanyType", "ExternalCompany").Set("txtCompanyBillingAddress", "1 Main Street").Click("btnSave");
            Assert.Contains(">ExternalCompany<", TestData.Row(browser, name));
            Assert.Contains(">1 Main Street<", TestData.Row(browser, name));
            // Checks the list's DataTables page-length menu: 10, 20, 40 or 60 rows, or -1, which
            // DataTables takes as all rows.
            Assert.Contains("aLengthMenu\": [[10,20,40,60,-1]", browser.Html);
        }

        [Fact]
        public void EditingACompanyOpensItsFormAndSavesTheChanges()
        {
            string name = TestData.Unique("Edited ");
            Browser browser = AddCompany(new Browser().SignIn("admin", "admin"), name);
            // The edit form opens by a postback from the row's edit button, not by a URL.
            browser.PostBack(TestData.InRow(browser, name, "btnItemEdit"));
            // The reopened form must hold the stored name and carry it in its heading.
            Assert.Contains("value=\"" + name + "\"", browser.Html);
            Assert.Contains("Edit - " + name, browser.Html);
            browser.Set("txtCompanyName", name + " renamed").Select("drpCompanyType", "ExternalCompany").Set("txtCompanyMailingAddress", "PO Box 7").Click("btnSave");
            // Renaming leaves no row under the old name.
            Assert.Null(TestData.Row(browser, name));
            Assert.Contains(">PO Box 7<", TestData.Row(browser, name + " renamed"));
            Assert.Contains(">ExternalCompany<", TestData.Row(browser, name + " renamed"));

            // Cancel on a reopened form returns to the list without losing the row.
            browser.PostBack(TestData.InRow(browser, name + " renamed", "btnItemEdit")).Click("btnCancel");
            Assert.NotNull(TestData.Row(browser, name + " renamed"));
        }

        [Fact]
        public void DeletingACompanyAsksWithItsNameAndRemovesIt()
        {
            string name = TestData.Unique("Deleted ");
            Browser browser = AddCompany(new Browser().SignIn("admin", "admin"), name);
            // The row's delete button carries the text of UILiterals.DeleteCompanyConfirmation
            // with the name filled in, its quotes HTML-encoded as &#39;.
            Assert.Contains("confirm(&#39;Are you sure you want to delete the company " + name + "?&#39;)", TestData.Row(browser, name));
            browser.Click(TestData.InRow(browser, name, "btnItemDelete"));
            Assert.Null(TestData.Row(browser, name));
            // A successful delete shows no error 101, and the seeded Crux company stays, so only
            // the one row went.
            Assert.DoesNotContain("Error 101", browser.Html);
            Assert.NotNull(TestData.Row(browser, "Crux"));
        }

        [Fact]
        public void ACompanyTheDatabaseRefusesShowsTheConfiguredErrorAndKeepsTheList()
        {
            Browser browser = new Browser().SignIn("admin", "admin").Get(Companies);
            // Home is the company of the fixture's users; deleting it must fail with configured
            // error 101 and keep both fixture companies in the list.
            browser.Click(TestData.InRow(browser, data.Home, "btnItemDelete"));
            Assert.Matches("Error <span[^>]*>101</span>", browser.Html);
            Assert.Contains(">Unexpected error<", browser.Html);
            Assert.NotNull(TestData.Row(browser, data.Home));
            Assert.NotNull(TestData.Row(browser, data.Second));

            // A new company named like Second is refused with Company exists, and the form stays
            // open with the typed name.
            browser.Click("btnAddNewCompany").Set("txtCompanyName", data.Second).Click("btnSave");
            Assert.Contains(">Company exists<", browser.Html);
            Assert.Contains("value=\"" + data.Second + "\"", browser.Html);
        }

        [Fact]
        public void AdministrationShowsAnAdministratorHisPanelsAndManageMyCompanyOpensHisCompanyOnly()
        {
            // Admin is an Administrator but not a super administrator, so some panels must be
            // hidden from him.
            Browser browser = new Browser().SignIn(data.Admin, CompanyUsers.Password).Get("/Administration/Default.aspx");
            // A link button's ID shows in its postback script as $ID followed by an encoded quote,
            // so finding that text tells whether the link is on the page.
            foreach (string link in new[] { "lnkManageMyCompany", "lnkResetMyPassword", "lnkEmailNotification" })
                Assert.Contains("$" + link + "&#39;", browser.Html);
            foreach (string link in new[] { "lnkManageCompanies", "lnkAssignUserToCompanies", "lnkManageRoles" })
                Assert.DoesNotContain("$" + link + "&#39;", browser.Html);

            browser.PostBack("lnkEmailNotification");
            Assert.EndsWith("/Administration/EmailNotification.aspx", browser.Url.AbsolutePath);
            browser.Get("/Administration/Default.aspx").PostBack("lnkManageMyCompany");
            // Manage my company opens his own company, Home, by its ID.
            Assert.Equal("/Administration/ManageCompany.aspx?id=" + data.HomeID, browser.Url.PathAndQuery);
            browser.PostBack("lnkManageDepartments");
            Assert.Equal("/Administration/ManageDepartments.aspx?id=" + data.HomeID, browser.Url.PathAndQuery);

            // Asking for company 1 directly leads him to error page 803.
            Assert.Equal("/Common/Error.aspx?id=803", browser.Get("/Administration/ManageCompany.aspx?id=1").Url.PathAndQuery);
            // The seeded admin reaches the same page through Configure in the full company list,
            // and there also sees the Manage users link.
            browser = new Browser().SignIn("admin", "admin").Get("/Administration/Default.aspx").PostBack("lnkManageCompanies");
            browser.PostBack(TestData.InRow(browser, data.Home, "btnItemConfigure"));
            Assert.Equal("/Administration/ManageCompany.aspx?id=" + data.HomeID, browser.Url.PathAndQuery);
            Assert.Contains("$lnkManageUsers&#39;", browser.Html);
        }

        [Fact]
        public void ChangingTheWorkingCompanyShowsItInTheHeader()
        {
            Browser browser = new Browser().SignIn(data.Admin, CompanyUsers.Password).Get("/Administration/Default.aspx");
            // With two companies, the header shows the working company as a link that opens
            // ChangeYourCompany.
            Assert.Contains("$lnkCompany&#39;,&#39;&#39;)\">" + data.Home + "</a>", browser.Html);
            browser.PostBack("lnkCompany");
            Assert.EndsWith("/Administration/ChangeYourCompany.aspx", browser.Url.AbsolutePath);
            Assert.Contains(">" + data.Second + "</option>", browser.Html);

            // After the change, the header and Manage my company follow Second for this browser's
            // later requests.
            browser.Select("ddlYourCompanies", data.Second).Click("btnChangeCompany");
            Assert.EndsWith("/Administration/Default.aspx", browser.Url.AbsolutePath);
            Assert.Contains(">" + data.Second + "</a>", browser.Html);
            browser.PostBack("lnkManageMyCompany");
            Assert.Equal("/Administration/ManageCompany.aspx?id=" + data.SecondID, browser.Url.PathAndQuery);

            // Single has one company, so the header shows its name as plain text with no link.
            browser = new Browser().SignIn(data.Single, CompanyUsers.Password).Get("/Administration/Default.aspx");
            Assert.Contains("class=\"company\">" + data.Home + "</span>", browser.Html);
            Assert.DoesNotContain("$lnkCompany&#39;", browser.Html);
        }

        [Fact]
        public void AssigningCompaniesSavesTheTickedOnesButNotWithoutTheUsersOwnCompany()
        {
            // Plain starts with only Home ticked.
            Browser browser = ChooseUser(new Browser().SignIn("admin", "admin").Get("/Administration/AssignCompaniesToUser.aspx"), data.Plain);
            Assert.Equal(new[] { data.Home }, Ticked(browser));

            Match second = Box(browser, data.Second);
            // Setting a box's field to its value ticks it, since a checked box posts name=value.
            browser.Set(second.Groups[1].Value, second.Groups[2].Value).Click("btnSubmit");
            // Reloading and choosing Plain again shows what was saved; sorting both sides keeps
            // the order of boxes on the page out of the check.
            ChooseUser(browser.Get("/Administration/AssignCompaniesToUser.aspx"), data.Plain);
            Assert.Equal(new[] { data.Home, data.Second }.OrderBy(c => c), Ticked(browser).OrderBy(c => c));

            // Unticking his own company Home is refused with error page 908, and both companies
            // stay assigned.
            browser.Uncheck(Box(browser, data.Home).Groups[1].Value).Click("btnSubmit");
            Assert.Equal("/Common/Error.aspx?id=908", browser.Url.PathAndQuery);
            ChooseUser(browser.Get("/Administration/AssignCompaniesToUser.aspx"), data.Plain);
            Assert.Equal(new[] { data.Home, data.Second }.OrderBy(c => c), Ticked(browser).OrderBy(c => c));
        }
    }
}
