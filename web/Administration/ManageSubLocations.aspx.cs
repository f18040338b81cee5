/*
 * Drives the admin page for the sub-locations of one parent location, whose id comes from the "id"
 * request parameter on every read. The layout matches the locations page: a paged grid and an
 * add/edit form as two panels, switched by FormMode, with ManageSubLocationsController writing
 * results back through the view properties. The controller must be created in Page_Load before any
 * handler runs. The custom pager is rebuilt after each grid bind and on every postback. The
 * breadcrumb node for this page is parented on UrlTreeNodeItems.ManageLocation, the node that the
 * locations page's SetSiteMap assigns.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.DTOs.Configuration;
using com.syvoto.DTOs;
using com.syvoto.controllers.Administration;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;
using com.syvoto.configuration;
using com.syvoto.items.navigationstrip;

public partial class Administration_ManageSubLocations : BaseView, IManageSubLocations
{
    protected Panel pnlList;
    protected GridView grdSubLocations;
    protected Panel pnlAddEdit;
    protected Label lblSubLocationIDValue;
    protected Controls_Common_WaterMarkedTextBox txtSubLocationName;
    protected Controls_Common_WaterMarkedTextBox txtSubLocationAddress;
    protected Controls_Common_WaterMarkedTextBox txtSubLocationComments;
    protected Controls_Common_ErrorNotification pnlError;

    private ManageSubLocationsController _controller;
    #region Properties

    /// <summary>
    /// The getter only returns a list assigned in the same request, since GridView does not keep
    /// DataSource across postbacks. The setter binds immediately, which raises DataBound and
    /// rebuilds the pager.
    /// </summary>
    public List<SubLocationInformation> SubLocations
    {
        get
        {
            return (List<SubLocationInformation>)grdSubLocations.DataSource;
        }
        set
        {
            grdSubLocations.DataSource = value;
            grdSubLocations.DataBind();
        }
    }

    /// <summary>
    /// Each read builds a new object from the form. The parent id comes from the request rather
    /// than the form, and int.Parse throws if the id label is not an integer. The setter does not
    /// touch ParentLocationID.
    /// </summary>
    public SubLocationInformation CurrentSubLocation
    {
        get
        {
            return new SubLocationInformation()
            {
                SubLocationID = int.Parse(lblSubLocationIDValue.Text),
                SubLocationName = txtSubLocationName.Text,
                SubLocationAddress = txtSubLocationAddress.Text,
                SubLocationComments = txtSubLocationComments.Text,
                ParentLocationID = LocationID
            };
        }
        set
        {
            lblSubLocationIDValue.Text = value.SubLocationID.ToString();
            txtSubLocationName.Text = value.SubLocationName;
            txtSubLocationAddress.Text = value.SubLocationAddress;
            txtSubLocationComments.Text = value.SubLocationComments;
        }
    }
    /// <summary>
    /// List is reported first if both panels are visible, and the getter throws when neither is.
    /// The setter always shows exactly one panel.
    /// </summary>
    public FormMode FormMode
    {
        get
        {
            if (pnlList.Visible)
            {
                return FormMode.List;
            }
            else if (pnlAddEdit.Visible)
            {
                return FormMode.AddEdit;
            }
            else
            {
                throw UIExceptions.InvalidFormModeException;
            }
        }
        set
        {
            if (value == FormMode.List)
            {
                pnlList.Visible = true;
                pnlAddEdit.Visible = false;
            }
            else if (value == FormMode.AddEdit)
            {
                pnlList.Visible = false;
                pnlAddEdit.Visible = true;
            }
            else
            {
                throw UIExceptions.InvalidFormModeException;
            }
        }
    }

    #endregion

    #region Event Handlers
    protected FullGridPager fullGridPager = null;
    protected int MaxVisible;
    protected void Page_Load(object sender, EventArgs e)
    {
        _controller = new ManageSubLocationsController(this);
        MaxVisible = System.Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("MaximumPageCount").Value);
        // The handler is attached before InitView, so a bind done during InitView also builds the
        // pager.
        grdSubLocations.DataBound += new EventHandler(GridDataBound);
        _controller.InitView(IsPostBack);
        if (!IsPostBack)
        {
            SetSiteMap();
            SetPageSize();
            Page.DataBind();
        }
        // Pager controls added at run time are not kept between requests, so they are rebuilt
        // before the postback events fire.
        if (IsPostBack)
        {
            fullGridPager = new FullGridPager(grdSubLocations, MaxVisible, "Page", "of");
            fullGridPager.CreateCustomPager(grdSubLocations.BottomPagerRow);
        }

    }

    private void SetSiteMap()
    {
       // The query string keeps the parent location id in the breadcrumb link. The stored
       // ManageSubLocation node is the parent of the Add and Edit leaves on this page.
       string queryString= Request.Url.Query;
       UrlTreeNodeItems.ManageSubLocation = UrlTreeNodeItems.CreateNode("Manage SubLocation", "/Administration/ManageSubLocations.aspx" + queryString, "ManageSubLocation", UrlTreeNodeItems.ManageLocation);
       UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageSubLocation);
    }

    protected void GridDataBound(object sender, EventArgs e)
    {
        // The pager is created here when the first request binds the grid before Page_Load has
        // built one.
        if (fullGridPager == null)
        {
            fullGridPager = new FullGridPager(grdSubLocations, MaxVisible, "Page", "of");
        }
        fullGridPager.CreateCustomPager(grdSubLocations.BottomPagerRow);
        fullGridPager.PageGroups(grdSubLocations.BottomPagerRow);
    }
    
    private void SetPageSize()
    {

        int pageSize = System.Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PagerSize").Value);
   
        grdSubLocations.PageSize = pageSize;
       
    }
    protected void PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {

        // The page index is set before the controller call, so anything it binds shows the chosen
        // page.
        grdSubLocations.PageIndex = e.NewPageIndex;
        _controller.SwitchToListMode();
    }

    public void grdSubLocations_RowCommand(object sender, CommandEventArgs e)
    {
        // Enum.Parse throws for names outside RowCommands. Only Edit and Delete are handled; any
        // other parsed command does nothing.
        RowCommands action = (RowCommands)(Enum.Parse(typeof(RowCommands), e.CommandName));
        if (action == RowCommands.Eidt)
        {
            string id = e.CommandArgument.ToString();
            _controller.OpenSubLocation(int.Parse(id));

            // The form was just filled by OpenSubLocation, so the leaf label shows the loaded
            // sub-location's name.
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Edit - " + CurrentSubLocation.SubLocationName, UrlTreeNodeItems.ManageSubLocation));
        }
        else if (action == RowCommands.Delete)
        {
            string id = e.CommandArgument.ToString();
            _controller.DeleteSubLocation(int.Parse(id));
        }
    }

    protected void grdSubLocations_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton delete = (ImageButton)e.Row.FindControl("btnItemDelete");
            // The row's sub-location name replaces "{0}", and the result is escaped before going
            // into the confirm() script.
            String message = new UILiterals().DeleteSubLocationConfirmation.Replace("{0}", DataBinder.Eval(e.Row.DataItem, "SubLocationName").ToString());
            delete.Attributes.Add("onclick", "javascript:return confirm('" + EncodeJsString(message) + "')");
        }
    }

    private static string EncodeJsString(string value)
    {
        var sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (char.IsLetterOrDigit(c) || c == ' ')
                sb.Append(c);
            else
                sb.AppendFormat("\\u{0:x4}", (int)c);
        }
        return sb.ToString();
    }
    #endregion

    #region user Actions
    protected void btnSave_Click(object sender, EventArgs e)
    {
        _controller.SaveSubLocation();
        // The breadcrumb is reset only when saving left the page in list mode.
        if (FormMode == FormMode.List)
        {
            SetSiteMap();
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        _controller.CancelAddEdit();
        SetSiteMap();
    }

    protected void btnAddNewSubLocation_Click(object sender, EventArgs e)
    {
        // Id 0 opens a blank form for a new sub-location.
        _controller.OpenSubLocation(0);
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap,UrlTreeNodeItems.CreateLeafUrlTreeNode("Add", UrlTreeNodeItems.ManageSubLocation));
    }
    #endregion

    #region Helper Methods

    public ErrorInformation ErrorDetails
    {
        get { return pnlError.ErrorInformation; }
        set
        {
            pnlError.ErrorInformation = value;
        }
    }

    #endregion

    #region Other Properties

    public int LocationID
    {
        get
        {
            // A missing "id" throws NullReferenceException and a non-numeric one throws
            // FormatException. The value is parsed again on every read.
            return int.Parse(Request.Params["id"].ToString());
        }
    }

    #endregion

}
