public partial class CensorSubmit_ClassSelect
{
    protected global::System.Web.UI.WebControls.Repeater rptClass;
    protected global::System.Web.UI.WebControls.Literal LitTitle;
}
