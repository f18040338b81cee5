/*
 * Shows an error page. On every load an ErrorController is built around this page and initialised.
 * Through the IError contract it reads the error code from the request's "id" parameter, and it
 * reads or writes the error details held in the page title and three labels.
 */
using com.syvoto.controllers;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using com.syvoto.DTOs.Configuration;

using com.syvoto.views.Common;
using com.syvoto.controllers.Common;
using com.syvoto.DTOs;

public partial class Common_Error : BaseView, System.Web.SessionState.IRequiresSessionState, IError
{
    protected Label lblErrorDescription;
    protected Label lblProbableCause;
    protected Label lblRecommendedAction;

    #region Class Variables

    private ErrorController _controller;
    #endregion

    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {

        // The controller is created again on every request, postbacks included, because the field
        // does not persist between requests.
        _controller = new ErrorController(this);
        _controller.InitView(IsPostBack);


    }

    #endregion
    #region Public Properties

    public string ErrorCode
    {
        get
        {

            // Request.Params searches the query string, form, cookies and server variables. With
            // no "id" value it returns null and ToString throws.
            return Request.Params["id"].ToString();
        }

    }


    public ErrorInformation ErrorInformation
    {
        get
        {
            return new ErrorInformation
            {
                ErrorNameOrCode = ErrorCode,
                ErrorDescription = lblErrorDescription.Text,
                ProbableCause = lblProbableCause.Text,
                ShortDescription = ViewTitle,
                RecommendedAction = lblRecommendedAction.Text

            };
        }
        set
        {

            // The short description goes to the page title rather than to a label, and the getter
            // reads it back from ViewTitle.
            ViewTitle = value.ShortDescription;
            lblErrorDescription.Text = value.ErrorDescription;
            lblProbableCause.Text = value.ProbableCause;
            lblRecommendedAction.Text = value.RecommendedAction;

        }
    }



    #endregion


}
