public partial class sys_Setting_Term_Term
{
    protected global::System.Web.UI.WebControls.Repeater rptData;
    protected global::System.Web.UI.WebControls.Literal litPage;
}
