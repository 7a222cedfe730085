/*
 * Shows the lessons of one class for the current day, where the class Guid comes from the "id"
 * query value. It looks up the class for its year and name, then binds GetDateClassLesson for
 * today and that class into rptLesson.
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

public partial class phone_CensorSubmit_LessonSelect : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        N25175_Censor_BLL.NotLoginBack();
        if (!IsPostBack)
        {
            // Without an id nothing is bound or labelled, and the page renders empty.
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                Guid key = new Guid(Request["id"]);
                N25175_Class_BLL bll = new N25175_Class_BLL();
                N25175_Class_Model model = bll.GetModel(key);
                if (model != null)
                {
                    litClassName.Text = string.Format("{0}级 {1}", model.c_year, model.c_name);
                    N25175_Lesson_BLL lessonbll = new N25175_Lesson_BLL();
                    DataTable dtLesson = lessonbll.GetDateClassLesson(DateTime.Now, key);
                    rptLesson.DataSource = dtLesson;
                    rptLesson.DataBind();
                }
                else
                {
                    // A missing class leaves the repeater unbound and shows only a message to
                    // choose again.
                    litClassName.Text = "该班级已不存在，请重新选择！";
                }
            }
        }
    }
}
