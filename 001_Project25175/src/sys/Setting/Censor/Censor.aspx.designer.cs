public partial class sys_Setting_Censor_Censor
{
    protected global::System.Web.UI.WebControls.Repeater rptData;
    protected global::System.Web.UI.WebControls.Literal litPage;
}
