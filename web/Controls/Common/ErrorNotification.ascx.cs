/*
 * Displays an error in a panel of labels and implements IError, so a controller can push error
 * details into it. Setting ErrorInformation runs each field through LocalizationManager and shows
 * the panel, and setting null hides it. Reading it builds a new object from the label texts, so it
 * returns the localized strings, not the keys that were set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using com.syvoto.views.Common;
using com.syvoto.DTOs.Configuration;
using com.syvoto.configuration;
using com.syvoto.globallocalization;

public partial class Controls_Common_ErrorNotification : System.Web.UI.UserControl, IError
{
    protected Panel pnlError;
    protected Label lblErrorCode;
    protected Label lblShortDescription;
    protected Label lblErrorDescription;
    protected Label lblProbableCause;
    protected Label lblRecommendedAction;

    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    #endregion

    #region Public Properties

    public ErrorInformation ErrorInformation
    {
        get
        {
            return new ErrorInformation
            {
                ErrorNameOrCode = lblErrorCode.Text,
                ErrorDescription = lblErrorDescription.Text,
                ProbableCause = lblProbableCause.Text,
                ShortDescription = lblShortDescription.Text,
                RecommendedAction = lblRecommendedAction.Text

            };
        }
        set
        {
            // A null value hides the panel and leaves the earlier label texts in place.
            if (value != null)
            {
              pnlError.Visible = true;

              lblErrorCode.Text = LocalizationManager.GetLocalizedText(value.ErrorNameOrCode);
              lblShortDescription.Text = LocalizationManager.GetLocalizedText( value.ShortDescription);
              lblErrorDescription.Text = LocalizationManager.GetLocalizedText(value.ErrorDescription);
              lblProbableCause.Text = LocalizationManager.GetLocalizedText(value.ProbableCause);
              lblRecommendedAction.Text = LocalizationManager.GetLocalizedText(value.RecommendedAction);
            }
            else
              pnlError.Visible = false;


        }
    }

    public string ErrorCode
    {
        get
        {
            // ErrorInformation builds a new object on each read, so the result is the error-code
            // label's text. That text is empty before any error is set.
            if (ErrorInformation != null)
                return ErrorInformation.ErrorNameOrCode;
            else
                return "";
        }
    }

   

    #endregion

}
