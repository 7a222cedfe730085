/*
 * Serves the course list page and its delete requests from one code-behind. A did or dlist
 * parameter deletes one or several courses, writes a JSON result and ends the response. Otherwise
 * GetPageInfo builds the columns, table, name filter and sort from the request. It converts page
 * and rows into an inclusive row range, binds the rows from the business layer to rptData and
 * renders a page navigator in litPage.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using Jayrock.Json;
using Train_DBUtility;
using Train_Common;

public partial class sys_Setting_Course_Course : System.Web.UI.Page
{
    /// <summary>
    /// 可排序字段
    /// </summary>
    private static readonly string[] SortColumns = { "id", "ce_id", "ce_index", "ce_name", "ce_cdate", "ce_udate" };

    protected void Page_Load(object sender, EventArgs e)
    {

        #region 删除
        // A non-empty did wins: Delete ends the response, so the dlist check and the listing do
        // not run for that request.
        if (Request["did"] != null && Request["did"].ToString() != string.Empty)
            Delete(Request["did"].ToString());
        // dlist is split on commas with no trimming, so spaces and empty items reach the batch
        // delete as they are.
        if (Request["dlist"] != null && Request["dlist"].ToString() != string.Empty)
            Delete(Request["dlist"].ToString().Split(','));
        #endregion

        #region 列表
        GetPageInfo();
        #endregion
    }

    #region  删除
    /// <summary>
    /// 删除单条记录
    /// </summary>
    /// <param name="did"></param>
    private void Delete(string did)
    {
        PS_BLL.N25175_Course_BLL bll = new PS_BLL.N25175_Course_BLL();
        JsonObject json = new JsonObject();
        // A malformed did throws in the Guid constructor and gets the same related-data message as
        // a database error.
        try
        {
            // A false result without an exception means nothing was deleted for that id.
            if (bll.Delete(new Guid(did)))
            {
                json.Accumulate("state", 1);
                json.Accumulate("data", "已成功删除该项！");
            }
            else
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "失败！删除操作失败，该项可能已被删除，请刷新！");
            }
        }
        catch (Exception)
        {
            json.Accumulate("state", -1);
            json.Accumulate("data", "删除失败！是否存在关联信息");
        }
        // The reply is a JSON object with state 1 or -1 and a message in data.
        Response.Write(json);
        Response.End();
    }

    /// <summary>
    /// 批量删除记录
    /// </summary>
    /// <param name="list"></param>
    private void Delete(string[] list)
    {
        PS_BLL.N25175_Course_BLL bll = new PS_BLL.N25175_Course_BLL();

        JsonObject json = new JsonObject();
        // state is 1 whatever count the business layer returns, including 0.
        int count = bll.Delete(list);
        json.Accumulate("state", 1);
        json.Accumulate("data", string.Format("共删除{0}项！", count));
        Response.Write(json);
        Response.End();
    }
    #endregion
    #region 列表页面
    /// <summary>
    /// 列表
    /// </summary>
    private void GetPageInfo()
    {
        int pageIndex = 1;
        int pageSize = 14;
        // A failed int.TryParse leaves 0, not the default, in pageIndex or pageSize.
        if (Request["page"] != null) int.TryParse(Request["page"], out pageIndex);
        if (Request["rows"] != null) int.TryParse(Request["rows"], out pageSize);

        #region 绑定主页
        PS_BLL.N25175_Course_BLL bll = new PS_BLL.N25175_Course_BLL();
        //字段
        SqlColumn column = BuilderColumn();
        SqlFrom from = BuilderFrom();
        //条件
        SqlWhere where = BuilderWhere();
        //排序
        SqlOrder order = BuilderOrder();
        //总数
        int totalCount = 0;
        //开始索引
        int startIndex = (pageIndex == 1) ? 1 : ((pageIndex - 1) * pageSize + 1);
        //结束索引
        int endIndex = (startIndex == 1) ? pageSize : (startIndex + pageSize - 1);

        // The row range is inclusive and 1-based: page 2 with 14 rows asks for rows 15 to 28. The
        // total count is returned through totalCount for the navigator.
        DataTable dt = bll.Pageing(column.ToColumn(), from.ToFrom(), where.ToWhere(), order.ToOrder(),where.ToParameter(), startIndex, endIndex, ref totalCount);
        rptData.DataSource = dt;
        rptData.DataBind();
        StaticOper.markPageNav(Page, litPage, totalCount, pageIndex, pageSize, 4, 5);
        #endregion
    }

    /// <summary>
    /// 字段生成器
    /// </summary>
    private SqlColumn BuilderColumn()
    {
        // ce_id is added together with the name id, which SortColumns also lists.
        SqlColumn column = new SqlColumn();
        column.Add("ce_id", "id");
        column.Add("ce_index");
        column.Add("ce_name");
        column.Add("ce_cdate");
        column.Add("ce_udate");
        return column;
    }

    /// <summary>
    /// 生成From
    /// </summary>
    private SqlFrom BuilderFrom()
    {
        return new SqlFrom(PS_DAL.N25175_Course_DAL.TableName);
    }

    /// <summary>
    /// 条件
    /// </summary>
    /// <returns></returns>
    private SqlWhere BuilderWhere()
    {
        SqlWhere where = new SqlWhere();
        // The only filter is a Like comparison on ce_name, applied when name is not blank.
        if (NotEmptyAndNull(Request["name"]))
            where.Add("ce_name", Request["name"].ToString(), OperType.Like);

        return where;
    }

    /// <summary>
    /// 验证非空
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool NotEmptyAndNull(object value)
    {
        // Whitespace-only input counts as empty.
        return (value != null && value.ToString().Trim() != string.Empty);
    }

    /// <summary>
    /// 排序生成器
    /// </summary>
    /// <returns></returns>
    private SqlOrder BuilderOrder()
    {
        SqlOrder order = new SqlOrder();
        // The sort column must match a SortColumns entry exactly, case included. Any order value
        // other than desc, in any case, sorts ascending, and ce_index ascending is added as a
        // second key.
        if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty
            && Array.IndexOf(SortColumns, Request["sort"].ToString()) >= 0)
        {
            string sort = Request["sort"].ToString();
            bool desc = Request["order"].ToString().ToLower() == "desc" ? true : false;
            order.Add(sort, desc);
            order.Add("ce_index", false);
        }
        else
        {
            // With no valid sort, rows are ordered by ce_index alone, using the same true flag
            // that the branch above uses for desc.
            order.Add("ce_index", true);

        }
        return order;
    }
    #endregion
}
