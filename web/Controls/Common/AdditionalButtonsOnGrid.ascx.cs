/*
 * Holds an object ID and a grid name as plain properties for the control's markup. Neither value
 * is stored in view state, so both must be set again on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Controls_Common_AdditionalButtonsOnGrid : System.Web.UI.UserControl
{
    #region Private Declaration

    private int _ObjectID;
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    private string _GridName = "";
    #endregion
    #region Protected Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    #endregion
    #region Object Variables
    public int ObjectID
    {
        get
        {
            return _ObjectID;
        }
        set
        {
            _ObjectID = value;
        }
    }

    public string GridName
    {
        get
        {
            return _GridName;
        }
        set
        {
            _GridName = value;
        }
    }
    #endregion


}
