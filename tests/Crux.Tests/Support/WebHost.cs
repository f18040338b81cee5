using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace Crux.Tests.Support
{
    /// <summary>
    /// Runs the product's code as inside a request to the site in web/: a hand-made HttpContext over that
    /// folder, with a session, so MapPath, HttpRuntime.Cache and SessionData work as they do on the site.
    /// </summary>
    public static class WebHost
    {
        public static readonly string WebRoot =
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../web")) + "/";

        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly string page, root;
            public WorkerRequest(string page, string query, string root) : base("/", root, page.TrimStart('/'), query, new StringWriter()) { this.page = page; this.root = root; }
            public override string MapPath(string path) { return Path.Combine(root, path.TrimStart('~', '/')); }
            public override string GetAppPath() { return "/"; }
            public override string GetFilePath() { return page; }
            public override string GetUriPath() { return page; }
        }

        /// <summary>Makes HttpContext.Current a new request for the page, with an empty session (root: another site folder).</summary>
        public static HttpContext Begin(string page = "/CruxHome.aspx", string query = "", string root = null)
        {
            root = root ?? WebRoot;
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData(".appPath", root);
            domain.SetData(".appVPath", "/");
            domain.SetData(".appId", "crux");
            domain.SetData(".appDomain", "*");
            domain.SetData(".:!MonoAspNetHostedApp!:.", "yes"); // Mono then reads the settings from root's web.config
            HttpContext context = new HttpContext(new WorkerRequest(page, query, root));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return context;
        }
    }
}
