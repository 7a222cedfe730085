/*
 * Shows one page of teacher patrol records, filtered by term, censor and a date range taken from
 * the query string. Page_Load runs GetPageInfo on every request. GetPageInfo turns page and rows
 * into a row range, passes that range and the filters to the BLL paging call, binds the result to
 * the repeater and writes the page navigation. bindCensor and bindTerm build option markup for the
 * page's filter drop-downs, keeping the requested value selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PS_BLL;
using Train_DBUtility;
using Jayrock.Json;
using Train_Common;

/// <summary>
/// 功能描述：上课记录
/// 创建日期：2013/5/8 15:50:02
/// </summary>
public partial class sys_Statistics_TeacherPatrolRecord : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.GetPageInfo();
    }
    /// <summary>
    /// Returns option markup for the inline page, keeping the current "censor" value selected.
    /// </summary>
    public string bindCensor()
    {
        N25175_Censor_BLL bll = new N25175_Censor_BLL();
        DataTable dt = bll.GetOption();
        System.Text.StringBuilder Options = new System.Text.StringBuilder();
        StaticOper.FillSBDWList(dt, Options, true,Request["censor"]);
        return Options.ToString();
    }
    //学期
    public string bindTerm()
    {
        N25175_Term_BLL bll = new N25175_Term_BLL();
        DataTable dt = bll.GetOption();
        System.Text.StringBuilder Options = new System.Text.StringBuilder();
        StaticOper.FillSBDWList(dt, Options, true, Request["term"]);
        return Options.ToString();
    }




    /// <summary>
    /// 统计教师被巡课信息
    /// </summary>
    private void GetPageInfo()
    {

        int page = 1;
        int rows = 14;
        if (Request["page"] != null)
            int.TryParse(Request["page"], out page);
        if (Request["rows"] != null)
            int.TryParse(Request["rows"], out rows);

        N25175_PatrolRecord_BLL bll = new N25175_PatrolRecord_BLL();

        int total = 0;
        // The range is 1-based and inclusive, so page 2 with 14 rows asks for rows 15 to 28.
        int fromNum = page == 1 ? 1 : (page - 1) * rows + 1;
        int toNum = fromNum == 1 ? rows : fromNum + rows - 1;

        DataTable dt = null;

        //查询条件：Term学期，censor巡查员，startTime/endTime巡课日期
        Guid term = Guid.Empty;
        // A missing filter leaves Guid.Empty, which the BLL receives as it is, while a malformed
        // id makes the Guid constructor throw without being caught.
        if (!string.IsNullOrEmpty(Request["term"]))
            term = new Guid(Request["term"].ToString().Trim());
        Guid censor = Guid.Empty;
        if (!string.IsNullOrEmpty(Request["censor"]))
            censor = new Guid(Request["censor"].ToString().Trim());

        // A missing date stays at DateTime.MinValue, and text that DateTime.Parse cannot read
        // throws.
        DateTime startTime = DateTime.MinValue;
        if (!string.IsNullOrEmpty(Request["start"]))
            startTime = DateTime.Parse(Request["start"].ToString().Trim());
        DateTime endTime = DateTime.MinValue;
        if (!string.IsNullOrEmpty(Request["end"]))
            endTime = DateTime.Parse(Request["end"].ToString().Trim());

        dt = bll.PageingTeacherPatrolRecord(fromNum, toNum, term, censor, startTime, endTime, ref total);

        rptData.DataSource = dt;
        rptData.DataBind();

        StaticOper.markPageNav(this.Page, litPage, total, page, rows, 4, 5);
    }
}
