/*
 * Master page for search pop-ups that supplies the head and content placeholders and the form; its
 * load handler is empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class searchpopup : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder head;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
