/*
 * Login page acting as the view for LoginController. On each load the controller is initialised,
 * and then feature flags decide whether the login panel or the application-disabled panel shows
 * and whether the forgot-password link appears. Buttons hand off to the controller for login,
 * moving on after a password-expiry warning, changing the password and recovering a forgotten one.
 * The controller reads the credentials and drives the access-denied and expiry-warning panels
 * through the properties.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using com.syvoto.controllers;
using com.syvoto.views;
using com.syvoto.configuration;
using com.syvoto.DTOs;
using com.syvoto.configuration.FeatureManager;

public partial class Login : System.Web.UI.Page, ILogin
{
    #region Controls

    private LoginController _LoginController;

    #region Widgets
    protected Label lblUserName;
    protected Controls_Common_WaterMarkedTextBox txtUserName;
    protected Label lblPassword;
    protected Controls_Common_WaterMarkedTextBox txtPassword;
    protected Button btnLogin;
    protected LinkButton lnkForgotPassword;
    protected Panel pnlLogin;
    protected Panel pnlAccessDenied;
    protected Panel pnlApplicationDisabled;
    protected Label lblMessage;
    protected Button BtnChng;
    protected Button btnContinue;
    protected Panel pnlPasswordExpirationWarning;
    protected UpdatePanel updatePanelLogin;
    #endregion

    #endregion

    #region Event Handlers
    protected void Page_PreInit(object sender, EventArgs e)
    {
        // ASP.NET allows Page.Theme to be set only up to PreInit.
        Page.Theme = CruxConfigurationManager.GetApplicationThemeName();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
        _LoginController = new LoginController(this);
        _LoginController.InitView(this.IsPostBack);

        IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
        // Because this runs after InitView, it overrides any login-panel visibility that the
        // controller set during InitView.
        if (featureManager.IsFeatureSupported("Application"))
        {
            pnlLogin.Visible = true;
            this.pnlApplicationDisabled.Visible = false;
        }
        else
        {
            pnlLogin.Visible = false;
            this.pnlApplicationDisabled.Visible = true;
        }
       
        this.lnkForgotPassword.Visible = featureManager.IsFeatureSupported("AllowForgotPassword");
    }

    protected void Username_Changed(object sender, EventArgs e)
    {
    }
    #endregion

    #region Properties

    public string UserName
    {
        // The user name is trimmed but the password is not, so surrounding spaces stay part of the
        // password.
        get { return this.txtUserName.Text.Trim(); }
        set { this.txtUserName.Text = value; }
    }

    public string Password
    {
        get { return this.txtPassword.Text; }
        set { this.txtPassword.Text = value; }
    }

    public bool AccessDenied
    {
        get { return this.pnlAccessDenied.Visible; }
        set { this.pnlAccessDenied.Visible = value; }
    }
    #endregion

    
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        _LoginController.Login();
    }

    public int PasswordExpirationWarningDays
    {
        set
        {
            // The number is appended to whatever text the label already holds, e.g. text "X" and
            // value 3 give "X3 day(s)."; setting it twice appends twice.
            this.lblMessage.Text = this.lblMessage.Text + value + " day(s).";
        }
    }

    public bool IsPasswordExpirationWarningVisible
    {
        get
        {
            return this.pnlPasswordExpirationWarning.Visible;
        }
        set
        {
            // The warning panel and the login form are never shown together.
            this.pnlPasswordExpirationWarning.Visible = value;
            this.pnlLogin.Visible = !value;
        }
    }

    protected void lnkForgotPassword_Click(object sender, EventArgs e)
    {
        _LoginController.NavigateToForgotPassword();
    }
    protected void btnContinue_Click(object sender, EventArgs e)
    {
        // This continues past the expiry warning by having the controller store the login data in
        // session.
        _LoginController.SetDataInSession();
    }
    protected void BtnChng_Click(object sender, EventArgs e)
    {
        _LoginController.NavigateToResetPassword();
    }
}
