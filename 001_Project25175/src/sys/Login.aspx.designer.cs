public partial class sys_Login
{
    protected global::System.Web.UI.WebControls.TextBox txtValid;
    protected global::System.Web.UI.WebControls.TextBox txtUser;
    protected global::System.Web.UI.WebControls.TextBox txtPass;
}
