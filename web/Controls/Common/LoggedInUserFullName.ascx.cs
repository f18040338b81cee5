/*
 * Shows the logged-in user's full name in a label, read from session data on every page load.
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
using com.syvoto.controllers.Administration;
using com.syvoto.security;

public partial class Controls_Common_LoggedInUserFullName : System.Web.UI.UserControl
{
    protected Label lblFullName;

    private UserInformation userInformation;
    private SessionData sessionData = new SessionData();

    protected void Page_Load(object sender, EventArgs e)
    {
        userInformation = sessionData.CurrentUser;
        this.lblFullName.Text = this.FullName;
    }
    public string FullName
    {
        get
        {
            // With no current user in session the label is left blank instead of failing.
            if (userInformation != null)
            {
                return userInformation.FullName;
            }
            return "";
        }
    }
}
