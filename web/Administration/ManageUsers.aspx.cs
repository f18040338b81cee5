/*
 * Lists the users of one company, taken from the "id" request parameter, in a grid and switches to
 * an add/edit form on the same page. Page_Load sets the page-size choices, creates a
 * ManageUsersController with the page as its view and calls InitView. Grid row commands and the
 * save, cancel, add and back buttons each hand off to the controller and then rebuild the
 * breadcrumb. Which of pnlList and pnlAddEdit is visible is the only record of FormMode. The four
 * Is*Supported flags start false and decide which per-row action panels appear when rows are
 * bound.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.DTOs;
using com.syvoto.controllers.Administration;
using com.syvoto.configuration;
using com.syvoto.views.Administration;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;
using com.syvoto.items.navigationstrip;

public partial class Administration_ManageUsers : BaseView, IManageUsers, System.Web.SessionState.IRequiresSessionState
{
    protected Panel pnlAddUser;
    protected Panel pnlList;
    protected Controls_Common_TableSortSearchPagination TableSortSearchPagination1;
    protected GridView grdUsers;
    protected Panel pnlAddEdit;
    protected Label lblUserIDValue;
    protected Controls_Common_WaterMarkedTextBox txtUserName;
    protected Controls_Common_WaterMarkedTextBox txtFirstName;
    protected Controls_Common_WaterMarkedTextBox txtMiddleName;
    protected Controls_Common_WaterMarkedTextBox txtLastName;
    protected Controls_Common_WaterMarkedTextBox txtUserComments;
    protected Controls_Common_ErrorNotification pnlError;

    /// <summary>
    /// These flags are read in grdUsers_RowDataBound, so set them before assigning Users.
    /// </summary>
    public bool IsEditUserSupported { get; set; }
    public bool IsEditUserDetailSupported { get; set; }
    public bool IsResetUserPasswordSupported { get; set; }
    public bool IsDeleteUserSupported { get; set; }

    public int CompanyID
    {
        get
        {
            // Request.Params looks in the query string, form, cookies and server variables; a
            // missing "id" throws NullReferenceException.
            return int.Parse(Request.Params["id"].ToString());
        }
    }

    public Administration_ManageUsers()
    {
        this.IsEditUserSupported = false;
        this.IsEditUserDetailSupported = false;
        this.IsResetUserPasswordSupported = false;
        this.IsDeleteUserSupported = false;
    }

  private ManageUsersController _controller;
  protected void Page_Load(object sender, EventArgs e)
  {
    int pageSize = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PagerSize").Value);
    // Offers one, two, four and six pages' worth; a PagerSize of 10 gives "10,20,40,60".
    this.TableSortSearchPagination1.NumberOfRowsCsv = string.Format("{0},{1},{2},{3}", pageSize, pageSize * 2, pageSize * 4, pageSize * 6);
    _controller = new ManageUsersController(this);
    _controller.InitView(IsPostBack);
    if (!IsPostBack)
    {
      SetSiteMap();
      // Evaluates the markup's data-binding expressions once, on the first load.
      Page.DataBind();
    }

    // Add mode from the query string is honoured only when the add-user panel is visible, so a
    // "mode=add" link cannot open the add form where adding is off; only on the first request, as a
    // postback of the form must keep what was typed.
    if (IsAddUserSupported && !IsPostBack)
    {
        if (Request.Params["mode"] != null)
        {
            string mode = Request.Params["mode"].ToLower();
            if (mode.Equals("add"))
            {
                _controller.CreateUser();
            }
        }
    }
  }

    private void SetSiteMap()
    {
        string queryStr = Request.Url.Query;
        // The parent breadcrumb node is built from this company's id.
        UrlTreeNodeItems.ManageUser = UrlTreeNodeItems.CreateNode("Manage User", "/Administration/ManageUsers.aspx" + queryStr, "ManageUser", UrlTreeNodeItems.ManageMyOrganizationOf(CompanyID));
        UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.ManageUser);
    }

  public void grdUsers_RowCommand(Object sender, CommandEventArgs e)
  {
    // CommandName must match a RowCommands member name exactly, or Enum.Parse throws; a parsed
    // command not handled below does nothing.
    RowCommands command = (RowCommands)Enum.Parse(typeof(RowCommands), e.CommandName);
    string commandArgument = e.CommandArgument.ToString();
    if (command == RowCommands.EditRow)
    {
        _controller.OpenUser(int.Parse(commandArgument));
        // CurrentUser is read after OpenUser, so the breadcrumb uses the first, middle and last
        // name then in the form fields.
        UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Edit - " + CurrentUser.FullName, UrlTreeNodeItems.ManageUser));
    }
    else if (command == RowCommands.DeleteRow)
    {
        _controller.DeleteUser(int.Parse(commandArgument));
    }
    else if (command == RowCommands.ViewDetails)
    {
        com.syvoto.controllers.SessionData sessionData = new com.syvoto.controllers.SessionData();
        // Records the company id from the query string as PageData before moving to the details
        // screen.
        sessionData.PageData = Request.QueryString["id"];
        _controller.ManageUserDetails(int.Parse(commandArgument));
    }
    else if (command == RowCommands.ResetUserPassword)
    {
        _controller.ResetUserPassword(int.Parse(commandArgument));
    }
  }
  protected void grdUsers_RowDataBound(object sender, GridViewRowEventArgs e)
  {
    if (e.Row.RowType == DataControlRowType.DataRow)
    {
      ImageButton btnDelete = (ImageButton)e.Row.FindControl("btnItemDelete");
      string confirmMessage = new UILiterals().DeleteUserConfirmation.Replace("{0}", DataBinder.Eval(e.Row.DataItem, "UserName").ToString());
      // Backslashes are doubled before apostrophes are escaped so the text fits inside the
      // single-quoted confirm() string. Done the other way round, the added backslashes would be
      // doubled too, e.g. O'Brien must become O\'Brien, not O\\'Brien.
      confirmMessage = confirmMessage.Replace("\\", "\\\\").Replace("'", "\\'");
      btnDelete.Attributes.Add("onclick", "javascript:return confirm('" + confirmMessage + "')");

      Panel pnlEdit = (Panel)e.Row.FindControl("pnlEditUser");
      Panel pnlDelete = (Panel)e.Row.FindControl("pnlDeleteUser");
      Panel pnlResetUserPassword = (Panel)e.Row.FindControl("pnlResetUserPassword");
      Panel pnlEditUserDetail = (Panel)e.Row.FindControl("pnlEditUserDetail");

      // Each row's action panel is visible exactly when its flag is true.
      if (IsEditUserSupported)
      {
          pnlEdit.Visible = true; 
      }
      else
      {
          pnlEdit.Visible = false;
      }
      
      if (IsEditUserDetailSupported)
      {
          pnlEditUserDetail.Visible = true;
      }
      else
      {
          pnlEditUserDetail.Visible = false;
      }
      
      if (IsResetUserPasswordSupported)
      {
          pnlResetUserPassword.Visible = true;
      }
      else
      {
          pnlResetUserPassword.Visible = false;
      }

      if (IsDeleteUserSupported)
      {
          pnlDelete.Visible = true;
      }
      else
      {
          pnlDelete.Visible = false;
      }

      if (IsEditUserSupported == false && IsEditUserDetailSupported == false && IsResetUserPasswordSupported == false && IsDeleteUserSupported == false)
      {
          // With all four flags false, grid column index 5 is hidden; this repeats for every data
          // row and is never undone here.
          grdUsers.Columns[5].Visible = false;
      }
    }
  }
  public List<UserInformation> Users
  {
    set
    {
      grdUsers.DataSource = value;
      grdUsers.DataBind();
    }
  }
  public UserInformation CurrentUser
  {
    get 
    {
      // UserID comes back from the label filled by the setter. CompanyName costs a controller
      // lookup on every read.
      return new UserInformation() 
      { 
        UserID = int.Parse(lblUserIDValue.Text),
        UserName = txtUserName.Text,
        FirstName = txtFirstName.Text, 
        MiddleName = txtMiddleName.Text, 
        LastName = txtLastName.Text,
        UserComments = txtUserComments.Text,
        CompanyID = this.CompanyID,
        CompanyName = _controller.GetCompanyName(this.CompanyID).CompanyName
      };
    }
    set
    {
      lblUserIDValue.Text = value.UserID.ToString();
      txtUserName.Text = value.UserName;
      txtFirstName.Text = value.FirstName;
      txtMiddleName.Text = value.MiddleName;
      txtLastName.Text = value.LastName;
      txtUserComments.Text = value.UserComments;
    }
  }
  public bool IsEditUserNameSupported
  {
      set
      {
          this.txtUserName.Enabled = value;
      }
  }
  public FormMode FormMode
  {
    get
    {
      // The list panel is checked first, so List wins if both are visible; if neither is visible,
      // this throws.
      if (this.pnlList.Visible)
      {
        return FormMode.List;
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
      if (value == FormMode.List)
      {
        this.pnlList.Visible = true;
        this.pnlAddEdit.Visible = false;
        return;
      }
      if (value == FormMode.AddEdit)
      {
        this.pnlList.Visible = false;
        this.pnlAddEdit.Visible = true;
        return;
      }
      throw UIExceptions.InvalidFormModeException;
    }
  }
  protected void btnSave_Click(object sender, EventArgs e)
  {
    _controller.SaveUser();
    // If the form is still shown after saving, the Add or Edit breadcrumb set when it opened is
    // kept.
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
  protected void btnAddNewUser_Click(object sender, EventArgs e)
  {
    // An id of 0 opens the form for a new user.
    _controller.OpenUser(0);
    UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Add", UrlTreeNodeItems.ManageUser));
  }
  protected void btnBack_Click(object sender, EventArgs e)
  {
    _controller.RedirectToPreviousPage();
  }
  public ErrorInformation ErrorDetails
  {
    get { return pnlError.ErrorInformation; }
    set { pnlError.ErrorInformation = value; }
  }
  public bool IsAddUserSupported
  {
    // The add-user panel's visibility is the flag itself, which Page_Load also checks before
    // honouring "mode=add".
    get { return pnlAddUser.Visible; }
    set { pnlAddUser.Visible = value; }
  }
  
}
