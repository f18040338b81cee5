/*
 * Displays an entity's name, with optional preceding text, as either a plain label or a link. A
 * ManagedEntityNameController is created on every page load and fills the view through the
 * IManagedEntityName interface that this control implements. Clicking the link passes the id from
 * the request and EntityType, which defaults to PackageOrProject, back to that controller so it
 * can open the entity's administration view.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.syvoto.views.Controls.Common;
using com.syvoto.controllers.Controls.Common;
using com.syvoto.views.Enums;

public partial class Controls_Common_ManagedEntityName : System.Web.UI.UserControl, IManagedEntityName
{

    private ManagedEntityNameController _ManagedEntityNameController;
    EntityNameType _EntityType = EntityNameType.PackageOrProject;

    protected Label lblPreceedingText;
    protected Label lblEntityName;
    protected LinkButton lnkEntityName;

    protected void Page_Load(object sender, EventArgs e)
    {
        _ManagedEntityNameController = new ManagedEntityNameController(this);
        _ManagedEntityNameController.InitView(this.IsPostBack);
    }

    public int EntityID
    {
        // Request.Params also searches the query string, form, cookies and server variables. If
        // the id is missing, ToString throws, and a non-numeric value makes Int32.Parse throw.
        get { return Int32.Parse(Request.Params["id"].ToString()); }
    }

    public string EntityName 
    {
        get { return lblEntityName.Text; }
        // The label and the link always hold the same text, so switching ShowEntityURL never shows
        // a stale name.
        set {
            lblEntityName.Text = value;
            lnkEntityName.Text = value;
        }
    }

    public string PreceedingText
    {
        get { return lblPreceedingText.Text; }
        set { lblPreceedingText.Text = value; }
    }


    public string PreceedingTextCss
    {
        get { return this.lblPreceedingText.CssClass; }
        set { this.lblPreceedingText.CssClass = value; }
    }

    public string EntityNameCss
    {
        get { return lblEntityName.CssClass; }
        set { 
            lblEntityName.CssClass = value;
            this.lnkEntityName.CssClass = value;
        }
    }

    public bool ShowEntityURL
    {
        get { return this.lnkEntityName.Visible; }
        // Exactly one of the link and the label is visible at any time.
        set {
            this.lnkEntityName.Visible = value;
            this.lblEntityName.Visible = !value;
        }
    }



    public EntityNameType EntityType
    {
        get { return this._EntityType; }
        set { this._EntityType = value; }
    }

    protected void lnkEntityName_Click(object sender, EventArgs e)
    {
        // This uses the controller built in Page_Load, which always runs before postback click
        // events.
        this._ManagedEntityNameController.OpenEntityAdministrationView(this.EntityID, this._EntityType);
    }
}
