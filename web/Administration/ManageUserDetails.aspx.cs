/*
 * Shows and edits one user's role, department, company and location assignments as four checkbox
 * lists. Page_Load creates a ManageUserDetailsController with the page itself as its view and
 * calls InitView on every request. The view members bind the lists, tick the user's current items,
 * show or hide the representative panels and lock editing. On save, the controller is called, and
 * reading ConcernedUserDetails rebuilds the assignments from the query-string id and the ticked
 * boxes. The AllPossible* setters must run before ConcernedUserDetails is set, because ticking
 * only touches items that are already bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.syvoto.DTOs;
using com.syvoto.controllers.Administration;
using com.syvoto.views.Administration;
using com.syvoto.DTOs.Configuration;
using com.syvoto.items.navigationstrip;

public partial class Administration_ManageUserDetails : BaseView, IManageUserDetails, System.Web.SessionState.IRequiresSessionState
{
  protected CheckBoxList chkRoleList;
  protected CheckBoxList chkDepartmentList;
  protected Panel pnlCompanyRepresentatives;
  protected CheckBoxList chkCompaniesToRepresent;
  protected Panel pnlLocationRepresentatives;
  protected CheckBoxList chkLocationsToRepresent;
  protected Button btnSaveChanges;
  protected Controls_Common_ErrorNotification conErrorNotifier;

  private ManageUserDetailsController _controller;
  protected void Page_Load(object sender, EventArgs e)
  {
    // A new controller is built on every request, so _controller keeps nothing between postbacks;
    // InitView is told whether this is one.
    _controller = new ManageUserDetailsController(this);
    _controller.InitView(IsPostBack);
    if (!this.Page.IsPostBack) 
    {
        // The breadcrumb is built only on the first load.
        SetSiteMap();
    }
  }

  private void SetSiteMap()
  {
      // Query keeps its leading '?', so "?id=7" gives the node URL
      // "/Administration/ManageUserDetails.aspx?id=7" and the breadcrumb returns to the same user.
      string queryStr = Request.Url.Query;
      UrlTreeNodeItems.ManageUserDetail = UrlTreeNodeItems.CreateNode("Manage User Details", "/Administration/ManageUserDetails.aspx" + queryStr, "ManageUserDetails", UrlTreeNodeItems.ManageUser);
      UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.ManageUserDetail);
  }

  public UserDetailsInformation ConcernedUserDetails
  {
    get 
    {
      // Builds a new object on each read, including a controller lookup of the user, so read it
      // once and keep the result.
      return GetUserDetails();
    }
    set
    {
      // Only ticks boxes and never clears them, so earlier ticks stay; value and all four lists
      // must be non-null.
      PopulateRoleValues(value.Roles);
      PopulateDepartmentValues(value.Departments);
      PopulateCompaniesToRepresentValues(value.CompaniesToRepresent);
      PopulateLocationsToRepresentValues(value.LocationsToRepresent);
    }
  }

  private void PopulateRoleValues(List<RoleInformation> list)
  {
    foreach (ListItem item in chkRoleList.Items)
    {
      // Ticks an item when its parsed value matches a RoleID, e.g. items "3","5" with RoleIDs {5}
      // tick only "5". SingleOrDefault throws if two entries share a RoleID, and int.Parse throws
      // on a non-numeric item value.
      if (list.SingleOrDefault(p => p.RoleID == int.Parse(item.Value)) != null)
      {
        item.Selected = true;
      }
    }
  }

  private void PopulateDepartmentValues(List<DepartmentInformation> list)
  {
    foreach (ListItem item in chkDepartmentList.Items)
    {
      // Same matching as roles, by DepartmentID.
      if (list.SingleOrDefault(p => p.DepartmentID == int.Parse(item.Value)) != null)
      {
        item.Selected = true;
      }
    }
  }

  private void PopulateCompaniesToRepresentValues(List<CompanyInformation> list)
  {
    foreach (ListItem item in chkCompaniesToRepresent.Items)
    {
      // Same matching, by CompanyID.
      if (list.SingleOrDefault(p => p.CompanyID == int.Parse(item.Value)) != null)
      {
        item.Selected = true;
      }
    }
  }

  private void PopulateLocationsToRepresentValues(List<LocationInformation> list)
  {
    foreach (ListItem item in chkLocationsToRepresent.Items)
    {
      // Same matching, by LocationID.
      if (list.SingleOrDefault(p => p.LocationID == int.Parse(item.Value)) != null)
      {
        item.Selected = true;
      }
    }
  }

  public List<RoleInformation> AllPossibleRoles
  {
    set
    {
      chkRoleList.DataSource = value;
      chkRoleList.DataTextField = "RoleNameAndDescription";
      // Each item's Value holds the id as text, which the Populate and GetSelected methods parse
      // back with int.Parse.
      chkRoleList.DataValueField = "RoleID";
      chkRoleList.DataBind();
    }
  }

  public List<DepartmentInformation> AllPossibleDepartments
  {
    set
    {
      chkDepartmentList.DataSource = value;
      chkDepartmentList.DataTextField = "DepartmentNameAndDescription";
      chkDepartmentList.DataValueField = "DepartmentID";
      chkDepartmentList.DataBind();
    }
  }

  public ErrorInformation ErrorDetails
  {
    get
    {
      return conErrorNotifier.ErrorInformation;
    }
    set
    {
      conErrorNotifier.ErrorInformation = value;
    }
  }

  protected void btnSaveChanges_Click(object sender, EventArgs e)
  {
    _controller.ModifyDetails();
  }

  private UserDetailsInformation GetUserDetails()
  {
    UserDetailsInformation userDetails = new UserDetailsInformation();
    // A missing "id" throws NullReferenceException here, and a non-numeric one throws
    // FormatException.
    int concernedUserID = int.Parse(Request.QueryString["id"].ToString());
    userDetails.ConcernedUser = _controller.GetUserInformation(concernedUserID);
    userDetails.Roles = GetSelectedRoleInformation();
    userDetails.Departments = GetSelectedDepartmentInformation();
    userDetails.CompaniesToRepresent = GetSelectedCompaniesToRepresent();
    userDetails.LocationsToRepresent = GetSelectedLocationsToRepresent();

    return userDetails;
  }

  private List<RoleInformation> GetSelectedRoleInformation()
  {
    List<RoleInformation> list = new List<RoleInformation>();
    foreach (ListItem item in chkRoleList.Items)
    {
      if (item.Selected)
      {
        // Only RoleID is filled; the other fields keep their defaults.
        RoleInformation roleInformation = new RoleInformation();
        roleInformation.RoleID = int.Parse(item.Value);
        list.Add(roleInformation);
      }
    }
    return list;
  }

  private List<DepartmentInformation> GetSelectedDepartmentInformation()
  {
    List<DepartmentInformation> list = new List<DepartmentInformation>();
    foreach (ListItem item in chkDepartmentList.Items)
    {
      if (item.Selected)
      {
        DepartmentInformation deptInformation = new DepartmentInformation();
        deptInformation.DepartmentID = int.Parse(item.Value);
        list.Add(deptInformation);
      }
    }
    return list;
  }

  private List<CompanyInformation> GetSelectedCompaniesToRepresent()
  {
    List<CompanyInformation> list = new List<CompanyInformation>();
    foreach (ListItem item in chkCompaniesToRepresent.Items)
    {
      if (item.Selected)
      {
        CompanyInformation companyInformation = new CompanyInformation();
        companyInformation.CompanyID = int.Parse(item.Value);
        list.Add(companyInformation);
      }
    }
    return list;
  }

  private List<LocationInformation> GetSelectedLocationsToRepresent()
  {
    List<LocationInformation> list = new List<LocationInformation>();
    foreach (ListItem item in chkLocationsToRepresent.Items)
    {
      if (item.Selected)
      {
        LocationInformation locationInformation = new LocationInformation();
        locationInformation.LocationID = int.Parse(item.Value);
        list.Add(locationInformation);
      }
    }
    return list;
  }
  protected void btnCancelChanges_Click(object sender, EventArgs e)
  {
    // Leaves without saving; nothing is read from the lists.
    _controller.NavigateToManageUsersScreen();
  }
  public List<CompanyInformation> AllPossibleCompaniesToRepresent
  {
    set
    {
      chkCompaniesToRepresent.DataSource = value;
      chkCompaniesToRepresent.DataTextField = "CompanyName";
      chkCompaniesToRepresent.DataValueField = "CompanyID";
      chkCompaniesToRepresent.DataBind();
    }
  }

  public List<LocationInformation> AllPossibleLocationsToRepresent
  {
    set
    {
      chkLocationsToRepresent.DataSource = value;
      // LocationID is the value, and the text carries the company name as well.
      chkLocationsToRepresent.DataTextField = "CompanyNameAndLocationName";
      chkLocationsToRepresent.DataValueField = "LocationID";
      chkLocationsToRepresent.DataBind();
    }
  }

  public bool IsCompanyRepresenativePaneVisible
  {
    set { pnlCompanyRepresentatives.Visible = value; }
  }
  public bool IsLocationRepresenativePaneVisible
  {
    set { pnlLocationRepresentatives.Visible = value; }
  }

  public bool ModificationEnabled
  {
    set 
    {
      // Turning editing off disables all four lists and hides the save button rather than
      // disabling it.
      chkCompaniesToRepresent.Enabled = value;
      chkDepartmentList.Enabled = value;
      chkLocationsToRepresent.Enabled = value;
      chkRoleList.Enabled = value;
      btnSaveChanges.Visible = value;
    }
  }

  public List<RoleInformation> DisableRole
  {
      set
      {
          foreach (RoleInformation roleInformation in value)
          {
              if (roleInformation.IsSystemGenerated)
              {
                  // FindByValue returns null when the role is not in chkRoleList, which throws
                  // here. Call this only after AllPossibleRoles has bound those roles.
                  chkRoleList.Items.FindByValue(roleInformation.RoleID.ToString()).Enabled = false; 
              }
          }
      }
  }

}
