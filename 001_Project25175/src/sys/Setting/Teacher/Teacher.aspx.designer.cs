public partial class sys_Setting_Teacher_Teacher
{
    protected global::System.Web.UI.WebControls.Repeater rptData;
    protected global::System.Web.UI.WebControls.Literal litPage;
}
