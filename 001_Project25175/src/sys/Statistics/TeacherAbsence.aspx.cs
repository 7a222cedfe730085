/*
 * Lists teacher absence details, optionally filtered by teacher and date range, either paged or,
 * when "excel" is present, exported as an .xls file. Both paths read the filters the same way:
 * Guid.Empty means any teacher and DateTime.MinValue means no date bound. TruancyCausesToString
 * maps a cause code to its label. bindTeacher produces the teacher selection text from the Teacher
 * BLL's option table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PS_DAL;
using PS_BLL;
using PS_Model;
using Train_Common;
using Train_DBUtility;
using System.Text;
using Jayrock.Json;

using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;

/// <summary>
/// 功能描述：查看教师缺课详细
/// 创建日期：2013/4/18 11:26:49
/// </summary>
public partial class sys_Statistics_TeacherAbsence : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["excel"] != null)//导出excel
            {
                // Guid.Empty is passed when no teacher is chosen. A "teacher" value that is not a
                // Guid makes new Guid throw, so the request fails.
                Guid teacher = Guid.Empty;
                DateTime start = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["start"]))
                    DateTime.TryParse(Request["start"], out start);
                DateTime end = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["end"]))
                    DateTime.TryParse(Request["end"], out end);

                if (!string.IsNullOrEmpty(Request["teacher"]))
                    teacher = new Guid(Request["teacher"]);

                N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
                // The export call passes no paging, while the list path below uses GetAbsence with
                // page, rows and a total.
                DataTable dt = bll.GetAbsenceExcel(teacher, start, end);
                //excel基本处理
                NewNPOI.ExportDataTableToExcel(dt,string.Format("{0}{1}{2}.xls",start!=DateTime.MinValue?start.ToString("yyyy-MM-dd 至"):string.Empty, end != DateTime.MinValue ? end.ToString("yyyy-MM-dd"):string.Empty,"教师缺课详细"), "教师缺课详细");
            }
            else
            {


                // Defaults are page 1 with 14 rows. A parameter that is present but unparsable
                // becomes 0.
                int page = 1;
                int rows = 14;
                if (Request["page"] != null)
                    int.TryParse(Request["page"], out page);
                if (Request["rows"] != null)
                    int.TryParse(Request["rows"], out rows);


                Guid teacher = Guid.Empty;
                DateTime start = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["start"]))
                    DateTime.TryParse(Request["start"], out start);
                DateTime end = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["end"]))
                    DateTime.TryParse(Request["end"], out end);
                // The teacher filter is parsed after the dates, the same way as in the export
                // path, and throws on text that is not a Guid.
                if (!string.IsNullOrEmpty(Request["teacher"]))
                    teacher = new Guid(Request["teacher"]);


                int total = 0;
                N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
                // total is filled by the BLL with the full match count, which markPageNav needs to
                // build the page links.
                DataTable dt = bll.GetAbsence(teacher, start, end, page, rows, ref total);

                rptLesson.DataSource = dt;
                rptLesson.DataBind();
                StaticOper.markPageNav(this.Page, litPage, total, page, rows, 4, 5);
            }
        }
    }
    //缺勤统计
    public string TruancyCausesToString(int t)
    {
        string status = string.Empty;
        // Every code outside the named cases falls to default and reads "无".
        switch ((TruancyCauses)t)
        {
            case TruancyCauses.Meeting:
                status = "开会";
                break;
            case TruancyCauses.Leave:
                status = "请假";
                break;
            case TruancyCauses.Absout:
                status = "旷课";
                break;
            case TruancyCauses.Skip:
                status = "早退";
                break;
            case TruancyCauses.Late:
                status = "迟到";
                break;
            case TruancyCauses.BusinessTrip:
                status = "出差";
                break;
            case TruancyCauses.Duty:
                status = "公务";
                break;
            case TruancyCauses.Other :
                status = "其他";
                break;
            case TruancyCauses.UnKnow:
                status = "未知";
                break;
            default :
                status = "无";
                break;
        }
        return status;
    }
    public string bindTeacher()
    {
        N25175_Teacher_BLL bll = new N25175_Teacher_BLL();
        DataTable dt = bll.GetOption();
        System.Text.StringBuilder Options = new System.Text.StringBuilder();
        // The final argument true is the same flag used with FillDwList in the term editor; the
        // builder's text is returned as is.
        StaticOper.FillSBDWList(dt, Options, true);
        return Options.ToString();
    }
}
