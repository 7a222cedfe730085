/*
 * Lists school years in pages and handles delete requests sent to the same page. A "did" or
 * "dlist" query value triggers a delete that writes a JSON result and ends the response, so paging
 * runs only for plain list requests. For paging, separate builders produce the column, table,
 * filter and sort parts, which are passed to Pageing with a 1-based inclusive row range; the
 * result is bound to the repeater with a page navigation block.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Train_DBUtility;
using System.Data;
using Jayrock.Json;
using PS_BLL;
using PS_Model;
using PS_DAL;
using Train_Common;

public partial class sys_Setting_SchoolYear_SchoolYear : System.Web.UI.Page
{
    /// <summary>
    /// 允许排序的列
    /// </summary>
    private static readonly string[] SortColumns = { "id", "y_index", "y_name", "y_cdate", "y_udate" };

    #region 属性
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion

    #region 事件
    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Each delete ends with Response.End, which stops the request. The list is therefore never
        // rendered for a delete call.
        if (Request["did"] != null && Request["did"].ToString() != string.Empty)
            Delete(Request["did"].ToString());
        if (Request["dlist"] != null && Request["dlist"].ToString() != string.Empty)
            Delete(Request["dlist"].ToString().Split(','));
        GetPageInfo();
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="did"></param>
    private void Delete(string did)
    {
        N25175_SchoolYear_BLL bll = new N25175_SchoolYear_BLL();
        JsonObject info = new JsonObject();
        try
        {
            // A "did" that is not GUID text makes the Guid constructor throw; the catch below
            // reports that as a failed delete.
            if (bll.Delete(new Guid(did)))
            {
                info.Accumulate("state", 1);//成功
                info.Accumulate("data", "已成功删除该项！");
            }
            else
            {
                info.Accumulate("state", -1);//失败
                info.Accumulate("data", "失败！删除操作失败，该项可能已被删除，请刷新！");
            }
        }
        catch (Exception)
        {
            info.Accumulate("state", -1);
            info.Accumulate("data", "删除失败！是否存在关联信息");
        }
        Response.Write(info);
        Response.End();
    }
    /// <summary>
    /// 批量删除
    /// </summary>
    /// <param name="list"></param>
    private void Delete(string[] list)
    {
        N25175_SchoolYear_BLL bll = new N25175_SchoolYear_BLL();
        JsonObject info = new JsonObject();
        // The batch path has no try block and always reports state 1, with the count the business
        // layer returns.
        int count = bll.Delete(list);
        info.Accumulate("state", 1);
        info.Accumulate("data", string.Format("共删除{0}项！", count));
        Response.Write(info);
        Response.End();
    }
    /// <summary>
    /// 取分页信息
    /// </summary>
    private void GetPageInfo()
    {
        int page = 1;
        int rows = 14;
        // Without query values the page is 1 and shows 14 rows.
        if (Request["page"] != null) int.TryParse(Request["page"], out page);
        if (Request["rows"] != null) int.TryParse(Request["rows"], out rows);//每页显示行数
        N25175_SchoolYear_BLL bll = new N25175_SchoolYear_BLL();
        SqlColumn columns = BuilderColumn();
        SqlFrom from = BuilderFrom();
        SqlWhere where = BuilderWhere();
        SqlOrder order = BuilderOrder();
        int count = 0;
        // The row range is 1-based and inclusive. For example, page 3 with 14 rows gives start 29
        // and end 42, and page 1 gives 1 to 14. Pageing also fills count with the total number of
        // matching rows for the navigation.
        int start = page == 1 ? 1 : (((page - 1) * rows) + 1);
        int end = start == 1 ? rows : (start + rows - 1);
        DataTable dt = bll.Pageing(columns.ToColumn(), from.ToFrom(), where.ToWhere(), order.ToOrder(), where.ToParameter(), start, end, ref count);
        this.rptData.DataSource = dt;
        this.rptData.DataBind();
        StaticOper.markPageNav(this.Page, litPage, count, page, rows, 4, 5);//初始化当前页
    }
    /// <summary>
    /// 创建查询列信息
    /// </summary>
    /// <returns></returns>
    private SqlColumn BuilderColumn()
    {
        SqlColumn columns = new SqlColumn();
        // y_id is returned under the alias "id", and that alias is the name the sort whitelist
        // accepts.
        columns.Add("y_id", "id");
        columns.Add("y_index");
        columns.Add("y_name");
        columns.Add("y_cdate");
        columns.Add("y_udate");
        return columns;
    }
    /// <summary>
    /// 创建表名
    /// </summary>
    /// <returns></returns>
    private SqlFrom BuilderFrom()
    {
		return new SqlFrom(N25175_SchoolYear_DAL.TableName);
    }
    /// <summary>
    /// 创建过滤条件
    /// </summary>
    /// <returns></returns>
    private SqlWhere BuilderWhere()
    {
        SqlWhere where = new SqlWhere();
        if (NotEmptyAndNull(Request["name"]))
           where.Add("y_name", Request["name"].ToString(), OperType.Like, false);
        return where;
    }

    /// <summary>
    /// Returns false for null and for text that is empty or only whitespace.
    /// </summary>
    private bool NotEmptyAndNull(object value)
    {
        if (value != null)
            return value.ToString().Trim() != string.Empty;
        return false;
    }
    /// <summary>
    /// 创建排序字段
    /// </summary>
    /// <returns></returns>
    private SqlOrder BuilderOrder()
    {
        SqlOrder order = new SqlOrder();
        // A client sort is used only when both sort and order are present and the column is in
        // SortColumns. y_index ascending then breaks ties. Otherwise the list is ordered by
        // y_index descending, since the second argument is the descending flag.
        if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty && SortColumns.Contains(Request["sort"].ToString()))
        {
            string sort = Request["sort"].ToString();
            bool desc = Request["order"].ToString().ToLower() == "desc" ? true : false;
            order.Add(sort, desc);
            order.Add("y_index", false);
        }
        else
        {
            order.Add("y_index", true);
        }
        return order;
    }
    #endregion
}
