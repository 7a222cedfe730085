public partial class sys_Lesson_LessonManager
{
    protected global::System.Web.UI.WebControls.Literal litShow;
}
