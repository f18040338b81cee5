/*
 * Forgot-password page acting as the view for ForgotPasswordController. The theme is set in
 * PreInit, and the controller is created and initialised on every load. The continue and cancel
 * buttons are forwarded to the controller. The controller reads the user name, answer and chosen
 * question through the properties and writes back the question list, error details and the
 * mail-sent message flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using com.syvoto.views;
using com.syvoto.configuration;
using com.syvoto.controllers;
using com.syvoto.DTOs.Configuration;
using com.syvoto.DTOs;

public partial class ForgotPassword : System.Web.UI.Page, IForgotPassword
{
    #region Controls

    private ForgotPasswordController _controller;

    protected Label lblUserName;
    protected Controls_Common_WaterMarkedTextBox txtUserName;
    protected Label lblSecurityQues;
    protected DropDownList ddlSecretQuestion;
    protected Label lblAnswer;
    protected Controls_Common_WaterMarkedTextBox txtSecurityAns;
    protected Button btnContinue;
    protected Button btnCancel;
    protected Label lblMessage;
    protected Controls_Common_ErrorNotification pnlError;
    protected UpdatePanel updatePanelLogin;

    #endregion

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // ASP.NET allows Page.Theme to be set only up to PreInit; setting it later throws.
        Page.Theme = CruxConfigurationManager.GetApplicationThemeName();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        _controller = new ForgotPasswordController(this);
        // IsPostBack is passed along so the controller can tell a first request from a postback.
        _controller.InitView(this.IsPostBack);
    }

    protected void btnContinue_Click(object sender, EventArgs e)
    {
        _controller.ResetPassword();
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        _controller.NavigateToLoginPage();
    }
    #region Properties
    public string UserName
    {
        get { return this.txtUserName.Text; }
    }

    public List<SecurityQuestionInformation> SecurityQuestionList
    {
        set
        {
            // The question ID is bound as each item's value, which SelectedSecurityQuestionId
            // later parses back into an int.
            ddlSecretQuestion.DataSource = value;
            ddlSecretQuestion.DataValueField = "ID";
            ddlSecretQuestion.DataTextField = "Question";
            ddlSecretQuestion.DataBind();
        }
    }

    public string Answer
    {
        get { return this.txtSecurityAns.Text; }
    }

    public int SelectedSecurityQuestionId
    {
        // int.Parse throws if the selected value is not numeric, for example when the list has no
        // items.
        get { return int.Parse(ddlSecretQuestion.SelectedValue); }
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

    public bool EnableMailSentMessage
    {
        set
        {
            // This only shows or hides the label; its text comes from the markup.
            this.lblMessage.Visible = value;
        }
    }
    #endregion
}
