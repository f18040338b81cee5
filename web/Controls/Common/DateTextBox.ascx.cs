/*
 * Wraps a text box and a companion calendar picker so they act as one date entry control, passing
 * the text, CSS class, size, validation group and read-only state straight through to the inner
 * text box. The UseCurrentDateAsStartDate flag is false by default and is read on each page load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.syvoto.views.Controls.Common;

public partial class Controls_Common_DateTextBox : System.Web.UI.UserControl, ICalendarTextBox
{
    protected TextBox txtWaterMarkedTextBox;
    protected Controls_Calendar txtWaterMarkedTextBoxCalander;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.UseCurrentDateAsStartDate)
        {
            // The minimum is set on every load, including postbacks, so it moves forward to the
            // moment of the latest request.
            txtWaterMarkedTextBoxCalander.MinDate = DateTime.Now;
        }
    }

    public string Text
    {
        get { return this.txtWaterMarkedTextBox.Text; }
        set { this.txtWaterMarkedTextBox.Text = value; }
    }

    public string TextBoxCss
    {
        get { return this.txtWaterMarkedTextBox.CssClass; }
        set { this.txtWaterMarkedTextBox.CssClass = value; }
    }

    public string Width
    {
        get { return this.txtWaterMarkedTextBox.Width.ToString(); }
        // Unit.Parse accepts strings such as "120px" or "50%", and a bare number such as "120" is
        // read as pixels.
        set { this.txtWaterMarkedTextBox.Width = Unit.Parse(value); }
    }

    public string Height
    {
        get { return this.txtWaterMarkedTextBox.Height.ToString(); }
        set { this.txtWaterMarkedTextBox.Height = Unit.Parse(value); }
    }

    public string ValidationGroup
    {
        get { return this.txtWaterMarkedTextBox.ValidationGroup; }
        set { this.txtWaterMarkedTextBox.ValidationGroup = value; }
    }

    public bool ReadOnly
    {
        get { return this.txtWaterMarkedTextBox.ReadOnly; }
        set { 
            this.txtWaterMarkedTextBox.ReadOnly = value;
            // The calendar is hidden whenever the box is read-only and shown again when editing is
            // allowed, so a date cannot be picked into a locked box.
            this.txtWaterMarkedTextBoxCalander.Visible = !value;
        }
    }

    public Controls_Common_DateTextBox()
    {
        this.UseCurrentDateAsStartDate = false;
    }

    public bool UseCurrentDateAsStartDate { get; set; }
}
