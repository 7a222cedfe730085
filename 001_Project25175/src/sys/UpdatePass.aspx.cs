/*
 * Lets a logged-in administrator change their own user name and password. The page first sends
 * visitors who are not logged in away, then on submit checks the old credentials, length-checks
 * the new values and writes them through N25175_SystemAdmin_BLL. Save returns a status code that
 * the click handler turns into a message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Train_DBUtility;
using Train_BLL;
using Train_Common;
using PS_Model;

public partial class sys_UpdatePass : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, postbacks included, so the submit handler is only reached by a
    /// logged-in session.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否登陆
        N25175_SystemAdmin_BLL.NotLoginBack();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Save returns 1 when the update succeeds and 2 when the update reports failure. It
        // returns 3 when it has already shown its own message, so the handler adds nothing for 3.
        int result = this.Save();
        if (result == 1)
        {
            Train_Common.MessageBox.Show(this, "已保存修改密码！");
        }
        else if (result == 2) MessageBox.Show(this, "错误！保存失败");
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <returns>1成功</returns>
    private int Save()
    {
        //演示程序适应
        if (ConfigurationManager.AppSettings["OpenUpdatePass"].Trim().ToLower() != "true")
        {
            // The password change is refused unless the OpenUpdatePass app setting, trimmed and
            // lower-cased, is exactly "true".
            MessageBox.Show(this, "演示程序禁止修改！");
            return 3;
        }

        N25175_SystemAdmin_BLL bll = new N25175_SystemAdmin_BLL();        

        string sa_user = this.txtsa_user.Text.Trim();
        string sa_pass = this.txtsa_pass.Text.Trim();
        // The old password is encrypted with the same EncryptPass used for the new one, so the
        // lookup only matches if both sides use the same scheme.
        N25175_SystemAdmin_Model model = bll.LoginModel(sa_user, N25175_SystemAdmin_BLL.EncryptPass(sa_pass));
        if (model == null)
        {
            MessageBox.Show(Page,"原用户名或密码不正确，请重新填写！");
            return 3;
        }
        // Lengths are checked on the raw text before PageValidate.InputText is applied with the
        // same 255 limit.
        if (this.txtNewUser.Text.Length > 255)
        {
            MessageBox.Show(Page, "用户名最多只能填写255个字符！当前" + this.txtNewUser.Text.Length + "字符");
            return 3;
        }
        if (this.txtNewPass2.Text.Length > 255)
        {
            MessageBox.Show(Page, "密码最多只能填写255个字符！当前" + this.txtNewPass2.Text.Length + "字符");
            return 3;
        }
        
        string NewUser = PageValidate.InputText(this.txtNewUser.Text, 255);
        string NewPass = PageValidate.InputText(this.txtNewPass2.Text, 255);
        DateTime sa_udate = DateTime.Now;
        // Only sa_id, sa_user, sa_pass and sa_udate are set on the model passed to Update. The id
        // is taken from the account that matched the old credentials.
        N25175_SystemAdmin_Model m2 = new N25175_SystemAdmin_Model();
        m2.sa_id = model.sa_id;
        m2.sa_user = NewUser;
        m2.sa_pass = N25175_SystemAdmin_BLL.EncryptPass(NewPass);
        m2.sa_udate = sa_udate;        
        if (!bll.Update(m2)) return 2;        
        return 1;
    }
}
