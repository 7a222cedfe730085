public partial class sys_Statistics_TeacherAbsence
{
    protected global::System.Web.UI.WebControls.Repeater rptLesson;
    protected global::System.Web.UI.WebControls.Literal litPage;
}
