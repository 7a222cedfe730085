public partial class sys_PatrolRecord_PatrolRecord_Add
{
    protected global::System.Web.UI.WebControls.DropDownList ddlCensor;
    protected global::System.Web.UI.WebControls.DropDownList ddlZaiGang;
    protected global::System.Web.UI.WebControls.DropDownList ddlBZGYY;
    protected global::System.Web.UI.WebControls.TextBox txtjsqkms;
    protected global::System.Web.UI.WebControls.CheckBox cbwsj;
    protected global::System.Web.UI.WebControls.CheckBox cbsj;
    protected global::System.Web.UI.WebControls.CheckBox cbcdx;
    protected global::System.Web.UI.WebControls.CheckBox cbcn;
    protected global::System.Web.UI.WebControls.CheckBox cbqt;
    protected global::System.Web.UI.WebControls.TextBox txtqt;
    protected global::System.Web.UI.WebControls.RadioButton rbcd;
    protected global::System.Web.UI.WebControls.RadioButton rbzt;
    protected global::System.Web.UI.WebControls.RadioButton rbzc;
    protected global::System.Web.UI.WebControls.RadioButton rbcdzt;
}
