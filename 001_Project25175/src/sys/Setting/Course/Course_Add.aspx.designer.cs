public partial class sys_Setting_Course_Course_Add
{
    protected global::System.Web.UI.WebControls.TextBox txtce_name;
}
