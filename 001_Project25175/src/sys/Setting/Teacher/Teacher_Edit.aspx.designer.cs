public partial class sys_Setting_Teacher_Teacher_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtt_name;
    protected global::System.Web.UI.WebControls.TextBox txtt_phone;
    protected global::System.Web.UI.WebControls.TextBox txtt_idNumber;
    protected global::System.Web.UI.WebControls.TextBox txtt_note;
}
