/*
 * Lets a logged-in censor file a patrol report for one lesson, identified by the Guid in the "id"
 * query value. On first load, Page_Load checks that the lesson exists and that no patrol record is
 * stored under the same key. It then shows the lesson's time slot, section, teacher and course,
 * and keeps the key in ViewState. btnSubmit_Click reads the form and builds a
 * N25175_PatrolRecord_Model whose pr_id is that lesson key. It adds the record and redirects to
 * SubmitComplete.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Train_Common;
using PS_BLL;
using PS_Model;

public partial class phone_CensorSubmit_CensorSubmit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        N25175_Censor_BLL.NotLoginBack();

        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // A value that is not in Guid format makes the constructor throw FormatException,
                // which this method does not catch.
                Guid key = new Guid(Request["id"]);

                // Kept in ViewState because btnSubmit_Click runs on a postback and reads the key
                // from there, not from the query string.
                this.ViewState["key"] = key;

                N25175_Lesson_BLL lessonBll = new N25175_Lesson_BLL();
                N25175_Lesson_Model lessonModel = lessonBll.GetModel(key);
                if (lessonModel == null)
                {
                    litLesson.Text = "课节已不存在，请重新选择！";
                    return;
                }
                ///巡查报告是否已经被提交
                N25175_PatrolRecord_BLL patrolBLL = new N25175_PatrolRecord_BLL();
                // Looked up with the lesson key because a report's pr_id is set to that key on
                // submit, so a hit means this lesson already has a report.
                N25175_PatrolRecord_Model patrolModel = patrolBLL.GetModel(key);
                if (patrolModel != null)
                {
                    N25175_Censor_BLL censorBLL = new N25175_Censor_BLL();
                    N25175_Censor_Model censorModel = censorBLL.GetModel(patrolModel.pr_censor);
                    litLesson.Text = string.Format("该课节已由“{0}”提交巡查报告", censorModel.cr_name);
                    // Hiding the panel removes the form, so a second report cannot be posted from
                    // this page.
                    PanelContent.Visible = false;
                    return;
                }


                N25175_Teacher_BLL teacherBll = new N25175_Teacher_BLL();
                N25175_Teacher_Model teacherModel = null;
                // When DBNull_l_teacher is set, teacherModel stays null and the label shows a grey
                // placeholder instead of a name.
                if(!lessonModel.DBNull_l_teacher)
                    teacherModel = teacherBll.GetModel(lessonModel.l_teacher);

                N25175_Course_BLL courseBll = new N25175_Course_BLL();
                N25175_Course_Model courseModel = courseBll.GetModel(lessonModel.l_course);
                // Example: slot A, section 2, teacher T and course C give "A第2节/T/C".
                string lesson = string.Format("{0}第{1}节/{2}/{3}", lessonModel.l_timeSlot, lessonModel.l_section,
                                                teacherModel == null ? "<span style='color:#c3c3c3'>无教师</span>" : teacherModel.t_name, courseModel.ce_name);
                litLesson.Text = lesson;

            }
            else
            {
                Response.Redirect("ClassSelect.aspx", true);
            }
        }

    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        Guid censorKey = N25175_Censor_BLL.GetLoginKey();
        int tState = Convert.ToInt32(ddlZaiGang.Text.Trim());
        int truancyCauses = -1;
        // ddlBZGYY is read only when the ddlZaiGang value is 0; for any other value
        // pr_truancyCauses is stored as -1.
        if (tState == 0)
            truancyCauses = Convert.ToInt32(ddlBZGYY.Text);
        string tNote = PageValidate.InputText(txtjsqkms.Text, 255);


        // 学生出勤情况 
        bool wsj = this.cbwsj.Checked;
        bool sj = this.cbsj.Checked;
        bool cdx = this.cbcdx.Checked;
        bool cnsh = this.cbcn.Checked;
        bool qt = this.cbqt.Checked;
        string qtnote = PageValidate.InputText(this.txtqt.Text, 255);

        // sState stays true only when none of the five student checkboxes is ticked.
        bool sState = true;
        if (wsj || sj || cdx || cnsh || qt)
        {
            sState = false;
        }
        int attendance = -1;
        // The first checked radio button in this order wins; with none checked, the exception
        // aborts the submit before any record is built.
        if (this.rbcd.Checked)
            attendance = (int)Attendance.Late;
        else if (this.rbzt.Checked)
            attendance = (int)Attendance.Skip;
        else if (this.rbzc.Checked)
            attendance = (int)Attendance.Normal;
        else if (rbcdzt.Checked)
            attendance = (int)Attendance.LateSkip;
        else
            throw new Exception("无效的学生出勤情况！");
        DateTime cdate = System.DateTime.Now;
        DateTime udate = System.DateTime.Now;
        N25175_PatrolRecord_Model model = new N25175_PatrolRecord_Model();
        N25175_PatrolRecord_BLL bll = new N25175_PatrolRecord_BLL();


        model.pr_id = new Guid(this.ViewState["key"].ToString());
        model.pr_censor = censorKey;
        model.pr_tState = tState;
        model.pr_truancyCauses = truancyCauses;
        model.pr_tNote =tNote;
        model.pr_attendance = attendance;
        model.pr_sState = sState;
        model.pr_cnsh = cnsh;
        model.pr_qt = qt;
        model.pr_qtnote = qtnote;
        model.pr_wsj = wsj;
        model.pr_sj = sj;
        model.pr_cdx = cdx;
        DateTime dtNow = System.DateTime.Now;
        // pr_prDate keeps only the day, with the time at midnight, while pr_cdate and pr_udate
        // keep the full times read above.
        model.pr_prDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
        model.pr_cdate = cdate;
        model.pr_udate = udate;

        // On failure the page stays where it is and shows an error message instead of redirecting.
        if (bll.Add(model))
        {
            Response.Redirect("SubmitComplete.aspx", true);
        }
        else
        {
            MessageBox.Show(this, "错误！提交巡查报告失败！");
        }
    }
}
