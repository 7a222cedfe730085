public partial class sys_Statistics_TeacherAbsenceStatistics
{
    protected global::System.Web.UI.WebControls.Literal litTitle;
    protected global::System.Web.UI.WebControls.Repeater rptTeacher;
}
