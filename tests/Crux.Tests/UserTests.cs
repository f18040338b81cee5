/*
 * Tests user and role administration in two ways. Most tests sign in as the seeded admin and drive
 * the pages through Browser, using TestData and the CheckItem helpers to read grid rows and check
 * lists. The last test calls ManageUserDetailsController directly against a DetailsView. The
 * user-list tests share one company, created on the first read of CompanyID, and unique user,
 * department and role names keep the tests from colliding. In-process calls run WebHost.Begin
 * first so the product code has an HttpContext and a session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.controllers;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.security;
using com.syvoto.views.Administration;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>
    /// Users, user details and roles: Administration/ManageUsers.aspx, ManageUserDetails.aspx and ManageRoles.aspx
    /// over HTTP as the seeded admin (users of a company of this class's own), and the role rules of
    /// ManageUserDetailsController in-process.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Set once when the class loads, so every test in a run shares the same unique company
        /// name.
        /// </summary>
        private static readonly string CompanyName = TestData.Unique("Users company ");
        /// <summary>
        /// Lazy creates the company only once, on the first read of CompanyID.Value, and every test
        /// then reuses its id.
        /// </summary>
        private static readonly Lazy<int> CompanyID = new Lazy<int>(() =>
        {
            // The facades below run in-process, so they need the HttpContext that Begin creates.
            WebHost.Begin();
            // Single throws if there is no company type named ExternalCompany, or more than one.
            int external = CruxSecurityManagerFactory.GetSecurityManager().GetAllCompanyTypes().Single(t => t.CompanyTypeName == "ExternalCompany").CompanyTypeID;
            new CompanyFacade().SaveCompany(new CompanyInformation { CompanyName = CompanyName, CompanyTypeID = external });
            // The new company's id is read back by its unique name.
            return new CompanyFacade().GetCompany(CompanyName).CompanyID;
        });

        /// <summary>
        /// For example, if the company's id is 42 this yields
        /// "/Administration/ManageUsers.aspx?id=42", and AddUser appends "&amp;mode=add".
        /// </summary>
        private static string Users { get { return "/Administration/ManageUsers.aspx?id=" + CompanyID.Value; } }

        private static Browser Admin()
        {
            return new Browser().SignIn("admin", "admin");
        }

        /// <summary>Adds a user to the company through the list's add form (&amp;mode=add) and returns the list.</summary>
        private static Browser AddUser(Browser browser, string userName)
        {
            browser.Get(Users + "&mode=add").Set("txtUserName", userName).Set("txtFirstName", "Test").Set("txtLastName", "Tester").Click("btnSave");
            // Matching ">name<" checks that the name is the whole text of an element in the list,
            // not just part of some other text.
            Assert.Contains(">" + userName + "<", browser.Html);
            return browser;
        }

        [Fact]
        public void TheBreadcrumbsManageMyCompanyLinkOnAUsersPageOpensThatCompany()
        {
            Browser browser = Admin().Get(Users);
            // Takes the href of the breadcrumb anchor whose text is exactly "Manage My Company".
            string link = Regex.Match(browser.Html, "href=\"([^\"]*)\">Manage My Company<").Groups[1].Value;
            Assert.Equal("/Administration/ManageCompany.aspx?id=" + CompanyID.Value, link);
            // Following the link must end on that same path and query, with no redirect to another
            // page.
            Assert.Equal(link, browser.Get(link).Url.PathAndQuery);
        }

        [Fact]
        public void CreatingAUserMailsAPasswordThatSignsIn()
        {
            string userName = TestData.UniqueEmailAddress("new.");
            Browser browser = Admin().Get(Users).Click("btnAddNewUser");
            browser.Set("txtUserName", userName).Set("txtFirstName", "New").Set("txtLastName", "Person").Click("btnSave");
            Assert.Contains(">" + userName + "<", browser.Html);
            // The add form's text box is gone, which shows the form closed after the save.
            Assert.DoesNotContain("txtUserName", browser.Html);

            // MailedPassword polls the mail folder up to 50 times, 200 ms apart, so it waits about
            // ten seconds at most.
            string password = TestData.MailedPassword(userName, "Password");
            Browser user = new Browser().SignIn(userName, password);
            Assert.DoesNotContain("Access denied", user.Html);
            // The first sign-in with the mailed password is expected to land on the password reset
            // page.
            Assert.EndsWith("/Administration/ResetPassword.aspx", user.Url.AbsolutePath);

            // Adding the same user name a second time is refused.
            browser.Get(Users + "&mode=add").Set("txtUserName", userName).Set("txtFirstName", "Again").Set("txtLastName", "Person").Click("btnSave");
            Assert.Contains("User exists", browser.Html);
        }

        [Fact]
        public void EditingAndDeletingAUserButNotOnesOwnAccount()
        {
            string userName = TestData.UniqueEmailAddress("edit.");
            Browser browser = AddUser(Admin(), userName);

            // InRow returns the edit link's postback target from the row showing the user. The
            // delete control below is a button, so it is clicked by its name instead.
            browser.PostBack(TestData.InRow(browser, userName, "btnItemEdit"));
            Assert.Contains(userName, browser.Html);
            browser.Set("txtLastName", "Edited").Set("txtUserComments", "changed").Click("btnSave");
            Assert.Contains(">Edited<", browser.Html);
            Assert.Contains(">changed<", browser.Html);

            browser.Click(TestData.InRow(browser, userName, "btnItemDelete"));
            Assert.DoesNotContain(userName, browser.Html);

            // The receiver is evaluated first, so Get has already loaded company 1's list when
            // InRow reads browser.Html for the admin's row.
            browser.Get("/Administration/ManageUsers.aspx?id=1").Click(TestData.InRow(browser, "admin", "btnItemDelete"));
            // The admin tries to delete their own account, which should go to error page 806.
            Assert.EndsWith("/Common/Error.aspx?id=806", browser.Url.PathAndQuery);
            // A new session confirms the admin row is still there.
            Assert.Contains(">admin<", Admin().Get("/Administration/ManageUsers.aspx?id=1").Html);

            // A company administrator may not save the edit or details form of a user who has since become a super administrator.
            string companyAdmin = TestData.UniqueEmailAddress("admin."), promoted = TestData.UniqueEmailAddress("promoted.");
            // The users are inserted straight into the database. NewUser stores the last name
            // "User", which the check at the end relies on.
            TestData.NewUser(companyAdmin, "Admin1", CompanyID.Value, new[] { "Administrator" });
            TestData.NewUser(promoted, "Kept1", CompanyID.Value, new string[0]);
            // Two separate sessions each keep their own open form: one the edit row, one the
            // details page.
            browser = new Browser().SignIn(companyAdmin, "Admin1").Get(Users);
            browser.PostBack(TestData.InRow(browser, promoted, "btnItemEdit"));
            Browser details = new Browser().SignIn(companyAdmin, "Admin1").Get(Users);
            details.PostBack(TestData.InRow(details, promoted, "btnItemDetails"));
            // The role is added only after both forms are loaded, so the check must happen when
            // the form is saved.
            TestData.AddRole(promoted, "SuperAdministrator");
            browser.Set("txtLastName", "Edited").Click("btnSave");
            Assert.Equal("/Common/Error.aspx?id=801", browser.Url.PathAndQuery);
            Assert.Equal("/Common/Error.aspx?id=801", details.Click("btnSaveChanges").Url.PathAndQuery);
            // Neither save changed the stored last name.
            Assert.Equal("User", TestData.Sql("SELECT \"LastName\" FROM dbo.\"Users\" WHERE \"UserName\" = @p0", promoted));
        }

        /// <summary>The check list item whose label starts with the text: its field name and whether it is ticked.</summary>
        private static Match CheckItem(Browser browser, string list, string text)
        {
            // Finds the input whose id ends in the list name, an underscore and digits. It
            // captures its name, and its checked attribute when that comes right after the name.
            // The \1 backreference ties the label to the same id. The label only has to start with
            // the text, and the first matching item wins.
            Match item = Regex.Match(browser.Html, "<input id=\"(\\w*" + list + "_\\d+)\"[^>]*name=\"(?<name>[^\"]*)\" (?<checked>checked=\"checked\" )?[^>]*>\\s*<label for=\"\\1\">" + Regex.Escape(text));
            Assert.True(item.Success, text + " not in " + list);
            return item;
        }

        private static bool Ticked(Browser browser, string list, string text)
        {
            // The checked group matches only when the page renders the item as checked.
            return CheckItem(browser, list, text).Groups["checked"].Success;
        }

        private static Browser Tick(Browser browser, string list, string text, bool tick = true)
        {
            string name = CheckItem(browser, list, text).Groups["name"].Value;
            // Check posts the box's own value, while Uncheck drops the field from the next post,
            // just as a browser leaves out an unticked box.
            return tick ? browser.Check(name) : browser.Uncheck(name);
        }

        [Fact]
        public void SettingAUsersRolesAndDepartments()
        {
            string userName = TestData.UniqueEmailAddress("details."), department = TestData.Unique("Department ");
            int companyID = CompanyID.Value;
            // The department is created in-process, so an HttpContext must exist first.
            WebHost.Begin();
            new DepartmentFacade().SaveDepartment(new DepartmentInformation { DepartmentName = department, CompanyID = companyID, CompanyName = CompanyName });
            Browser browser = AddUser(Admin(), userName);

            browser.PostBack(TestData.InRow(browser, userName, "btnItemDetails"));
            Assert.EndsWith("/Administration/ManageUserDetails.aspx", browser.Url.AbsolutePath);
            Assert.False(Ticked(browser, "chkRoleList", "Administrator"));
            // Tick returns the Browser, so both ticks go into the same post, which saving sends
            // back to the company's user list.
            Tick(Tick(browser, "chkRoleList", "Administrator"), "chkDepartmentList", department).Click("btnSaveChanges");
            Assert.Equal(Users, browser.Url.PathAndQuery);

            browser.PostBack(TestData.InRow(browser, userName, "btnItemDetails"));
            Assert.True(Ticked(browser, "chkRoleList", "Administrator"));
            Assert.True(Ticked(browser, "chkDepartmentList", department));

            // Only the department is unticked, and the role must survive that save.
            Tick(browser, "chkDepartmentList", department, false).Click("btnSaveChanges");
            browser.PostBack(TestData.InRow(browser, userName, "btnItemDetails"));
            Assert.True(Ticked(browser, "chkRoleList", "Administrator"));
            Assert.False(Ticked(browser, "chkDepartmentList", department));
        }

        [Fact]
        public void AddingAndDeletingARoleWithPrivileges()
        {
            string role = TestData.Unique("Role");
            Browser browser = Admin().Get("/Administration/ManageRoles.aspx").Click("btnAddNewRole");
            browser.Set("txtRoleName", role).Set("txtRoleDescription", "A test role");
            // Both ticks and the two text fields are queued, then posted together by the save
            // button.
            Tick(Tick(browser, "chkPrivilages", "Administrative"), "chkCompanyTypes", "ExternalCompany").Click("btnSave");
            Assert.Contains(">" + role + "<", browser.Html);

            browser.PostBack(TestData.InRow(browser, role, "btnItemEdit"));
            Assert.True(Ticked(browser, "chkPrivilages", "Administrative"));
            Assert.False(Ticked(browser, "chkPrivilages", "SuperAdministrative"));
            Assert.True(Ticked(browser, "chkCompanyTypes", "ExternalCompany"));
            Assert.False(Ticked(browser, "chkCompanyTypes", "InternalCompany"));
            // Cancel leaves the edit form without saving, returning to the grid whose row holds
            // the delete button.
            browser.Click("btnCancel");

            browser.Click(TestData.InRow(browser, role, "btnItemDelete"));
            Assert.DoesNotContain(role, browser.Html);
            // Deleting the test role leaves the built-in Administrator role in the list.
            Assert.Contains(">Administrator<", browser.Html);
        }

        [Fact]
        public void SystemGeneratedRolesAreNeitherEditedNorDeleted()
        {
            Browser browser = Admin().Get("/Administration/ManageRoles.aspx");
            browser.PostBack(TestData.InRow(browser, "Administrator", "btnItemEdit"));
            // Trying to edit a built-in role goes to error page 907.
            Assert.Equal("/Common/Error.aspx?id=907", browser.Url.PathAndQuery);

            // As above, Get runs before InRow, so the row is looked up on the freshly loaded roles
            // page.
            browser.Get("/Administration/ManageRoles.aspx").Click(TestData.InRow(browser, "SuperAdministrator", "btnItemDelete"));
            Assert.Equal("/Common/Error.aspx?id=907", browser.Url.PathAndQuery);
            // The built-in role is still listed after the refused delete.
            Assert.Contains(">SuperAdministrator<", browser.Get("/Administration/ManageRoles.aspx").Html);
        }

        /// <summary>A details page stand-in that keeps the roles it is offered.</summary>
        private class DetailsView : IManageUserDetails
        {
            /// <summary>
            /// A public field, so RolesOfferedTo can set the concerned user before the controller
            /// reads ConcernedUserDetails.
            /// </summary>
            public UserDetailsInformation Details = new UserDetailsInformation();
            public List<string> Roles;
            /// <summary>
            /// The setter ignores what it is given, so the controller always reads back the details
            /// the test prepared.
            /// </summary>
            public UserDetailsInformation ConcernedUserDetails { get { return Details; } set { } }
            /// <summary>
            /// Keeps only the role names, which are all the assertions need.
            /// </summary>
            public List<RoleInformation> AllPossibleRoles { set { Roles = value.Select(r => r.RoleName).ToList(); } }
            public List<DepartmentInformation> AllPossibleDepartments { set { } }
            public List<CompanyInformation> AllPossibleCompaniesToRepresent { set { } }
            public List<LocationInformation> AllPossibleLocationsToRepresent { set { } }
            public List<RoleInformation> DisableRole { set { } }
            public bool ModificationEnabled { set { } }
            public bool IsCompanyRepresenativePaneVisible { set { } }
            public bool IsLocationRepresenativePaneVisible { set { } }
            public ErrorInformation ErrorDetails { set { } }
        }

        /// <summary>The roles the details page offers for company 1 (internal, whose type has SuperAdministrator).</summary>
        private static List<string> RolesOfferedTo(UserInformation currentUser, UserInformation concernedUser)
        {
            // Each call starts a new context with an empty session, so no user from an earlier
            // call carries over.
            WebHost.Begin();
            // Only the property assignments matter here, because the object is not kept. The
            // controller has to find the current user and PageData through the session Begin set
            // up.
            new SessionData { CurrentUser = currentUser, PageData = "1" };
            var view = new DetailsView();
            view.Details.ConcernedUser = concernedUser;
            // InitView fills the view, including AllPossibleRoles, which DetailsView turns into
            // Roles.
            new ManageUserDetailsController(view).InitView(false);
            return view.Roles;
        }

        [Fact]
        public void DetailsOfferAllRolesToASuperAdministratorAndNoSuperAdministrativeOneToOthers()
        {
            string name = TestData.UniqueEmailAddress("companyadmin.");
            int companyID = CompanyID.Value;
            WebHost.Begin();
            ICruxSecurityManager manager = CruxSecurityManagerFactory.GetSecurityManager();
            // The user is created in-process, with the password storage type taken from the
            // configuration.
            new UserFacade().SaveUser(new UserInformation { UserName = name, FirstName = "Company", LastName = "Admin", CompanyID = companyID }, CruxConfigurationManager.GetPasswordStorageType(), false);
            UserInformation companyAdmin = manager.GetUser(name);
            // Gives the new user exactly one role, Administrator, for the test company.
            manager.ModifyUserDetails(new UserDetailsInformation { ConcernedUser = companyAdmin, Roles = manager.GetAllRoles().Where(r => r.RoleName == "Administrator").ToList() }, companyID);

            // With the seeded admin as the current user, both super and ordinary administrator
            // roles must be offered.
            List<string> offered = RolesOfferedTo(manager.GetUser("admin"), companyAdmin);
            Assert.Contains("SuperAdministrator", offered);
            Assert.Contains("Administrator", offered);

            // With the company administrator as the current user, SuperAdministrator must be left
            // out while Administrator stays.
            offered = RolesOfferedTo(companyAdmin, companyAdmin);
            Assert.DoesNotContain("SuperAdministrator", offered);
            Assert.Contains("Administrator", offered);
        }
    }
}
