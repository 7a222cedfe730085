/*
 * Shows a logged-in censor the classes that have lessons on the current day, bound from
 * GetDateClass(DateTime.Now) into rptClass, with a title that depends on whether any rows came
 * back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PS_BLL;
using PS_Model;

public partial class CensorSubmit_ClassSelect : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        N25175_Censor_BLL.NotLoginBack();
        if (!IsPostBack)
        {
            N25175_Lesson_BLL lessonbll = new N25175_Lesson_BLL();
            DataTable dt = lessonbll.GetDateClass(DateTime.Now);

            rptClass.DataSource = dt;
            rptClass.DataBind();

            // An empty table still binds, so the repeater renders nothing and only the no-classes
            // title is shown.
            if (dt.Rows.Count == 0)
            {
                LitTitle.Text = "今日没有上课班级！";
            }
            else
            {
                LitTitle.Text = " 当天排课班级";
            }
        }
    }
}
