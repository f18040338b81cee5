/*
 * Lists companies in a sortable, paged grid and switches to an add/edit form for a single company,
 * showing one of the two panels at a time through FormMode. A ManageCompaniesController built on
 * every request drives the page: it fills the grid, company types and form through the properties
 * here and handles grid row commands and the save, cancel, add and back buttons. Adding, editing,
 * deleting and renaming can be switched off through IsAddCompanySupported, IsEditCompanySupported
 * and IsEditCompanyNameSupported. The page resets the breadcrumb after each step that changes what
 * the user sees.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs;
using System.Collections.Generic;
using com.syvoto.views.Administration;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;
using com.syvoto.configuration;
using com.syvoto.items.navigationstrip;
using com.syvoto.globallocalization;

    public partial class Administration_ManageCompanies : BaseView, IManageCompanies
    {
        protected Panel pnlAddCompany;
        protected Panel pnlList;
        protected Controls_Common_TableSortSearchPagination TableSortSearchPagination1;
        protected GridView grdCompanies;
        protected Panel pnlAddEdit;
        protected Label lblCompanyIDValue;
        protected Controls_Common_WaterMarkedTextBox txtCompanyName;
        protected DropDownList drpCompanyType;
        protected Controls_Common_WaterMarkedTextBox txtCompanyBillingAddress;
        protected Controls_Common_WaterMarkedTextBox txtCompanyMailingAddress;
        protected Controls_Common_WaterMarkedTextBox txtCompanyComments;
        protected Controls_Common_ErrorNotification pnlError;

        private ManageCompaniesController _controller;
        #region IView Members

        #region Overrides
        protected void Page_Load(object sender, EventArgs e)
        {
            // Offers page sizes of 1, 2, 4 and 6 times the configured PagerSize, e.g. 10 gives
            // "10,20,40,60".
            int pagerSize = Convert.ToInt32(CruxConfigurationManager.GetApplicationCustomSetting("PagerSize").Value);
            TableSortSearchPagination1.NumberOfRowsCsv = string.Format("{0},{1},{2},{3}", pagerSize,pagerSize *2,pagerSize * 4,pagerSize * 6);
            _controller = new ManageCompaniesController(this);
            _controller.InitView(IsPostBack);
            if (!IsPostBack)
            {
                // Binds the whole page once on first load; on postbacks the controls keep their
                // state from view state.
                this.Page.DataBind();
                UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.ManageOrganization);  
            }          
        } 
        #endregion

        #region grid event handlers
        /// <summary>
        /// Every grid command carries the company ID as its argument. CommandName must match a
        /// RowCommands member exactly or Enum.Parse throws ArgumentException; any other command
        /// leaves the page unchanged.
        /// </summary>
        public void grdCompanies_RowCommand(object sender, CommandEventArgs e)
        {
            string commandArgument = e.CommandArgument.ToString();
            RowCommands command = (RowCommands)Enum.Parse(typeof(RowCommands), e.CommandName);
            if (command == RowCommands.Edit)
            {
                _controller.OpenCompany(int.Parse(commandArgument));
                // The breadcrumb reads the name back from the form through CurrentCompany, so it
                // shows whatever OpenCompany left in the name box and must follow that call.
                UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Edit - " + this.CurrentCompany.CompanyName,UrlTreeNodeItems.ManageOrganization));
                return;   
            }
            else if (command == RowCommands.Delete)
            {
                _controller.DeleteCompany(int.Parse(commandArgument));
                return;
            }
            else if(command == RowCommands.ConfigureCompany)
            {
                _controller.OpenCompanyAdministrationView(int.Parse(commandArgument));
                return;
            }
        }

        protected void grdCompanies_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows get the confirm script and
            // edit panel toggle.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton btnItemDelete = (ImageButton)e.Row.FindControl("btnItemDelete");

                string confirmDelete = new UILiterals().DeleteCompanyConfirmation;
                // The text is localized before the company name replaces "{0}", so the localized
                // lookup sees the text as configured.
                confirmDelete = LocalizationManager.GetLocalizedText(confirmDelete);
                // Example: a configured text "Delete {0}?" and the company "Example Co" give
                // "Delete Example Co?".
                confirmDelete = confirmDelete.Replace("{0}", DataBinder.Eval(e.Row.DataItem, "CompanyName").ToString());
                // JavaScriptStringEncode escapes quotes and backslashes, so a name with an
                // apostrophe cannot end the single-quoted confirm string; returning false from
                // confirm stops the postback when the user declines.
                btnItemDelete.Attributes.Add("onclick", "javascript:return confirm('" + HttpUtility.JavaScriptStringEncode(confirmDelete) + "')");

                //show delete and edit company based on value of flag IsEditCompanySupported
                Panel pnlEditDelete = (Panel)e.Row.FindControl("pnlEditDeleteCompany");
                // IsEditCompanySupported is a plain property on a page object built per request,
                // so it must be set before the grid binds for the panel to show.
                if (IsEditCompanySupported)
                    pnlEditDelete.Visible = true;
                else
                    pnlEditDelete.Visible = false;
            }
        }
        #endregion

        public List<CompanyInformation> Companies
        {

            // Returns only what the setter bound in the current request; after a postback
            // DataSource is null until it is set again.
            get { return (List<CompanyInformation>)grdCompanies.DataSource; }
            set
            {
                grdCompanies.DataSource = value;
                grdCompanies.DataBind();
            }
        }

        /// <summary>
        /// The getter builds a new object from the form controls: int.Parse needs a numeric ID in
        /// the label and a selected company type, and CompanyType is taken from the selected item's
        /// text.
        /// </summary>
        public CompanyInformation CurrentCompany
        {
            get
            {
                return new CompanyInformation()
                {
                    CompanyID = int.Parse(lblCompanyIDValue.Text),
                    CompanyName = txtCompanyName.Text,
                    CompanyTypeID = int.Parse(drpCompanyType.SelectedValue),
                    CompanyType = drpCompanyType.SelectedItem.Text,
                    CompanyBillingAddress = txtCompanyBillingAddress.Text,
                    CompanyMailingAddress = txtCompanyMailingAddress.Text,
                    CompanyComments = txtCompanyComments.Text
                };
            }
            set
            {
                lblCompanyIDValue.Text = value.CompanyID.ToString();
                txtCompanyName.Text = value.CompanyName;
                txtCompanyBillingAddress.Text = value.CompanyBillingAddress;
                txtCompanyMailingAddress.Text = value.CompanyMailingAddress;
                txtCompanyComments.Text = value.CompanyComments;
                // A type ID of 0 leaves the dropdown on its current choice instead of selecting a
                // value "0"; only the ID is used, never the CompanyType name.
                if (value.CompanyTypeID != 0)
                {
                   drpCompanyType.SelectedValue = value.CompanyTypeID.ToString();   
                }
                
            }
        }

        /// <summary>
        /// The mode is read from panel visibility: the list panel is checked first, so Browse wins
        /// if both are visible, and it throws if neither is. The setter always shows exactly one
        /// panel, and any other mode throws.
        /// </summary>
        public FormMode FormMode
        {
            get
            {
                if (pnlList.Visible)
                {
                    return FormMode.Browse;
                }
                else if(pnlAddEdit.Visible)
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
                if (value == FormMode.Browse)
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

        #region IView Events and UI Event Handlers
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The mode is read after SaveCompany, so the breadcrumb is reset only when the
            // controller has switched back to the list; in AddEdit the Add or Edit trail stays.
            _controller.SaveCompany();
            //show the navigation path back if browse mode
            if (FormMode == FormMode.Browse)
            {
                UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.ManageOrganization);  
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            _controller.CancelAddEdit();
            //show the navigaiton path back.
            UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.ManageOrganization);
        }
        protected void btnAddNewCompany_Click(object sender, EventArgs e)
        {
            //show the navigation path as manage your company 
            //show the breadcrum Add, as user clicked the Add button
            UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.CreateLeafUrlTreeNode("Add", UrlTreeNodeItems.ManageOrganization));
            // 0 is passed as the company ID for a new company; Edit makes the same call with an
            // existing ID.
            _controller.OpenCompany(0);
        }
        

        protected void btnBack_Click(object sender, EventArgs e)
        {
            _controller.RedirectToPreviousPage();
        }

        #endregion

        #region Special Properties
        public ErrorInformation ErrorDetails
        {
            get
            {
                return pnlError.ErrorInformation;
            }
            set
            {
                pnlError.ErrorInformation = value;
            }
        }
        #endregion

        #region IConfigurable
        public bool IsAddCompanySupported
        {
            set
            {
                pnlAddCompany.Visible = value;
            }
            get
            {
                return pnlAddCompany.Visible;
            }
        }

        /// <summary>
        /// Edit and delete start hidden on every row; a new page object is built for each request,
        /// so this default holds until code sets the flag.
        /// </summary>
        public Administration_ManageCompanies()
        {
            IsEditCompanySupported = false;
        }
        #endregion

        public bool IsEditCompanySupported { get; set; }

        public List<CompanyTypeInformation> AllowedCompanyTypes
        {
            set
            {
                SetCompanyType(value);
            }
        }

        /// <summary>
        /// Replaces all type entries in list order, with the type name as text and its ID as value,
        /// which the CurrentCompany getter parses back.
        /// </summary>
        private void SetCompanyType(List<CompanyTypeInformation> allowedCompanyTypes)
        {
            this.drpCompanyType.Items.Clear();

            foreach (CompanyTypeInformation companyType in allowedCompanyTypes)
            {
                ListItem item = new ListItem();
                item.Text = companyType.CompanyTypeName;
                item.Value = companyType.CompanyTypeID.ToString();
                drpCompanyType.Items.Add(item);
                
            }
        }

        public bool IsEditCompanyNameSupported
        {
            set
            {
                // Inverts the flag: false makes the name box read-only.
                txtCompanyName.ReadOnly = !value;
            }
        }

    }
