/*
 * Drives the admin page for one company's locations, where the company id is read from the "id"
 * request parameter on every use. The page is a passive view: ManageLocationsController decides
 * what happens and writes results back through the Locations, CurrentLocation, FormMode and
 * ErrorDetails properties. Two panels act as the page's modes, the grid list and the add/edit
 * form, and FormMode switches between them. Page_Load must create the controller first, because
 * the click and row handlers and the CurrentLocation getter all call it. The grid's custom pager
 * is rebuilt after every data bind and again on every postback.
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

public partial class Administration_ManageLocations : BaseView, IManageLocations
{
    protected Panel pnlList;
    protected GridView grdLocations;
    protected Panel pnlAddEdit;
    protected Label lblLocationIDValue;
    protected Controls_Common_WaterMarkedTextBox txtLocationName;
    protected Controls_Common_WaterMarkedTextBox txtLocationAddress;
    protected Controls_Common_WaterMarkedTextBox txtLocationComments;
    protected Controls_Common_ErrorNotification pnlError;

    private ManageLocationsController _controller;
    #region Properties

    /// <summary>
    /// The getter only returns a list assigned earlier in the same request, because GridView does
    /// not keep DataSource across postbacks. The setter binds at once, which raises DataBound and
    /// so rebuilds the pager.
    /// </summary>
    public List<LocationInformation> Locations
    {
        get
        {
            return (List<LocationInformation>)grdLocations.DataSource;
        }
        set
        {
            grdLocations.DataSource = value;
            grdLocations.DataBind();
        }
    }

    /// <summary>
    /// Each read builds a fresh object from the form controls. int.Parse throws if the id label
    /// does not hold an integer. CompanyName costs one controller call per read, so _controller
    /// must already exist. The setter leaves the company fields alone because they come from the
    /// request, not the form.
    /// </summary>
    public LocationInformation CurrentLocation
    {
        get
        {
            return new LocationInformation()
            {
                LocationID = int.Parse(lblLocationIDValue.Text),
                LocationName = txtLocationName.Text,
                LocationAddress = txtLocationAddress.Text,
                LocationComments = txtLocationComments.Text,
                CompanyID = CompanyID,
                CompanyName = _controller.GetCompanyForLocation(CompanyID).CompanyName
            };
        }
        set
        {
            lblLocationIDValue.Text = value.LocationID.ToString();
            txtLocationName.Text = value.LocationName;
            txtLocationAddress.Text = value.LocationAddress;
            txtLocationComments.Text = value.LocationComments;
        }
    }
    /// <summary>
    /// The list panel is checked first, so List wins if both panels are visible. If neither is
    /// visible the getter throws. The setter always leaves exactly one panel visible.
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
    /// <summary>
    /// Stays null on a first request until GridDataBound creates it; on postbacks Page_Load creates
    /// it.
    /// </summary>
    protected FullGridPager fullGridPager = null;
    protected int MaxVisible;
    protected void Page_Load(object sender, EventArgs e)
    {
        _controller = new ManageLocationsController(this);
        MaxVisible = System.Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("MaximumPageCount").Value);
        // The handler is attached on every request before InitView, so any grid binding that
        // InitView performs also builds the pager.
        grdLocations.DataBound += new EventHandler(GridDataBound);
        _controller.InitView(IsPostBack);
        if (!IsPostBack)
        {
            SetSiteMap();
            SetPageSize();
            Page.DataBind();
        }
        // Dynamically added pager controls are not kept between requests. They are recreated here
        // on each postback before the postback event handlers run.
        if (IsPostBack)
        {
            fullGridPager = new FullGridPager(grdLocations, MaxVisible, "Page", "of");
            fullGridPager.CreateCustomPager(grdLocations.BottomPagerRow);
        }

    }

    /// <summary>
    /// The current query string is appended so the breadcrumb leads back to the same company. The
    /// node is parented on that company's organization node and stored in
    /// UrlTreeNodeItems.ManageLocation. The Add and Edit leaf nodes and the sub-locations page use
    /// that stored node as their parent.
    /// </summary>
    private void SetSiteMap()
    {
       string queryString = Request.Url.Query;
       UrlTreeNodeItems.ManageLocation = UrlTreeNodeItems.CreateNode("Manage Location", "/Administration/ManageLocations.aspx" + queryString, "ManageLocation", UrlTreeNodeItems.ManageMyOrganizationOf(CompanyID));
       UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageLocation);
    }

    /// <summary>
    /// The pager is created lazily when the grid is bound before Page_Load has made one.
    /// CreateCustomPager must run before PageGroups on the same bottom pager row.
    /// </summary>
    protected void GridDataBound(object sender, EventArgs e)
    {
        if (fullGridPager == null)
        {
            fullGridPager = new FullGridPager(grdLocations, MaxVisible, "Page", "of");
        }
        fullGridPager.CreateCustomPager(grdLocations.BottomPagerRow);
        fullGridPager.PageGroups(grdLocations.BottomPagerRow);
    }
    
    private void SetPageSize()
    {

        int pageSize = System.Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PagerSize").Value);
        grdLocations.PageSize = pageSize;
    }
    /// <summary>
    /// The new index is stored before the controller is called, so anything it binds shows the
    /// requested page.
    /// </summary>
    protected void PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        grdLocations.PageIndex = e.NewPageIndex;
        _controller.SwitchToListMode();
    }

    public void grdLocations_RowCommand(object sender, CommandEventArgs e)
    {
        // Enum.Parse throws ArgumentException when CommandName is not a RowCommands member. Parsed
        // commands other than the three handled below do nothing.
        RowCommands action = (RowCommands)(Enum.Parse(typeof(RowCommands), e.CommandName));
        if (action == RowCommands.Eidt)
        {
            string id = e.CommandArgument.ToString();
            _controller.OpenLocation(int.Parse(id));
            
            // CurrentLocation is read after OpenLocation so that the leaf label carries the name
            // just loaded into the form.
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Edit - " + CurrentLocation.LocationName, UrlTreeNodeItems.ManageLocation));
        }
        else if (action == RowCommands.Delete)
        {
            string id = e.CommandArgument.ToString();
            _controller.DeleteLocation(int.Parse(id));
        }
        else if (action == RowCommands.Sublocations)
        {
            string id = e.CommandArgument.ToString();
            _controller.OpenSubLocationView(int.Parse(id));
           
        }
    }

    protected void grdLocations_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton delete = (ImageButton)e.Row.FindControl("btnItemDelete");
            // "{0}" in the confirmation text is replaced with the row's location name before the
            // whole message is escaped for script.
            String message = new UILiterals().DeleteLocationConfirmation.Replace("{0}", DataBinder.Eval(e.Row.DataItem, "LocationName").ToString());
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
        _controller.SaveLocation();
        // The form mode after saving tells whether the controller returned to the list. Only then
        // is the breadcrumb reset; otherwise the Add or Edit leaf stays.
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
    
    protected void btnAddNewLocation_Click(object sender, EventArgs e)
    {
        // Id 0 opens an empty form for a new location.
        _controller.OpenLocation(0);
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Add", UrlTreeNodeItems.ManageLocation));
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        _controller.RedirectToPreviousPage();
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

    public int CompanyID
    {
        get
        {
            // The value is re-parsed on each read. A missing "id" throws NullReferenceException
            // and a non-numeric one throws FormatException. Request.Params also searches form
            // fields, cookies and server variables.
            return int.Parse(Request.Params["id"].ToString());
        }
    }

    #endregion

}
