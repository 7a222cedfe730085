public partial class sys_Lesson_LessonImport
{
    protected sys_MyHeader MyHeader;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtxtStart1;
    protected global::System.Web.UI.WebControls.TextBox txtStart;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtxtEnd2;
    protected global::System.Web.UI.WebControls.TextBox txtEnd;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtxtTerm;
    protected global::System.Web.UI.WebControls.DropDownList ddlTerm;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtxtFile;
    protected global::System.Web.UI.WebControls.FileUpload txtFile;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.HtmlControls.HtmlForm from;
    protected sys_MyFooter MyFooter;
}
