public partial class sys_index_Question
{
    protected global::System.Web.UI.WebControls.Literal litOldQuestion;
    protected global::System.Web.UI.WebControls.TextBox txtOldAnswer;
    protected global::System.Web.UI.WebControls.TextBox txtNewQuestion;
    protected global::System.Web.UI.WebControls.TextBox txtNewAnswer;
}
