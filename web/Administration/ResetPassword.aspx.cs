/*
 * Lets a password be changed for the user whose id arrives as the "id" request parameter. The
 * controller's InitView decides the layout through two flags. EnableDisableControl shows or hides
 * the current-password input. EnableDisableControlForFirstTimer shows the security question and
 * answer and hides Cancel. Save passes the entered values to ResetPasswordController.ResetPassword
 * through the interface properties, and Cancel asks the controller to redirect. The breadcrumb is
 * built once, under Admin or under the manage-user node depending on the referrer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Administration;
using com.syvoto.items.navigationstrip;

public partial class Administration_ResetPassword : BaseView, IResetPassword
{
    protected Label lblCurrentPassword;
    protected Controls_Common_WaterMarkedTextBox txtCurrentPassword;
    protected Controls_Common_WaterMarkedTextBox txtNewPassword;
    protected Controls_Common_WaterMarkedTextBox txtConfirmedNewPassword;
    protected Label lblSecurityQues;
    protected DropDownList ddlSecretQuestion;
    protected Label lblAnswer;
    protected Controls_Common_WaterMarkedTextBox txtSecurityAns;
    protected Button btnCancel;
    protected Controls_Common_ErrorNotification pnlError;

    #region Private Members

    private ResetPasswordController _controller;

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        _controller = new ResetPasswordController(this);

        // InitView runs before the breadcrumb on every request, so the controller sets visibility
        // even on postbacks.
        _controller.InitView(IsPostBack);
        if (!this.Page.IsPostBack)
        {
            SetSiteMap();
        }
    }

    #endregion
    /// <summary>
    /// Set site map
    /// </summary>
    private void SetSiteMap()
    {
        string queryString = Request.Url.Query;

        // The query string is kept so the crumb returns to the same user. The default parent is
        // Admin.
        UrlTreeNodeItems.ResetPassword = UrlTreeNodeItems.CreateNode("Reset Password", "/Administration/ResetPassword.aspx" + queryString, "ManageUserDetail", UrlTreeNodeItems.Admin);

        if (Request.UrlReferrer != null)
        {
            // ManageUser is tested for null before its Url is read. The crumb moves under it only
            // when the referrer contains that URL.
            if (UrlTreeNodeItems.ManageUser != null && Request.UrlReferrer.ToString().Contains(UrlTreeNodeItems.ManageUser.Url))
            {
                UrlTreeNodeItems.ResetPassword = UrlTreeNodeItems.CreateNode("Reset Password", "/Administration/ResetPassword.aspx" + queryString, "ManageUserDetail2", UrlTreeNodeItems.ManageUser);
            }
        }
        UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.ResetPassword);

    }
    #region IResetPassword Members

    public int UserID
    {
        get
        {
            // A missing or non-numeric "id" throws here.
            return int.Parse(this.Request.Params["id"].ToString());
        }
    }

    public string NewPassword
    {
        get
        {
            return this.txtNewPassword.Text;
        }
        set
        {
            this.txtNewPassword.Text = value;
        }
    }

    public string ConfirmedNewPassword
    {
        get
        {
            return this.txtConfirmedNewPassword.Text;
        }
        set
        {
            this.txtConfirmedNewPassword.Text = value;
        }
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
        get
        {
            return this.txtCurrentPassword.Text;
        }
        set
        {
            this.txtCurrentPassword.Text = value;
        }
    }

    #endregion
    /// <summary>
    /// btn Save Click event
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        _controller.ResetPassword();
    }

    /// <summary>
    /// btn Cancel click event
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        _controller.RedirectToRelevantView();
    }

    #region IResetPassword Members

    public bool EnableDisableControl
    {
        get
        {
            // The getter reports only the label's visibility.
            return this.lblCurrentPassword.Visible;
        }
        set
        {
            this.lblCurrentPassword.Visible= value;
            this.txtCurrentPassword.Visible = value;
            // Requiredness follows visibility, so a hidden current-password box does not demand a
            // value.
            this.txtCurrentPassword.ValueRequired = value;
        }
    }

    /// <summary>
    /// set Secret Question List
    /// </summary>
    public List<SecurityQuestionInformation> SecurityQuestionList
    {
        set
        {
            this.ddlSecretQuestion.DataSource = value;
            // Each item's value is the question ID and its text is the question.
            this.ddlSecretQuestion.DataValueField = "ID";
            this.ddlSecretQuestion.DataTextField = "Question";
            this.ddlSecretQuestion.DataBind();
        }
    }

    /// <summary>
    /// get Answer
    /// </summary>
    public string Answer
    {
        get
        {
            return this.txtSecurityAns.Text;
        }
    }

    /// <summary>
    /// Get selected security question id
    /// </summary>
    public int SelectedSecurityQuestionId
    {
        get 
        {
            // With the dropdown hidden, 0 is returned and SelectedValue is not parsed. For
            // example, a visible dropdown on value "4" returns 4.
            if (this.ddlSecretQuestion.Visible)
            {
                return int.Parse(this.ddlSecretQuestion.SelectedValue);
            }
              return 0;
        }
    }

    /// <summary>
    /// Enables/disables UI for the first time password change process
    /// </summary>
    public bool EnableDisableControlForFirstTimer
    {
        get
        {
            return this.ddlSecretQuestion.Visible;
        }
        set
        {
            this.lblSecurityQues.Visible = value;
            this.ddlSecretQuestion.Visible = value;
            this.lblAnswer.Visible = value;
            this.txtSecurityAns.Visible = value;
            // Cancel is the inverse of the other controls. With true, the question, answer and
            // labels show and Cancel hides; with false, the opposite.
            this.btnCancel.Visible = !value;
        }
    }

    #endregion
}
