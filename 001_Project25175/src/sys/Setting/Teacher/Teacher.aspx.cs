/*
 * Serves the teacher list page and its delete requests, in the same shape as the censor list. A
 * did or dlist request gets a JSON reply through N25175_Teacher_BLL, and then the response ends.
 * Otherwise GetPageInfo builds the SQL parts from the query, pages them and binds the rows to
 * rptData with a navigator. The only filter is name, matched with Like against t_name.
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

public partial class sys_Setting_Teacher_Teacher : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Delete ends the response, so the list renders only when neither did nor dlist is set.
        if (Request["did"] != null && Request["did"].ToString() != string.Empty)
            Delete(Request["did"].ToString());//删除
        if (Request["dlist"] != null && Request["dlist"].ToString() != string.Empty)//批量删除
            Delete(Request["dlist"].ToString().Split(','));
        GetPageInfo();

    }

    //删除
    private void Delete(string did)
    {
        N25175_Teacher_BLL dblogic = new N25175_Teacher_BLL();

        //Json对象初始化
        JsonObject result = new JsonObject();
        try
        {
            // A malformed did makes new Guid throw, and the catch reports it as state -1, just
            // like a failed database delete.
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
        Response.Write(result);
        Response.End();
    }

    //批量删除的情况
    private void Delete(string[] list)
    {
        N25175_Teacher_BLL dblogic = new N25175_Teacher_BLL();

        //Json对象初始化
        JsonObject result = new JsonObject();
        //调用BLL中的批量删除
        int count = dblogic.Delete(list);
        // state is always 1; count from the BLL is the only measure of rows removed, and it may be
        // 0.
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
        // A page or rows value that TryParse rejects becomes 0 rather than the default.
        int page = 1, rows = 14;
        if (Request["page"] != null)
            int.TryParse(Request["page"], out page);

        if (Request["rows"] != null)
            int.TryParse(Request["rows"], out rows);

        // Paging runs through N25175_Class_BLL.Pageing, while the FROM part names the teacher
        // table from N25175_Teacher_DAL.
        N25175_Class_BLL ClassBLL = new N25175_Class_BLL();
        //构造SQL语句的各个部分
        SqlColumn myColumn = BuilderColumn();
        SqlFrom myFrom = BuilderFrom();
        SqlWhere myWhere = BuilderWhere();
        SqlOrder myOrder = BuilderOrder();

        int totalCount = 0;//总记录数

        //计算分页器要显示的数据的行号
        int start = page == 1 ? 1 : (page - 1) * rows + 1;
        int end = start == 1 ? rows : start + rows - 1;
        DataTable dt = ClassBLL.Pageing(myColumn.ToColumn(), myFrom.ToFrom(), myWhere.ToWhere(), myOrder.ToOrder(), myWhere.ToParameter(),
            start, end, ref totalCount);
        rptData.DataSource = dt;
        rptData.DataBind();


        StaticOper.markPageNav(this.Page, litPage, totalCount, page, rows, 4, 5);
    }
    //构造字段
    private SqlColumn BuilderColumn()
    {
        SqlColumn column = new SqlColumn();
        column.Add("t_id", "id");
        column.Add("t_index");
        column.Add("t_phone");
        column.Add("t_idNumber");
        column.Add("t_name");        
        column.Add("t_cdate");
        column.Add("t_udate");
        return column;
    }
    //构造from
    private SqlFrom BuilderFrom()
    {
        return new SqlFrom(N25175_Teacher_DAL.TableName);
    }

    //构造条件字段
    private SqlWhere BuilderWhere()
    {
        SqlWhere where = new SqlWhere();
       
        // Only a non-blank name adds a condition; with none, the WHERE stays empty.
        if (NotEmptyAndNull(Request["name"]))
            where.Add("t_name", Request["name"].ToString(), OperType.Like);
      
        return where;
    }

    /// <summary>
    /// 判断一个值既不是Null，也不是空字符串
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool NotEmptyAndNull(object value)
    {
        return (value != null && value.ToString().Trim() != string.Empty);
    }

    //构造排序部分Sql语句
    private SqlOrder BuilderOrder()
    {
        //构造排序
        SqlOrder order = new SqlOrder();
        // sort is used only when it looks like a plain identifier and order is present; otherwise
        // the list sorts by t_index descending.
        if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty
            && System.Text.RegularExpressions.Regex.IsMatch(Request["sort"].ToString(), "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
            string sort = Request["sort"].ToString();
            bool isDesc = Request["order"].ToString().ToLower() == "desc" ? true : false;
            order.Add(sort, isDesc);
            // t_index ascending orders rows that tie on the chosen column.
            order.Add("t_index", false);
        }
        else order.Add("t_index", true);
        return order;
    }
}
