/*
 * On every load, binds the navigation repeater to the items the security manager allows for the
 * session's current user and company.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.syvoto.controllers;
using com.syvoto.DTOs;
using com.syvoto.security;

public partial class Controls_Common_Navigation : System.Web.UI.UserControl
{
    protected Repeater rptNavigation;

    protected void Page_Load(object sender, EventArgs e)
    {
        // If the session has no current user, user is null and the next line throws.
        UserInformation user = new SessionData().CurrentUser;
        rptNavigation.DataSource = CruxSecurityManagerFactory.GetSecurityManager().GetNavigationItemsForUser(user.UserName, user.CompanyName);
        rptNavigation.DataBind();
    }
}
