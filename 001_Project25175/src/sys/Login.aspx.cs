/*
 * Handles admin login. A request carrying "e" logs out. A login click must pass the online
 * registration check and then the code from ValidCode.aspx before the credentials go to
 * N25175_SystemAdmin_BLL.Login. Success redirects to the lesson manager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Train_Common;
using Train_BLL;
using Train_DBUtility;
using regsiter;

public partial class sys_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //退出
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["e"])) N25175_SystemAdmin_BLL.Exit(false);
        }
    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        //注册代码必须在此验证
        string strMsg = "";
        RegisterClient register = new RegisterClient("A013");
        // A failed check shows the message it returned and stops before the code or the
        // credentials are looked at.
        if (!register.CheckKeyOnline(out strMsg)) 
        {
            MessageBox.Show(this, strMsg);
            return;
        }

        //检查验证码
        string ValueCheckCode = txtValid.Text;
        if (ValueCheckCode == string.Empty)
        {
            StaticOper.MessagePop(this, " 请填写验证码 ！");
            return;
        }
        else if (Session["CheckCode"] != null)
        {
            // The comparison ignores case, so "ab3k" matches "AB3K".
            if (ValueCheckCode.ToLower() != Session["CheckCode"].ToString().ToLower())
            {
                StaticOper.MessagePop(this, " 验证码输入失败 ！");
                return;
            }
        }
        else
        {
            // When no code is in session, the attempt fails the same way as a wrong code.
            StaticOper.MessagePop(this, " 验证码输入失败 ！");
            return;
        } 
        // Only a matching code reaches this line; removing it means the next login attempt needs a
        // new image.
        Session.Remove("CheckCode");//验证码只用一次

        //原有登录处理
        string user = this.txtUser.Text;
        string pass = this.txtPass.Text;
        LoginUser(user, pass);
    }
    private void LoginUser(string user, string pass)
    {
        //查询管理员是否存在
        N25175_SystemAdmin_BLL bll = new N25175_SystemAdmin_BLL();
        if (bll.Login(user, pass))
        {
            Response.Redirect("/sys/Lesson/LessonManager.aspx", true);
        }
        else
        {
            MessageBox.Show(this,"用户名或密码错误登录失败！");
        }
    }
}
