/*
 * Serves the term list. A request carrying "did" deletes one term and one carrying "dlist" deletes
 * several; each writes a JSON object with "state" and "data" and then calls Response.End, which
 * stops the request before the listing is built. Any other request builds a paged query and binds
 * the result to a repeater with a page navigator. The query comes from four builders: the column
 * list, the term-to-school-year join, filters from the request, and an ordering checked against
 * SortColumns.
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
using PS_DAL;
using PS_BLL;
/// <summary>
/// 功能描述：学期管理
/// 创建日期：2013/3/21 13:34:48
/// </summary>
public partial class sys_Setting_Term_Term : System.Web.UI.Page
{
    /// <summary>
    /// Whitelist of names accepted from the "sort" parameter; a sort value not in this list is
    /// ignored and the default tr_index ordering is used.
    /// </summary>
    private static readonly string[] SortColumns = { "id", "tr_id", "tr_index", "tr_year", "y_name", "tr_name", "tr_cdate", "tr_udate" };

    protected void Page_Load(object sender, EventArgs e)
    {
        // Delete ends the response, so when both "did" and "dlist" are sent only the single delete
        // runs, and no listing is rendered after a delete.
        if (Request["did"] != null && Request["did"].ToString() != string.Empty)
            Delete(Request["did"].ToString());
        if (Request["dlist"] != null && Request["dlist"].ToString() != string.Empty)
            Delete(Request["dlist"].ToString().Split(','));

        this.GetPageInfo();
    }

    private void Delete(string did)
    {
        N25175_Term_BLL bll = new N25175_Term_BLL();
        JsonObject jsonObject = new JsonObject();

        try
        {
            // new Guid throws FormatException for text that is not a Guid; that lands in the catch
            // below and is reported the same way as a failure caused by related records.
            if (bll.Delete(new Guid(did)))
            {
                jsonObject.Accumulate("state", 1);
                jsonObject.Accumulate("data", "已成功删除该项！");
            }
            else
            {
                jsonObject.Accumulate("state", -1);
                jsonObject.Accumulate("data", "失败！删除操作失败，该项可能已被删除，请刷新！");
            }
        }
        catch (Exception)
        {
            jsonObject.Accumulate("state", -1);
            jsonObject.Accumulate("data", "删除失败！是否存在关联信息");
        }
        Response.Write(jsonObject);
        Response.End();
    }

    private void Delete(string[] list)
    {
        N25175_Term_BLL bll = new N25175_Term_BLL();
        JsonObject jsonObject = new JsonObject();
        // The count is whatever the BLL reports as deleted; state is 1 even when it is 0. There is
        // no try here, so an exception from the BLL is not turned into JSON.
        int count = bll.Delete(list);
        jsonObject.Accumulate("state", 1);
        jsonObject.Accumulate("data", string.Format("共删除{0}项！", count));
        Response.Write(jsonObject);
        Response.End();
    }

    private void GetPageInfo()
    {
        // Defaults are page 1 with 14 rows. If a parameter is present but does not parse, TryParse
        // sets it to 0 rather than keeping the default.
        int page = 1;
        int rows = 14;
        if (Request["page"] != null)
            int.TryParse(Request["page"], out page);
        if (Request["rows"] != null)
            int.TryParse(Request["rows"], out rows);

        N25175_Term_BLL bll = new N25175_Term_BLL();

        SqlColumn sc = this.BuilderColumn();
        SqlFrom sf = this.BuilderFrom();
        SqlWhere sw = this.BuilderWhere();
        SqlOrder so = this.BuilderOrder();

        int total = 0;
        // Inclusive row range for the BLL: page 1 with 14 rows gives 1..14, and page 3 with 14
        // rows gives 29..42.
        int fromNum = page == 1 ? 1 : (page - 1) * rows + 1;
        int toNum = fromNum == 1 ? rows : fromNum + rows - 1;
        DataTable dt = bll.Pageing(sc.ToColumn(), sf.ToFrom(), sw.ToWhere(),
            so.ToOrder(), sw.ToParameter(), fromNum, toNum, ref total);

        rptData.DataSource = dt;
        rptData.DataBind();

        StaticOper.markPageNav(this.Page, litPage, total, page, rows, 4, 5);
    }

    private SqlColumn BuilderColumn()
    {
        SqlColumn sc = new SqlColumn();

        // tr_id is selected under the alias "id", which is the "id" entry accepted in SortColumns.
        sc.Add("tr_id", "id");
        sc.Add("tr_index");
        sc.Add("tr_year");
        sc.Add("y_name");
        sc.Add("tr_name");
        sc.Add("tr_cdate");
        sc.Add("tr_udate");

        return sc;
    }

    private SqlFrom BuilderFrom()
    {
        SqlFrom sf = new SqlFrom(N25175_Term_DAL.TableName);

        // Joins each term's tr_year to the school year's y_id, which supplies the y_name column.
        sf.InnerJoin(N25175_Term_DAL.TableName, N25175_SchoolYear_DAL.TableName,
            "tr_year", "y_id");

        return sf;
    }

    private SqlWhere BuilderWhere()
    {
        SqlWhere sw = new SqlWhere();
        if (this.NotEmptyAndNull(Request["name"]))
            sw.Add("tr_name", Request["name"].ToString(), OperType.Like, false);
        if (this.NotEmptyAndNull(Request["tr_cdate"]))
            sw.Add("tr_cdate", DateTime.Parse(Request["tr_cdate"].ToString().Trim()), OperType.Equal, false);
        if (this.NotEmptyAndNull(Request["tr_udate"]))
            sw.Add("tr_udate", DateTime.Parse(Request["tr_udate"].ToString().Trim()), OperType.Equal, false);
        return sw;
    }
    
    private bool NotEmptyAndNull(object value)
    {
        // Whitespace-only values count as empty, so a blank filter field adds no condition.
        if (value != null)
            return value.ToString().Trim() != string.Empty;
        return false;
    }

    private SqlOrder BuilderOrder()
    {
        SqlOrder so = new SqlOrder();
        if (Request["sort"] != null && Request["order"] != null
            && Request["sort"].ToString() != string.Empty
            && Array.IndexOf(SortColumns, Request["sort"].ToString()) >= 0)
        {
            string name = Request["sort"].ToString();
            // The flag is true only when "order" equals "desc" in any letter case; any other value
            // gives false.
            bool type = Request["order"].ToString().ToLower() == "desc";
            so.Add(name, type);
            // tr_index is added after the chosen column to order rows that share the same sort
            // value.
            so.Add("tr_index", false);
        }
        else
            so.Add("tr_index", true);
        return so;
    }
}
