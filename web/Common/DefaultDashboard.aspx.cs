/*
 * Passes the "dashboard" query-string value to the dashboard items control. The page's Load runs
 * before its child controls' Load, so the name is set before that control reads it.
 */
using com.syvoto.configuration;
using com.syvoto.controllers;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class DefaultDashboard : BaseView,System.Web.SessionState.IRequiresSessionState
{
    protected Controls_DashboardItems DashboardItems1;

    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        DashboardItems1.DashboardName = Request.QueryString["dashboard"];
    }

    #endregion
}
