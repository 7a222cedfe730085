public partial class sys_Statistics_StudentClassDiscipline
{
    protected global::System.Web.UI.WebControls.Repeater rptLesson;
    protected global::System.Web.UI.WebControls.Literal litPage;
    protected global::System.Web.UI.WebControls.Literal litTitle;
}
