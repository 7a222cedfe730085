public partial class phone_PatrolRecord_CurrentDayPatrolRecord
{
    protected global::System.Web.UI.WebControls.Repeater rptLesson;
}
