/*
 * Maps the N25175_Class table with per-column name constants and typed SqlParameter factories.
 * Insert, update, lookup, delete and free-form queries are assembled from these and run through
 * SQLServerHelper, either inside a caller's transaction or on WebConnection.ConnectionString. Add
 * and Update write only the model properties flagged as assigned, and send NULL where a property's
 * DBNull flag is set. GetMapingData turns a list of class names into a parameterised IN query that
 * returns their c_id values. GetOption lists the classes for a drop-down with the highest c_year
 * first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PS_Model;
using System.Data.SqlClient;
using Train_DBUtility;
using System.Text;

namespace PS_DAL
{
    /// <summary>
    /// The paging methods call CursorPageInfo, RowNumberPageingCount and RowNumberPaging inherited
    /// from SqlPagingHandler.
    /// </summary>
    public class N25175_Class_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Add, Update, GetModelData, isExist, DeleteWhere and GetScalar splice this name into
        /// their SQL. GetMapingData and GetOption write N25175_Class literally.
        /// </summary>
        public static string TableName = "N25175_Class";
        /// <summary>
        /// c_id
        /// </summary>
        public const string c_id = "c_id";
        /// <summary>
        /// Each parameter is named "@" plus its column constant, which matches the placeholders the
        /// builders write. The value is passed through unchanged, so Convert.DBNull stores NULL.
        /// </summary>
        public SqlParameter c_idParam(Object value)
        {
            return new SqlParameter("@c_id", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = c_id,
                Value = value
            };
        }

        /// <summary>
        /// c_index
        /// </summary>
        public const string c_index = "c_index";
        public SqlParameter c_indexParam(Object value)
        {
            return new SqlParameter("@c_index", SqlDbType.Int)
            {
                SourceColumn = c_index,
                Value = value
            };
        }

        /// <summary>
        /// c_year
        /// </summary>
        public const string c_year = "c_year";
        public SqlParameter c_yearParam(Object value)
        {
            // c_year is sent as an integer, the same as c_index, so callers must pass a value that
            // converts to Int.
            return new SqlParameter("@c_year", SqlDbType.Int)
            {
                SourceColumn = c_year,
                Value = value
            };
        }

        /// <summary>
        /// c_name
        /// </summary>
        public const string c_name = "c_name";
        public SqlParameter c_nameParam(Object value)
        {
            return new SqlParameter("@c_name", SqlDbType.NVarChar)
            {
                SourceColumn = c_name,
                Value = value
            };
        }

        /// <summary>
        /// c_cdate
        /// </summary>
        public const string c_cdate = "c_cdate";
        public SqlParameter c_cdateParam(Object value)
        {
            return new SqlParameter("@c_cdate", SqlDbType.DateTime)
            {
                SourceColumn = c_cdate,
                Value = value
            };
        }

        /// <summary>
        /// c_udate
        /// </summary>
        public const string c_udate = "c_udate";
        public SqlParameter c_udateParam(Object value)
        {
            return new SqlParameter("@c_udate", SqlDbType.DateTime)
            {
                SourceColumn = c_udate,
                Value = value
            };
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="tran">SqlTransaction</param>

        public Boolean Add(N25175_Class_Model model, SqlTransaction tran)
        {
            // Names and parameters are appended in step, so the two lists stay aligned. c_index is
            // not written here, and each assigned property sends NULL when its DBNull flag is set.
            List<SqlParameter> ParamList = new List<SqlParameter>();
            List<String> TempList = new List<string>();

            if (model.IsAssignment_c_id)
            {/*检查该属性是否赋值*/
                TempList.Add(c_id);
                ParamList.Add(c_idParam(model.DBNull_c_id ? Convert.DBNull : model.c_id));
            }

            if (model.IsAssignment_c_year)
            {/*检查该属性是否赋值*/
                TempList.Add(c_year);
                ParamList.Add(c_yearParam(model.DBNull_c_year ? Convert.DBNull : model.c_year));
            }

            if (model.IsAssignment_c_name)
            {/*检查该属性是否赋值*/
                TempList.Add(c_name);
                ParamList.Add(c_nameParam(model.DBNull_c_name ? Convert.DBNull : model.c_name));
            }

            if (model.IsAssignment_c_cdate)
            {/*检查该属性是否赋值*/
                TempList.Add(c_cdate);
                ParamList.Add(c_cdateParam(model.DBNull_c_cdate ? Convert.DBNull : model.c_cdate));
            }

            if (model.IsAssignment_c_udate)
            {/*检查该属性是否赋值*/
                TempList.Add(c_udate);
                ParamList.Add(c_udateParam(model.DBNull_c_udate ? Convert.DBNull : model.c_udate));
            }

            // Example: with c_id, c_year and c_name assigned, this yields "INSERT INTO
            // N25175_Class(c_id,c_year,c_name) VALUES (@c_id,@c_year,@c_name)".
            StringBuilder SqlString = new StringBuilder();
            SqlString.Append("INSERT INTO ");
            SqlString.Append(TableName);
            SqlString.Append('(');
            SqlString.Append(String.Join(",", TempList.ToArray()));
            SqlString.Append(") VALUES (");
            foreach (string item in TempList)
            {
                SqlString.Append('@');
                SqlString.Append(item);
                SqlString.Append(",");
            }

            // Removes the trailing comma after the last placeholder before the VALUES list is
            // closed.
            SqlString.Remove(SqlString.Length - 1, 1);
            SqlString.Append(')');

            int row = 0;
            // The insert runs inside tran when one is given, and otherwise through
            // WebConnection.ConnectionString.
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamList.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamList.ToArray());
            }

            // True when the insert affected at least one row.
            if (row > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="tran">SqlTransaction</param>

        public Boolean Update(N25175_Class_Model model, SqlTransaction tran)
        {
            // c_id never appears in the SET list. It only picks the row in the WHERE clause, using
            // model.c_id whatever its flags say.
            List<SqlParameter> ParamSet = new List<SqlParameter>();
            StringBuilder SqlString = new StringBuilder();

            SqlString.Append(string.Format("Update {0} Set ", TableName));
            if (model.IsAssignment_c_year)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", c_year));
                ParamSet.Add(c_yearParam(model.DBNull_c_year ? Convert.DBNull : model.c_year));
            }

            if (model.IsAssignment_c_name)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", c_name));
                ParamSet.Add(c_nameParam(model.DBNull_c_name ? Convert.DBNull : model.c_name));
            }

            if (model.IsAssignment_c_cdate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", c_cdate));
                ParamSet.Add(c_cdateParam(model.DBNull_c_cdate ? Convert.DBNull : model.c_cdate));
            }

            if (model.IsAssignment_c_udate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", c_udate));
                ParamSet.Add(c_udateParam(model.DBNull_c_udate ? Convert.DBNull : model.c_udate));
            }

            // Trims the last character, which is the comma after the final "col = @col," pair when
            // any property is assigned. Example: with c_year alone assigned, the text becomes
            // "Update N25175_Class Set c_year = @c_year Where c_id=@c_id  ".
            SqlString = SqlString.Length > 0 ? SqlString.Remove(SqlString.Length - 1, 1) : SqlString;
            SqlString.Append(" Where c_id=@c_id  ");
            ParamSet.Add(c_idParam(model.c_id));

            int row = 0;
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }

            // True when a row with that c_id was updated, false when no row matched.
            if (row > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取记录
        /// <param name="key">关键字</param>
        /// <param name="tran">SqlTransaction</param>
        /// </summary>

        public DataRow GetModelData(Guid key, SqlTransaction tran)
        {
            // Reads the GetAllColumn columns of the row keyed by c_id. The first row is returned,
            // or null when none matches.
            StringBuilder SqlString = new StringBuilder();
            SqlString.Append("Select ");
            SqlString.Append(GetAllColumn());
            SqlString.Append(string.Format(" From {0} ", TableName));
            SqlString.Append(string.Format(" Where {0}=@{0} ", c_id));

            DataTable dt = null;
            if (tran == null)
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), c_idParam(key));
            }
            else
            {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, SqlString.ToString(), c_idParam(key));
            }

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }

            return null;
        }

        /// <summary>
        /// 获取欄位集
        /// </summary>
        public string GetAllColumn()
        {
            // The order of this list fixes the column order of the DataRow that GetModelData
            // returns.
            return "c_id, c_index, c_year, c_name, c_cdate, c_udate";
        }

        /// <summary>
        /// 游标分页
        /// <param name="execSql">执行的Sql</param>
        /// <param name="pageindex">当前页</param>
        /// <param name="pagesize">页面大小</param>
        /// <param name="pageCount">输出参数总页数</param>
        /// <param name="recoredcount">输出参数记录数</param>
        /// </summary>
        public DataTable CursorPageingQuery(String execSql, int pageindex, int pagesize, out int pageCount, out int recoredcount)
        {
            // Delegates to the base cursor paging on the web connection, and pageCount and
            // recoredcount come back as out values.
            return CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recoredcount);
        }

        /// <summary>
        /// 分页
        /// <param name="Column">选要择的栏位</param>
        /// <param name="From">表名称,或多表关联语句</param>
        /// <param name="Where">条件 Ex: A1=@A1</param>
        /// <param name="Order">排序 Ex: A1,A2</param>
        /// <param name="param">参数</param>
        /// <param name="pageStart">开始页数</param>
        /// <param name="pageEnd">结束页数</param>
        /// <param name="count">输出参数总记录数</param>
        /// </summary>
        public DataTable Pageing(String Column, String From, String Where, String Order, SqlParameter[] param, int pageStart, int pageEnd, out int count)
        {
            // Counts matching rows first. When there are none it skips RowNumberPaging and returns
            // an empty DataTable.
            count = RowNumberPageingCount(WebConnection.ConnectionString, Where, From, param);
            if (count == 0)
            {
                return new DataTable();
            }
            DataTable dt = RowNumberPaging(WebConnection.ConnectionString, Column, From, Where, Order, param, pageStart, pageEnd);
            return dt;
        }

        /// <summary>
        /// 判断 Table 是否已有这条数据
        /// <param name="where">条件 Ex: A1=@A1</param>
        /// <param name="param">各参数</param>
        /// </summary>
        public Boolean isExist(String where, params SqlParameter[] param)
        {
            // The outer select yields a row only when the inner select matches, so a non-null
            // ExecuteScalar result means such a row exists. An empty where tests whether the table
            // has any row.
            string SqlString = string.Format("Select 1 Where Exists (Select 1 From {0} {1} {2} )", TableName, where != string.Empty ? "WHERE" : string.Empty, where);
            if (SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, SqlString, param) != null)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 删除条件数据
        /// <param name="where">条件 Ex: A1=@A1</param>
        /// <param name="tran">SqlTransaction</param>
        /// <param name="param">各参数</param>
        /// </summary>
        public int DeleteWhere(String where, SqlTransaction tran, params SqlParameter[] param)
        {
            // With an empty where no WHERE is written, so all rows are deleted. The affected row
            // count is returned.
            string SqlString = string.Format("Delete From {0} {1} {2} ", TableName, where != string.Empty ? "Where" : string.Empty, where);
            int row = 0;
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString, param);
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString, param);
            }
            return row;
        }

        /// <summary>
        /// 指定条件是否删除成功
        /// <param name="where">条件 Ex: A1=@A1</param>
        /// <param name="tran">SqlTransaction</param>
        /// <param name="param">各参数</param>
        /// </summary>
        public Boolean Delete(String where, SqlTransaction tran, params SqlParameter[] param)
        {
            // True when DeleteWhere removed at least one row.
            if (DeleteWhere(where, tran, param) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 得到單一數值
        /// <param name="column">栏位</param>
        /// <param name="where">条件 Ex: A1=@A1</param>
        /// <param name="tran">SqlTransaction</param>
        /// <param name="param">各参数</param>
        /// </summary>
        public object GetScalar(string column, string where, SqlTransaction tran, params SqlParameter[] param)
        {
            // column is spliced in as text, so it may be an expression. The result is the first
            // column of the first row.
            string SqlString = string.Format("Select {0} From {1} {2} {3} ", column, TableName, where != string.Empty ? "WHERE" : string.Empty, where);
            object value = null;

            if (tran != null)
            {
                value = SQLServerHelper.ExecuteScalar(tran, CommandType.Text, SqlString, param);
            }
            else
            {
                value = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, SqlString, param);
            }

            return value;
        }

        /// <summary>
        /// 取得資料信息
        /// <param name="Column">选要择的栏位</param>
        /// <param name="From">表名称,或多表关联语句</param>
        /// <param name="Where">条件 Ex: A1=@A1</param>
        /// <param name="Order">排序 Ex: A1,A2</param>
        /// <param name="tran">SqlTransaction</param>
        /// <param name="param">各参数</param>
        /// </summary>
        public DataTable GetData(string Column, string From, string Where, string Order, SqlTransaction tran, params SqlParameter[] param)
        {
            // From is free text, so this can query other tables or joins. WHERE and ORDER BY
            // appear only for non-empty fragments.
            string SqlString = string.Format("Select {0} From {1} {2} {3} {4} {5}  ",
                Column,
                From,
                Where != string.Empty ? "WHERE " : string.Empty,
                Where,
                Order != string.Empty ? "ORDER BY " : string.Empty,
                Order);
            DataTable dt = null;
            if (tran != null)
            {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, SqlString, param);
            }
            else
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString, param);
            }

            return dt;
        }

        public DataTable GetMapingData(List<string> classList)
        {
            // Each name gets its own parameter, numbered by how many parameters exist so far
            // (@c_name0, @c_name1, ...), which keeps the names unique. A null item is sent as an
            // empty string. Example: ["A", "B"] builds "Select c_id,c_name From N25175_Class Where
            // c_name in(@c_name0,@c_name1)".
            StringBuilder SqlString = new StringBuilder();
            List<SqlParameter> ParamList = new List<SqlParameter>();

            foreach (string item in classList)
            {
                string name = "@c_name" + ParamList.Count;
                SqlString.Append(name);
                SqlString.Append(',');
                ParamList.Add(new SqlParameter(name, SqlDbType.NVarChar) { Value = item ?? string.Empty });
            }

            // Strips the final comma. An empty classList leaves no placeholders, so the method
            // returns null without running a query.
            string Parameters = SqlString.Length > 0 ? SqlString.Remove(SqlString.Length - 1, 1).ToString() : string.Empty;

            if (Parameters == string.Empty)
                return null;

            string sql = string.Format("Select c_id,c_name From N25175_Class Where c_name in({0})", Parameters);

            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, ParamList.ToArray());
        }
        #region 取得下拉式選項
        /// <summary>
        /// 取得下拉式選項
        /// </summary>
        public DataTable GetOption()
        {
            // Returns the options sorted by c_year descending, then by c_name within each year.
            string SqlString = "Select  c_id,c_name  From N25175_Class Order by c_year desc,c_name ";
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString);
        }
        #endregion

    }
}
