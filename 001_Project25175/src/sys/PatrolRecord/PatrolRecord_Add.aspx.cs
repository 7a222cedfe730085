/*
 * Creates a patrol report for one lesson, where the lesson id from the query string is also used
 * as the report id. The first load checks that the lesson exists, sends the user to the edit page
 * if a report is already stored under that id, and fills the censor list. On submit, the form
 * values become a model that is added. On success, the id is passed to the parent window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Train_BLL;
using Train_Common;
using PS_Model;

public partial class sys_PatrolRecord_PatrolRecord_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //bind  
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // new Guid throws if the id in the query string is not a valid GUID.
                Guid key = new Guid(Request["id"]);
                // Kept in view state because the submit handler reuses this lesson id as the
                // report id.
                ViewState["key"] = key;
                //判断此课节是否存在
                PS_BLL.N25175_Lesson_BLL lessonBll = new PS_BLL.N25175_Lesson_BLL();
                PS_Model.N25175_Lesson_Model lessonModel = lessonBll.GetModel(key);
                if (lessonModel == null)
                {
                    Response.Write("课节已不存在，请重新选择");
                    // Ends the response so the later lookups never run for a missing lesson.
                    Response.End();
                }
                //判断此课节巡查报告是否已存在
                PS_BLL.N25175_PatrolRecord_BLL patrolRecordBll = new PS_BLL.N25175_PatrolRecord_BLL();
                PS_Model.N25175_PatrolRecord_Model m = patrolRecordBll.GetModel(key);
                // The report is looked up by the lesson id, so an existing report for this lesson
                // goes to the edit page instead of being added twice.
                if (m != null) Server.Transfer(string.Format("PatrolRecord_Edit.aspx?id={0}", m.pr_id), true);

                PS_BLL.N25175_Censor_BLL censorBll = new PS_BLL.N25175_Censor_BLL();
                System.Data.DataTable dt = censorBll.GetOption();
                Train_Common.StaticOper.FillDwList(dt, this.ddlCensor, true);
            }
            else
            {
                Response.Redirect("ClassSelect.aspx", true);
            }

        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The selected censor value must parse as a GUID, or new Guid throws.
        Guid pr_censor = new Guid(this.ddlCensor.Text);

        int pr_tState = Convert.ToInt32(this.ddlZaiGang.Text.Trim());
        int pr_truancyCauses = -1;
        // A truancy cause is read only when the on-duty state is 0. For any other state it stays
        // -1.
        if (pr_tState == 0) pr_truancyCauses = Convert.ToInt32(this.ddlBZGYY.Text);
        string pr_tNote = Train_Common.PageValidate.InputText(this.txtjsqkms.Text, 255);

        bool pr_wsj = this.cbwsj.Checked;
        bool pr_sj = this.cbsj.Checked;
        bool pr_cdx = this.cbcdx.Checked;
        bool pr_cnsh = this.cbcn.Checked;
        bool pr_qt = this.cbqt.Checked;
        string pr_qtnote = Train_Common.PageValidate.InputText(this.txtqt.Text, 255);
        bool pr_sState = true;
        // The student state stays true only when none of the five problem boxes is checked. For
        // example, ticking just cbsj sets it to false.
        if (pr_wsj || pr_sj || pr_cdx || pr_cnsh || pr_qt) pr_sState = false;

        int pr_attendance = -1;
        // Exactly one of the four attendance radio buttons is expected. If none is checked, the
        // submit fails with an exception.
        if (rbcd.Checked) pr_attendance = (int)Attendance.Late;
        else if (rbzt.Checked) pr_attendance = (int)Attendance.Skip;
        else if (rbzc.Checked) pr_attendance = (int)Attendance.Normal;
        else if (rbcdzt.Checked) pr_attendance = (int)Attendance.LateSkip;
        else throw new Exception("无效的学生出勤情况！");

        // Set during the first load, so the new record gets the same id as the lesson.
        string key = ViewState["key"].ToString();
        DateTime pr_cdate = DateTime.Now;
        DateTime pr_udate = DateTime.Now;

        //赋值
        PS_Model.N25175_PatrolRecord_Model m = new PS_Model.N25175_PatrolRecord_Model();
        PS_BLL.N25175_PatrolRecord_BLL patrolRecordBll = new PS_BLL.N25175_PatrolRecord_BLL();

        m.pr_id = new Guid(key);
        m.pr_censor = pr_censor;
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
        DateTime dtNow = DateTime.Now;
        // Only the date part is kept. A submit at 14:35 stores midnight of that day.
        m.pr_prDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
        m.pr_cdate = pr_cdate;
        m.pr_udate = pr_udate;

        if (patrolRecordBll.Add(m))
        {
            // Calls CensorSubmitComplete on the parent window, so this page expects to be hosted
            // inside a frame.
            Train_Common.MessageBox.WriterScript(this, string.Format("window.parent.CensorSubmitComplete('{0}')", m.pr_id));

        }
        else
        {
            MessageBox.Show(this, "错误！提交巡查报告失败！");
        }
    }
}
