/*
 * Lets a logged-in phone user change their login name and password. Save checks lengths, refuses a
 * name that isExistUser reports as taken, then writes the new name and the encrypted password onto
 * the current login's record. The click handler maps Save's result: 1 redirects to
 * UpdatePassComplete.aspx, 2 shows a save error, and 3 means a message was already shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PS_BLL;
using PS_Model;

public partial class phone_UpdatePass : System.Web.UI.Page, IRequiresSessionState
{
    protected phone_MyHeader MyHeader;
    protected TextBox txtNewUser;
    protected RequiredFieldValidator rfvtxtNewUser;
    protected RegularExpressionValidator revUser;
    protected TextBox txtNewPass;
    protected RequiredFieldValidator rfvtxtNewPass;
    protected TextBox txtNewPass2;
    protected CompareValidator cvtxtNewPass2;
    protected Button btnSubmit;
    protected HtmlForm from1;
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
        // Every request, the postback included, passes this login check first.
        N25175_Censor_BLL.NotLoginBack();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
            Response.Redirect("UpdatePassComplete.aspx", true);
        else if (result == 2)
            Train_Common.MessageBox.Show(this, "错误！保存失败");
    }
    /// <summary>
    /// Returns 1 on success, 2 when Update fails, and 3 after showing a validation message.
    /// </summary>
    private int Save()
    {
        //检查字数
        if (txtNewUser.Text.Length > 255)
        {
            Train_Common.MessageBox.Show(this.Page, "用户名最多只能填写255个字符！当前" + txtNewUser.Text.Length + "字符");
            return 3;
        }
        // The password saved is taken from txtNewPass2, the second password box.
        if (txtNewPass2.Text.Length > 255)
        {
            Train_Common.MessageBox.Show(this.Page, "密码最多只能填写255个字符！当前" + txtNewPass2.Text.Length + "字符");
            return 3;
        }

        ///原来的登录KEY
        Guid oldLoginKey = N25175_Censor_BLL.GetLoginKey();
        ///新用户名
        string user = Train_Common.PageValidate.InputText(txtNewUser.Text, 255);
        ///新密码
        string pass = Train_Common.PageValidate.InputText(txtNewPass2.Text, 255);

        N25175_Censor_BLL BLL = new N25175_Censor_BLL();

        if (BLL.isExistUser(user, oldLoginKey))
        {
            Train_Common.MessageBox.Show(this.Page, string.Format("用户名【{0}】已存在请重新填写一个用户名!", user));
            return 3;
        }
        DateTime time = DateTime.Now;

        // Only the id, user, pass and update date are set on this model.
        N25175_Censor_Model mod = new N25175_Censor_Model();
        mod.cr_id = oldLoginKey;
        mod.cr_user = user;
        // The password is passed through EncryptPass before it is stored.
        mod.cr_pass = N25175_Censor_BLL.EncryptPass(pass);
        mod.cr_udate = time;

        if (BLL.Update(mod))
            return 1;
        else
            return 2;
    }
}
