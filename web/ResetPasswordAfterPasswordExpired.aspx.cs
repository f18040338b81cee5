/*
 * Password-change page for users whose password has expired, acting as the view for
 * ResetPasswordAfterPasswordExpiredController. The theme is set in PreInit, and the controller is
 * only constructed on load, with no initialisation call. Save and cancel are forwarded to it. The
 * controller reads the user name and the current, new and confirmed passwords through read-only
 * properties and reports problems through ErrorDetails.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.syvoto.views;
using com.syvoto.configuration;
using com.syvoto.controllers;
using com.syvoto.DTOs.Configuration;

public partial class ResetPasswordAfterPasswordExpired : System.Web.UI.Page, IResetPasswordAfterPasswordExpired
{
    private ResetPasswordAfterPasswordExpiredController _controller;

    #region Controls

    protected Label lblMessage;
    protected Label lblUserName;
    protected Controls_Common_WaterMarkedTextBox txtUserName;
    protected Label lblCurrentPassword;
    protected Controls_Common_WaterMarkedTextBox txtCurrentPassword;
    protected Label lblNewPassword;
    protected Controls_Common_WaterMarkedTextBox txtNewPassword;
    protected Label lblConfirmedNewPassword;
    protected Controls_Common_WaterMarkedTextBox txtConfirmedNewPassword;
    protected Button btnSave;
    protected Button btnCancel;
    protected Controls_Common_ErrorNotification pnlError;
    protected UpdatePanel updatePanelLogin;

    #endregion Controls

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // ASP.NET allows Page.Theme to be set only up to PreInit.
        Page.Theme = CruxConfigurationManager.GetApplicationThemeName();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        _controller = new ResetPasswordAfterPasswordExpiredController(this);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // This relies on the controller built in Page_Load, which runs before click handlers.
        _controller.ResetPassword();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        _controller.NavigateToLoginPage();
    }

    #region Properties
    public string NewPassword
    {
        get { return txtNewPassword.Text; }
    }

    public string ConfirmedNewPassword
    {
        // The page does not compare this value with NewPassword.
        get { return txtConfirmedNewPassword.Text; }
    }
    
    public ErrorInformation ErrorDetails
    {
        get
        {
            return this.pnlError.ErrorInformation;
        }
        set
        {
            this.pnlError.ErrorInformation = value;
        }
    }

    public string CurrentPassWord
    {
        get { return this.txtCurrentPassword.Text; }
    }

    public string UserName
    {
        get { return this.txtUserName.Text; }
    }
    #endregion

}
