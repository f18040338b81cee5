/*
 * Shows the company page with links to manage locations, departments and users for the company
 * whose id arrives as the "id" request parameter. The controller decides which links appear
 * through the three boolean properties, and each property shows or hides a link panel and its
 * picture panel together. Link clicks go straight to controller methods. The breadcrumb is built
 * only on the first load, and its parent depends on the referring page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.controllers.Administration;
using com.syvoto.views.Administration;
using com.syvoto.items.navigationstrip;

public partial class Administration_ManageCompany : BaseView, IManageCompany
{
    protected Panel pnlManageLocations;
    protected Panel pnlManageLocationsPicture;
    protected Panel pnlManageDepartments;
    protected Panel pnlManageDepartmentsPicture;
    protected Panel pnlManageUsers;
    protected Panel pnlManageUsersPicture;

    #region Private Members

    ManageCompanyController _controller;

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            SetSiteMap();
        }

       // A new controller is created on every request, after the breadcrumb work.
       _controller=new ManageCompanyController(this);
       _controller.InitView(IsPostBack);
    }

    #endregion

    private void SetSiteMap()
    {
        string queryString = Request.Url.Query;

        // The current query string is kept in the node URL, so the crumb links back to the same
        // company. The default parent is Admin.
        UrlTreeNodeItems.ManageMyOrganization = UrlTreeNodeItems.CreateNode("Manage My Company", "/Administration/ManageCompany.aspx" + queryString, "ManageMyCompany", UrlTreeNodeItems.Admin);

        if (Request.UrlReferrer != null)
        {
            // When the user arrived from the manage-organization page, the crumb is re-parented
            // under that node, using a different key.
            if (Request.UrlReferrer.ToString().Contains(UrlTreeNodeItems.ManageOrganization.Url))
            {
                UrlTreeNodeItems.ManageMyOrganization = UrlTreeNodeItems.CreateNode("Manage My Company", "/Administration/ManageCompany.aspx" + queryString, "ManageMyCompany2", UrlTreeNodeItems.ManageOrganization);
            }
        }

        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageMyOrganization);

    }

    #region IManageCompany Members

    public int CompanyID
    {
        get
        {
            // Request.Params also searches form, cookie and server variables. A missing or
            // non-numeric "id" throws here.
            return int.Parse(this.Request.Params["id"].ToString());
        }
    }

    public bool ManageDepartments
    {
        get
        {
            // The getter reports only the link panel, while the setter also toggles the picture
            // panel.
            return this.pnlManageDepartments.Visible;
        }
        set
        {
            this.pnlManageDepartments.Visible = value;
            this.pnlManageDepartmentsPicture.Visible = value;
        }
    }

    public bool ManageUsers
    {
        get
        {
            return this.pnlManageUsers.Visible;
        }
        set
        {
            this.pnlManageUsers.Visible = value;
            this.pnlManageUsersPicture.Visible = value;
        }
    }

    public bool ManageLocations
    {
        get
        {
            return this.pnlManageLocations.Visible;
        }
        set
        {
            this.pnlManageLocations.Visible = value;
            this.pnlManageLocationsPicture.Visible = value;
        }
    }

    #endregion

    #region Control Events

    protected void lnkLocations_Click(object sender, EventArgs e)
    {
        _controller.ManageLocations();
    }

    protected void lnkManageDepartments_Click(object sender, EventArgs e)
    {
        _controller.ManageDepartments();
    }

    protected void lnkManageUsers_Click(object sender, EventArgs e)
    {
        _controller.ManageUsers();
    }

    #endregion
}
