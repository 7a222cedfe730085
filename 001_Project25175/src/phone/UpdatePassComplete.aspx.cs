/*
 * Shows the page confirming a password change, and on every request it first runs the
 * N25175_Censor_BLL.NotLoginBack login check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PS_BLL;

public partial class phone_UpdatePassComplete : System.Web.UI.Page, IRequiresSessionState
{
    protected phone_MyHeader MyHeader;
    protected phone_MyFooter MyFooter;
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
        N25175_Censor_BLL.NotLoginBack();
    }
}
