public partial class sys_Setting_Class_Class_Add
{
    protected global::System.Web.UI.WebControls.TextBox txtClassName;
    protected global::System.Web.UI.WebControls.TextBox txt_year;
}
