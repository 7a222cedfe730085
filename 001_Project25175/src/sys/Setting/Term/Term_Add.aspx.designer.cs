public partial class sys_Setting_Term_Term_Add
{
    protected global::System.Web.UI.WebControls.DropDownList ddlSchoolYear;
    protected global::System.Web.UI.WebControls.TextBox txtTerm;
}
