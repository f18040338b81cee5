/*
 * Drives the running site over HTTP through Browser. A Browser keeps its cookies between requests,
 * so each step runs in the sign-in state the step before it left, while a new Browser starts with
 * no cookies.
 */
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>The site's start: sign in, home page, sign out, the error page (over HTTP).</summary>
    public class SiteTests
    {
        [Fact]
        public void SignInWithWrongThenRightPasswordShowsHomeAndSignsOut()
        {
            // An anonymous request for the home page is expected to end on the login page. Browser
            // follows redirects, and Url is the address it finally reached.
            var browser = new Browser().Get("/CruxHome.aspx");
            Assert.EndsWith("/Login.aspx", browser.Url.AbsolutePath);

            // Set only queues field values, and Click posts them with the rest of the form, so
            // each attempt needs both fields again.
            browser.Set("txtUserName", "admin").Set("txtPassword", "wrong").Click("btnLogin");
            Assert.Contains("Access denied", browser.Html);

            browser.Set("txtUserName", "admin").Set("txtPassword", "admin").Click("btnLogin");
            Assert.EndsWith("/CruxHome.aspx", browser.Url.AbsolutePath);
            Assert.Contains("Crux Administrator", browser.Html);

            // The sign-out link is a __doPostBack link, not a submit button, so PostBack sends it
            // as the event target.
            browser.PostBack("lnkLogout");
            Assert.EndsWith("/Login.aspx", browser.Url.AbsolutePath);
            // A fresh Browser has no session cookie, so this only shows that the home page still
            // demands a sign-in from a new client.
            Assert.EndsWith("/Login.aspx", new Browser().Get("/CruxHome.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void EmptyUserNameShowsTheValidationMessageAndDoesNotSignIn()
        {
            // The user name is left out of the post, so the page should answer with its validation
            // text and stay on the login page.
            var browser = new Browser().Get("/Login.aspx").Set("txtPassword", "admin").Click("btnLogin");
            Assert.Contains("Enter your user name.", browser.Html);
            Assert.EndsWith("/Login.aspx", browser.Url.AbsolutePath);
        }

        [Fact]
        public void ErrorPageShowsTheConfiguredTextsOfItsCode()
        {
            var browser = new Browser().SignIn("admin", "admin");
            Assert.EndsWith("/CruxHome.aspx", browser.Url.AbsolutePath);
            browser.Get("/Common/Error.aspx?id=803");
            Assert.Contains("Probable cause", browser.Html);
            // The pattern needs at least one character other than '<' between the label's tag and
            // the next tag, so an empty description fails.
            Assert.Matches("ctl00_ContentPlaceHolder1_lblErrorDescription\">[^<]+<", browser.Html);
        }
    }
}
