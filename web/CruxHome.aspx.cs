/*
 * Home page that inherits BaseView and adds nothing at load time.
 */
using System;

public partial class CruxHome : BaseView
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
