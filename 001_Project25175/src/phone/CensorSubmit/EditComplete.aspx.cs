/*
 * Runs the censor login check on every load and does nothing else.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class phone_CensorSubmit_EditComplete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PS_BLL.N25175_Censor_BLL.NotLoginBack();
    }
}
