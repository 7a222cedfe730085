/*
 * Starts password retrieval. The submitted phone number is trimmed, filtered to 50 characters and
 * looked up with N25175_SystemAdmin_BLL.GetPhoneModel. A match hands the request to RPReply.aspx
 * with that admin's sa_id in the query string, and no match shows a message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class RetrievePass_RPUser : System.Web.UI.Page, IRequiresSessionState
{
    protected regsiter_RHead RHead;
    protected RequiredFieldValidator rfvCustName;
    protected TextBox txtPhone;
    protected Button btnSubmit;
    protected HtmlForm from1;
    protected regsiter_RFooter RFooter;
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string phone = Train_Common.PageValidate.InputText(txtPhone.Text.Trim(), 50);
        Train_BLL.N25175_SystemAdmin_BLL bll = new Train_BLL.N25175_SystemAdmin_BLL();
        PS_Model.N25175_SystemAdmin_Model mod = bll.GetPhoneModel(phone);

        if (mod != null)
        {
            // Server.Transfer ends this response, and the target page receives the id through its
            // query string.
            Server.Transfer(string.Format("RPReply.aspx?id={0}", mod.sa_id), true);
        }
        else
            Train_Common.MessageBox.Show(this, "手机号码没有对应的账号！");
    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
}
