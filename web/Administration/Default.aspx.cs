/*
 * Shows the administration menu, with each link inside its own panel. A
 * DefaultAdministrationController built on every request decides which panels are visible through
 * the Show setters. Each link's click handler only forwards to a controller method that opens the
 * matching page. The user and company IDs the page hands on are read from SessionData.
 */
using System;
using System.Web.UI.WebControls;
using com.syvoto.controllers.Administration;
using com.syvoto.controllers;
using com.syvoto.views.Administration;
using com.syvoto.items.navigationstrip;

    public partial class Administration_Default : BaseView, IDefaultAdministration
    {
        protected Panel pnlManageAllCompanies;
        protected Panel pnlAssignUsersToCompanies;
        protected Panel pnlManageMyCompany;
        protected Panel pnlResetMyPassword;
        protected Panel pnlManageRoles;
        protected Panel pnlEmalNotification;

        private DefaultAdministrationController _controller;

        #region Overiddes
        protected void Page_Load(object sender, EventArgs e)
        {
            _controller = new DefaultAdministrationController(this);
            // Called on every request, with IsPostBack telling the controller whether this is the
            // first load; site navigation is set only on the first load.
            _controller.InitView(IsPostBack);
            if (!Page.IsPostBack)
            {
                UrlTreeNodeItems.SetSiteNavigation(PageSiteMap, UrlTreeNodeItems.Admin);
            }
        } 
        #endregion

        protected void lnkManageCompanies_Click(object sender, EventArgs e)
        {
            _controller.OpenManageCompanies();
        }

        /// <summary>
        /// Each of these write-only flags sets the Visible of one panel, so a hidden option's link
        /// is not rendered at all rather than shown disabled.
        /// </summary>
        public bool ShowManageAllCompanies
        {
            set { pnlManageAllCompanies.Visible = value; }
        }

        public bool ShowCompaniesToUsers
        {
            set { pnlAssignUsersToCompanies.Visible = value; }
        }

        /// <summary>
        /// Read from the session's current user on every access and not cached in the page.
        /// </summary>
        public int UserID
        {
            get { 
                SessionData session = new SessionData();
                return session.CurrentUser.UserID;
            }
        }
        protected void lnkManageMyCompany_Click(object sender, EventArgs e)
        {
            SessionData session = new SessionData();
            // Passes the session's current company ID, so the company opened is the one last
            // chosen, for example on the change-company page.
            _controller.OpenManageMyCompany(session.CurrentCompany.CompanyID);
        }

        protected void lnkResetMyPassword_Click(object sender, EventArgs e)
        {
            _controller.OpenResetMyPassword();
        }
        protected void lnkEmailNotification_Click(object sender, EventArgs e)
        {
            _controller.OpenEmailNotification();
        }

        protected void lnkAssignUserToCompanies_Click(object sender, EventArgs e)
        {
            _controller.AssignUsersToCompanies();
        }
        public bool ShowManageMyCompany
        {
            set
            {
                pnlManageMyCompany.Visible = value;
            }
        }

        public bool ShowResetMyPassword
        {
            set
            {
                pnlResetMyPassword.Visible = value;
            }
        }

        public bool ShowManageRoles
        {
            set
            {
                pnlManageRoles.Visible = value;
            }
        }

        public bool ShowEmalNotification
        {
            set
            {
                pnlEmalNotification.Visible = value;
            }
        }
        protected void lnkManageRoles_Click(object sender, EventArgs e)
        {
            _controller.OpenManageRoles();
        }
    }
