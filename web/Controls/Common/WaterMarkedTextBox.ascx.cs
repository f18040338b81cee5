/*
 * Wraps a text box and its validators behind IWaterMarkedTextBox properties, so pages can set
 * input rules without reaching the child controls. Each check property turns one validator on or
 * off. Messages, range bounds and the validation group are passed to the validators, and the text,
 * size, mode and state properties go to the text box. WaterMarkText stores nothing and returns an
 * empty string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.syvoto.views.Controls.Common;

public partial class Controls_Common_WaterMarkedTextBox : System.Web.UI.UserControl, IWaterMarkedTextBox
{
    protected TextBox txtWaterMarkedTextBox;
    protected RequiredFieldValidator txtWaterMarkedTextBoxRequired;
    protected RegularExpressionValidator txtWaterMarkedTextBoxEmailChecker;
    protected CompareValidator txtWaterMarkedTextBoxNumberChecker;
    protected CompareValidator txtWaterMarkedTextBoxIntegerChecker;
    protected CompareValidator txtWaterMarkedTextBoxZeroChecker;
    protected RangeValidator txtWaterMarkedTextBoxRangeChecker;
    protected RegularExpressionValidator txtWaterMarkedTextBoxRegularExpressionChecker;

    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {


    }

    #endregion

    #region Public Properties

    public string Text
    {
        get
        {
            return txtWaterMarkedTextBox.Text;
        }
        set
        {
            txtWaterMarkedTextBox.Text = value;
        }
    }

    public string WaterMarkText
    {
        get
        {
            return "";
        }
        set
        {

        }
    }

    public string ErrorText
    {
        get
        {
            return this.txtWaterMarkedTextBoxRequired.ErrorMessage;
        }
        set
        {
            // One message is shared by the required, email, number, zero and integer validators.
            // The range and regular-expression validators keep their own messages, set through
            // RangeErrorMessage and RegularExpressionErrorMessage. The getter reads only the
            // required validator's message.
            this.txtWaterMarkedTextBoxRequired.ErrorMessage = value;
            this.txtWaterMarkedTextBoxEmailChecker.ErrorMessage = value;
            this.txtWaterMarkedTextBoxNumberChecker.ErrorMessage = value;
            this.txtWaterMarkedTextBoxZeroChecker.ErrorMessage = value;
            this.txtWaterMarkedTextBoxIntegerChecker.ErrorMessage = value;
        }
    }

    public string TextBoxCss
    {
        get
        {
            return this.txtWaterMarkedTextBox.CssClass;
        }
        set
        {
            this.txtWaterMarkedTextBox.CssClass = value;
        }
    }

    public bool CheckRange
    {
        get
        {
            return this.txtWaterMarkedTextBoxRangeChecker.Enabled;
        }
        set
        {
            // Visible changes together with Enabled, so a switched-off validator also renders no
            // client-side markup or message.
            this.txtWaterMarkedTextBoxRangeChecker.Enabled = value;
            this.txtWaterMarkedTextBoxRangeChecker.Visible = value;
        }
    }
    public string RangeMinValue
    {
        get
        {
            return txtWaterMarkedTextBoxRangeChecker.MinimumValue;
        }
        set
        {
            // Both bounds are strings read according to RangeType. For example, with Integer, "1"
            // and "10" accept 1 through 10 inclusive.
            txtWaterMarkedTextBoxRangeChecker.MinimumValue = value;
        }
    }
    public string RangeMaxValue
    {
        get
        {
            return txtWaterMarkedTextBoxRangeChecker.MaximumValue;
        }
        set
        {
            txtWaterMarkedTextBoxRangeChecker.MaximumValue = value;
        }
    }
    public ValidationDataType RangeType
    {
        get
        {
            return txtWaterMarkedTextBoxRangeChecker.Type;
        }
        set
        {
            // The bounds must convert to this type for the range check to work.
            txtWaterMarkedTextBoxRangeChecker.Type = value;
        }
    }

    public string RangeErrorMessage
    {
        get
        {
            return txtWaterMarkedTextBoxRangeChecker.ErrorMessage;
        }
        set
        {
            txtWaterMarkedTextBoxRangeChecker.ErrorMessage = value;
        }
    }

    public bool Enabled
    {
        get
        {
            return this.txtWaterMarkedTextBox.Enabled;
        }
        set
        {
            this.txtWaterMarkedTextBox.Enabled = value;
        }
    }
    public bool ValueRequired
    {
        get
        {
            return txtWaterMarkedTextBoxRequired.Enabled;
        }
        set
        {
            // With this off, an empty box passes, because the compare, range and
            // regular-expression validators skip empty input.
            this.txtWaterMarkedTextBoxRequired.Enabled = value;
        }
    }

    public string Width
    {
        get
        {
            return this.txtWaterMarkedTextBox.Width.ToString();
        }
        set
        {
            // Unit.Parse accepts forms such as "200px" or "50%", which are the same forms the
            // getter returns. An unparsable string throws.
            this.txtWaterMarkedTextBox.Width = Unit.Parse(value);
        }
    }

    public string TextMode
    {
        get
        {
            return this.txtWaterMarkedTextBox.TextMode.ToString();
        }
        set
        {
            // Enum.Parse is case-sensitive here, so the value must match a TextBoxMode name such
            // as "MultiLine" exactly. Anything else throws.
            this.txtWaterMarkedTextBox.TextMode = (TextBoxMode)Enum.Parse(typeof(TextBoxMode), value);
        }
    }
    public string Height
    {
        get
        {
            return this.txtWaterMarkedTextBox.Height.ToString();
        }
        set
        {
            this.txtWaterMarkedTextBox.Height = Unit.Parse(value);
        }
    }

    public int MaxLength
    {
        get
        {
            return this.txtWaterMarkedTextBox.MaxLength;
        }
        set
        {
            // Zero means no limit, and the text box applies this only in single-line mode.
            this.txtWaterMarkedTextBox.MaxLength = value;
        }
    }

    public bool CheckEmailFormat
    {
        get
        {
            return this.txtWaterMarkedTextBoxEmailChecker.Enabled;
        }
        set
        {
            this.txtWaterMarkedTextBoxEmailChecker.Enabled = value;
            // Like the other check properties, this hides the validator whenever it is disabled.
            this.txtWaterMarkedTextBoxEmailChecker.Visible = value;
        }
    }

    public string ValidationGroup
    {
        get
        {
            return this.txtWaterMarkedTextBox.ValidationGroup;
        }
        set
        {
            // The box's own group matters only when the box posts back by itself.
            this.txtWaterMarkedTextBox.ValidationGroup = value;
            // The validators check the box for the same group's buttons.
            this.txtWaterMarkedTextBoxRequired.ValidationGroup = value;
            this.txtWaterMarkedTextBoxEmailChecker.ValidationGroup = value;
            this.txtWaterMarkedTextBoxNumberChecker.ValidationGroup = value;
            this.txtWaterMarkedTextBoxIntegerChecker.ValidationGroup = value;
            this.txtWaterMarkedTextBoxZeroChecker.ValidationGroup = value;
            this.txtWaterMarkedTextBoxRangeChecker.ValidationGroup = value;
            this.txtWaterMarkedTextBoxRegularExpressionChecker.ValidationGroup = value;
        }
    }

    public bool CheckForNumbers
    {
        get
        {
            return this.txtWaterMarkedTextBoxNumberChecker.Enabled;
        }
        set
        {
            this.txtWaterMarkedTextBoxNumberChecker.Enabled = value;
            // Numbers and integers are checked by separate compare validators, so both checks can
            // be on at the same time.
            this.txtWaterMarkedTextBoxNumberChecker.Visible = value;
        }
    }

    public bool ReadOnly
    {
        get
        {
            return this.txtWaterMarkedTextBox.ReadOnly;
        }
        set
        {
            // A read-only box still renders, but ASP.NET ignores client changes to its text on
            // postback.
            this.txtWaterMarkedTextBox.ReadOnly = value;
        }
    }

    public bool NotAllowZero
    {
        get
        {
            return this.txtWaterMarkedTextBoxZeroChecker.Enabled;
        }
        set
        {
            this.txtWaterMarkedTextBoxZeroChecker.Enabled = value;
            this.txtWaterMarkedTextBoxZeroChecker.Visible = value;
        }
    }

    public bool CheckForInteger
    {
        get
        {
            return this.txtWaterMarkedTextBoxIntegerChecker.Enabled;
        }
        set
        {
            this.txtWaterMarkedTextBoxIntegerChecker.Enabled = value;
            this.txtWaterMarkedTextBoxIntegerChecker.Visible = value;
        }
    }
    public bool CheckRegularExpression
    {
        get
        {
            return txtWaterMarkedTextBoxRegularExpressionChecker.Enabled;
        }
        set
        {
            this.txtWaterMarkedTextBoxRegularExpressionChecker.Enabled = value;
            this.txtWaterMarkedTextBoxRegularExpressionChecker.Visible = value;
        }
    }

    public string ValidatorExpression
    {
        get
        {
            return txtWaterMarkedTextBoxRegularExpressionChecker.ValidationExpression;
        }
        set
        {
            // RegularExpressionValidator requires the whole input to match this expression. Empty
            // input passes unless ValueRequired is on.
            txtWaterMarkedTextBoxRegularExpressionChecker.ValidationExpression = value;
        }
    }
    public string RegularExpressionErrorMessage
    {
        get
        {
            return txtWaterMarkedTextBoxRegularExpressionChecker.ErrorMessage;
        }
        set
        {
            txtWaterMarkedTextBoxRegularExpressionChecker.ErrorMessage = value;
        }
    }
    #endregion
}
