public partial class sys_Setting_SchoolYear_SchoolYear_Add
{
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvy_name;
    protected global::System.Web.UI.WebControls.TextBox txty_name;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.HtmlControls.HtmlForm from1;
}
