/*
 * Each test signs in as the seeded admin and drives the location, sublocation and department pages
 * of a company it creates itself, so every grid starts empty and its single row's buttons are
 * unambiguous. The Browser chain keeps one session per test: the page fields are set, then a
 * button is clicked or posted back, and the resulting HTML or final URL is asserted. One test
 * builds a GridView in memory and runs FullGridPager on it directly, with no HTTP. The last test
 * checks that an Administrator of one company is redirected to error 803 when opening another
 * company's pages.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>
    /// Administration/ManageLocations.aspx, ManageSubLocations.aspx and ManageDepartments.aspx over HTTP as the
    /// seeded admin, on a company of the test's own; FullGridPager's page groups; the 803 refusal.
    /// </summary>
    public class LocationTests
    {
        /// <summary>A new external company with a unique name; returns its id.</summary>
        private static int NewCompany(out string name)
        {
            // The unique name lets tests running in parallel each have their own company, and lets
            // the page be checked for that name.
            name = TestData.Unique("Locations ");
            return TestData.NewCompany(name);
        }

        private static bool Lists(Browser browser, string text)
        {
            // Matches a whole table cell, so "Harbour" does not match the cell "Harbour North";
            // the check after the rename depends on this.
            return browser.Html.Contains("<td>" + text + "</td>");
        }

        [Fact]
        public void LocationIsAddedEditedAndDeletedAndADuplicateNameIsRefused()
        {
            string companyName;
            int company = NewCompany(out companyName);
            var browser = new Browser().SignIn("admin", "admin").Get("/Administration/ManageLocations.aspx?id=" + company);
            // The company name on the page shows that the id in the query string selected this
            // company.
            Assert.Contains(companyName, browser.Html);

            browser.Click("btnAddNewLocation").Set("txtLocationName", "Harbour").Set("txtLocationAddress", "1 Quay").Click("btnSave");
            Assert.True(Lists(browser, "Harbour") && Lists(browser, "1 Quay"));
            // The delete confirmation text names the new row, which shows the row's delete button
            // is bound to it.
            Assert.Contains("delete the location Harbour", browser.Html);

            // Saving the same name again in the same company must be refused with 903; the address
            // is left empty this time.
            browser.Click("btnAddNewLocation").Set("txtLocationName", "Harbour").Click("btnSave");
            Assert.True(browser.ShowsError("903"));
            browser.Click("btnCancel");

            // The company has exactly one location here, so the posted-back edit button belongs to
            // Harbour; only the name is changed, and the address must survive.
            browser.PostBack("btnItemEdit").Set("txtLocationName", "Harbour North").Click("btnSave");
            Assert.True(Lists(browser, "Harbour North") && Lists(browser, "1 Quay"));
            Assert.False(Lists(browser, "Harbour"));

            // Deleting the only row leaves the grid's empty text.
            browser.Click("btnItemDelete");
            Assert.Contains("There are no locations.", browser.Html);
        }

        [Fact]
        public void SublocationIsAddedEditedAndDeletedAndItsLocationIsNotDeletedWhileInUse()
        {
            string companyName;
            int company = NewCompany(out companyName);
            string locations = "/Administration/ManageLocations.aspx?id=" + company;
            var browser = new Browser().SignIn("admin", "admin").Get(locations);
            browser.Click("btnAddNewLocation").Set("txtLocationName", "Depot").Click("btnSave");
            // The row's sublocations button moves to another page; its query string is kept in
            // sublocations so that page can be reopened at step 76.
            browser.PostBack("btnItemSublocations");
            Assert.Equal("/Administration/ManageSubLocations.aspx", browser.Url.AbsolutePath);
            string sublocations = browser.Url.PathAndQuery;
            Assert.Contains("Depot", browser.Html);

            browser.Click("btnAddNewSubLocation").Set("txtSubLocationName", "Bay 1").Click("btnSave");
            Assert.True(Lists(browser, "Bay 1"));
            // A duplicate sublocation name under the same location must show 904.
            browser.Click("btnAddNewSubLocation").Set("txtSubLocationName", "Bay 1").Click("btnSave");
            Assert.True(browser.ShowsError("904"));
            browser.Click("btnCancel");
            browser.PostBack("btnItemEdit").Set("txtSubLocationName", "Bay 2").Click("btnSave");
            Assert.True(Lists(browser, "Bay 2") && !Lists(browser, "Bay 1"));

            // While Bay 2 still belongs to Depot, deleting Depot must show 101 and leave the row
            // in the list.
            browser.Get(locations).Click("btnItemDelete");
            Assert.True(browser.ShowsError("101") && Lists(browser, "Depot"));

            browser.Get(sublocations).Click("btnItemDelete");
            Assert.Contains("There are no sublocations.", browser.Html);
            // The entity-name link must return to exactly the locations URL the test started from,
            // query string included.
            browser.PostBack("lnkEntityName");
            Assert.Equal(locations, browser.Url.PathAndQuery);
            // With its sublocation gone, the same delete now succeeds.
            browser.Click("btnItemDelete");
            Assert.Contains("There are no locations.", browser.Html);
        }

        [Fact]
        public void DepartmentIsAddedEditedAndDeletedAndBackOpensTheCompany()
        {
            string companyName;
            int company = NewCompany(out companyName);
            var browser = new Browser().SignIn("admin", "admin").Get("/Administration/ManageDepartments.aspx?id=" + company);
            Assert.Contains(companyName, browser.Html);

            browser.Click("btnAddNewDepartment").Set("txtDepartmentName", "Sales").Set("txtDepartmentDescription", "Sells").Click("btnSave");
            Assert.True(Lists(browser, "Sales") && Lists(browser, "Sells"));
            // The second Sales has no description and must be refused with 902.
            browser.Click("btnAddNewDepartment").Set("txtDepartmentName", "Sales").Click("btnSave");
            Assert.True(browser.ShowsError("902"));
            browser.Click("btnCancel");

            browser.PostBack("btnItemEdit").Set("txtDepartmentName", "Field sales").Click("btnSave");
            // The !Lists check is exact, so "Field sales" does not count as "Sales".
            Assert.True(Lists(browser, "Field sales") && !Lists(browser, "Sales"));
            browser.Click("btnItemDelete");
            Assert.Contains("There are no departments.", browser.Html);

            // After the delete, Back must open ManageCompany for the same company id.
            browser.Click("btnBack");
            Assert.Equal("/Administration/ManageCompany.aspx?id=" + company, browser.Url.PathAndQuery);
        }

        [Fact]
        public void PagerShowsPageNOfMAndTheLinksOfTheCurrentGroupWithLinksToTheGroupsAround()
        {
            // 15 rows, 2 a page: 8 pages in groups of 3 (1-3, 4-6, 7-8).
            Func<int, GridViewRow> pagerOn = page =>
            {
                // PageIndex is zero-based while the lambda takes a one-based page, so pagerOn(5)
                // sets PageIndex 4.
                var grid = new GridView { AllowPaging = true, PageSize = 2, PageIndex = page - 1 };
                grid.DataSource = Enumerable.Range(1, 15).ToList();
                grid.DataBind();
                // Builds the pager's controls into the bottom pager row, with groups of 3 page
                // links and "Page"/"of" as the label words.
                new FullGridPager(grid, 3, "Page", "of").CreateCustomPager(grid.BottomPagerRow);
                return grid.BottomPagerRow;
            };
            // Lists the visible page links lnkPage1 to lnkPage8 in order, bracketing the disabled
            // one, i.e. the current page. Every one of the eight links must exist, because a
            // missing one would be null at l.Visible.
            Func<GridViewRow, string> shown = row => string.Join(",", Enumerable.Range(1, 8)
                .Select(n => (LinkButton)row.FindControl("lnkPage" + n)).Where(l => l.Visible).Select(l => l.Enabled ? l.Text : "[" + l.Text + "]"));
            // A group link reads as its command name and argument, or "hidden" when it is not
            // visible.
            Func<GridViewRow, string, string> group = (row, id) =>
            {
                var link = (LinkButton)row.FindControl(id);
                return link.Visible ? link.CommandName + " " + link.CommandArgument : "hidden";
            };

            GridViewRow first = pagerOn(1), middle = pagerOn(5), last = pagerOn(8);
            Assert.Equal("Page 5 of 8", ((Label)middle.FindControl("lblPageOf")).Text);
            Assert.Equal("[1],2,3", shown(first));
            Assert.Equal("4,[5],6", shown(middle));
            Assert.Equal("7,[8]", shown(last));
            // On page 1 there is no earlier group; the next-group link targets page 4, the first
            // page of group 4–6.
            Assert.Equal("hidden|Page 4", group(first, "lnkPreviousGroup") + "|" + group(first, "lnkNextGroup"));
            // On page 5 the previous-group link targets 3, the last page of group 1–3, and the
            // next-group link targets 7, the first page of group 7–8.
            Assert.Equal("Page 3|Page 7", group(middle, "lnkPreviousGroup") + "|" + group(middle, "lnkNextGroup"));
            // Page 8 is in the last group (7–8), so only the link back to page 6 shows.
            Assert.Equal("Page 6|hidden", group(last, "lnkPreviousGroup") + "|" + group(last, "lnkNextGroup"));
        }

        [Fact]
        public void AdministratorOfAnotherCompanyIsSentToError803()
        {
            string otherName, ownName;
            // The user is made Administrator of own only; other is a second company they have no
            // role in.
            int other = NewCompany(out otherName), own = NewCompany(out ownName);
            string user = TestData.Unique("locadmin.");
            TestData.NewUser(user, "L0cations", own, new[] { "Administrator" });
            var browser = new Browser().SignIn(user, "L0cations");

            foreach (string page in new[] { "ManageLocations", "ManageDepartments" })
            {
                // Url is the address the request ended at, so a redirect to the error page
                // replaces the requested address.
                Assert.Equal("/Common/Error.aspx?id=803", browser.Get("/Administration/" + page + ".aspx?id=" + other).Url.PathAndQuery);
                // The same user reaching their own company's page must stay on it, which shows the
                // 803 comes from the company check and not from the role.
                Assert.Equal("/Administration/" + page + ".aspx?id=" + own, browser.Get("/Administration/" + page + ".aspx?id=" + own).Url.PathAndQuery);
                Assert.Contains(ownName, browser.Html);
            }
        }
    }
}
