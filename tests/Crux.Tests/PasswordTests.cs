/*
 * Covers forgot password, sign-in with an expiring or expired password, forced password changes
 * and the password history. NewUser creates each user through the product's UserFacade and
 * PasswordFacade after WebHost.Begin. It can backdate PasswordChangedOn so a sign-in falls into
 * the warning or expiry window. Most tests then drive Login.aspx and the reset pages over HTTP and
 * assert error codes, messages and the final URL. The history test calls PasswordFacade directly
 * and compares the stored hashes with Hasher.GetHash.
 */
using System;
using System.Linq;
using com.syvoto.BusinessFacades;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.DTOs;
using com.syvoto.security;
using com.syvoto.security.EncryptionAndHashing;
using com.syvoto.security.EncryptionAndHashing.Enums;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>Forgot password, the sign-in branches for expiry and forced change, and password resets.</summary>
    public class PasswordTests
    {
        private const string FirstSchool = "What is the name of your first school?";

        /// <summary>A new user of company Crux with a known password (and security answer, unless null), made by the product's facades.</summary>
        private static int NewUser(string name, string password, string answer, int passwordAgeDays = 0)
        {
            // Must run before the facades and Queries are used in-process.
            WebHost.Begin();
            int company = new CruxSecurityManager().GetCompany("Crux").CompanyID;
            new UserFacade().SaveUser(new UserInformation { UserName = name, FirstName = "Pat", LastName = "Tester", CompanyID = company }, PasswordStorageType.Hashed, true);
            // SaveUser does not return the id, so the new user is read back by name.
            int id = new Queries().GetUser(name).UserID;
            // With no answer the user is given no security question; NewUser's other branch sets
            // question 1 with the answer.
            if (answer == null)
                new PasswordFacade().ResetPassword(id, password, PasswordStorageType.Hashed, 3, true);
            else
                new PasswordFacade().ResetPassword(id, password, PasswordStorageType.Hashed, 1, answer, 3, true);
            if (passwordAgeDays > 0)
            {
                var queries = new Queries();
                var user = queries.GetUser(name);
                // The extra hour puts the change just past the whole-day mark: 80 days becomes 80
                // days and 1 hour ago, so the day count in the warning does not depend on the time
                // of day the test runs.
                user.PasswordChangedOn = DateTime.Now.AddDays(-passwordAgeDays).AddHours(-1);
                // The change is written on the same Queries instance that loaded the user, before
                // the id is returned.
                queries.SubmitChanges();
            }
            return id;
        }

        [Fact]
        public void ForgotPasswordMailsANewPasswordThatSignsInAndMustBeChanged()
        {
            string name = TestData.UniqueEmailAddress("forgot");
            int id = NewUser(name, "Start1", "Rome");

            var browser = new Browser().Get("/Login.aspx").PostBack("lnkForgotPassword");
            Assert.EndsWith("/ForgotPassword/Default.aspx", browser.Url.AbsolutePath);
            // A user name that does not exist must give 913 even with the right question and
            // answer.
            browser.Set("txtUserName", TestData.UniqueEmailAddress("nobody")).Select("ddlSecretQuestion", FirstSchool).Set("txtSecurityAns", "Rome").Click("btnContinue");
            Assert.True(browser.ShowsError("913"));
            browser.Set("txtUserName", name).Select("ddlSecretQuestion", FirstSchool).Set("txtSecurityAns", "Oslo").Click("btnContinue");
            Assert.True(browser.ShowsError("911"));
            // The stored answer is "Rome", so "ROME" succeeding shows the answer is compared
            // without regard to case; 911 must be gone.
            browser.Set("txtUserName", name).Select("ddlSecretQuestion", FirstSchool).Set("txtSecurityAns", "ROME").Click("btnContinue");
            Assert.Contains("A new password has been sent", browser.Html);
            Assert.False(browser.ShowsError("911"));

            string mailed = TestData.MailedPassword(name, "New password");
            // The mailed password replaces the old one, so the old one is now refused.
            Assert.Contains("Access denied", new Browser().SignIn(name, "Start1").Html);
            browser = new Browser().SignIn(name, mailed);
            // Signing in with a mailed password must lead straight to the user's own ResetPassword
            // page with no menu; the question field is absent because this user already has an
            // answer.
            Assert.Equal("/Administration/ResetPassword.aspx?id=" + id, browser.Url.PathAndQuery);
            Assert.DoesNotContain("class=\"navigation\"", browser.Html);
            Assert.DoesNotContain("ddlSecretQuestion", browser.Html);

            browser.Set("txtCurrentPassword", mailed).Set("txtNewPassword", "Mine1").Set("txtConfirmedNewPassword", "Mine1").Click("btnSave");
            Assert.EndsWith("/Administration/Default.aspx", browser.Url.AbsolutePath);
            // After the change the new password leads to the home page, with no forced-change
            // step.
            Assert.EndsWith("/CruxHome.aspx", new Browser().SignIn(name, "Mine1").Url.AbsolutePath);
        }

        [Fact]
        public void ExpiredPasswordMustBeChangedOnItsOwnPageBeforeSigningIn()
        {
            string name = TestData.UniqueEmailAddress("expired");
            // 90 days is past expiry; the warning test shows 80 days already warns and 89 leaves 1
            // day.
            NewUser(name, "Old1", "Rome", 90);

            var browser = new Browser().SignIn(name, "Old1");
            Assert.EndsWith("/ResetPasswordAfterPasswordExpired.aspx", browser.Url.AbsolutePath);
            // Each call refills every field on the same browser and saves, so the refused attempts
            // run in order on one page.
            Func<string, string, string, Browser> change = (current, password, confirmed) => browser.Set("txtUserName", name)
                .Set("txtCurrentPassword", current).Set("txtNewPassword", password).Set("txtConfirmedNewPassword", confirmed).Click("btnSave");

            // The new password and its confirmation differ, so 802 is expected.
            Assert.True(change("Old1", "New1", "New2").ShowsError("802"));
            Assert.True(change("Wrong", "New1", "New1").ShowsError("914"));
            // Reusing the current password hits the history rule, 912, with a message naming the
            // last 3 passwords.
            Assert.True(change("Old1", "Old1", "Old1").ShowsError("912"));
            Assert.Contains("one of your last 3 passwords", browser.Html);
            Assert.True(change("Old1", "", "").ShowsError("103"));
            change("Old1", "New1", "New1");
            // A successful change from this page returns to the login page rather than signing in.
            Assert.EndsWith("/Login.aspx", browser.Url.AbsolutePath);

            Assert.EndsWith("/CruxHome.aspx", new Browser().SignIn(name, "New1").Url.AbsolutePath);
        }

        [Fact]
        public void AdministratorResetsAUsersPasswordAndTheUserSetsTheirOwnAndAQuestionOnFirstSignIn()
        {
            string name = TestData.UniqueEmailAddress("reset");
            int id = NewUser(name, "Temp1", null);
            int company = new Queries().GetUser(name).CompanyID;

            var admin = new Browser().SignIn("admin", "admin").Get("/Administration/ResetPassword.aspx?id=" + id);
            // An administrator resetting someone else's password is not asked for the current one.
            Assert.DoesNotContain("txtCurrentPassword", admin.Html);
            admin.Set("txtNewPassword", "Given1").Set("txtConfirmedNewPassword", "Given1").Click("btnSave");
            Assert.Equal("/Administration/ManageUsers.aspx?id=" + company, admin.Url.PathAndQuery);

            // The user has no security answer yet: the first sign-in asks for one with the new password.
            var user = new Browser().SignIn(name, "Given1");
            Assert.Equal("/Administration/ResetPassword.aspx?id=" + id, user.Url.PathAndQuery);
            Assert.DoesNotContain("class=\"navigation\"", user.Html);
            user.Set("txtCurrentPassword", "Wrong").Set("txtNewPassword", "Mine1").Set("txtConfirmedNewPassword", "Mine1")
                .Select("ddlSecretQuestion", FirstSchool).Set("txtSecurityAns", "Oslo").Click("btnSave");
            // With the current password wrong the save must show 906, even though the question and
            // answer are filled.
            Assert.True(user.ShowsError("906"));
            user.Set("txtCurrentPassword", "Given1").Set("txtNewPassword", "Mine1").Set("txtConfirmedNewPassword", "Mine1")
                .Select("ddlSecretQuestion", FirstSchool).Set("txtSecurityAns", "Oslo").Click("btnSave");
            Assert.EndsWith("/Administration/Default.aspx", user.Url.AbsolutePath);

            WebHost.Begin();
            var saved = new Queries().GetUser(name);
            // The ?? 0 turns a null question id into 0 so a missing question fails the comparison
            // with 1. The reset flag must be cleared once the user has set their own password.
            Assert.Equal(Tuple.Create(1, "Oslo", false), Tuple.Create(saved.SecurityQuestionID ?? 0, saved.SecurityAnswer, saved.IsResetPasswordNeeded));
            // A user who is no administrator may not change another user's password.
            Assert.Equal("/Common/Error.aspx?id=805", user.Get("/Administration/ResetPassword.aspx?id=1").Url.PathAndQuery);

            // Nor may a company administrator save the form once its user has become a super administrator.
            int other = TestData.NewCompany(TestData.Unique("Reset company "));
            string companyAdmin = TestData.UniqueEmailAddress("resetadmin"), promoted = TestData.UniqueEmailAddress("promoted");
            TestData.NewUser(companyAdmin, "Admin1", other, new[] { "Administrator" });
            TestData.NewUser(promoted, "Kept1", other, new string[0]);
            // The form is loaded while promoted still has no role, so the page opens.
            var form = new Browser().SignIn(companyAdmin, "Admin1").Get("/Administration/ResetPassword.aspx?id=" + new Queries().GetUser(promoted).UserID);
            // The role is added after the form loaded, so the save must check the target's roles
            // again.
            TestData.AddRole(promoted, "SuperAdministrator");
            form.Set("txtNewPassword", "Taken1").Set("txtConfirmedNewPassword", "Taken1").Click("btnSave");
            Assert.Equal("/Common/Error.aspx?id=805", form.Url.PathAndQuery);
            // The stored password is still the hash of Kept1, so the refused save changed nothing.
            Assert.Equal(Hasher.GetHash("Kept1"), TestData.Sql("SELECT \"Password\" FROM dbo.\"Users\" WHERE \"UserName\" = @p0", promoted));
        }

        [Fact]
        public void SignInWarnsFromTheWarningDayAndOffersContinueOrChange()
        {
            string fresh = TestData.UniqueEmailAddress("warn"), warned = TestData.UniqueEmailAddress("warn"), last = TestData.UniqueEmailAddress("warn");
            // 79 days gives no warning, 80 gives "10 day(s)" and 89 gives "1 day(s)", so the
            // warning starts at 80 days and expiry comes at 90.
            NewUser(fresh, "Pass1", "Rome", 79);
            NewUser(warned, "Pass1", "Rome", 80);
            int lastId = NewUser(last, "Pass1", "Rome", 89);

            Assert.EndsWith("/CruxHome.aspx", new Browser().SignIn(fresh, "Pass1").Url.AbsolutePath);

            var browser = new Browser().SignIn(warned, "Pass1");
            Assert.Contains("Your password expires in 10 day(s).", browser.Html);
            // Continue on the warning goes on to the home page.
            Assert.EndsWith("/CruxHome.aspx", browser.Click("btnContinue").Url.AbsolutePath);

            browser = new Browser().SignIn(last, "Pass1");
            Assert.Contains("Your password expires in 1 day(s).", browser.Html);
            // Change (BtnChng) opens ResetPassword for this user's own id.
            Assert.Equal("/Administration/ResetPassword.aspx?id=" + lastId, browser.Click("BtnChng").Url.PathAndQuery);
        }

        [Fact]
        public void PasswordHistoryKeepsTheConfiguredCountDropsTheOldestAndRefusesReuse()
        {
            string name = TestData.UniqueEmailAddress("history");
            int id = NewUser(name, "Hist1", "Rome");
            var facade = new PasswordFacade();
            foreach (string password in new[] { "Hist2", "Hist3", "Hist4" })
                facade.ResetPassword(id, password, PasswordStorageType.Hashed, 3, true);

            // Both sides are sorted because the order of the history rows is not relied on.
            Assert.Equal(new[] { "Hist2", "Hist3", "Hist4" }.Select(Hasher.GetHash).OrderBy(h => h),
                new Queries().GetChangedPasswordByUserID(id).Select(p => p.Password).ToList().OrderBy(h => h));
            Assert.False(facade.IsPasswordUsedBefore("Hist1", id, PasswordStorageType.Hashed, 3));
            Assert.True(facade.IsPasswordUsedBefore("Hist2", id, PasswordStorageType.Hashed, 3));
            // The same check is also given the user name instead of the id.
            Assert.True(facade.IsPasswordUsedBefore("Hist4", name, PasswordStorageType.Hashed, 3));
            // Only the newest of the kept ones count when fewer are checked.
            Assert.False(facade.IsPasswordUsedBefore("Hist2", id, PasswordStorageType.Hashed, 2));
        }
    }
}
