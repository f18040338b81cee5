/*
 * Main site layout. It titles the page from BaseView, hides navigation and the address bar during
 * a first-time login, and on the first request sets the address bar's tree and the quick search's
 * roles. OnInit, OnLoad and Page_Load run in that order.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using com.syvoto.controllers;
using com.syvoto.items.navigationstrip;

public partial class MasterPage : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder head;
    protected HtmlHead Head1;
    protected ScriptManager scriptManager1;
    protected AjaxControlToolkit.AlwaysVisibleControlExtender aveUpdateProgress;
    protected UpdateProgress progress;
    protected Panel pnlUpdateProgressPanel;
    protected Controls_Common_LoggedInUserFullName LoggedInUserFullName;
    protected Controls_Common_LoggedInUserCompany LoggedInUserCompany;
    protected Controls_Common_Logout Logout;
    protected Controls_Common_Navigation Navigation1;
    protected Label lblPageHeader;
    protected Controls_QuickSearch SearchBox;
    protected Label lblBreadCrumbHeading;
    protected VistaAddressBar VistaAddressBar1;
    protected UpdatePanel UpdatePanel1;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected UpdatePanel updUpdate;
    protected HtmlForm form2;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Every content page must derive from BaseView, or this cast throws.
        this.lblPageHeader.Text = ((BaseView)Page).ViewTitle;
        SessionData session = new SessionData();
        if (session.IsFirstTimeLogin)
        {
            this.Navigation1.Visible = false;
            this.VistaAddressBar1.Visible = false;
            
        }
        else
        {
            this.Navigation1.Visible = true;
            this.VistaAddressBar1.Visible = true;
        }
        // The search box gets the user's roles only on the initial request.
        if (!Page.IsPostBack)
        {
            this.SearchBox.UserName = string.Empty;
            this.SearchBox.Roles = session.CurrentUserRole;
        }
	    
    }

    protected override void OnInit(EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            // The tree is set only on the initial request, before base.OnInit.
            VistaAddressBar1.Tree = UrlTreeNodeItems.Home;

        }
        base.OnInit(e);
    }

    protected override void OnLoad(EventArgs e)
    {
        // This runs before base.OnLoad, which raises Load, so the image is set before Page_Load.
        SetVistaAddressBarImages();
        base.OnLoad(e);
    }

    private void SetVistaAddressBarImages()
    {
        // For example, a theme named "Blue" gives "App_Themes/Blue/images/vab_arr-close.gif"; any
        // exception here is swallowed and the existing image URL stays.
        try
        {
            string theme = Page.Theme;
            VistaAddressBar1.ClosedImageUrl = "App_Themes/" + theme + "/images/vab_arr-close.gif";
        }
        catch (Exception)
        {
        }
    }
}
