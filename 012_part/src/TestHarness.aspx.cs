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
using System.Security.Cryptography;
using com.syvoto.security;
using com.syvoto.controllers.Administration;

public partial class TestHarness : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        WorkflowManager manager = new WorkflowManager();
        manager.DeleteWorkflowInstanceAuditTrail(4);
    }
}
