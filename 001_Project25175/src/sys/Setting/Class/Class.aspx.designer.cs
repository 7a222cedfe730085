public partial class sys_Setting_Class_Class
{
    protected global::System.Web.UI.WebControls.Repeater rptData;
    protected global::System.Web.UI.WebControls.Literal litPage;
}
