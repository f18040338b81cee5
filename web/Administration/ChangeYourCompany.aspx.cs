/*
 * Lets the signed-in user switch the company they work in. Each request builds a
 * ChangeYourCompanyController with the current user's ID from SessionData, and the controller
 * fills the dropdown through AllowedCompanies. The change button copies the dropdown choice into
 * the session's current company through SelectCompanyID, then returns to the Administration view.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using com.syvoto.DTOs;
using com.syvoto.controllers.Administration;
using com.syvoto.controllers;
using com.syvoto.views.Administration;
using com.syvoto.items.navigationstrip;



    public partial class Administration_ChangeYourCompany : BaseView, IChangeYourCompany 
    {
        protected DropDownList ddlYourCompanies;

        private ChangeYourCompanyController _controller;
        #region Overiddes
        protected void Page_Load(object sender, EventArgs e)
        {
            _controller = new ChangeYourCompanyController(this);
            SessionData session = new SessionData();
            _controller.InitView(IsPostBack,session.CurrentUser.UserID);
            if (!Page.IsPostBack)
            {
                UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.ChangeYourCompany);
            }
        }
        #endregion

        public List<CompanyInformation> AllowedCompanies
        {
            set
            {
                PopulateAllowedCompanies(value);
            }
            get
            {
             return GetAllowedCompanies();
            }
        }

        /// <summary>
        /// Rebuilds the list from the dropdown items, so each entry carries only the CompanyID
        /// parsed from the item value; names are not read back.
        /// </summary>
        private List<CompanyInformation> GetAllowedCompanies()
        {
            List<CompanyInformation> allowedCompanies = new List<CompanyInformation>();

            foreach (ListItem item in ddlYourCompanies.Items)
            {
                var companyID = int.Parse(item.Value);
                var company = new CompanyInformation { CompanyID = companyID };
                allowedCompanies.Add(company);
            }

            return allowedCompanies;
        }

        private void PopulateAllowedCompanies(List<CompanyInformation> companies)
        {
            ddlYourCompanies.Items.Clear();

            foreach (CompanyInformation company in companies)
            {
                ListItem item = new ListItem();
                item.Text = company.CompanyName;
                item.Value = company.CompanyID.ToString();
                ddlYourCompanies.Items.Add(item);
            }
        }

        /// <summary>
        /// The getter reads the session's current company, not the dropdown, so the two can differ
        /// until the setter runs. The setter asks the controller for the full company record,
        /// stores it in the session, then selects the matching dropdown entry.
        /// </summary>
        public int SelectCompanyID
        {
            get
            {
                SessionData session = new SessionData();
                return session.CurrentCompany.CompanyID;
            }
            set
            {
                SessionData session = new SessionData();
                CompanyInformation company = _controller.GetCompanyInformation(value);
                session.CurrentCompany = company;
                ddlYourCompanies.SelectedValue = value.ToString();
            }
        }


        protected void btnChangeCompany_Click(object sender, EventArgs e)
        {
            // Runs before the navigation, so the new company is already in the session when the
            // Administration view opens.
            SelectCompanyID = int.Parse(ddlYourCompanies.SelectedValue);
            NavigationController.OpenView("Administration");
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            NavigationController.OpenView("Administration");
        }
    }
