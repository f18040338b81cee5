/*
 * Builds client script that turns a target table into a jQuery DataTables grid. Paging, searching,
 * sorting, the info line, page sizes and unsortable columns come from properties set in markup. In
 * PreRender the target is located; if it is a GridView, its header row is moved into a thead and
 * the empty-data label is set. The options are then written into a function named customDataTable
 * plus the control's ClientID, which starts the table on document ready when it is called.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Text;

public partial class Controls_Common_TableSortSearchPagination : System.Web.UI.UserControl
{
    protected Label lblEmptyData;

    #region Properties
    bool _enablePaging = true;
    [Browsable(true)]
    public bool EnablePaging
    {
        get { return _enablePaging; }
        set { _enablePaging = value; }
    }

    bool _enableSorting = true;
    [Browsable(true)]
    public bool EnableSorting
    {
        get { return _enableSorting; }
        set { _enableSorting = value; }
    }

    bool _enableSearching = true;
    [Browsable(true)]
    public bool EnableSearching
    {
        get { return _enableSearching; }
        set { _enableSearching = value; }
    }

    bool _showInfoMessage = true;
    [Browsable(true)]
    public bool ShowInfoMessage
    {
        get { return _showInfoMessage; }
        set { _showInfoMessage = value; }
    }

    string _targetControlId;
    [Browsable(true)]

    public string TargetControlID
    {
        get
        {
            // Any read before a value is set throws, so every render path needs this property
            // assigned in markup.
            if (string.IsNullOrEmpty(_targetControlId))
                throw new NullReferenceException("You must bind to a control through the TargetControlId property before you use the Control");
            return _targetControlId;
        }
        set
        {
            _targetControlId = value;
        }
    }

    [Browsable(true)]
    public string NumberOfRowsCsv { get; set; }

    bool _isTargetServerControl = true;
    [Browsable(true)]
    public bool IsTargetServerControl
    {
        get { return _isTargetServerControl; }
        set { _isTargetServerControl = value; }
    }

    /// <summary>
    /// Comma-separated zero-based column indexes, copied verbatim into aTargets, e.g. "0,3" marks
    /// the first and fourth columns unsortable.
    /// </summary>
    [Browsable(true)]
    public string ExcludeSortColumnCsv { get; set; }

    [Browsable(true)]
    public string EmptyDataText { get; set; }
    #endregion

    private Control LocateControl(Control relativeTo, string sID)
    {
        // Searches the naming container of relativeTo, then recurses up through each parent,
        // trying the page at every level; it returns null if nothing matches.
        Control control = relativeTo.FindControl(sID);
        if (control == null && relativeTo.Parent != null)
        {
            control = LocateControl(relativeTo.Parent, sID);
        }
        if (control == null && relativeTo.Page != null)
        {
            control = relativeTo.Page.FindControl(sID);
        }
        return control;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        StringBuilder sb = new StringBuilder();
        sb.Append("function customDataTable" + this.ClientID + "(){");
        sb.Append("$(document).ready(function(){");
        if (this.IsTargetServerControl)
        {
            Control targetControl = null;
            if (!string.IsNullOrEmpty(TargetControlID))
            {
                targetControl = this.LocateControl(this, TargetControlID);

            }
            if (targetControl == null)
            {
                throw new NullReferenceException("Control not found with an id = " + TargetControlID);
            }
            // Only an exact GridView type matches, so subclasses skip the header and empty-data
            // handling.
            if (targetControl.GetType().Equals(typeof(GridView)))
            {
                GridView targetGridView = (GridView)targetControl;
                if (targetGridView.HeaderRow != null)
                {
                    targetGridView.CssClass = targetGridView.CssClass + " display";
                    if (!this.EnableSorting)
                    {
                        // With sorting off, "display" is taken out of the class string again, so
                        // the class is kept only when sorting is enabled.
                        targetGridView.CssClass = targetGridView.CssClass.Replace("display", string.Empty);
                    }
                    // A GridView renders its header row inside tbody, while DataTables needs a
                    // thead, so the script creates one and moves the first row into it.
                    sb.Append("$(\"#" + targetControl.ClientID + " tbody:first\").before(\"<thead></thead>\");");
                    sb.Append("$(\"#" + targetControl.ClientID + " thead\").append($(\"#" + targetControl.ClientID + " tr:first\"));");
                }

                // The label shows only when the grid has no rows and EmptyDataText is set; in
                // every other case it is hidden.
                if (targetGridView.Rows.Count == 0)
                {
                    if (!string.IsNullOrEmpty(EmptyDataText))
                    {
                        lblEmptyData.Text = EmptyDataText;
                        lblEmptyData.Visible = true;
                    }
                    else
                    {
                        lblEmptyData.Visible = false;
                    }

                }
                else
                {
                    lblEmptyData.Visible = false;
                }
            }
            sb.Append("$('#").Append(targetControl.ClientID).Append("').dataTable({");
        }
        else
        {
            // For a non-server target, TargetControlID is used verbatim as the HTML element id.
            sb.Append("$('#").Append(this.TargetControlID).Append("').dataTable({");
        }

        // bool.ToString gives "True" or "False", which is lowercased into valid JavaScript
        // literals.
        sb.Append("\"bPaginate\": " + this.EnablePaging.ToString().ToLower() + ",");
        sb.Append("\"bFilter\": " + this.EnableSearching.ToString().ToLower() + ",");
        sb.Append("\"bSort\": " + this.EnableSorting.ToString().ToLower() + ",");
        // bRetrieve makes a repeated call return the existing table instead of initialising it a
        // second time.
        sb.Append("\"bRetrieve\": true,");
        if (this.EnableSorting && !string.IsNullOrEmpty(ExcludeSortColumnCsv))
        {
            sb.Append("\"aoColumnDefs\": [{\"sClass\": \"reset-sort\", \"bSortable\": false,\"aTargets\":[" + ExcludeSortColumnCsv + "]}],");    
        }
        
        sb.Append("\"bInfo\": " + this.ShowInfoMessage.ToString().ToLower() + ",");
        if (!string.IsNullOrEmpty(this.NumberOfRowsCsv))
        {
            // For example, "5,15" yields [[5,15,-1],[5,15,'All']], where -1 is the DataTables
            // value for all rows.
            sb.Append("\"aLengthMenu\": [[" + this.NumberOfRowsCsv + ",-1],[" + this.NumberOfRowsCsv + ",'All']],");
        }
        else
        {
            sb.Append("\"aLengthMenu\": [[10,25,50,100,-1], [10,25,50,100,'All']],");
        }
        // jQuery UI styling is turned off only when all four features are disabled.
        if (!this.EnablePaging && !this.EnableSearching && !this.EnableSorting && !this.ShowInfoMessage)
        {
            sb.Append("\"bJQueryUI\": false,");
        }
        else
        {
            sb.Append("\"bJQueryUI\": true,");
        }
        sb.Append("\"sPaginationType\": \"full_numbers\"});");
        sb.Append("});");
        sb.Append("}");
        // The key includes ClientID so that each instance registers its own block, and the last
        // argument wraps the code in script tags.
        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "CustomTable" + this.ClientID, sb.ToString(), true);
    }
}
