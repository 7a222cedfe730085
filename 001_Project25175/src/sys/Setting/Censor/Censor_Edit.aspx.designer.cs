public partial class sys_Setting_Censor_Censor_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtcr_name;
    protected global::System.Web.UI.WebControls.TextBox txtcr_phone;
    protected global::System.Web.UI.WebControls.TextBox txtcr_user;
    protected global::System.Web.UI.WebControls.TextBox txtcr_note;
    protected global::System.Web.UI.WebControls.CheckBox chkcr_cancel;
    protected global::System.Web.UI.WebControls.TextBox txtcr_pass;
}
