/*
 * Reads and writes the N25175_Course table on SQL Server. Insert and update statements are built
 * with parameters and cover only the model fields marked as assigned. Other methods load one row
 * by its GUID key and run filtered select, scalar, exists, delete and paging queries. Each method
 * with a SqlTransaction argument runs on that transaction when it is non-null and otherwise on
 * WebConnection.ConnectionString. The column constants serve both as SQL identifiers and, with an
 * @ prefix, as parameter names, so the Param helpers and the generated statements must stay in
 * step.
 */
using PS_Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Train_DBUtility;

namespace PS_DAL
{
    /// <summary>
    /// Paging comes from the inherited CursorPageInfo, RowNumberPageingCount and RowNumberPaging
    /// methods of SqlPagingHandler.
    /// </summary>
    public class N25175_Course_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Most statements read this field, but GetMapingData and GetOption hard-code the table
        /// name, so changing it does not reach those two queries.
        /// </summary>
        public static string TableName = "N25175_Course" ;
        #region 字段
        /// <summary>
        /// Add turns each of these names into a placeholder by putting '@' in front, so each one
        /// must match the parameter name its Param helper uses.
        /// </summary>
        public const string ce_id = "ce_id";
        public const string ce_index = "ce_index";
        public const string ce_name = "ce_name";
        public const string ce_cdate = "ce_cdate";
        public const string ce_udate = "ce_udate";
        #endregion

        #region 参数方法
        /// <summary>
        /// Each helper fixes the parameter name, SQL type and SourceColumn, and the caller supplies
        /// only the value, which may be DBNull.
        /// </summary>
        public SqlParameter ce_idParam(object value)
        {
	        return new SqlParameter("@ce_id", System.Data.SqlDbType.UniqueIdentifier){ SourceColumn = ce_id , Value = value};
        }

        public SqlParameter ce_indexParam(object value)
        {
	        return new SqlParameter("@ce_index", System.Data.SqlDbType.Int){ SourceColumn = ce_index , Value = value};
        }

        public SqlParameter ce_nameParam(object value)
        {
	        return new SqlParameter("@ce_name", System.Data.SqlDbType.NVarChar){ SourceColumn = ce_name , Value = value};
        }

        public SqlParameter ce_cdateParam(object value)
        {
	        return new SqlParameter("@ce_cdate", System.Data.SqlDbType.DateTime){ SourceColumn = ce_cdate , Value = value};
        }

        public SqlParameter ce_udateParam(object value)
        {
	        return new SqlParameter("@ce_udate", System.Data.SqlDbType.DateTime){ SourceColumn = ce_udate , Value = value};
        }
        #endregion

        public bool Add(N25175_Course_Model model, SqlTransaction tran)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            List<string> columnList = new List<string>();
            if (model.IsAssignment_ce_id)
            {
                columnList.Add(ce_id);
                // DBNull flags send SQL NULL instead of the model value.
                paramList.Add(ce_idParam(model.DBNull_ce_id ? System.Convert.DBNull : model.ce_id));
            }

            if (model.IsAssignment_ce_name)
            {
                columnList.Add(ce_name);
                paramList.Add(ce_nameParam(model.DBNull_ce_name ? System.Convert.DBNull : model.ce_name));
            }

            if (model.IsAssignment_ce_cdate)
            {
                columnList.Add(ce_cdate);
                paramList.Add(ce_cdateParam(model.DBNull_ce_cdate ? System.Convert.DBNull : model.ce_cdate));
            }

            if (model.IsAssignment_ce_udate)
            {
                columnList.Add(ce_udate);
                paramList.Add(ce_udateParam(model.DBNull_ce_udate ? System.Convert.DBNull : model.ce_udate));
            }

            StringBuilder sqlStr = new StringBuilder();
            sqlStr.Append("INSERT INTO ");
            sqlStr.Append(TableName);
            sqlStr.Append("(");
            sqlStr.Append(string.Join(",", columnList.ToArray()));
            sqlStr.Append(") VALUES (");
            // Placeholders are written in the same order as columnList, so each value lines up
            // with its column.
            foreach (var column in columnList)
            {
                sqlStr.Append('@');
                sqlStr.Append(column);
                sqlStr.Append(",");
            }
            // Drops the comma after the last placeholder.
            sqlStr.Remove(sqlStr.Length - 1, 1);
            sqlStr.Append(")");

