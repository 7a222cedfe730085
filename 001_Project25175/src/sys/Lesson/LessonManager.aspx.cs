/*
 * Admin timetable page that shows lessons for a date range as one wide HTML table built in code.
 * Page_Load first answers two AJAX delete requests ("did" for a lesson, "prid" for a patrol
 * record) with a JSON state and ends the response. Otherwise it works out a start and end date
 * from the query, defaulting to today. bindLesson turns the lesson rows into a nested map of date,
 * time slot and section numbers. That map drives both the three header rows and the cell order of
 * every class row, so both must enumerate it the same way. GetXQName supplies the weekday label in
 * the date header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Train_Common;
using Jayrock.Json;
using PS_Model;
using PS_BLL;
using System.Text;
public partial class sys_Lesson_LessonManager : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region Ajax相关
            // Response.End stops the request here, so an AJAX delete never falls through to the
            // table rendering below.
            if (!string.IsNullOrEmpty(Request["did"]))
            {
                N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
                bool deleteResult = bll.Delete(new Guid(Request["did"]));
                JsonObject o = new JsonObject();
                if (deleteResult)
                    o.Accumulate("state", 1);
                else
                    o.Accumulate("state", -1);
                Response.Write(o);
                Response.End();
            }
            // Unlike the lesson delete, a failed patrol record delete also returns a "data"
            // message for the caller to show.
            if (!string.IsNullOrEmpty(Request["prid"]))
            {
                N25175_PatrolRecord_BLL bll = new N25175_PatrolRecord_BLL();
                bool deleteResult = bll.Delete(new Guid(Request["prid"]));
                JsonObject o = new JsonObject();
                if (deleteResult)
                    o.Accumulate("state", 1);
                else
                {
                    o.Accumulate("state", -1);
                    o.Accumulate("data","删除失败！");
                }
                Response.Write(o);
                Response.End();
            }
            #endregion
            // DateTime.MinValue marks a date that was not supplied or did not parse, because
            // TryParse also sets MinValue on failure.
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MinValue;
            if (!string.IsNullOrEmpty(Request["start"]) && !string.IsNullOrEmpty(Request["end"]))
            {
                string dateStart = Request["start"].ToString();
                string dateEnd = Request["end"].ToString();
                DateTime.TryParse(dateStart, out start);
                DateTime.TryParse(dateEnd, out end);
                // With only end valid, start becomes the Monday of end's week: a Sunday end gives
                // DayOfWeek 0, treated as 7, so adddays is -6. When both dates parse and differ by
                // more than 7 days, end is cut to start plus 6.
                if (start == DateTime.MinValue && end != DateTime.MinValue)
                {
                    int dayOfWeek = (int)end.DayOfWeek;
                    dayOfWeek = dayOfWeek == 0 ? 7 : dayOfWeek;
                    int adddays = -(dayOfWeek - 1);
                    start = end.AddDays(adddays);
                }
                else if (end == DateTime.MinValue && start != DateTime.MinValue)
                {
                    // With only start valid, end becomes the Sunday of start's week: a Wednesday
                    // start gives DayOfWeek 3, so adddays is 4.
                    int dayOfWeek = (int)start.DayOfWeek;
                    dayOfWeek = dayOfWeek == 0 ? 7 : dayOfWeek;
                    int adddays = 7 - dayOfWeek;
                    end = start.AddDays(adddays);
                }
                else if (end.Subtract(start).Days > 7)
                    end = start.AddDays(6);

            }
            // This also covers a request where either query value is missing or empty, since the
            // block above is skipped then. The ToString and ToDateTime round trip drops the time
            // of day.
            if (start == DateTime.MinValue && end == DateTime.MinValue)
            {
                start = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                end = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
            }
            bindLesson(start, end);
        }
    }
    /// <summary>
    /// 绑定排课表
    /// </summary>
    public void bindLesson(DateTime start, DateTime end)
    {
        N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
        // The rows must carry the columns read below: l_sectionDate, l_timeSlot, l_section,
        // c_index, c_year, l_class, c_name, pr_index, l_id, t_name, ce_name and l_classroom.
        DataTable dtLesson = bll.GetDateLesson(start, end);

         
        StringBuilder sb = new StringBuilder();

        // With no rows, an alert linking to the import page replaces the table and the method
        // returns early.
        if (dtLesson.Rows.Count == 0)
        {
            sb.Append("<div class='alert alert-danger' role='alert'>");
            sb.Append("<span class='glyphicon glyphicon-exclamation-sign' aria-hidden='true'></span>");
            sb.Append("<span class='sr -only'>提示:</span>");
            sb.Append(string.Format("{0} 至 {1}当前并没有相应的课表信息，您可以执行<a href='/sys/Lesson/LessonImport.aspx'>导入课表</a>功能，导入课表!", start.ToString("yyyy-MM-dd"),end.ToString("yyyy-MM-dd")));
            sb.Append("</div>");
            this.litShow.Text = sb.ToString();
            return;
        }
        // Distinct date, slot and section triples; the casts below require l_sectionDate and
        // l_timeSlot to be strings and l_section to be an int.
        DataTable sectionDateTable = dtLesson.DefaultView.ToTable(true, "l_sectionDate", "l_timeSlot", "l_section");
        // Map of date to time slot to section numbers. The header loops and the per-class loops
        // both walk this same map, which keeps each body cell under its header.
        Dictionary<string, Dictionary<string, List<int>>> sectionsByDate = new Dictionary<string, Dictionary<string, List<int>>>();
        foreach (DataRow dr in sectionDateTable.Rows)
        {
            string l_sectionDate = (string)dr["l_sectionDate"];
            string l_timeSlot = (string)dr["l_timeSlot"];
            int l_section = (int)dr["l_section"];
            Dictionary<string, List<int>> sectionsBySlot = null;
            if (!sectionsByDate.Keys.Contains( l_sectionDate))
            {
                sectionsBySlot = new Dictionary<string, List<int>>();
                sectionsByDate.Add(l_sectionDate, sectionsBySlot);
            }
            else
                sectionsBySlot = sectionsByDate[l_sectionDate];
            List<int> list = null;
            if (!sectionsBySlot.Keys.Contains( l_timeSlot))
            {
                 list = new List<int>();
                sectionsBySlot.Add(l_timeSlot, list);
            }
            else
                list = sectionsBySlot[l_timeSlot];
            list.Add(l_section);
        }

        ////表头
        StringBuilder sbTableHeaderWeekData = new StringBuilder();
        StringBuilder sbTableHeaderWeekSectionData = new StringBuilder();
        StringBuilder sbTableHeaderDetailData = new StringBuilder();
        // Starts at 1 for the leading label column, then grows by one per section column.
        int tdCount = 1;
        //构造星期
        foreach (KeyValuePair<string, Dictionary<string, List<int>>> kvp in sectionsByDate)
        {
            Dictionary<string, List<int>> sectionsBySlot = kvp.Value ;
            int dayTdCount = 0;
            foreach (KeyValuePair<string, List<int>> kvp2 in sectionsBySlot)
            {
                List<int> list = kvp2.Value ;
                foreach (int s in list)
                {
                    sbTableHeaderDetailData.Append("<td>");
                    sbTableHeaderDetailData.Append(s);
                    sbTableHeaderDetailData.Append("</td>");
                }
                dayTdCount += list.Count;
                sbTableHeaderWeekSectionData.Append(string.Format("<td colspan='{0}'>",list.Count));
                sbTableHeaderWeekSectionData.Append(kvp2.Key);
                sbTableHeaderWeekSectionData.Append("</td>");
            }
            tdCount += dayTdCount;
            // A day's colspan is the total of its slots' section counts. Example: slot A with
            // sections 1 and 2 plus slot B with section 3 gives slot cells of colspan 2 and 1, a
            // day cell of colspan 3, and detail cells 1, 2 and 3.
            sbTableHeaderWeekData.Append(string.Format("<td colspan='{0}'>", dayTdCount));
            // The key is the l_sectionDate string, parsed back only to get the weekday for the
            // label.
            DateTime date = Convert.ToDateTime(kvp.Key);
            string xqName = GetXQName((int)date.DayOfWeek);
            sbTableHeaderWeekData.Append(kvp.Key);
            sbTableHeaderWeekData.Append('【');
            sbTableHeaderWeekData.Append(xqName);
            sbTableHeaderWeekData.Append('】');
            sbTableHeaderWeekData.Append("</td>");
        }
       //每个td的最小宽度为87px,
        int minWidth = tdCount * 87;
        //表格的最小宽度为1024px
        string width = minWidth < 1024 ? "1024px" : minWidth + "px";

        sb.Append(string.Format("<table class='table table-bordered table-hover' style='width:{0};min-width: 100%;max-width:none '>",width));
        sb.Append(" <thead>");

        sb.Append("<tr>");
        sb.Append(string.Format("<td colspan='{0}' style='font-size: 22px;text-align:left'>{1} 至 {2}</td>",tdCount,start.ToString("yyyy-MM-dd"),end.ToString("yyyy-MM-dd")));
        sb.Append("</tr>");

        sb.Append("<tr style='font-weight:bold'>");
        sb.Append("<td>星期</td>");
        sb.Append(sbTableHeaderWeekData.ToString());
        sb.Append("</tr>");
        sb.Append("<tr style='font-weight:bold'>");
        // The rowspan of 2 covers the section number row too, which is why that row starts
        // directly with section cells.
        sb.Append("<td rowspan='2'> 节次 / 班级 </td>");
        sb.Append(sbTableHeaderWeekSectionData.ToString());
        sb.Append("</tr>");

        sb.Append("<tr style='font-weight:bold'>");
        sb.Append(sbTableHeaderDetailData.ToString());
        sb.Append("</tr>");

        sb.Append("</thead>");
        sb.Append("<tbody id='lesson'>");

        // One row per distinct class, sorted by c_year descending and then by c_name; c_index is
        // what the cell lookup below matches on.
        DataTable classTable = dtLesson.DefaultView.ToTable(true, "c_index", "c_year", "l_class", "c_name");
        classTable.DefaultView.Sort = "c_year desc,c_name ";
        classTable = classTable.DefaultView.ToTable();
        foreach (DataRow drClass in classTable.Rows)
        {
            int classNumber = (int)drClass["c_index"];

            sb.Append("<tr>");
            sb.Append("<td class='t' >");
            sb.Append(drClass["c_name"]);
            sb.Append("</td>");
            foreach (KeyValuePair<string, Dictionary<string, List<int>>> kvp in sectionsByDate)
            {
                foreach (KeyValuePair<string, List<int>> kvp2 in kvp.Value)
                {
                    List<int> list = kvp2.Value ;
                    foreach(int s in list)
                    {
                        
                        // Argument {2} is the section and {3} is the slot, so the placeholders are
                        // filled out of argument order.
                        DataRow[] rows = dtLesson.Select(string.Format("c_index={0} AND l_sectionDate='{1}' AND l_timeSlot='{3}' AND l_section={2}", classNumber, kvp.Key, s,kvp2.Key));
                        if (rows.Length == 0)
                        {
                            sb.Append("<td class='tn'>");
                            sb.Append("</td>");
                        }
                        else
                        {
                            // Only the first matching row decides the cell id (its l_id) and
                            // whether the extra "lesson" class is added when pr_index is present.
                            if (rows[0]["pr_index"] != DBNull.Value)
                                sb.Append(string.Format("<td id='{0}' class='t lesson' >", rows[0]["l_id"]));
                            else
                                sb.Append(string.Format("<td id='{0}' class='t' >", rows[0]["l_id"]));
                            // Every matching row appends its teacher, course and classroom, so
                            // several lessons in one slot end up in the same cell.
                            foreach (DataRow dr in rows)

                                sb.Append(
                                    string.Format("{0}<br/>{1}<br/>{2}",
                                        dr["t_name"], dr["ce_name"], dr["l_classroom"])
                                    );
                            sb.Append("</td>");
                        }
                    }
                }
              
            }
            sb.Append("</tr>");
        }

        sb.Append("</tbody>");
        sb.Append("</table>");
        this.litShow.Text = sb.ToString();
    }
    /// <summary>
    /// Maps a DayOfWeek value (0 is Sunday through 6 is Saturday) to a weekday label; any other
    /// number throws.
    /// </summary>
    public string GetXQName(int week)
    {
        string xqName = string.Empty;
            switch (week)
            {
                case 1: { xqName = "周一"; } break;
                case 2: { xqName = "周二"; } break;
                case 3: { xqName = "周三"; } break;
                case 4: { xqName = "周四"; } break;
                case 5: { xqName = "周五"; } break;
                case 6: { xqName = "周六"; } break;
                case 0: { xqName = "周日"; } break;
                default:
                    throw new Exception("无效的周期(一，二，三，四，五，六，日)");
            }
            return xqName;
        }

}
