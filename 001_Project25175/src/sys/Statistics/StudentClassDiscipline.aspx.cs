/*
 * Shows class-discipline records for students over an optional date range, either paged or, when
 * "excel" is present, exported to an .xls file. Both paths read "start" and "end" with
 * DateTime.MinValue meaning "no bound". The list path also writes the chosen range into a title
 * literal. The data comes from the Lesson BLL in both cases.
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
/// 功能描述：查看课堂违纪，使用聚合查询
/// 创建日期：2013/4/18 11:26:49
/// </summary>
public partial class sys_Statistics_StudentClassDiscipline : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["excel"] != null)//导出excel
            {
                // Missing or unparsable dates stay DateTime.MinValue, which the BLL and the export
                // file name treat as an unset bound.
                DateTime start = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["start"]))
                    DateTime.TryParse(Request["start"], out start);
                DateTime end = DateTime.MinValue;
                if (!string.IsNullOrEmpty(Request["end"]))
                    DateTime.TryParse(Request["end"], out end);
                N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
                DataTable dt = bll.GetStudentClassDisciplineExcel(start , end);
                //excel基本处理
                NewNPOI.ExportDataTableToExcel(dt,string.Format("{0}{1}{2}.xls", start != DateTime.MinValue ? start.ToString("yyyy-MM-dd 至") : string.Empty, end != DateTime.MinValue ? end.ToString("yyyy-MM-dd") : string.Empty,"学生课堂违纪"), "学生课堂违纪");
            }
            else
            {
                // Defaults are page 1 with 14 rows. A parameter that is present but fails to parse
                // becomes 0.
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
                // The page and size go straight to the BLL, which reports the overall row count
                // through total for the navigator.
                DataTable dt = bll.GetStudentClassDiscipline(start, end, page, rows, ref total);
                rptLesson.DataSource = dt;
                rptLesson.DataBind();
                StaticOper.markPageNav(this.Page, litPage, total, page, rows, 4, 5);
                // The title is set only when at least one bound was given: start 2013-04-01 alone
                // gives "2013-04-01 至 ", and both bounds give "2013-04-01 至 2013-04-30".
                if (start != DateTime.MinValue || end != DateTime.MinValue)
                    litTitle.Text = string.Format("{0} {1}", start != DateTime.MinValue ? start.ToString("yyyy-MM-dd 至") : string.Empty, end != DateTime.MinValue ? end.ToString("yyyy-MM-dd") : string.Empty);
            }
        }
    }
}
