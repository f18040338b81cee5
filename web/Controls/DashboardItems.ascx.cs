/*
 * Lists, in a DataList, the dashboard items that the security manager returns for the session
 * user, the company and the dashboard name set by the host page. DashboardName must be set before
 * this control's Page_Load, which fetches and binds the items. Binding raises ItemDataBound once
 * per row, and that handler fills each link and icon. Each link posts back to its view URL with
 * the ID tag filled in and, for dashboard views, a dashboard parameter added.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.syvoto.security;
using com.syvoto.controllers;

public partial class Controls_DashboardItems : System.Web.UI.UserControl
{
    protected Label lblAddOns;
    protected DataList dtlDashboardItems;

    #region Enum
    public enum ItemRepeatDirection
    {
        Vertical,
        Horizontal
    };
    #endregion
    #region Class Variables

    private ICruxSecurityManager cruxSecurityManager;
    /// <summary>
    /// Icons are shown unless IncludeIcon is set to false before binding.
    /// </summary>
    private bool _includeImage = true;
    private string _dashboardName = "";
    #endregion
    #region Private methods

    private string ReplaceTagsInViewUrl(string url)
    {
        // UrlEncode of a missing ID gives null, and Replace with null removes the tag. For
        // example, "v.aspx?ID=[ID]" with ID "a b" becomes "v.aspx?ID=a+b".
        string id = HttpUtility.UrlEncode(Request.Params["ID"]);
        url = url.Replace("[ID]", id);
        url = url.Replace("[id]", id);

        return url;
    }

    #endregion
    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        cruxSecurityManager = CruxSecurityManagerFactory.GetSecurityManager();



        SessionData sessionData = new SessionData();
        string userName = sessionData.CurrentUser.UserName;
        string companyName = sessionData.CurrentUser.CompanyName;
        string viewSection = sessionData.CurrentViewSection;

        com.syvoto.configuration.DTOs.DashboardInformation dashboardInformation = cruxSecurityManager.GetDashboard(userName, companyName, _dashboardName);

        dtlDashboardItems.DataSource = dashboardInformation.DasboardItems;
        dtlDashboardItems.DataBind();
        // The label shows whenever a list came back, even an empty one.
        if (dashboardInformation.DasboardItems != null)
        {
            lblAddOns.Visible = true;
        }


    }

    protected void dtlDashboardItems_ItemDataBound(object sender, DataListItemEventArgs e)
    {

        // Header, footer and separator rows have no data item, so only data rows are filled.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {

            com.syvoto.configuration.DTOs.DashboardItemInformation dashboardItemInformation = (com.syvoto.configuration.DTOs.DashboardItemInformation)e.Item.DataItem;

            LinkButton lnkArtifact = (LinkButton)e.Item.FindControl("lnk");
            Image imgArtifact = (Image)e.Item.FindControl("img");

            lnkArtifact.Text = dashboardItemInformation.Title; 
            string viewUrl = ReplaceTagsInViewUrl(dashboardItemInformation.View.ViewUrl);
            lnkArtifact.PostBackUrl = viewUrl;

            if (dashboardItemInformation.View.IsDashboard)
            {
                string firstParameter = "?";
                // Example: "v.aspx" becomes "v.aspx?dashboard=Sales", while "v.aspx?ID=5" becomes
                // "v.aspx?ID=5&dashboard=Sales".
                if (lnkArtifact.PostBackUrl.Contains("?"))
                    firstParameter = "&";
                lnkArtifact.PostBackUrl = lnkArtifact.PostBackUrl + firstParameter + "dashboard=" + dashboardItemInformation.View.DashboardName;
            }

            if (_includeImage)
            {
				// A view image URL equal to the bare application path is treated as having no
				// image, and a placeholder from appimages is shown instead.
				if (dashboardItemInformation.View.ViewImageUrl == cruxSecurityManager.GetApplicationPath())
					imgArtifact.ImageUrl = cruxSecurityManager.GetApplicationPath() + "/appimages/no_image.JPG";
				else
					imgArtifact.ImageUrl = dashboardItemInformation.View.ViewImageUrl;
            }
        }

    }
    #endregion
    #region Public properties

    public string DashboardName
    {
        get
        {
            return _dashboardName;
        }
        set
        {
            _dashboardName = value;
        }
    }
    public ItemRepeatDirection ItemOrientation
    {
        set
        {
            // Any value other than Vertical lays items out horizontally.
            if (value == ItemRepeatDirection.Vertical)
                dtlDashboardItems.RepeatDirection = RepeatDirection.Vertical;
            else
                dtlDashboardItems.RepeatDirection = RepeatDirection.Horizontal;
        }
    }

    public bool IncludeIcon
    {
        set
        {
            _includeImage = value;
        }
    }

    #endregion

}
