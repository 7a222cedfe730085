/*
 * Reads and writes rows of the N25175_SchoolYear table through SQLServerHelper, building SQL text
 * at run time and passing every value as a SqlParameter. Add and Update check the model's
 * IsAssignment_ flags so only assigned columns appear in the statement, and its DBNull_ flags so
 * DBNull.Value is sent in place of the property. The column-name constants and the matching
 * parameter factories keep each @placeholder in the SQL text aligned with its parameter. Methods
 * that take a SqlTransaction run on it when it is non-null and otherwise use
 * WebConnection.ConnectionString; isExist, the paging methods and GetOption always use the
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Train_DBUtility;
using System.Data.SqlClient;
using System.Data;
using PS_Model;
namespace PS_DAL
{
    /// <summary>
    /// Extends SqlPagingHandler, whose CursorPageInfo, RowNumberPageingCount and RowNumberPaging
    /// back the two paging methods; the class has no instance fields, so one instance can serve
    /// many calls.
    /// </summary>
    public class N25175_SchoolYear_DAL : SqlPagingHandler
    {
      #region 数据库基本参数
        /// <summary>
        /// Spliced into most generated statements; GetOption writes the same table name straight
        /// into its SQL, so a rename must change both places.
        /// </summary>
        public static string TableName = "N25175_SchoolYear";
        public const string y_id = "y_id";
        /// <summary>
        /// Each factory ties a typed parameter to the name '@' plus the column constant, because
        /// Add and Update build their placeholders by prefixing '@' to those same constants; the
        /// two must stay equal.
        /// </summary>
        public SqlParameter y_idParam(object value)
         {
             return new SqlParameter("@y_id", SqlDbType.UniqueIdentifier) {SourceColumn=y_id,Value=value};
         }
        /// <summary>
        /// y_index is listed by GetAllColumn, but neither Add nor Update puts it in a statement, so
        /// these methods only ever read it.
        /// </summary>
        public const string y_index = "y_index";
        public SqlParameter y_indexParam(object value)
         {
             return new SqlParameter("@y_index", SqlDbType.Int) {SourceColumn=y_index,Value=value};
         }
        public const string y_name = "y_name";
        public SqlParameter y_nameParam(object value)
         {
             return new SqlParameter("@y_name", SqlDbType.NVarChar) {SourceColumn=y_name,Value=value};
         }
        public const string y_cdate = "y_cdate";
        public SqlParameter y_cdateParam(object value)
         {
             return new SqlParameter("@y_cdate", SqlDbType.DateTime) {SourceColumn=y_cdate,Value=value};
         }
        public const string y_udate = "y_udate";
        public SqlParameter y_udateParam(object value)
         {
             return new SqlParameter("@y_udate", SqlDbType.DateTime) {SourceColumn=y_udate,Value=value};
         }
      #endregion
      #region 基本方法

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="model"></param>
        public bool Add(N25175_SchoolYear_Model model, SqlTransaction tran)
        {
            List<SqlParameter> Param = new List<SqlParameter>();
            List<string> ColumnList = new List<string>();
            #region 赋值
            // A column joins the INSERT only when its IsAssignment_ flag is set; unset columns are
            // left out, so the table's default or NULL applies. With the DBNull_ flag set,
            // DBNull.Value is sent instead of the property, storing SQL NULL.
            if (model.IsAssignment_y_id)
            {
                ColumnList.Add(y_id);
                Param.Add(y_idParam(model.DBNull_y_id ? DBNull.Value : (Object)model.y_id));
            }
            if (model.IsAssignment_y_name)
            {
                ColumnList.Add(y_name);
                Param.Add(y_nameParam(model.DBNull_y_name ? DBNull.Value : (Object)model.y_name));
            }
            if (model.IsAssignment_y_cdate)
            {
                ColumnList.Add(y_cdate);
                Param.Add(y_cdateParam(model.DBNull_y_cdate ? DBNull.Value : (Object)model.y_cdate));
            }
            if (model.IsAssignment_y_udate)
            {
                ColumnList.Add(y_udate);
                Param.Add(y_udateParam(model.DBNull_y_udate ? DBNull.Value : (Object)model.y_udate));
            }
            #endregion
            StringBuilder sqlBuilder = new StringBuilder("");
            sqlBuilder.Append("INSERT INTO ");
            sqlBuilder.Append(TableName);
            sqlBuilder.Append("(");
            // Example: with y_id and y_name assigned, this and the loop below produce INSERT INTO
            // N25175_SchoolYear(y_id,y_name) VALUES (@y_id,@y_name).
            sqlBuilder.Append(string.Join(",", ColumnList.ToArray()));

            sqlBuilder.Append(") VALUES (");
            
            foreach (var item in ColumnList)
            {
                sqlBuilder.Append("@");
                sqlBuilder.Append(item);
                sqlBuilder.Append(",");
            }
            // Drops the comma written after the last placeholder, so '@y_name,' becomes '@y_name'
            // before the closing parenthesis.
            sqlBuilder.Remove(sqlBuilder.Length - 1, 1);
            sqlBuilder.Append(")");
            int result = 0;
            // A non-null transaction keeps the insert inside the caller's unit of work; otherwise
            // the helper gets the connection string and runs the statement on its own.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
            }
            // True only when the helper reports at least one affected row.
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        public bool Update(N25175_SchoolYear_Model model, SqlTransaction tran)
        { 
            List<SqlParameter> Param = new List<SqlParameter>();
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append(string.Format("Update {0} Set ", TableName));
            #region 赋值
            // Same flag rules as Add, but y_id never enters the SET list because it picks the row
            // in the WHERE clause.
            if (model.IsAssignment_y_name)
            {
                sqlBuilder.Append(y_name + " = @" + y_name + ",");
                Param.Add(y_nameParam(model.DBNull_y_name ? DBNull.Value : (Object)model.y_name));
            }
            if (model.IsAssignment_y_cdate)
            {
                sqlBuilder.Append(y_cdate + " = @" + y_cdate + ",");
                Param.Add(y_cdateParam(model.DBNull_y_cdate ? DBNull.Value : (Object)model.y_cdate));
            }
            if (model.IsAssignment_y_udate)
            {
                sqlBuilder.Append(y_udate + " = @" + y_udate + ",");
                Param.Add(y_udateParam(model.DBNull_y_udate ? DBNull.Value : (Object)model.y_udate));
            }
      #endregion
            // Removes the comma after the last SET assignment. Example: with only y_name assigned
            // the final text is Update N25175_SchoolYear Set y_name = @y_name Where y_id=@y_id.
            sqlBuilder = sqlBuilder.Length>0 ? sqlBuilder.Remove(sqlBuilder.Length - 1, 1):sqlBuilder;
            sqlBuilder.Append(" Where y_id=@y_id  ");
            // The key comes from model.y_id directly, regardless of IsAssignment_y_id or
            // DBNull_y_id, so the model must carry the target row's id.
            Param.Add(y_idParam(model.y_id));
            int Result = 0;
             if (tran != null)
             {
                 Result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
             }
             else
             {
                 Result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
             }

             // False when no row has that y_id, since the affected-row count is then zero.
             if (Result > 0)
             {
                 return true;
             }
             else
             {
                 return false;
             }
        }

        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataRow GetModelData(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select ");
            strSql.Append(GetAllColumn());
            strSql.Append(string.Format(" From {0} ", TableName));
            strSql.Append(string.Format(" Where {0}=@{0} ", y_id));

            DataTable dt = null;
            if (tran == null)
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter[] { y_idParam(key) });
            }
            else {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), new SqlParameter[] { y_idParam(key) });
            }
            // Returns the first row of the result; a key with no matching row yields null, so
            // callers must check for null.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Sets the column order of the rows GetModelData returns, including y_index, which only
        /// the read paths expose.
        /// </summary>
        public string GetAllColumn()
        {
            return "y_id, y_index, y_name, y_cdate, y_udate";
        }

        #region 分页
        //游标分页
        public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount, out int recoredcount)
        {
            // Pass-through: the SQL text, page index and page size go unchanged to the inherited
            // CursorPageInfo, which also fills both out values.
            return CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recoredcount);
        }
        //行号分页
        public DataTable Pageing(string Column, string From, string Where, string Order, SqlParameter[] param, int pageStart, int pageEnd, out int count)
        {
            // Counting first lets an empty result return a new, column-less DataTable without
            // running the paging query; the count call takes Where before From, while
            // RowNumberPaging takes From before Where.
            count = RowNumberPageingCount(WebConnection.ConnectionString, Where, From, param);
            if (count == 0)
            {
                return new DataTable();
            }
            else
            {
                return RowNumberPaging(WebConnection.ConnectionString, Column, From, Where, Order, param, pageStart, pageEnd);
            }
        }
        #endregion

        /// <summary>
        /// 查询数据是否存在
        /// </summary>
        /// <param name="where"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool isExist(string where, params SqlParameter[] param)
        {
            // The outer SELECT yields a row only when the inner query finds a match, so a non-null
            // scalar means at least one row satisfies where; an empty where tests whether the
            // table holds any row at all.
            string sql = string.Format("Select 1 Where Exists (Select 1 From {0} {1} {2} )", TableName, where != string.Empty ? "WHERE" : string.Empty, where);
            if (SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="where"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int DeleteWhere(string where, SqlTransaction tran, params SqlParameter[] param)
        {
            // An empty where omits the Where keyword, so the statement removes every row of the
            // table; the helper's affected-row count is returned as is.
            string sql = string.Format("Delete From {0} {1} {2} ", TableName, where != string.Empty ? "Where" : string.Empty, where);
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql, param);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql, param);
            }
            return result;
        }
        
        /// <summary>
        /// 根据条件删除数据
        /// </summary>
        /// <param name="where"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool Delete(string where, SqlTransaction tran, params SqlParameter[] param)
        {
            if (DeleteWhere(where, tran, param) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        ///  根据条件，获取标量值
        /// </summary>
        /// <param name="column">需要获取的标量值（如：MAX（Column）或者字段名称）</param>
        /// <param name="where">查询条件</param>
        /// <param name="tran">事务</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public object GetScalar(string column,string where, SqlTransaction tran, params SqlParameter[] param)
        {
            // Example: column 'MAX(y_index)' with where 'y_name=@n' gives Select MAX(y_index) From
            // N25175_SchoolYear WHERE y_name=@n; the helper's object is returned without
            // conversion.
            string sql = string.Format("Select {0} From {1} {2} {3} ", column, TableName, where != string.Empty ? "WHERE" : string.Empty, where);
            object result = null;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, param);
            }
            else
            {
                result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
            }
            return result;
        }

        /// <summary>
        /// 根据条件获取数据表
        /// </summary>
        /// <param name="where"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public DataTable GetData(string Column, string From, string Where, string Order, SqlTransaction tran, params SqlParameter[] param)
        {
            // Each keyword is added only when its part is non-empty. Example: Column
            // 'y_id,y_name', From 'N25175_SchoolYear', Where '' and Order 'y_name' give Select
            // y_id,y_name From N25175_SchoolYear ORDER BY y_name; From is used as given, not
            // TableName.
            string sql = string.Format("Select {0} From {1} {2} {3} {4} {5}  ", Column, From, Where != string.Empty ? "WHERE " : string.Empty, Where, Order != string.Empty ? "ORDER BY " : string.Empty, Order);
            DataTable result = null;
            if (tran != null)
            {
                result = SQLServerHelper.DataTable(tran, CommandType.Text, sql, param);
            }
            else
            {
                result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
            }
            return result;
        }

        /// <summary>
        /// 获取下拉框数据绑定
        /// </summary>
        /// <returns></returns>
        public DataTable GetOption()
        {
            // Returns every school year's id and name, sorted by name, as value and text for a
            // drop-down.
            string sql = "Select y_id,y_name From N25175_SchoolYear Order by y_name";
           return Train_DBUtility.SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql);
        }
#endregion
  
    }
}
