/*
 * Form for creating one lesson. Page_Load fills the term, class, teacher and course drop-downs
 * from each BLL's GetOption on first load. btnSubmit_Click calls Save, which builds a
 * N25175_Lesson_Model with a new Guid and adds it. On success the page redirects to
 * LessonManager.aspx for the lesson's date.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Train_Common;

using PS_Model;
using PS_BLL;

public partial class sys_Lesson_Lesson_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            N25175_Term_BLL termbll = new N25175_Term_BLL();
            DataTable termoption = termbll.GetOption();
            StaticOper.FillDwList(termoption, this.ddlTerm, true);

            N25175_Class_BLL classbll = new N25175_Class_BLL();
            DataTable classoption = classbll.GetOption();
            StaticOper.FillDwList(classoption, this.ddlClass, true);

            N25175_Teacher_BLL teacherbll = new N25175_Teacher_BLL();
            DataTable teacheroption = teacherbll.GetOption();
            StaticOper.FillDwList(teacheroption, this.ddlTeacher, true);

            N25175_Course_BLL coursebll = new N25175_Course_BLL();
            DataTable courseoption = coursebll.GetOption();
            StaticOper.FillDwList(courseoption, this.ddlCourse, true);
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Save returns only 1 for a successful add or 2 for a failed one; nothing is shown for
        // other values.
        int state = Save();
        if (state == 1)
        {
            // The entered date text is used for both start and end, so LessonManager shows that
            // single day.
            Response.Redirect(string.Format("LessonManager.aspx?start={0}&end={0}", txtl_sectionDate.Text));
        }
        else if (state == 2)
            MessageBox.Show(this, "错误！保存失败");
    }
    private int Save()
    {

        N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
        N25175_Lesson_Model model = new N25175_Lesson_Model();

        model.l_id = Guid.NewGuid();
        model.l_term = new Guid(this.ddlTerm.Text);
        model.l_class = new Guid(this.ddlClass.Text);
        // An empty teacher choice leaves l_teacher unassigned on the model.
        if (this.ddlTeacher.Text.Trim() != string.Empty)
            model.l_teacher = new Guid(this.ddlTeacher.Text);
        model.l_timeSlot = this.ddll_timeSlot.Text;
        model.l_section = Convert.ToInt32(this.ddlSection.Text);
        model.l_course = new Guid(this.ddlCourse.Text);
        model.l_classroom = PageValidate.InputText(this.txtclassroom.Text, 50);
        // The date text must be parseable by Convert.ToDateTime, or the exception ends the request
        // before any add.
        model.l_sectionDate = Convert.ToDateTime(this.txtl_sectionDate.Text);
        model.l_udate = System.DateTime.Now;
        model.l_cdate = System.DateTime.Now;
        if (bll.Add(model) == false)
        {
            return 2;
        }

        return 1;
    }
}
