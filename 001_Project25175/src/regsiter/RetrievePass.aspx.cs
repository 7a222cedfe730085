/*
 * Lets a user who has answered the security question set a new user name and password. First load
 * accepts the request only when an id is present and the page was reached by Server.Transfer from
 * regsiter_RPReply. The id is then kept in ViewState as "id". btnUpdate calls Save, which checks
 * lengths, encrypts the password and calls UpdatePass for that id; on success it transfers to
 * RPComplete.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class regsiter_RetrievePass : System.Web.UI.Page, IRequiresSessionState
{
    protected regsiter_RHead RHead;
    protected TextBox txtt_user;
    protected RequiredFieldValidator rfvt_user;
    protected RegularExpressionValidator revtxtu_user;
    protected TextBox txtt_pass;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox txtt_pass2;
    protected CompareValidator cbpass;
    protected Button btnUpdate;
    protected HtmlForm from1;
    protected regsiter_RFooter RFooter;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // PreviousPage is set only for cross-page posts and Server.Transfer, so a direct
            // request that carries an id still goes to RPUser.aspx.
            if (!string.IsNullOrEmpty(Request["id"]) && PreviousPage is regsiter_RPReply)
            {
                Guid id = new Guid(Request["id"]);
                // Save reads the Guid back from here on postback instead of from the request.
                ViewState["id"] = id.ToString();
            }
            else
            {
                Server.Transfer("RPUser.aspx", true);
            }
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // Save returns 1 on success, which leads to RPComplete.aspx. It returns 3 when it has
        // already shown a message itself.
        int result = Save();
        if (result == 1)
        {
            Server.Transfer("RPComplete.aspx", true);
        }
        else if (result == 2)
            Train_Common.MessageBox.Show(this, "错误！保存失败");
    }

    //保存
    private int Save()
    {
        //检查字数
        if (txtt_user.Text.Length > 50)
        {
            Train_Common.MessageBox.Show(this.Page, "用户名最多只能填写50个字符！当前" + txtt_user.Text.Length + "字符");
            return 3;
        }
        // For example, a 101-character password is refused here and Save returns 3 without
        // touching the record.
        if (txtt_pass.Text.Length > 100)
        {
            Train_Common.MessageBox.Show(this.Page, "密码最多只能填写100个字符！当前" + txtt_pass.Text.Length + "字符");
            return 3;
        }

        DateTime time = DateTime.Now;
        ///用户名
        string user = Train_Common.PageValidate.InputText(txtt_user.Text, 50);
        ///登录密码
        string pass = Train_Common.PageValidate.InputText(txtt_pass.Text, 100);

        PS_Model.N25175_SystemAdmin_Model sys = new PS_Model.N25175_SystemAdmin_Model();
        Train_BLL.N25175_SystemAdmin_BLL sysBll = new Train_BLL.N25175_SystemAdmin_BLL();

        sys.sa_id = new Guid(ViewState["id"].ToString());
        sys.sa_udate = time;
        sys.sa_user = user;
        sys.sa_pass = Train_BLL.N25175_SystemAdmin_BLL.EncryptPass(pass);

        // An empty string from UpdatePass means success. Any other text is shown as the error and
        // Save returns 3.
        string result = sysBll.UpdatePass(sys);

        if (result != string.Empty)
        {
            Train_Common.MessageBox.Show(this.Page, result);
            return 3;
        }
        else
        {
            if (result == string.Empty)
            {
                return 1;
            }
            else
                return 2;
        }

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
