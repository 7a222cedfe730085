/*
 * Runs the phone login page. A request carrying "e" logs the current user out through
 * N25175_Censor_BLL.Exit. A first visit with an auto-login cookie set to true skips the form and
 * goes to class selection. A submitted form is checked by N25175_Censor_BLL.Login. Every redirect
 * here passes endResponse true, so nothing after it runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PS_BLL;
using Train_Common;

public partial class phone_Login : System.Web.UI.Page, IRequiresSessionState
{
    protected TextBox txtUser;
    protected TextBox txtPass;
    protected CheckBox cbAutoLogin;
    protected Button btnSubmit;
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
        if (!IsPostBack)
        {
            //是否登出
            if (!string.IsNullOrEmpty(Request["e"]))
            {
                // Returning here skips the auto-login check below, so a logout request does not
                // land straight back in class selection.
                N25175_Censor_BLL.Exit(false);
                return;
            }
            //自动登录  
            HttpCookie autoCookie = CookieEncrypt.GetCookie(N25175_Censor_BLL.AutoLogin);
            // The cookie text goes through Convert.ToBoolean, so only "True" or "False" in any
            // case parses; any other non-empty value throws FormatException.
            if (autoCookie != null && autoCookie.Value != string.Empty)
                if (Convert.ToBoolean(autoCookie.Value))
                    Response.Redirect("/phone/CensorSubmit/ClassSelect.aspx", true);
        }
    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string user = txtUser.Text;
        string pass = txtPass.Text;

        LoginUser(user, pass);
    }
    private void LoginUser(string user, string pass)
    {
        N25175_Censor_BLL bll = new N25175_Censor_BLL();
        bool autoLogin = cbAutoLogin.Checked;
        // Login signals success with an empty string; any other string is shown to the user as the
        // failure message.
        string result = bll.Login(user, pass, autoLogin);

        if (result == string.Empty)
        {
            Response.Redirect("/phone/CensorSubmit/ClassSelect.aspx", true);
        }
        else
            MessageBox.Show(this, result);
    }
}
