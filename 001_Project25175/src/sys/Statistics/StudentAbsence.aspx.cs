/*
 * Shows student attendance violations for an optional date range, either as a paged list or, when
 * "excel" is present, as an .xls download. Both paths read "start" and "end" the same way:
 * DateTime.MinValue stands for "no bound". That value is passed to the Lesson BLL and is also used
 * to decide what goes into the export file name. AttendanceToString turns an attendance code into
 * its display label.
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
using Jayrock.Json;

using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;

/// <summary>
/// 功能描述：查看学生出勤违纪
/// 创建日期：2013/4/18 11:26:49
/// </summary>
public partial class sys_Statistics_StudentAbsence : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["excel"] != null)//导出excel
            {
                // A date that is missing or fails to parse stays DateTime.MinValue, because
                // TryParse also writes MinValue on failure.
                DateTime start = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["start"]))
                    DateTime.TryParse(Request["start"], out start);
                DateTime end = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["end"]))
                    DateTime.TryParse(Request["end"], out end);

                N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
                DataTable dt = bll.GetStudentAttendanceIllegalExcel(start, end);

                // The file name is built from the bounds that are set: start 2013-04-01 and end
                // 2013-04-30 give "2013-04-01 至2013-04-30学生出勤违纪.xls", and no dates give only
                // "学生出勤违纪.xls".
                NewNPOI.ExportDataTableToExcel(dt, string.Format("{0}{1}{2}.xls", start != DateTime.MinValue ? start.ToString("yyyy-MM-dd 至") : string.Empty, end != DateTime.MinValue ? end.ToString("yyyy-MM-dd") : string.Empty, "学生出勤违纪"), "学生出勤违纪");
            }
            else
            {


                // Paging defaults are page 1 with 14 rows. A value that is present but unparsable
                // becomes 0, not the default.
                int page = 1;
                int rows = 14;
                if (Request["page"] != null)
                    int.TryParse(Request["page"], out page);
                if (Request["rows"] != null)
                    int.TryParse(Request["rows"], out rows);


                DateTime start = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["start"]))
                    DateTime.TryParse(Request["start"], out start);
                DateTime end = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["end"]))
                    DateTime.TryParse(Request["end"], out end);


                int total = 0;
                N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
                // The BLL receives the page number and size directly and returns the total row
                // count through total, which the page navigator below uses.
                DataTable dt = bll.GetStudentAttendanceIllegal(start, end, page, rows, ref total);
                rptLesson.DataSource = dt;
                rptLesson.DataBind();
                StaticOper.markPageNav(this.Page, litPage, total, page, rows, 4, 5);
            }
        }
    }
    //出勤统计
    public string AttendanceToString(int t)
    {
        // Codes not covered by the cases below return an empty string.
        string status = string.Empty;
        switch ((Attendance)t)
        {
            case Attendance.Late:
                status = "迟到";
                break;
            case Attendance.Skip:
                status = "早退";
                break;
            case Attendance.LateSkip:
                status = "早退又迟到";
                break;
            case Attendance.Normal:
                status = "正常";
                break;
        }
        return status;
    }
}
