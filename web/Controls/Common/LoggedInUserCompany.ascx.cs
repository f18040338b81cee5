/*
 * Shows the name of the company the user is working in, either as a plain label or, for users who
 * belong to more than one company, as a link that opens the ChangeYourCompany view. The name comes
 * from the session's current company, or from the logged-in user's own company when none has been
 * chosen.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.syvoto.controllers;
using com.syvoto.DTOs;
using com.syvoto.security;

public partial class Controls_Common_LoggedInUserCompany : System.Web.UI.UserControl
{
    
    private UserInformation userInformation;
    private SessionData sessionData = new SessionData();

    protected Label lblCompany;
    protected LinkButton lnkCompany;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The user is read from the SessionData created with the control, and the field is then
        // replaced by a fresh instance that the company lookup uses.
        userInformation = sessionData.CurrentUser;
        sessionData = new SessionData();
        ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
        int companyCount = securityManager.GetCompaniesForUser(sessionData.CurrentUser.UserID).Count;
        // Exactly one of the label and the link is visible: two or more companies give the link,
        // and one or none gives the label.
        if (companyCount > 1)
        {
            this.lblCompany.Visible = false;
            this.lnkCompany.Visible = true;
        }
        else
        {
            this.lblCompany.Visible = true;
            this.lnkCompany.Visible = false;
        }
        this.lblCompany.Text = this.Company;
        this.lnkCompany.Text = this.Company;
    }
    public string Company
    {
        // When no current company is in session, this reads userInformation, so it depends on
        // Page_Load having run first.
        get
        {
            SessionData session = new SessionData();
            if (session.CurrentCompany == null)
            {
                return userInformation.CompanyName;
            }
            return session.CurrentCompany.CompanyName;
        }
    }

    protected void lnkCompany_Click(object sender, EventArgs e)
    {
        NavigationController.OpenView("ChangeYourCompany");
    }
}
