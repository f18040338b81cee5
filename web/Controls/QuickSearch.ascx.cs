/*
 * Shows the quick search panel only when the feature manager reports the QuickSearch feature as
 * supported. When it is supported, the autocomplete extender's context key carries a fixed first
 * field, then UserName and Roles, separated by pipes, for the search service to split.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.syvoto.configuration;
using com.syvoto.configuration.FeatureManager;

public partial class Controls_QuickSearch : System.Web.UI.UserControl
{
    protected Panel pnlQuickSearch;
    protected AjaxControlToolkit.AutoCompleteExtender txtJumpTo_Extender;

    #region Public Properties

    public String UserName { get; set; }
    public String Roles { get; set; }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // The work runs on the first load only; on postbacks the context key and the panel's
        // visibility come from view state.
        if (!Page.IsPostBack)
        {
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();

            //Take the search capability off if it is not supported.
            if (featureManager.IsFeatureSupported("QuickSearch"))
            {
                //Use the context key to pass the username and roles
                txtJumpTo_Extender.ContextKey = string.Format("{0}|{1}|{2}", "QUICK_SEARCH_CONTEXT_SECRET", UserName, Roles);
            }
            else
            {
                // Hiding the panel also keeps the search box and its extender off the page.
                pnlQuickSearch.Visible = false;
            }
        }
    }
}
