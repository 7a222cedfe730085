/*
 * Edit form for an existing lesson, identified by the Guid in the "id" query value. On first load
 * it fills the four drop-downs, selects the lesson's stored values, and keeps l_id in ViewState.
 * btnSubmit_Click calls Save, which rebuilds the model from the form and stores it through either
 * CascadeUpdate or Update, depending on cbCascade. On success it runs
 * window.parent.LessonEditComplete(), so the page expects a parent window that defines that
 * function.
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

public partial class sys_Lesson_Lesson_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                N25175_Lesson_BLL lessonbll = new N25175_Lesson_BLL();
                N25175_Lesson_Model lesson = lessonbll.GetModel(new Guid(Request["id"]));
                // Response.End stops the request, so the form is never filled for a missing
                // lesson.
                if (lesson == null)
                {
                    Response.Write("该课节已不存在！");
                    Response.End();
                }
                // The lists are filled before the assignments below, because setting a
                // DropDownList's Text selects an existing item with that value.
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

                this.ddlTerm.Text = lesson.l_term.ToString();
                // The yyyy-MM-dd text is what Save later parses back with Convert.ToDateTime.
                this.txtl_sectionDate.Text = lesson.l_sectionDate.ToString("yyyy-MM-dd");
                this.ddlClass.Text = lesson.l_class.ToString();
                this.ddlTeacher.Text = lesson.l_teacher.ToString();
                this.ddll_timeSlot.Text = lesson.l_timeSlot;
                this.ddlSection.Text = lesson.l_section.ToString();
                this.ddlCourse.Text = lesson.l_course.ToString();
                this.txtclassroom.Text = lesson.l_classroom.ToString();
                // Save reads the key from ViewState on the postback, because the query value is
                // not read there.
                this.ViewState["key"] = lesson.l_id;
            }

        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int state = Save();
        if (state == 1)
        {
            MessageBox.WriterScript(this, "window.parent.LessonEditComplete();");
        }
        else if (state == 2)
            MessageBox.Show(this, "错误！保存失败");
    
    }
    private int Save()
    {

        N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
        N25175_Lesson_Model model = new N25175_Lesson_Model();

        // l_cdate is not set here; only l_udate gets the current time.
        model.l_id = new Guid(this.ViewState["key"].ToString());
        model.l_term = new Guid(this.ddlTerm.Text);
        model.l_class = new Guid(this.ddlClass.Text);
        // An empty teacher choice sets DBNull_l_teacher, which the page and CensorSubmit treat as
        // "no teacher".
        if (this.ddlTeacher.Text.Trim() != string.Empty)
            model.l_teacher = new Guid(this.ddlTeacher.Text);
        else
            model.DBNull_l_teacher = true;
        model.l_timeSlot = this.ddll_timeSlot.Text;
        model.l_section = Convert.ToInt32(this.ddlSection.Text);
        model.l_course = new Guid(this.ddlCourse.Text);
        model.l_classroom = PageValidate.InputText(this.txtclassroom.Text, 50);
        model.l_sectionDate = Convert.ToDateTime(this.txtl_sectionDate.Text);
        model.l_udate = System.DateTime.Now;

        //级联修改
        bool saved = false;
        // Which related records the cascading path also changes is decided inside
        // N25175_Lesson_BLL.CascadeUpdate.
        if (this.cbCascade.Checked)
            saved = bll.CascadeUpdate(model);
        else
            saved = bll.Update(model);

        // Any false result from either update path is reported the same way, through the error
        // message in btnSubmit_Click.
        if (saved == false)
        {
            return 2;
        }

        return 1;

    }
}
