/*
 * Header user control whose only server-side work is one static BLL call, made on every load,
 * postbacks included.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Train_BLL;

public partial class sys_MyHeader : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        N25175_SystemAdmin_BLL.NotLoginBack();
    }
}
