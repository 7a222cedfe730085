public partial class sys_Setting_Class_Class_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txt_year;
    protected global::System.Web.UI.WebControls.TextBox txtClassName;
}
