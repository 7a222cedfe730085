public partial class sys_Setting_SchoolYear_SchoolYear
{
    protected sys_MyHeader MyHeader;
    protected global::System.Web.UI.WebControls.Repeater rptData;
    protected global::System.Web.UI.WebControls.Literal litPage;
    protected sys_MyFooter MyFooter;
}
