/*
 * User-control code-behind whose Page_Load does nothing. It only exposes the request profile, cast
 * to DefaultProfile, and the running HttpApplication read from Context.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class phone_MyHeader : System.Web.UI.UserControl
{
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
