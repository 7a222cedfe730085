/*
 * Counts and fetches pages of rows for SQL built from caller-supplied column, FROM, WHERE and
 * ORDER text, such as the output of SqlColumn, SqlFrom, SqlWhere and SqlOrder. The WHERE text
 * arrives without its keyword, which is added only when the text is non-empty, and its values come
 * in through the param array. Counting and paging are separate queries that can share one param
 * array, because SQLServerHelper clears parameters after each run. CursorPageInfo instead loads
 * the whole result and slices it in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Train_DBUtility
{
    /// <summary>
    /// 分页处理，各数据访问类的基类
    /// </summary>
    public class SqlPagingHandler
    {
        /// <summary>
        /// 符合条件的记录数
        /// </summary>
        public int RowNumberPageingCount(string connectionString, string where, string from, SqlParameter[] param)
        {
            // With where "t_name LIKE @where0" and from "T", this gives "Select Count(*) From T
            // Where t_name LIKE @where0"; with an empty where, the keyword is dropped.
            string sql = string.Format("Select Count(*) From {0} {1} {2}", from, where != string.Empty ? "Where" : string.Empty, where);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(connectionString, CommandType.Text, sql, param));
        }

        /// <summary>
        /// ROW_NUMBER 分页，取第 start 至 end 行（从 1 开始，含两端）；排序可使用栏位别名
        /// </summary>
        public DataTable RowNumberPaging(string connectionString, string column, string from, string where, string order, SqlParameter[] param, int start, int end)
        {
            // The inner query applies the column list, aliases included, first, so the ROW_NUMBER
            // window's ORDER BY can use those aliases. With 10 rows per page, page 2 is start 11,
            // end 20.
            string sql = string.Format("Select * From (Select *, ROW_NUMBER() OVER (ORDER BY {3}) AS RowNumber From (Select {0} From {1} {2} {4}) AS PageSource) AS PageRows Where RowNumber Between @PageStart And @PageEnd Order By RowNumber",
                column, from, where != string.Empty ? "Where" : string.Empty, order, where);
            // Copying into a new list leaves the caller's array unchanged while the two paging
            // parameters are appended.
            List<SqlParameter> list = new List<SqlParameter>();
            if (param != null)
                list.AddRange(param);
            list.Add(new SqlParameter("@PageStart", SqlDbType.Int) { Value = start });
            list.Add(new SqlParameter("@PageEnd", SqlDbType.Int) { Value = end });
            return SQLServerHelper.DataTable(connectionString, CommandType.Text, sql, list.ToArray());
        }

        /// <summary>
        /// 取 execSql 结果中的一页
        /// </summary>
        public DataTable CursorPageInfo(string connectionString, string execSql, int pageIndex, int pageSize, out int pageCount, out int recordCount)
        {
            DataTable all = SQLServerHelper.DataTable(connectionString, CommandType.Text, execSql);
            recordCount = all.Rows.Count;
            // Ceiling division: 25 records at 10 per page give (25 + 9) / 10 = 3 pages; pageSize
            // must be non-zero.
            pageCount = (recordCount + pageSize - 1) / pageSize;
            DataTable page = all.Clone();
            // pageIndex counts from 1, so page 3 in the example copies rows 20 to 24. An index
            // past the end yields an empty table with the columns from Clone.
            for (int i = (pageIndex - 1) * pageSize; i < recordCount && i < pageIndex * pageSize; i++)
                page.ImportRow(all.Rows[i]);
            return page;
        }
    }
}
