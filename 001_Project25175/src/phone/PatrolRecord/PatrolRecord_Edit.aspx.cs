/*
 * Lets a logged-in phone user edit one patrol record chosen by the "id" query value. On the first
 * load it reads the record, copies its fields into the form and builds a caption of lesson,
 * teacher and course. The key is kept in ViewState so the submit handler can rebuild the model,
 * derive the summary fields and write them back through N25175_PatrolRecord_BLL.Update. A missing
 * record is handed to PatrolRecord_Add.aspx, and a missing id ends the response with an error
 * text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Train_DBUtility;
using Train_BLL;
using Train_Common;
using PS_Model;

public partial class phone_PatrolRecord_PatrolRecord_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before anything is bound or saved.
        PS_BLL.N25175_Censor_BLL.NotLoginBack();
        if (!IsPostBack)
        {
            //bind  
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // The Guid constructor throws FormatException when the id is not a Guid.
                Guid key = new Guid(Request["id"]);
                // The submit handler reads the key back from here; it is only stored on the first
                // load, so later postbacks depend on ViewState carrying it.
                ViewState["key"] = key;
                PS_BLL.N25175_PatrolRecord_BLL patrolRecordBll = new PS_BLL.N25175_PatrolRecord_BLL();
                PS_Model.N25175_PatrolRecord_Model m = patrolRecordBll.GetModel(key);
                // Server.Transfer ends the current response, so the lines below run only when a
                // record was found.
                if (m == null) Server.Transfer(string.Format("PatrolRecord_Add.aspx?id={0}", key), true);
                // Setting Text on a DropDownList selects the item whose value equals the stored
                // number.
                this.ddlZaiGang.Text = m.pr_tState.ToString();
                this.ddlBZGYY.Text = m.pr_truancyCauses.ToString();
                this.txtjsqkms.Text = m.pr_tNote;
                this.cbwsj.Checked = m.pr_wsj;
                this.cbsj.Checked = m.pr_sj;
                this.cbcdx.Checked = m.pr_cdx;
                this.cbcn.Checked = m.pr_cnsh;
                this.cbqt.Checked = m.pr_qt;
                this.txtqt.Text = m.pr_qtnote;

                // Maps the stored Attendance value to one of four radio buttons; any other number
                // throws, so such a record cannot be opened here.
                if (m.pr_attendance == (int)Attendance.Late) rbcd.Checked = true;
                else if (m.pr_attendance == (int)Attendance.Skip) rbzt.Checked = true;
                else if (m.pr_attendance == (int)Attendance.Normal) rbzc.Checked = true;
                else if (m.pr_attendance == (int)Attendance.LateSkip) rbcdzt.Checked = true;
                else throw new Exception("无效的学生出勤情况！");

                //显示课节课程教师
                PS_BLL.N25175_Lesson_BLL lessonBll = new PS_BLL.N25175_Lesson_BLL();
                // The lesson is fetched with the patrol record's own id, pr_id.
                PS_Model.N25175_Lesson_Model lessonModel=lessonBll.GetModel(m.pr_id);

                PS_BLL.N25175_Teacher_BLL teacherBll = new PS_BLL.N25175_Teacher_BLL();
                PS_Model.N25175_Teacher_Model teacherModel = null;
                // A lesson with no teacher leaves teacherModel null, and the caption then shows a
                // grey "无教师" span instead of a name.
                if (!lessonModel.DBNull_l_teacher) teacherModel = teacherBll.GetModel(lessonModel.l_teacher);

                PS_BLL.N25175_Course_BLL courseBll = new PS_BLL.N25175_Course_BLL();
                PS_Model.N25175_Course_Model courseModel = courseBll.GetModel(lessonModel.l_course);

                // For example, time slot A, section 3, teacher T and course C give the caption
                // "A第3节/T/C".
                string msg = string.Format("{0}第{1}节/{2}/{3}",
                    lessonModel.l_timeSlot, lessonModel.l_section,
                    teacherModel == null ? "<span style='color:#c3c3c3'>无教师</span>" : teacherModel.t_name,
                    courseModel.ce_name);
                this.litLesson.Text = msg;

            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }

        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int pr_tState = Convert.ToInt32(this.ddlZaiGang.Text.Trim());
        int pr_truancyCauses = -1;
        // The truancy cause is read only when the on-post state is 0; every other state stores -1.
        if (pr_tState == 0) pr_truancyCauses = Convert.ToInt32(this.ddlBZGYY.Text);
        string pr_tNote = Train_Common.PageValidate.InputText(this.txtjsqkms.Text, 255);

        bool pr_wsj = this.cbwsj.Checked;
        bool pr_sj = this.cbsj.Checked;
        bool pr_cdx = this.cbcdx.Checked;
        bool pr_cnsh = this.cbcn.Checked;
        bool pr_qt = this.cbqt.Checked;
        string pr_qtnote = Train_Common.PageValidate.InputText(this.txtqt.Text, 255);
        bool pr_sState = true;
        // pr_sState stays true only when none of the five boxes is ticked; ticking just cbsj, for
        // example, makes it false.
        if (pr_wsj || pr_sj || pr_cdx || pr_cnsh || pr_qt) pr_sState = false;

        int pr_attendance = -1;
        if (rbcd.Checked) pr_attendance = (int)Attendance.Late;
        else if (rbzt.Checked) pr_attendance = (int)Attendance.Skip;
        else if (rbzc.Checked) pr_attendance = (int)Attendance.Normal;
        else if (rbcdzt.Checked) pr_attendance = (int)Attendance.LateSkip;
        else throw new Exception("无效的学生出勤情况！");

        // This key, set on the first load, is the only link between the new model and the row
        // being updated.
        string key = ViewState["key"].ToString();
        DateTime pr_udate = DateTime.Now;

        //赋值
        PS_Model.N25175_PatrolRecord_Model m = new PS_Model.N25175_PatrolRecord_Model();
        // The model is built from scratch, so any field not assigned below, pr_censor among them,
        // keeps whatever the constructor gives it.
        PS_BLL.N25175_PatrolRecord_BLL patrolRecordBll = new PS_BLL.N25175_PatrolRecord_BLL();

        m.pr_id = new Guid(key);
        m.pr_tState = pr_tState;
        m.pr_truancyCauses = pr_truancyCauses;
        m.pr_tNote = pr_tNote;
        m.pr_attendance = pr_attendance;
        m.pr_sState = pr_sState;
        m.pr_cnsh = pr_cnsh;
        m.pr_qt = pr_qt;
        m.pr_qtnote = pr_qtnote;
        m.pr_wsj = pr_wsj;
        m.pr_sj = pr_sj;
        m.pr_cdx = pr_cdx;
        m.pr_udate = pr_udate;

        if (patrolRecordBll.Update(m))
        {
            // On a true result the response ends with this redirect; a false result shows an error
            // and the form stays as entered.
            Response.Redirect("EditComplete.aspx",true);

        }
        else
        {
            MessageBox.Show(this,"错误！编辑巡查报告失败！");
        }
    }
}
