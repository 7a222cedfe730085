/*
 * Confirmation page after a patrol report is added; it only runs the login check on each request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PS_Model;
using PS_DAL;
using PS_BLL;

public partial class phone_CensorSubmit_SubmitComplete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        N25175_Censor_BLL.NotLoginBack();
    }
}
