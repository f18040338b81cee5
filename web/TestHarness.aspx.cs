using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using com.syvoto.web.wrokflows;

using com.syvoto.configuration;
using com.syvoto.contracts.Plugins;
using com.syvoto.security;
using com.syvoto.controllers;
using com.syvoto.controllers.Administration;

public partial class TestHarness : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only a super administrator opens the page, and the trail is deleted only when he presses its button.
        if (!CruxSecurityManagerFactory.GetSecurityManager().IsUserSuperAdministrator(new SessionData().CurrentUser))
            NavigationController.OpenErrorPage("804");
        if (!IsPostBack) return;
        WorkflowManager manager = new WorkflowManager();
        manager.DeleteWorkflowInstanceAuditTrail(4);
    }
}