            int result = 0;
            // With a transaction the insert joins the caller's unit of work; without one it runs
            // alone on the web connection string.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, System.Data.CommandType.Text, sqlStr.ToString(), paramList.ToArray());
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, System.Data.CommandType.Text, sqlStr.ToString(), paramList.ToArray());
            }

            if (result > 0) { return true; }

            return false;
        }


        public bool Update(N25175_Course_Model model, SqlTransaction tran)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();

            StringBuilder execSql = new StringBuilder();
            execSql.Append(string.Format("Update {0} Set ", TableName));

            if (model.IsAssignment_ce_name)
            {
                execSql.Append(string.Format("{0} = @{0},", ce_name));
                paramList.Add(ce_nameParam(model.DBNull_ce_name ? System.Convert.DBNull : model.ce_name));
            }

            if (model.IsAssignment_ce_cdate)
            {
                execSql.Append(string.Format("{0} = @{0},", ce_cdate));
                paramList.Add(ce_cdateParam(model.DBNull_ce_cdate ? System.Convert.DBNull : model.ce_cdate));
            }

            if (model.IsAssignment_ce_udate)
            {
                execSql.Append(string.Format("{0} = @{0},", ce_udate));
                paramList.Add(ce_udateParam(model.DBNull_ce_udate ? System.Convert.DBNull : model.ce_udate));
            }
            // The builder always holds the "Update ... Set " prefix, so the length test always
            // passes and the last character is removed, which drops the comma after the final
            // assignment.
            execSql = execSql.Length > 0 ? execSql.Remove(execSql.Length - 1, 1) : execSql;
            execSql.Append(" Where ce_id=@ce_id  ");
	        // The key parameter is always added from model.ce_id, whatever the ce_id assignment or
	        // DBNull flags say.
	        paramList.Add(ce_idParam(model.ce_id));
            
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, System.Data.CommandType.Text, execSql.ToString(), paramList.ToArray());
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, System.Data.CommandType.Text, execSql.ToString(), paramList.ToArray());
            }
            if (result > 0) { return true; }

            return false;
        }

        /// <summary>
        /// Selects every column listed by GetAllColumn for the given key and returns the first row,
        /// or null when no row matches.
        /// </summary>
        public System.Data.DataRow GetModelData(System.Guid key, SqlTransaction tran)
        {
            StringBuilder execSql = new StringBuilder();

            execSql.Append("Select ");
            execSql.Append(GetAllColumn());
            execSql.Append(string.Format(" From {0} ", TableName));
            execSql.Append(string.Format(" Where {0}=@{0} ", ce_id));
            System.Data.DataTable resultTb = null;
            if (tran == null)
            {
                resultTb = SQLServerHelper.DataTable(WebConnection.ConnectionString, System.Data.CommandType.Text, execSql.ToString(), ce_idParam(key));
            }
            else
            {
                resultTb = SQLServerHelper.DataTable(tran, System.Data.CommandType.Text, execSql.ToString(), ce_idParam(key));
            }

            if (resultTb.Rows.Count > 0) { return resultTb.Rows[0]; }
            return null;
        }

        /// <summary>
        /// The column order is ce_id, ce_index, ce_name, ce_cdate, ce_udate, and callers that read
        /// by index depend on it.
        /// </summary>
        public string GetAllColumn()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}", ce_id, ce_index, ce_name, ce_cdate, ce_udate);
        }

        /// <summary>
        /// The caller's full SQL text goes unchanged to CursorPageInfo on the web connection
        /// string, with no transaction option.
        /// </summary>
        public System.Data.DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount, out int recoredcount)
        {
            return CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recoredcount);
        }

        /// <summary>
        /// 分页
        /// </summary>
        public System.Data.DataTable Pageing(string Column, string From, string Where, string Order, SqlParameter[] param, int pageStart, int pageEnd, out int count)
        {
            // Counts first; when nothing matches, the method returns an empty DataTable with no
            // columns and the page query never runs.
            count = RowNumberPageingCount(WebConnection.ConnectionString, Where, From, param);
            if (count == 0) { return new System.Data.DataTable(); }

            return RowNumberPaging(WebConnection.ConnectionString, Column, From, Where, Order, param, pageStart, pageEnd);
        }


        /// <summary>
        /// 是否存在
        /// </summary>
        public bool isExist(string where, params SqlParameter[] param)
        {

            // An empty where string leaves out the WHERE keyword, so the check becomes "does the
            // table have any row". The outer Select 1 returns a row only when a match exists, so
            // the scalar is non-null only in that case.
            string execSql = string.Format("Select 1 Where Exists (Select 1 From {0} {1} {2} )", 
                TableName,(where != string.Empty ? "WHERE" : string.Empty),where);

            object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, System.Data.CommandType.Text, execSql, param);
            if (result != null)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteWhere(string where, SqlTransaction tran, params SqlParameter[] param)
        {
            // An empty where string produces a DELETE with no condition, which removes every row
            // in the table. Returns the number of rows affected.
            string execSql = string.Format("Delete From {0} {1} {2} ", TableName,(where != string.Empty ? "Where" : string.Empty), where);
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, System.Data.CommandType.Text, execSql, param);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString,System.Data.CommandType.Text,execSql,param);
            }
            return result;
        }

        public bool Delete(string where, SqlTransaction tran, params SqlParameter[] param)
        {
            // Reports success only when at least one row was removed.
            if (DeleteWhere(where, tran, param) > 0) { return true; }
            return false;
        } 

        /// <summary>
        /// Returns the first column of the first row from "Select column From table", with WHERE
        /// added only when the where string is non-empty.
        /// </summary>
        public object GetScalar(string column, string where, SqlTransaction tran, params SqlParameter[] param)
        {
            string execSql = string.Format("Select {0} From {1} {2} {3} ", 
                column,
                TableName, 
                where != string.Empty ? "WHERE" :string.Empty,
                where );

            object result = null;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteScalar(tran,System.Data.CommandType.Text,execSql,param);
            }
            else
            {
                result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,System.Data.CommandType.Text,execSql, param);
            }
            return result;
        }
        
        
        /// <summary>
        /// Unlike the other queries, the FROM text comes from the caller, so it can name joins or
        /// other tables. Empty Where or Order strings leave out the WHERE or ORDER BY keyword.
        /// </summary>
        public System.Data.DataTable GetData(string Column, string From, string Where, string Order, SqlTransaction tran, params SqlParameter[] param)
        {
            string execSql = string.Format("Select {0} From {1} {2} {3} {4} {5}  ", 
                Column, 
                From, 
                Where != string.Empty ? "WHERE " : string.Empty,
                Where,
                Order != string.Empty ? "ORDER BY "  : string.Empty,
                Order);

            System.Data.DataTable dt = null;
            if (tran != null)
            {
                dt = SQLServerHelper.DataTable(tran, System.Data.CommandType.Text, execSql, param);
            }
            else
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, System.Data.CommandType.Text, execSql, param);
            }

            return dt;
        }

        /// <summary>
        /// Looks up ce_id and ce_name for a list of course names with a parameterized IN list.
        /// </summary>
        public System.Data.DataTable GetMapingData(List<string> courseList)
        {
            StringBuilder sqlStr = new StringBuilder();
            List<SqlParameter> paramList = new List<SqlParameter>();
            int paramIndex = 0;
            foreach (var course in courseList)
            {
                // Names the parameters @course0, @course1 and so on. For example, ["A","B"] gives
                // in(@course0,@course1), and a null entry is matched as an empty string.
                string paramName = "@course" + paramIndex++;
                sqlStr.Append(paramName);
                sqlStr.Append(',');
                paramList.Add(new SqlParameter(paramName, System.Data.SqlDbType.NVarChar){ SourceColumn = ce_name , Value = course ?? string.Empty});
            }
            string strArr = sqlStr.Length > 0 ? sqlStr.Remove(sqlStr.Length - 1, 1).ToString() : string.Empty;
            // An empty list returns null instead of an empty table, because IN () is not valid
            // SQL.
            if (strArr == string.Empty) { return null; }
            string execSql = string.Format("Select ce_id,ce_name From N25175_Course Where ce_name in({0})", strArr);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, System.Data.CommandType.Text, execSql, paramList.ToArray());
        }

        /// <summary>
        /// Returns ce_id and ce_name for every row in the table, sorted by name.
        /// </summary>
        public System.Data.DataTable GetOption()
        {
            string sql = "Select ce_id,ce_name From N25175_Course Order by ce_name";
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, System.Data.CommandType.Text, sql);
        }
    }
}
