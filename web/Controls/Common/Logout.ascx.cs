/*
 * Signs the user out when the logout link is clicked. An optional configured logout processor gets
 * a callback before and after the session's user and view data and the forms-authentication ticket
 * are cleared. The application's default view then opens.
 */
using com.syvoto.configuration;
using com.syvoto.contracts.Plugins;
using com.syvoto.controllers;
using com.syvoto.DTOs;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Controls_Common_Logout : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void lnkLogout_Click(object sender, EventArgs e)
    {
        SessionData sessionData = new SessionData();

        // The user is captured before the session is cleared, so the post-processing callback
        // still receives the user who logged out.
        UserInformation currentUserInformation = sessionData.CurrentUser;

        IProcessor<UserInformation> logoutProcessor = (IProcessor<UserInformation>)CruxConfigurationManager.GetProcessor("LogoutProcessor");
        // The processor is optional: with none configured, logout still runs.
        if (logoutProcessor != null)
        {
            logoutProcessor.FirePreprocessAction(currentUserInformation);
        }

        sessionData.CurrentUser = null;
        sessionData.CurrentView = null;
        sessionData.CurrentViewSection = null;

        FormsAuthentication.SignOut();

        if (logoutProcessor != null)
        {
            logoutProcessor.FirePostprocessAction(currentUserInformation);
        }

        NavigationController.OpenView(CruxConfigurationManager.GetApplicationDefaultView());
    }
}
