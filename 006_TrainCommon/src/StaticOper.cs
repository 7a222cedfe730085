/*
 * Helpers for Web Forms pages: alert messages, a pager written into a Literal, and drop-down lists
 * or option markup filled from a DataTable whose first column is the value and second column the
 * text.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Train_Common
{
    /// <summary>
    /// 页面常用操作
    /// </summary>
    public static class StaticOper
    {
        /// <summary>
        /// 弹出提示
        /// </summary>
        public static void MessagePop(Page page, string msg)
        {
            MessageBox.Show(page, msg);
        }

        /// <summary>
        /// 分页导航：保留当前查询参数，只改变 page
        /// </summary>
        /// <param name="before">当前页之前显示的页码数</param>
        /// <param name="after">当前页之后显示的页码数</param>
        public static void markPageNav(Page page, Literal lit, int total, int pageIndex, int pageSize, int before, int after)
        {
            // Ceiling division that treats pageSize as at least 1 and gives at least one page: 25
            // rows at 10 per page give 3 pages, and 0 rows give 1.
            int pageCount = Math.Max(1, (total + Math.Max(pageSize, 1) - 1) / Math.Max(pageSize, 1));
            // The current query string is parsed once and reused for every link, so filters such
            // as name or sort carry over.
            NameValueCollection query = HttpUtility.ParseQueryString(page.Request.Url.Query);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<div class='pager'>共{0}条 第{1}/{2}页 ", total, pageIndex, pageCount);
            AppendLink(sb, page, query, 1, "首页", pageIndex > 1);
            AppendLink(sb, page, query, pageIndex - 1, "上一页", pageIndex > 1);
            // The numbered window is clamped to 1..pageCount: with pageIndex 5, before 2, after 2
            // and pageCount 6, it shows pages 3 to 6.
            for (int i = Math.Max(1, pageIndex - before); i <= Math.Min(pageCount, pageIndex + after); i++)
                AppendLink(sb, page, query, i, i.ToString(), i != pageIndex);
            AppendLink(sb, page, query, pageIndex + 1, "下一页", pageIndex < pageCount);
            AppendLink(sb, page, query, pageCount, "末页", pageIndex < pageCount);
            sb.Append("</div>");
            lit.Text = sb.ToString();
        }

        private static void AppendLink(StringBuilder sb, Page page, NameValueCollection query, int index, string text, bool enabled)
        {
            // Disabled entries, such as the current page or first and previous on page 1, render
            // as plain spans with no link.
            if (!enabled)
            {
                sb.AppendFormat("<span>{0}</span> ", text);
                return;
            }
            // Each call overwrites page in the shared collection before serialising it, so earlier
            // links keep their own value.
            query["page"] = index.ToString();
            // The collection from ParseQueryString serialises URL-encoded and is then
            // attribute-encoded for the href; text is inserted as given.
            sb.AppendFormat("<a href='{0}?{1}'>{2}</a> ", page.Request.Url.AbsolutePath, HttpUtility.HtmlAttributeEncode(query.ToString()), text);
        }

        /// <summary>
        /// 以数据表第一列为值、第二列为文本填充下拉框
        /// </summary>
        public static void FillDwList(DataTable dt, DropDownList ddl, bool withEmptyItem)
        {
            ddl.Items.Clear();
            if (withEmptyItem)
                ddl.Items.Add(new ListItem("--请选择--", string.Empty));
            // Columns are read by position, so the query's column order decides which is the value
            // and which is the text.
            foreach (DataRow dr in dt.Rows)
                ddl.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
        }

        /// <summary>
        /// 以数据表第一列为值、第二列为文本生成 option 标记
        /// </summary>
        public static void FillSBDWList(DataTable dt, StringBuilder sb, bool withEmptyItem, string selected = null)
        {
            if (withEmptyItem)
                sb.Append("<option value=''>--请选择--</option>");
            foreach (DataRow dr in dt.Rows)
            {
                string value = dr[0].ToString();
                // Selection ignores case, so a Guid in different letter case still matches; the
                // value and the text are both HTML-encoded.
                sb.AppendFormat("<option value='{0}'{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(value),
                    string.Equals(value, selected, StringComparison.OrdinalIgnoreCase) ? " selected='selected'" : string.Empty,
                    HttpUtility.HtmlEncode(dr[1].ToString()));
            }
        }
    }
}
