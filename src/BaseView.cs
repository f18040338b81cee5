using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using com.syvoto.configuration;
using com.syvoto.configuration.DTOs;
using com.syvoto.configuration.Enums;
using com.syvoto.controllers;
using com.syvoto.items.navigationstrip;
using com.syvoto.security;

/// <summary>
/// The base of the site's pages: finds the page's view in Crux.config by its address, records it
/// in the session, opens the error page (804) for a user whose roles don't meet the view's, and gives
/// the page its configured title and the master's breadcrumb.
/// </summary>
public class BaseView : System.Web.UI.Page
{
    private ViewInformation _view;
    private string _viewTitle;

    /// <summary>
    /// The configured title of the page's view, unless the page sets another.
    /// </summary>
    public string ViewTitle
    {
        get { return _viewTitle ?? (CurrentView == null ? "" : CurrentView.ViewTitle); }
        set { _viewTitle = value; }
    }

    /// <summary>
    /// The master's breadcrumb; a page without one gets a bar that is not shown.
    /// </summary>
    public VistaAddressBar PageSiteMap
    {
        get { return (Master == null ? null : Master.FindControl("VistaAddressBar1") as VistaAddressBar) ?? new VistaAddressBar(); }
    }

    /// <summary>
    /// The view whose address is this page's (for a dashboard, also the dashboard asked for).
    /// </summary>
    protected ViewInformation CurrentView
    {
        get
        {
            if (_view == null)
            {
                string dashboard = Request.QueryString["dashboard"];
                foreach (XElement xView in CruxConfigurationManager.LoadConfigFile().Element("CruxConfigurations").Element("UserInterface").Element("Views").Elements("View"))
                {
                    ViewInformation view = CruxConfigurationManager.GetViewInformation(xView.Attribute("Name").Value);
                    // The view's address without scheme, host, query and a leading "~".
                    string path = "/" + Regex.Replace(view.ViewUrl ?? "", "^[A-Za-z]+://[^/]*|[?#].*$", "").TrimStart('/', '~');
                    if (string.Equals(path, Request.Path, StringComparison.OrdinalIgnoreCase) && (!view.IsDashboard || view.DashboardName == dashboard))
                    {
                        _view = view;
                        break;
                    }
                }
            }
            return _view;
        }
    }

    protected override void OnPreInit(EventArgs e)
    {
        Theme = CruxConfigurationManager.GetApplicationThemeName();
        base.OnPreInit(e);
    }

    protected override void OnLoad(EventArgs e)
    {
        if (CurrentView != null && Context.Session != null)
        {
            SessionData session = new SessionData();
            session.CurrentView = CurrentView.ViewName;
            session.CurrentViewSection = CurrentView.ViewSection ?? "";
            // A view open to all ("*") is also open to no signed-in user: only the others ask for one.
            if (CurrentView.RoleConfigurationInformation.RoleCondition != Conditions.Empty &&
                !CruxSecurityManagerFactory.GetSecurityManager().HasAccessToView(session.CurrentUser.UserName, session.CurrentUser.CompanyName, CurrentView.ViewName))
                NavigationController.OpenErrorPage("804");
        }
        base.OnLoad(e);
    }
}
