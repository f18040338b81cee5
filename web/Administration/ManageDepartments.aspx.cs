/*
 * Lists, adds, edits and deletes the departments of the company given by the "id" request
 * parameter. The page has two panels: the grid list and the add/edit form. FormMode maps to their
 * visibility, and the controller switches between them. Grid rows raise Edit or Delete commands,
 * which call OpenDepartment or DeleteDepartment with the row's id; the Add button opens id 0. A
 * FullGridPager draws a custom pager in the grid's bottom row, and it is rebuilt after each data
 * bind and on every postback. The breadcrumb is adjusted to match list, add or edit mode.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;
using com.syvoto.configuration;
using com.syvoto.items.navigationstrip;

public partial class Administration_ManageDepartments : BaseView, IManageDepartments
{
    protected Panel pnlList;
    protected GridView grdDepartments;
    protected Panel pnlAddEdit;
    protected Label lblDepartmentIDValue;
    protected Controls_Common_WaterMarkedTextBox txtDepartmentName;
    protected Controls_Common_WaterMarkedTextBox txtDepartmentDescription;
    protected Controls_Common_WaterMarkedTextBox txtDepartmentComments;
    protected Controls_Common_ErrorNotification pnlError;

    protected FullGridPager fullGridPager;
    protected int MaxVisible;
    #region Private Members

    private ManageDepartmentsController _controller;

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        _controller=new ManageDepartmentsController(this);
        // This is the maximum number of page links the custom pager shows, read from configuration
        // on each request.
        MaxVisible = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("MaximumPageCount").Value);
        // The handler is attached before InitView, so any binding the controller triggers also
        // gets the custom pager.
        this.grdDepartments.DataBound += new EventHandler(GridDataBound);
        _controller.InitView(IsPostBack);
        if (!IsPostBack)
        {
            SetSiteMap();
            SetPageSize();
            // Resolves the page's data-binding expressions on the first load.
            Page.DataBind();
        }
        // On a postback the custom pager row is rebuilt here, so it exists even when the grid is
        // not rebound during this request.
        if (IsPostBack)
        { 
             fullGridPager = new FullGridPager(this.grdDepartments, MaxVisible, "Page", "of"); 
             fullGridPager.CreateCustomPager(this.grdDepartments.BottomPagerRow);
        }
    }

    #endregion
    private void SetSiteMap()
    {
        string queryString = Request.Url.Query;
        UrlTreeNodeItems.ManageDepartment = UrlTreeNodeItems.CreateNode("Manage Department", "/Administration/ManageDepartments.aspx" + queryString, "ManageDepartment", UrlTreeNodeItems.ManageMyOrganizationOf(CompanyID));
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageDepartment);

    }
    protected void GridDataBound(object sender, EventArgs e)
    {
        // This reuses the pager created in Page_Load on postbacks and creates one lazily on a
        // first-load bind. PageGroups runs only here, after binding.
        if (this.fullGridPager == null)
        {
            this.fullGridPager = new FullGridPager(this.grdDepartments, MaxVisible, "Page", "of");
        }

        fullGridPager.CreateCustomPager(this.grdDepartments.BottomPagerRow);
        fullGridPager.PageGroups(this.grdDepartments.BottomPagerRow);
    }

    private void SetPageSize()
    {
        int pageSize = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PagerSize").Value);
        this.grdDepartments.PageSize = pageSize;
    }

    protected void PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new index is set before the controller switches to list mode, so any rebind it does
        // shows the requested page.
        this.grdDepartments.PageIndex = e.NewPageIndex;
        _controller.SwitchToListMode();
    }

    #region Control Events

    public void grdDepartments_RowCommand(object sender, CommandEventArgs e)
    {
        // The command name must match a RowCommands member (the pager's "Page" is one); other names throw here.
        RowCommands rowCommand = (RowCommands)Enum.Parse(typeof(RowCommands), e.CommandName);

        if (rowCommand == RowCommands.Edit)
        {
            string departmentID = e.CommandArgument.ToString();
            _controller.OpenDepartment(int.Parse(departmentID));
            // Reset sitemap for editing.
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Edit - " + CurrentDepartment.DepartmentName, UrlTreeNodeItems.ManageDepartment));

        }

        else if (rowCommand == RowCommands.Delete)
        {
            string departmentID = e.CommandArgument.ToString();
            _controller.DeleteDepartment(int.Parse(departmentID));
        }
    }

    protected void grdDepartments_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton btnDelete = (ImageButton)e.Row.FindControl("btnItemDelete");
            // The "{0}" placeholder is replaced with the row's department name.
            // JavaScriptStringEncode escapes quotes in the name so it cannot break the
            // single-quoted script literal. When the user declines, confirm returns false, and the
            // click does not post back.
            string deleteMessage = new UILiterals().DeleteDepartmentConfirmation.Replace("{0}", DataBinder.Eval(e.Row.DataItem, "DepartmentName").ToString());

            btnDelete.Attributes.Add("onclick", "javascript:return confirm('" + HttpUtility.JavaScriptStringEncode(deleteMessage) + "')");
        }
    }

    #endregion

    #region IManageDepartments Members

    public List<DepartmentInformation> Departments
    {
        get
        {
            // DataSource is not kept across postbacks, so this returns the list only in a request
            // where the setter already ran.
            return (List<DepartmentInformation>)this.grdDepartments.DataSource;
        }
        set
        {
            this.grdDepartments.DataSource = value;
            this.grdDepartments.DataBind();
        }
    }

    public DepartmentInformation CurrentDepartment
    {
        get
        {
            // The id comes from the label the setter last wrote, and the company comes from the
            // request "id".
            return new DepartmentInformation()
            {
                DepartmentID = int.Parse(this.lblDepartmentIDValue.Text),
                DepartmentName = this.txtDepartmentName.Text,
                DepartmentDescription = this.txtDepartmentDescription.Text,
                DepartmentComments = this.txtDepartmentComments.Text,
                CompanyID=this.CompanyID,
                CompanyName=_controller.GetCompanyForDepartment(CompanyID).CompanyName
            }; 
        }
        set
        {
            this.lblDepartmentIDValue.Text=value.DepartmentID.ToString();
            this.txtDepartmentName.Text=value.DepartmentName;
            this.txtDepartmentDescription.Text=value.DepartmentDescription;
            this.txtDepartmentComments.Text=value.DepartmentComments;
        }
    }

    public FormMode FormMode
    {
        get
        {
            // The list panel is checked first. If both panels are hidden, the getter throws.
            if (this.pnlList.Visible)
            {
                return FormMode.Read;
            }
            else if (this.pnlAddEdit.Visible)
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
            if (value == FormMode.Read)
            {
                this.pnlList.Visible = true;
                this.pnlAddEdit.Visible = false;
            }
            else if (value == FormMode.AddEdit)
            {
                this.pnlList.Visible = false;
                this.pnlAddEdit.Visible = true;
            }
            else
            {
                throw UIExceptions.InvalidFormModeException;
            }
        }
    }

    #endregion

    #region Control Events

    protected void btnSave_Click(object sender, EventArgs e)
    {
        _controller.SaveDepartment();
        // If saving left the form in add/edit mode, the edit breadcrumb is kept. Only a return to
        // the list restores the list crumb.
        if (this.FormMode == FormMode.Read)
        {
            SetSiteMap();
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        _controller.CancelAddEdit();
        SetSiteMap();
    }

    protected void btnAddNewDepartment_Click(object sender, EventArgs e)
    {
        // Id 0 asks the controller for a new, empty department.
        _controller.OpenDepartment(0);
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Add", UrlTreeNodeItems.ManageDepartment));

    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        _controller.RedirectToPreviousPage();
    }

    #endregion
    #region IManageDepartments Members

    public ErrorInformation ErrorDetails
    {
        get
        {
            return this.pnlError.ErrorInformation;
        }
        set
        {
            this.pnlError.ErrorInformation = value;
        }
    }
    public int CompanyID
    {
        get
        {
            // Parsed from the "id" request parameter. A missing or non-numeric value throws.
            return int.Parse(this.Request.Params["id"].ToString());
        }
    }

    #endregion
}
