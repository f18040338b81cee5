/*
 * Ties a calendar image to a client-side date picker for a text box in the same parent. The target
 * ID and the optional default, maximum and minimum dates are kept in hidden fields, so they
 * survive postbacks. During PreRender they become a JavaScript object literal placed in the
 * image's onclick handler.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Controls_Calendar : System.Web.UI.UserControl
{
    protected HiddenField hTargetControlID;
    protected HiddenField hDefaultDate;
    protected HiddenField hMaxDate;
    protected HiddenField hMinDate;
    protected Image imgCalendar;

    #region Protected methods

    protected void Page_PreRender(object sender, EventArgs e)
    {
        StringBuilder optionstring = new StringBuilder();
        optionstring.Append("showOn: 'none',");
        optionstring.Append("showAnim: 'fadeIn',speed: 'fast',");

        // Each date option is added only when its hidden field holds a value, and each one ends
        // with a comma.
        if (DefaultDate.HasValue)
        {
            optionstring.AppendFormat("defaultDate: {0},", EncodeJsDate(DefaultDate.Value));
        }

        if (MaxDate.HasValue)
        {
            optionstring.AppendFormat("maxDate: {0},", EncodeJsDate(MaxDate.Value));
        }
        if (MinDate.HasValue)
        {
            optionstring.AppendFormat("minDate: {0},", EncodeJsDate(MinDate.Value));
        }

        //Remove the trailing comma.
        if (optionstring.Length > 0)
        {
            // Example: "showOn: 'none',...,minDate: X," loses its last comma and becomes "{showOn:
            // 'none',...,minDate: X}".
            optionstring.Remove(optionstring.Length - 1, 1);

            optionstring.Insert(0, '{');
            optionstring.Append('}');
        }

        // The target is found through Parent.FindControl, so the text box must sit in the same
        // naming container as this control. If it is missing or is not a TextBox, textbox is null
        // and reading ClientID throws.
        TextBox textbox = (Parent.FindControl(TargetControlID) as TextBox);
        string textBoxClientID = textbox.ClientID;

        imgCalendar.Attributes.Remove("onclick");

        if (optionstring.Length > 0)
            imgCalendar.Attributes.Add("onclick", "ShowCalParam('#" + textBoxClientID + "'," + optionstring + ")");
        else
        {
            imgCalendar.Attributes.Add("onclick", "ShowCal('#" + textBoxClientID + "')");
        }
    }

    #endregion
    #region Private Methods

    private string EncodeJsDate(DateTime date)
    {
        // The "U" pattern converts to universal time and writes an invariant long date and time.
        // The added " UTC" makes the browser's Date constructor read it as UTC rather than local
        // time.
        return "new Date('" + date.ToString("U", System.Globalization.CultureInfo.InvariantCulture) + " UTC')";
    }
    #endregion

    #region Public Properities

    public string TargetControlID
    {
        get
        {
            return hTargetControlID.Value;
        }
        set
        {
            hTargetControlID.Value = value;
        }
    }

    public DateTime? DefaultDate
    {
        get
        {
            // The value is written with the server's current culture by ToString() and parsed back
            // with the same culture. An empty field means no date.
            return string.IsNullOrEmpty(hDefaultDate.Value) ? (DateTime?)null : DateTime.Parse(hDefaultDate.Value);
        }
        set
        {
            // Assigning null clears the field, which drops that option from the picker.
            hDefaultDate.Value = value.HasValue ? value.Value.ToString() : string.Empty;
        }

    }

    public DateTime? MaxDate
    {
        get
        {
            return string.IsNullOrEmpty(hMaxDate.Value) ? (DateTime?)null : DateTime.Parse(hMaxDate.Value);
        }
        set
        {

            hMaxDate.Value = value.HasValue ? value.Value.ToString() : string.Empty;
        }

    }

    public DateTime? MinDate
    {
        get
        {
           
            return string.IsNullOrEmpty(hMinDate.Value) ?  (DateTime?)null : DateTime.Parse(hMinDate.Value);
        }
        set
        {
                hMinDate.Value = value.HasValue ? value.Value.ToString() : string.Empty;
        }

    }

    #endregion
}
