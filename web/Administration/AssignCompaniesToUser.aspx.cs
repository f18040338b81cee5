/*
 * Lets an administrator pick a user from a dropdown and tick, in a checkbox list, the companies
 * that user is assigned to. Each request builds a new AssignCompaniesToUserController with this
 * page as its view. The properties below turn lists from the controller into control items and
 * turn control state back into lists. Changing the user asks the controller to reload that user's
 * ticks, and the submit button asks it to save.
 */
using System;
using System.Web.UI;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using com.syvoto.views.Administration;
using com.syvoto.items.navigationstrip;
using System.Linq;
using com.syvoto.controllers;




    public partial class Administration_AssignCompaniesToUser : BaseView, IAssignCompanyToUser
    {
        protected DropDownList drpallusers;
        protected CheckBoxList chkCompaniesToAssign;
        protected Button btnSubmit;

        /// <summary>
        /// Rebuilt in every Page_Load; click and change handlers run after Page_Load in the page
        /// lifecycle, so they find it set.
        /// </summary>
        private AssignCompaniesToUserController _controller;
        #region Overiddes
        protected void Page_Load(object sender, EventArgs e)
        {
            _controller = new AssignCompaniesToUserController(this);
            _controller.InitView(IsPostBack);
            // Writes the dropdown's current selection back through the userid setter; int.Parse
            // needs a numeric selected value, so the dropdown must hold a user once InitView
            // returns or this throws FormatException.
            userid = int.Parse(drpallusers.SelectedValue);

            if (!Page.IsPostBack)
            {
                UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.AssignCompanyToUser);  
            }
        }
        #endregion
      
        /// <summary>
        /// The setter binds one checkbox per company, with CompanyName as text and CompanyID as
        /// value; the getter only returns a list set earlier in the same request, since DataSource
        /// is not kept across postbacks.
        /// </summary>
        public List<CompanyInformation> AllowedCompanies
        {
            set
            {
                chkCompaniesToAssign.DataSource = value;
                chkCompaniesToAssign.DataTextField = "CompanyName";
                chkCompaniesToAssign.DataValueField = "CompanyID";
                chkCompaniesToAssign.DataBind();
            }
            get { return (List<CompanyInformation>)chkCompaniesToAssign.DataSource; }
        }

        public List<CompanyInformation> AssignedCompanies
        {
            set
            {
                PopulateAssignedCompanies(value);
            }
            get
            {
                return GetSelectedCompanies();
            }
        }

        /// <summary>
        /// Builds one new CompanyInformation per ticked box, carrying only the CompanyID parsed
        /// from the item value; with nothing ticked the list is empty.
        /// </summary>
        public List<CompanyInformation> GetSelectedCompanies()
        {
            List<CompanyInformation> selectedCompanyList = new List<CompanyInformation>();

            foreach (ListItem item in chkCompaniesToAssign.Items)
            {
                if (item.Selected)
                {
                    CompanyInformation comp = new CompanyInformation();
                    comp.CompanyID = int.Parse(item.Value);
                    selectedCompanyList.Add(comp);
                }
            }

            return selectedCompanyList;
        }

        /// <summary>
        /// Ticks each box whose value matches a CompanyID in the list and clears the rest, e.g. IDs
        /// {3, 7} against boxes 3, 5, 7 ticks 3 and 7 and unticks 5; a CompanyID listed twice makes
        /// SingleOrDefault throw InvalidOperationException.
        /// </summary>
        private void PopulateAssignedCompanies(List<CompanyInformation> companies)
        {
            foreach (ListItem item in chkCompaniesToAssign.Items)
            {
                if (companies.SingleOrDefault(p=>p.CompanyID == int.Parse(item.Value)) != null)
                    item.Selected = true;
                else
                    item.Selected = false;
            }
        }

        public int userid
        {
            get
            {
                return int.Parse(drpallusers.SelectedValue);
            }
            set
            {
                drpallusers.SelectedValue = value.ToString();
            }
        }

        public List<UserInformation> AllUsers
        {
            set
            {
                SetAllUsers(value);
            }
        }

        public bool isSaveAllowed 
        { 
            get{ return btnSubmit.Visible;}
            set{ btnSubmit.Visible = value;} 

        }


        /// <summary>
        /// Replaces all entries, in list order, with one per user: UserID as value, email address
        /// as text.
        /// </summary>
        private void SetAllUsers(List<UserInformation> value)
        {
            drpallusers.Items.Clear();

            foreach (UserInformation user in value)
            {
                ListItem item = new ListItem();
                item.Value = user.UserID.ToString();
                item.Text = user.UserEmailAddress;
                drpallusers.Items.Add(item);
            }
        }

        protected void drpallusers_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedUserID = int.Parse(drpallusers.SelectedValue);
            
            _controller.PopulateAssignedCompanies(selectedUserID);
        }
        protected void btnSumit_Click(object sender, EventArgs e)
        {
            _controller.SaveCompanySettingsForUser();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            NavigationController.OpenView("Administration");
        }
    }
