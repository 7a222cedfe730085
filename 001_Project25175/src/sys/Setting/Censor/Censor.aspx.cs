/*
 * Serves the censor list page and its delete requests from one Page_Load. A request carrying did
 * or dlist gets a JSON object with state and data, and the response ends there. Any other request
 * builds column, FROM, WHERE and ORDER parts from the query values, fetches one page of rows
 * through N25175_Censor_BLL.Pageing and binds them to rptData with a page navigator. Each builder
 * reads the Request directly, and the WHERE object supplies both the condition text and its
 * parameters.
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
using PS_DAL;
using PS_Model;
using Train_Common;
using Train_DBUtility;
using Jayrock.Json;

public partial class sys_Setting_Censor_Censor : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Delete ends the response, so a did request never reaches the dlist branch or the list
        // rendering below.
        if (Request["did"] != null && Request["did"].ToString() != string.Empty)
            Delete(Request["did"].ToString());//删除
        // dlist is split on commas as sent and the raw strings go to the BLL, empties included:
        // "a,,b" gives three items.
        if (Request["dlist"] != null && Request["dlist"].ToString() != string.Empty)//批量删除
            Delete(Request["dlist"].ToString().Split(','));
        // Reached only when neither delete branch ran, because both of them end the response.
        GetPageInfo();

    }

    //删除
    private void Delete(string did)
    {
        N25175_Censor_BLL dblogic = new N25175_Censor_BLL();

        //Json对象初始化
        JsonObject result = new JsonObject();
        try
        {
            // new Guid throws on a malformed id; the catch below turns that, like any database
            // error, into the same state -1 reply.
            if (dblogic.Delete(new Guid(did)) == true)
            {
                result.Accumulate("state", 1);//删除成功
                result.Accumulate("data", "已成功删除该项！");
            }
            else
            {
                result.Accumulate("state", -1);//删除失败
                result.Accumulate("data", "失败！删除操作失败，该项可能已被删除，请刷新！");
            }
        }
        catch (Exception)
        {
            result.Accumulate("state", -1);
            result.Accumulate("data", "删除失败！是否存在关联信息");
        }
        // Written after the try so every outcome gets one JSON reply; Response.End then stops the
        // page before GetPageInfo can run.
        Response.Write(result);
        Response.End();
    }

    //批量删除的情况
    private void Delete(string[] list)
    {
        N25175_Censor_BLL dblogic = new N25175_Censor_BLL();

        //Json对象初始化
        JsonObject result = new JsonObject();
        //调用BLL中的批量删除
        int count = dblogic.Delete(list);
        // state is 1 whatever count is, even zero; count, as returned by the BLL, is the only sign
        // of how many items were deleted.
        result.Accumulate("state", 1);
        result.Accumulate("data", string.Format("共删除{0}项！", count));

        Response.Write(result);
        Response.End();
    }

    /// <summary>
    /// POST方式接收分页、排序信息，返回正确的数据显示到列表
    /// 时间：2013-6-18 
    /// </summary>
    private void GetPageInfo()
    {
        // The defaults of page 1 and 14 rows hold only when the key is absent; a present value
        // that TryParse rejects sets the variable to 0.
        int page = 1, rows = 14;
        if (Request["page"] != null)
            int.TryParse(Request["page"], out page);

        if (Request["rows"] != null)
            int.TryParse(Request["rows"], out rows);

        N25175_Censor_BLL censorBLL = new N25175_Censor_BLL();
        //构造SQL语句的各个部分
        SqlColumn myColumn = BuilderColumn();
        SqlFrom myFrom = BuilderFrom();
        SqlWhere myWhere = BuilderWhere();
        SqlOrder myOrder = BuilderOrder();

        int totalCount = 0;//总记录数

        //计算分页器要显示的数据的行号
        int start = page == 1 ? 1 : (page - 1) * rows + 1;
        int end = start == 1 ? rows : start + rows - 1;
        // totalCount is filled through ref by Pageing and then passed on to markPageNav along with
        // page and rows.
        DataTable dt = censorBLL.Pageing(myColumn.ToColumn(), myFrom.ToFrom(), myWhere.ToWhere(), myOrder.ToOrder(), myWhere.ToParameter(),
            start, end, ref totalCount);
        rptData.DataSource = dt;
        rptData.DataBind();


        StaticOper.markPageNav(this.Page, litPage, totalCount, page, rows, 4, 5);
    }
    //构造字段
    private SqlColumn BuilderColumn()
    {
        SqlColumn column = new SqlColumn();
        column.Add("cr_id", "id");
        column.Add("cr_index");
        column.Add("cr_name");
        column.Add("cr_phone");
        column.Add("cr_user");
        column.Add("cr_note");
        column.Add("cr_cancel");
        column.Add("cr_cdate");
        column.Add("cr_udate");
        return column;
    }
    //构造from
    private SqlFrom BuilderFrom()
    {
        return new SqlFrom(N25175_Censor_DAL.TableName);
    }

    //构造条件字段
    private SqlWhere BuilderWhere()
    {
        SqlWhere where = new SqlWhere();
        // Only keys with a non-blank value add a condition, so a request with no filters yields an
        // empty SqlWhere.
        if (NotEmptyAndNull(Request["cr_id"]))
            where.Add("cr_id", new Guid(Request["cr_id"].ToString().Trim()), OperType.Like);
        if (NotEmptyAndNull(Request["cr_index"]))
        {
            int index;
            if (int.TryParse(Request["cr_index"].ToString().Trim(), out index))
                where.Add("cr_index", index, OperType.Like);
        }
        // The query keys name and user map to the columns cr_name and cr_user; every other key
        // matches its column name.
        if (NotEmptyAndNull(Request["name"]))
            where.Add("cr_name", Request["name"].ToString(), OperType.Like);
        if (NotEmptyAndNull(Request["cr_phone"]))
            where.Add("cr_phone", Request["cr_phone"].ToString(), OperType.Like);
        if (NotEmptyAndNull(Request["user"]))
            where.Add("cr_user", Request["user"].ToString(), OperType.Like);
        if (NotEmptyAndNull(Request["cr_pass"]))
            where.Add("cr_pass", Request["cr_pass"].ToString(), OperType.Like);
        if (NotEmptyAndNull(Request["cr_note"]))
            where.Add("cr_note", Request["cr_note"].ToString(), OperType.Like);
        if (NotEmptyAndNull(Request["cr_cancel"]))
            where.Add("cr_cancel", Convert.ToBoolean(Request["cr_cancel"].ToString().Trim()), OperType.Like);
        if (NotEmptyAndNull(Request["cr_cdate"]))
            where.Add("cr_cdate", DateTime.Parse(Request["cr_cdate"].ToString().Trim()), OperType.Like);
        if (NotEmptyAndNull(Request["cr_udate"]))
            where.Add("cr_udate", DateTime.Parse(Request["cr_udate"].ToString().Trim()), OperType.Like);
        return where;
    }

    /// <summary>
    /// 判断一个值既不是Null，也不是空字符串
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool NotEmptyAndNull(object value)
    {
        // Trim makes whitespace-only values count as empty.
        return (value != null && value.ToString().Trim() != string.Empty);
    }

    //构造排序部分Sql语句
    private SqlOrder BuilderOrder()
    {
        //构造排序
        SqlOrder order = new SqlOrder();
        // The regex admits a letter or underscore followed by letters, digits or underscores, so
        // cr_name passes as a sort column but "cr_name desc" does not.
        if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty
            && System.Text.RegularExpressions.Regex.IsMatch(Request["sort"].ToString(), "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
            string sort = Request["sort"].ToString();
            // Any order value other than desc, compared case-insensitively, sorts ascending.
            bool isDesc = Request["order"].ToString().ToLower() == "desc" ? true : false;
            order.Add(sort, isDesc);
            // cr_index ascending breaks ties after the requested column; without a valid sort and
            // order the list falls back to cr_index descending.
            order.Add("cr_index", false);
        }
        else order.Add("cr_index", true);
        return order;
    }
}
