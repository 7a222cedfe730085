public partial class phone_CensorSubmit_LessonSelect
{
    protected global::System.Web.UI.WebControls.Literal litClassName;
    protected global::System.Web.UI.WebControls.Repeater rptLesson;
}
