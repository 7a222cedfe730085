public partial class sys_Statistics_StudentAbsence
{
    protected global::System.Web.UI.WebControls.Repeater rptLesson;
    protected global::System.Web.UI.WebControls.Literal litPage;
}
