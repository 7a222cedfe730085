public partial class sys_Lesson_Lesson_Edit
{
    protected global::System.Web.UI.WebControls.DropDownList ddlTerm;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::System.Web.UI.WebControls.TextBox txtl_sectionDate;
    protected global::System.Web.UI.WebControls.DropDownList ddll_timeSlot;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.TextBox txtclassroom;
    protected global::System.Web.UI.WebControls.CheckBox cbCascade;
}
