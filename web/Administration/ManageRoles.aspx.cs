/*
 * Runs the admin page for roles: a grid of roles with a sort/search/pagination control, and a form
 * with name, description, comments and checkbox lists of company types and privileges.
 * ManageRolesController drives the page through the IManageRoles properties. It binds the option
 * lists through the AllPossible setters, loads a role through CurrentRole, which checks matching
 * boxes, and reads the chosen ids back through the Selected lists. IsAddRoleSupported and
 * IsEditRoleSupported show or hide the add panel and the grid's third column. Row binding hides
 * each row's edit/delete panel by the same flag. The option lists must be bound before CurrentRole
 * is set, since only existing checkbox items can be marked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.configuration;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;
using com.syvoto.items.navigationstrip;
using com.syvoto.globallocalization;

public partial class Administration_ManageRoles : BaseView, IManageRoles
{
    protected Panel pnlAddRole;
    protected Panel pnlList;
    protected Controls_Common_TableSortSearchPagination TableSortSearchPagination1;
    protected GridView grdRoles;
    protected Panel pnlAddEdit;
    protected Label lblRoleIDValue;
    protected Controls_Common_WaterMarkedTextBox txtRoleName;
    protected Controls_Common_WaterMarkedTextBox txtRoleDescription;
    protected Controls_Common_WaterMarkedTextBox txtComments;
    protected CheckBoxList chkCompanyTypes;
    protected CheckBoxList chkPrivilages;
    protected Controls_Common_ErrorNotification pnlError;

    private ManageRolesController _controller;
    protected void Page_Load(object sender, EventArgs e)
    {
        int pagerSize = System.Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PagerSize").Value);
        // The page-size choices are 1, 2, 4 and 6 times the configured size; a PagerSize of 10
        // gives "10,20,40,60".
        TableSortSearchPagination1.NumberOfRowsCsv = String.Format("{0},{1},{2},{3}", pagerSize, pagerSize * 2, pagerSize * 4, pagerSize * 6);
        _controller = new ManageRolesController(this);
        _controller.InitView(IsPostBack);
        if (!IsPostBack)
        {
            // The base "Manage Role" breadcrumb is set only on the first request; later handlers
            // replace it with Add or Edit leaves or restore it.
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageRole);
            Page.DataBind();
        }
    }

    protected void btnAddNewRole_Click(object sender, ImageClickEventArgs e)
    {
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Add", UrlTreeNodeItems.ManageRole));
        _controller.OpenRole(0);
    }

    protected void grdRoles_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            var delete = (ImageButton)e.Row.FindControl("btnItemDelete");
            var message = new UILiterals().DeleteRoleConfirmation.Replace("{0}", DataBinder.Eval(e.Row.DataItem, "RoleName").ToString());
            // The text is localized after the role name has been substituted, so the lookup
            // receives the full sentence.
            message = LocalizationManager.GetLocalizedText(message);
            delete.Attributes.Add("onclick",
                                  "javascript:return confirm('" + EncodeJsString(message) + "')");

            var pnlEditDeleteRole = (Panel)e.Row.FindControl("pnlEditDeleteRole");
            // Row panels follow the third column's visibility, so when editing is unsupported each
            // row's edit/delete buttons are hidden as well.
            if (IsEditRoleSupported)
                pnlEditDeleteRole.Visible = true;
            else
                pnlEditDeleteRole.Visible = false;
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

    protected void grdRoles_RowCommand(object sender, CommandEventArgs e)
    {
        // The argument is read for every command, but it is only parsed to an int inside a
        // matching branch.
        string id = e.CommandArgument.ToString();
        // Enum.Parse throws ArgumentException for a CommandName outside RowCommands. Parsed
        // commands other than the three handled here do nothing.
        var action = (RowCommands)(Enum.Parse(typeof(RowCommands), e.CommandName));
        if (action == RowCommands.Eidt)
        {
            _controller.OpenRole(int.Parse(id));
            // The getter parses the id label and copies the text fields, but only RoleName is used
            // here, taken from the role OpenRole just loaded.
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Edit - " + CurrentRole.RoleName, UrlTreeNodeItems.ManageRole));
        }
        else if (action == RowCommands.Delete)
        {
            _controller.DeleteRole(int.Parse(id));
        }

        else if (action == RowCommands.Permissions)
        {
            _controller.OpenRoleAdministrationView(int.Parse(id));
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        _controller.SaveRole();
        // The breadcrumb is reset only if the controller went back to the list after saving.
        if (FormMode == FormMode.List)
        {
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageRole);
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        _controller.CancelAddEdit();
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ManageRole);
    }

    #region IManageRoles Members

    public List<RoleInformation> Roles
    {
        get
        {
            return (List<RoleInformation>)grdRoles.DataSource;
        }
        set
        {
            grdRoles.DataSource = value;
            grdRoles.DataBind();
        }
    }

    /// <summary>
    /// The getter carries only the id and text fields; the checked company types and privileges are
    /// read separately through SelectedCompanyTypesIdList and SelectedPrivilagesIdList. The setter
    /// marks boxes that match the role's lists but never clears any. A box checked earlier stays
    /// checked unless the lists are rebound, which recreates the items unchecked.
    /// </summary>
    public RoleInformation CurrentRole
    {
        get
        {
            return new RoleInformation()
                       {
                           RoleID = int.Parse(lblRoleIDValue.Text),
                           RoleName = txtRoleName.Text,
                           RoleDescription = txtRoleDescription.Text,
                           Comments = txtComments.Text
                       };
        }
        set
        {
            lblRoleIDValue.Text = value.RoleID.ToString();
            txtRoleName.Text = value.RoleName;
            txtRoleDescription.Text = value.RoleDescription;
            txtComments.Text = value.Comments;
            PopulateCompanyTypesToRepresentValues(value.CompanyTypes);
            PopulatePrivilagesToRepresentValues(value.Privilages);
        }
    }

    
    /// <summary>
    /// Setter only. Each item's value is the CompanyTypeID as text, which GetSelectedCompanyTypeIDs
    /// and PopulateCompanyTypesToRepresentValues parse back to int.
    /// </summary>
    public List<CompanyTypeInformation> AllPossibleCompanyTypesToRepresent
    {
        set
        {
            chkCompanyTypes.DataSource = value;
            chkCompanyTypes.DataTextField = "CompanyTypeName";
            chkCompanyTypes.DataValueField = "CompanyTypeID";
            chkCompanyTypes.DataBind();
        }
    }
    public List<PrivilageInformation> AllPossiblePrivilagesToRepresent
    {
        set
        {
            // Items show PrivilageName and store PrivilageID as their value, parsed back by
            // GetSelectedPrivilageIDs.
            chkPrivilages.DataSource = value;
            chkPrivilages.DataTextField = "PrivilageName";
            chkPrivilages.DataValueField = "PrivilageID";
            chkPrivilages.DataBind();
        }
    }

    public List<int> SelectedPrivilagesIdList
    {
        get { return GetSelectedPrivilageIDs(); }
    }
    public List<int> SelectedCompanyTypesIdList
    {
        get
        {
            return GetSelectedCompanyTypeIDs();
        }
    }

    /// <summary>
    /// The list panel is checked first, and the getter throws if neither panel is visible. The
    /// setter always leaves exactly one visible.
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

    public ErrorInformation ErrorDetails
    {
        get { return pnlError.ErrorInformation; }
        set
        {
            pnlError.ErrorInformation = value;
        }

    }
    #endregion

    public List<int> GetSelectedPrivilageIDs()
    {
        var selectedIDs = new List<int>();
        // Ids come back in the order the checkbox items were bound. An empty list means nothing is
        // checked.
        foreach (ListItem item in chkPrivilages.Items)
        {
            if (item.Selected)
            {
                selectedIDs.Add(Convert.ToInt32(item.Value));
            }
        }
        return selectedIDs;
    }
    public List<int> GetSelectedCompanyTypeIDs()
    {
        var selectedIDs = new List<int>();
        foreach (ListItem item in chkCompanyTypes.Items)
        {
            if (item.Selected)
            {
                selectedIDs.Add(Convert.ToInt32(item.Value));
            }
        }
        return selectedIDs;
    }
   //to check already checked in chkbox for Role Datasource in Administration view.. 
    void PopulateCompanyTypesToRepresentValues(List<CompanyTypeInformation> list)
    {
        foreach (ListItem item in chkCompanyTypes.Items)
        {
            // SingleOrDefault throws on a null list, or if the list holds two entries with the
            // same id. The item value is parsed again for each entry compared.
            if (list.SingleOrDefault(p => p.CompanyTypeID == int.Parse(item.Value)) != null)
            {
                item.Selected = true;
            }
        }
    }
    //to check already checked in chkbox for Role Datasource in Administration view..
    void PopulatePrivilagesToRepresentValues(List<PrivilageInformation> list)
    {
        foreach (ListItem item in chkPrivilages.Items)
        {
            // Same matching as for company types: a null list or a duplicated PrivilageID throws,
            // and an unmatched item keeps its current state.
            if (list.SingleOrDefault(p => p.PrivilageID == int.Parse(item.Value)) != null)
            {
                item.Selected = true;
            }
        }
    }

    #region Administration

    public bool IsAddRoleSupported
    {
        get
        {
            // Hiding this panel removes the add-role button from the page.
            return pnlAddRole.Visible;
        }
        set
        {
            pnlAddRole.Visible = value;
        }
    }

    public bool IsEditRoleSupported
    {
        get
        {
            // This depends on the edit/delete column being the third column in the markup. With
            // fewer than three columns, Columns[2] throws ArgumentOutOfRangeException.
            return grdRoles.Columns[2].Visible;
        }
        set
        {
            grdRoles.Columns[2].Visible = value;

        }
    }

    #endregion

    protected void btnBack_Click(object sender, EventArgs e)
    {
        _controller.RedirectToPreviousPage();
    }
}
