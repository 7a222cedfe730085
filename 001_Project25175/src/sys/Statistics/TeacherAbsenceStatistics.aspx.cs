/*
 * Builds a per-teacher absence count table for a date range, which defaults to the current month.
 * The BLL returns rows of teacher, cause code (pr_truancyCauses) and a count (zg). Distinct
 * teacher rows become the output rows, and the zg values are summed per teacher index and cause in
 * nested dictionaries. Those sums fill columns tc_0..tc_8 and the total tc, and the table view is
 * sorted by total descending. When "excal" is given, the columns are renamed to display labels and
 * exported before the table is bound to the repeater. startStr and endStr then expose the range
 * used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jayrock.Json;
using Train_Common;
using Train_DBUtility;
using PS_BLL;
using PS_Model;

using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 功能描述：老师考勤统计
/// 创建日期：2014/5/24 10:00:04
/// </summary>
public partial class sys_Statistics_TeacherAbsenceStatistics : System.Web.UI.Page
{
    /// <summary>
    /// Set at the end of Page_Load to the range actually used, as yyyy-MM-dd text.
    /// </summary>
    public string startStr = string.Empty;
    public string endStr = string.Empty;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MinValue;
            // Both bounds must be supplied; if either is missing or fails to parse, the check
            // below replaces both with the current month.
            if (!string.IsNullOrEmpty(Request["start"]) && !string.IsNullOrEmpty(Request["end"]))
            {
                DateTime.TryParse(Request["start"], out start);
                DateTime.TryParse(Request["end"], out end);
            }

            if (start == DateTime.MinValue || end == DateTime.MinValue)
            {
                DateTime dtNow = DateTime.Now;
                // For a current date of 2014-05-24 this gives start 2014-05-01, and end =
                // 2014-06-01 minus one day = 2014-05-31.
                start = new DateTime(dtNow.Year, dtNow.Month ,1);
                end = start.AddMonths(1).AddDays(-1);
            }

            N25175_Teacher_BLL bll = new N25175_Teacher_BLL();
            DataTable dtUnOrganized = bll.GetTeacherOngoingStatistics(start , end);

            //统计时间范围
            litTitle.Text = string.Format("统计日期：{0} 至 {1}", start.ToString("yyyy-MM-dd") , end.ToString("yyyy-MM-dd"));

            //待统计数据列表
            DataTable dtList = new DataTable();
            dtList.Columns.Add("t_id", typeof(Guid));
            dtList.Columns.Add("t_index", typeof(int));
            dtList.Columns.Add("t_name");
            dtList.Columns.Add("tc", typeof(int));
            dtList.Columns.Add("tc_0", typeof(int));
            dtList.Columns.Add("tc_5", typeof(int));
            dtList.Columns.Add("tc_3", typeof(int));
            dtList.Columns.Add("tc_4", typeof(int));
            dtList.Columns.Add("tc_2", typeof(int));
            dtList.Columns.Add("tc_1", typeof(int));
            dtList.Columns.Add("tc_6", typeof(int));
            dtList.Columns.Add("tc_7", typeof(int));
            dtList.Columns.Add("tc_8", typeof(int));

            //创建教师数据行
            DataView dv = dtUnOrganized.DefaultView;
            // ToTable with true keeps distinct combinations of t_id, t_index and t_name, giving
            // one row per teacher from the detail rows.
            DataTable dtTeacher = dv.ToTable(true, new string[]
            {
                "t_id","t_index","t_name"
            });

            DataRow row;
            foreach (DataRow dr in dtTeacher.Rows)
            {
                row = dtList.NewRow();

                row["t_id"] = dr["t_id"];
                row["t_index"] = dr["t_index"];
                row["t_name"] = dr["t_name"];
                dtList.Rows.Add(row);
            }

            //统计出勤数据
            Dictionary<int,Dictionary<int, int>> dicTeacher = new Dictionary<int, Dictionary<int, int>>();//使用字典容器来统计数据

            // Outer key is t_index and inner key is the cause code; each detail row adds its zg to
            // that pair.
            foreach (DataRow dr in dtUnOrganized.Rows)
            {
                int t_index = (int)dr["t_index"];
                Dictionary<int, int> dicFlag;
                if (dicTeacher.Keys.Contains(t_index))
                    dicFlag = dicTeacher[t_index];
                else
                {
                    dicFlag = new Dictionary<int, int>();
                    dicTeacher.Add(t_index, dicFlag);
                }

                int pr_truancyCauses = (int)dr["pr_truancyCauses"];
                int zg = (int)dr["zg"];
                // Rows for the same teacher of (cause 3, zg 2) and (cause 3, zg 1) leave 3 under
                // key 3.
                if (dicFlag.Keys.Contains(pr_truancyCauses))
                    dicFlag[pr_truancyCauses] = dicFlag[pr_truancyCauses] + zg;
                else
                    dicFlag.Add(pr_truancyCauses, zg);

            }

            //统计列校赋值
            foreach (DataRow dr in dtList.Rows)
            {
                int t_index = (int)dr["t_index"];
                // Every teacher row came from dtUnOrganized, so its t_index was added to
                // dicTeacher in the loop above and this lookup finds it.
                Dictionary<int, int> dicFlag = dicTeacher[t_index];

                decimal tc = 0;
                // Causes with no rows for this teacher count as 0 through GetTcCount.
                int tc_0 = GetTcCount(dicFlag, 0); 
                int tc_1 = GetTcCount(dicFlag, 1);
                int tc_2 = GetTcCount(dicFlag, 2);
                int tc_3 = GetTcCount(dicFlag, 3);
                int tc_4 = GetTcCount(dicFlag, 4);
                int tc_5 = GetTcCount(dicFlag, 5);
                int tc_6 = GetTcCount(dicFlag, 6);
                int tc_7 = GetTcCount(dicFlag, 7);
                int tc_8 = GetTcCount(dicFlag, 8);

                // The total is the sum of all nine cause counts: 2 lates and 1 leave with nothing
                // else give tc = 3.
                tc = tc_0 + tc_1 + tc_2 + tc_3 + tc_4 + tc_5 + tc_6 + tc_7 + tc_8;

                dr["tc_0"] = tc_0;
                dr["tc_1"] = tc_1;
                dr["tc_2"] = tc_2;
                dr["tc_3"] = tc_3;
                dr["tc_4"] = tc_4;
                dr["tc_5"] = tc_5;
                dr["tc_6"] = tc_6;
                dr["tc_7"] = tc_7;
                dr["tc_8"] = tc_8;
                dr["tc"] = tc;

            }

            // The sort is set on DefaultView, which a DataTable data source exposes when bound, so
            // the repeater lists teachers with the most absences first.
            dtList.DefaultView.Sort = "tc desc";

            //excel导出
            if (!string.IsNullOrEmpty(Request["excal"]))
            {
                // Each numbered count column gets the label of its cause code; the column order
                // added earlier, not the code order, decides the sheet's column order.
                dtList.Columns["t_name"].ColumnName = "教师名称";
                dtList.Columns["tc"].ColumnName = "缺课总计";
                dtList.Columns["tc_0"].ColumnName = "未知";
                dtList.Columns["tc_5"].ColumnName = "迟到";
                dtList.Columns["tc_3"].ColumnName = "旷课";
                dtList.Columns["tc_4"].ColumnName = "早退";
                dtList.Columns["tc_2"].ColumnName = "请假";
                dtList.Columns["tc_1"].ColumnName = "开会";
                dtList.Columns["tc_6"].ColumnName = "出差";
                dtList.Columns["tc_7"].ColumnName = "公务";
                dtList.Columns["tc_8"].ColumnName = "其他";
                // Removing index 0 twice drops t_id and then t_index, which has moved to index 0,
                // leaving the name and count columns for export.
                dtList.Columns.RemoveAt(0);
                dtList.Columns.RemoveAt(0);

                NewNPOI.ExportDataTableToExcel(dtList, string.Format("{0}-{1}.xls", start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd")), "教师缺课情况");
            }
            rptTeacher.DataSource = dtList;
            rptTeacher.DataBind();
            startStr = start.ToString("yyyy-MM-dd");
            endStr = end.ToString("yyyy-MM-dd");
            
        }
    }
    public int GetTcCount(Dictionary<int, int> tcdic,int key)
    {
        int tccount = 0;
        // Keys that are absent give 0, so a teacher with no rows for a cause shows 0 instead of
        // throwing.
        if (tcdic.Keys.Contains(key))
            tccount = tcdic[key];
        return tccount;
    }
}
