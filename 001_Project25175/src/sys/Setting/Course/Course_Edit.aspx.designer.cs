public partial class sys_Setting_Course_Course_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtce_name;
}
