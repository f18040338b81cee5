using com.syvoto.controllers;
using com.syvoto.security;
using com.syvoto.web.wrokflows;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class TestHarness_Default : System.Web.UI.Page,System.Web.SessionState.IRequiresSessionState
{
    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {
            // Only a super administrator opens the page, and the action fires only when he presses its button.
            if (!CruxSecurityManagerFactory.GetSecurityManager().IsUserSuperAdministrator(new SessionData().CurrentUser))
                NavigationController.OpenErrorPage("804");
            if (!IsPostBack) return;
            WorkflowManager manager = new WorkflowManager();
            manager.FireActionOnWorkflowInstance(3, "IndividualLotManagement", "jdoe@mail.example", null, true);

    }

    #endregion
}
