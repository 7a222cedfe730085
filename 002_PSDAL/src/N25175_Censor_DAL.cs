/*
 * Maps the N25175_Censor table. Each column has a name constant and a factory that builds a typed
 * SqlParameter named "@" plus that constant. The insert, update, lookup and delete methods build
 * SQL text from those constants and run it through SQLServerHelper. Add and Update include only
 * the model properties whose IsAssignment flag is set, and a separate DBNull flag per column
 * decides whether NULL is sent. Each method that takes a SqlTransaction runs inside it when it is
 * non-null, and otherwise on WebConnection.ConnectionString. Paging goes through the
 * SqlPagingHandler base class, and the isExistUser overloads and LoginModel look rows up by
 * cr_user.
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
    /// The paging methods below call CursorPageInfo, RowNumberPageingCount and RowNumberPaging from
    /// the SqlPagingHandler base class, always with the web connection string.
    /// </summary>
    public class N25175_Censor_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Add, Update, GetModelData, isExist, DeleteWhere and GetScalar splice this name into
        /// their SQL. isExistUser, GetOption and LoginModel write N25175_Censor literally, so a
        /// change of table name has to be made in both places.
        /// </summary>
        public static string TableName = "N25175_Censor";
        /// <summary>
        /// cr_id
        /// </summary>
        public const string cr_id = "cr_id";
        /// <summary>
        /// Each column factory names its parameter "@" plus the column constant, which is the exact
        /// placeholder that Add, Update and GetModelData write into their SQL. The value is passed
        /// through unchanged, so a caller can pass Convert.DBNull to store NULL.
        /// </summary>
        public SqlParameter cr_idParam(Object value)
        {
            return new SqlParameter("@cr_id", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = cr_id,
                Value = value
            };
        }

        /// <summary>
        /// cr_index
        /// </summary>
        public const string cr_index = "cr_index";
        public SqlParameter cr_indexParam(Object value)
        {
            return new SqlParameter("@cr_index", SqlDbType.Int)
            {
                SourceColumn = cr_index,
                Value = value
            };
        }

        /// <summary>
        /// cr_name
        /// </summary>
        public const string cr_name = "cr_name";
        public SqlParameter cr_nameParam(Object value)
        {
            return new SqlParameter("@cr_name", SqlDbType.NVarChar)
            {
                SourceColumn = cr_name,
                Value = value
            };
        }

        /// <summary>
        /// cr_phone
        /// </summary>
        public const string cr_phone = "cr_phone";
        public SqlParameter cr_phoneParam(Object value)
        {
            return new SqlParameter("@cr_phone", SqlDbType.NVarChar)
            {
                SourceColumn = cr_phone,
                Value = value
            };
        }

        /// <summary>
        /// cr_user
        /// </summary>
        public const string cr_user = "cr_user";
        public SqlParameter cr_userParam(Object value)
        {
            return new SqlParameter("@cr_user", SqlDbType.NVarChar)
            {
                SourceColumn = cr_user,
                Value = value
            };
        }

        /// <summary>
        /// cr_pass
        /// </summary>
        public const string cr_pass = "cr_pass";
        public SqlParameter cr_passParam(Object value)
        {
            return new SqlParameter("@cr_pass", SqlDbType.NVarChar)
            {
                SourceColumn = cr_pass,
                Value = value
            };
        }

        /// <summary>
        /// cr_note
        /// </summary>
        public const string cr_note = "cr_note";
        public SqlParameter cr_noteParam(Object value)
        {
            return new SqlParameter("@cr_note", SqlDbType.NVarChar)
            {
                SourceColumn = cr_note,
                Value = value
            };
        }

        /// <summary>
        /// cr_cancel
        /// </summary>
        public const string cr_cancel = "cr_cancel";
        public SqlParameter cr_cancelParam(Object value)
        {
            return new SqlParameter("@cr_cancel", SqlDbType.Bit)
            {
                SourceColumn = cr_cancel,
                Value = value
            };
        }

        /// <summary>
        /// cr_cdate
        /// </summary>
        public const string cr_cdate = "cr_cdate";
        public SqlParameter cr_cdateParam(Object value)
        {
            return new SqlParameter("@cr_cdate", SqlDbType.DateTime)
            {
                SourceColumn = cr_cdate,
                Value = value
            };
        }

        /// <summary>
        /// cr_udate
        /// </summary>
        public const string cr_udate = "cr_udate";
        public SqlParameter cr_udateParam(Object value)
        {
            return new SqlParameter("@cr_udate", SqlDbType.DateTime)
            {
                SourceColumn = cr_udate,
                Value = value
            };
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="tran">SqlTransaction</param>

        public Boolean Add(N25175_Censor_Model model, SqlTransaction tran)
        {
            // Column names and parameters are appended in step, so the Nth name in TempList always
            // belongs to the Nth parameter. A property enters the INSERT only when its
            // IsAssignment flag is set, and its DBNull flag then chooses between NULL and the
            // model value. cr_index is not among the columns written here.
            List<SqlParameter> ParamList = new List<SqlParameter>();
            List<String> TempList = new List<string>();

            if (model.IsAssignment_cr_id)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_id);
                ParamList.Add(cr_idParam(model.DBNull_cr_id ? Convert.DBNull : model.cr_id));
            }

            if (model.IsAssignment_cr_name)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_name);
                ParamList.Add(cr_nameParam(model.DBNull_cr_name ? Convert.DBNull : model.cr_name));
            }

            if (model.IsAssignment_cr_phone)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_phone);
                ParamList.Add(cr_phoneParam(model.DBNull_cr_phone ? Convert.DBNull : model.cr_phone));
            }

            if (model.IsAssignment_cr_user)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_user);
                ParamList.Add(cr_userParam(model.DBNull_cr_user ? Convert.DBNull : model.cr_user));
            }

            if (model.IsAssignment_cr_pass)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_pass);
                ParamList.Add(cr_passParam(model.DBNull_cr_pass ? Convert.DBNull : model.cr_pass));
            }

            if (model.IsAssignment_cr_note)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_note);
                ParamList.Add(cr_noteParam(model.DBNull_cr_note ? Convert.DBNull : model.cr_note));
            }

            if (model.IsAssignment_cr_cancel)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_cancel);
                ParamList.Add(cr_cancelParam(model.DBNull_cr_cancel ? Convert.DBNull : model.cr_cancel));
            }

            if (model.IsAssignment_cr_cdate)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_cdate);
                ParamList.Add(cr_cdateParam(model.DBNull_cr_cdate ? Convert.DBNull : model.cr_cdate));
            }

            if (model.IsAssignment_cr_udate)
            {/*检查该属性是否赋值*/
                TempList.Add(cr_udate);
                ParamList.Add(cr_udateParam(model.DBNull_cr_udate ? Convert.DBNull : model.cr_udate));
            }

            // Example: with only cr_id and cr_name assigned, this builds "INSERT INTO
            // N25175_Censor(cr_id,cr_name) VALUES (@cr_id,@cr_name)". The placeholders equal the
            // factory parameter names, which is what binds each value to its column.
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

            // Drops the comma left after the last placeholder before the VALUES list is closed.
            SqlString.Remove(SqlString.Length - 1, 1);
            SqlString.Append(')');

            int row = 0;
            // With a transaction the insert becomes part of the caller's unit of work. Without one
            // it runs through WebConnection.ConnectionString on its own.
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

        public Boolean Update(N25175_Censor_Model model, SqlTransaction tran)
        {
            // Only assigned properties become "col = @col," pairs in the SET list. cr_id is never
            // part of SET; it serves only as the row key in the WHERE clause.
            List<SqlParameter> ParamSet = new List<SqlParameter>();
            StringBuilder SqlString = new StringBuilder();

            SqlString.Append(string.Format("Update {0} Set ", TableName));
            if (model.IsAssignment_cr_name)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_name));
                ParamSet.Add(cr_nameParam(model.DBNull_cr_name ? Convert.DBNull : model.cr_name));
            }

            if (model.IsAssignment_cr_phone)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_phone));
                ParamSet.Add(cr_phoneParam(model.DBNull_cr_phone ? Convert.DBNull : model.cr_phone));
            }

            if (model.IsAssignment_cr_user)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_user));
                ParamSet.Add(cr_userParam(model.DBNull_cr_user ? Convert.DBNull : model.cr_user));
            }

            if (model.IsAssignment_cr_pass)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_pass));
                ParamSet.Add(cr_passParam(model.DBNull_cr_pass ? Convert.DBNull : model.cr_pass));
            }

            if (model.IsAssignment_cr_note)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_note));
                ParamSet.Add(cr_noteParam(model.DBNull_cr_note ? Convert.DBNull : model.cr_note));
            }

            if (model.IsAssignment_cr_cancel)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_cancel));
                ParamSet.Add(cr_cancelParam(model.DBNull_cr_cancel ? Convert.DBNull : model.cr_cancel));
            }

            if (model.IsAssignment_cr_cdate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_cdate));
                ParamSet.Add(cr_cdateParam(model.DBNull_cr_cdate ? Convert.DBNull : model.cr_cdate));
            }

            if (model.IsAssignment_cr_udate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", cr_udate));
                ParamSet.Add(cr_udateParam(model.DBNull_cr_udate ? Convert.DBNull : model.cr_udate));
            }

            // The builder already holds "Update N25175_Censor Set ", so this trims the last
            // character, which is the comma after the final pair when any property is assigned.
            // Example: with cr_name and cr_note assigned, the text becomes "Update N25175_Censor
            // Set cr_name = @cr_name,cr_note = @cr_note Where cr_id=@cr_id  ".
            SqlString = SqlString.Length > 0 ? SqlString.Remove(SqlString.Length - 1, 1) : SqlString;
            SqlString.Append(" Where cr_id=@cr_id  ");
            // The key parameter is added last and always takes model.cr_id, whatever that column's
            // DBNull flag says.
            ParamSet.Add(cr_idParam(model.cr_id));

            int row = 0;
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }

            // True when a row with that cr_id was updated, false when no row matched.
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
            // Selects every GetAllColumn column for the row whose cr_id equals key, inside tran
            // when one is given.
            StringBuilder SqlString = new StringBuilder();
            SqlString.Append("Select ");
            SqlString.Append(GetAllColumn());
            SqlString.Append(string.Format(" From {0} ", TableName));
            SqlString.Append(string.Format(" Where {0}=@{0} ", cr_id));

            DataTable dt = null;
            if (tran == null)
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), cr_idParam(key));
            }
            else
            {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, SqlString.ToString(), cr_idParam(key));
            }

            // Returns the first row of the result, or null when no row has that key.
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
            // GetModelData and LoginModel both use this list, so its order is the column order of
            // the DataRow they return.
            return "cr_id, cr_index, cr_name, cr_phone, cr_user, cr_pass, cr_note, cr_cancel, cr_cdate, cr_udate";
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
            // Runs caller-supplied SQL through the base-class cursor paging and reports the total
            // pages and records through the out parameters. It always uses the web connection and
            // never a transaction.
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
            // The count runs first, and when it is zero an empty DataTable is returned without
            // calling RowNumberPaging. Where and param go to both calls, so the count and the page
            // share one filter.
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
            // Example: where "cr_user=@cr_user" gives "Select 1 Where Exists (Select 1 From
            // N25175_Censor WHERE cr_user=@cr_user )". The outer select yields a row only when the
            // inner one matches, so otherwise ExecuteScalar returns null. An empty where checks
            // whether the table has any row at all.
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
            // An empty where drops the WHERE keyword, so every row of the table is deleted.
            // Returns the affected row count, inside tran when one is given.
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
            // Wraps DeleteWhere and reports true when at least one row was removed.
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
            // column is spliced in as text, so it can be any select expression such as Count(*).
            // The result is the first column of the first row, as returned by ExecuteScalar.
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
            // Unlike the other builders, this takes From from the caller, so it can read joins or
            // other tables. WHERE and ORDER BY are added only for non-empty fragments. Example:
            // Where "cr_cancel=@cr_cancel" and Order "cr_name" yield "... WHERE
            // cr_cancel=@cr_cancel ORDER BY  cr_name".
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

        /// <summary>
        /// True when a row other than the one whose cr_id equals key already has this cr_user. With
        /// no such row the query returns nothing and ExecuteScalar gives null. Runs outside any
        /// transaction.
        /// </summary>
        public bool isExistUser(string user, Guid key)
        {
            string SqlString = "Select 1 From N25175_Censor Where cr_user=@cr_user AND cr_id!=@cr_id";
            SqlParameter Param = new SqlParameter("@cr_user", SqlDbType.NVarChar);
            Param.Value = user;

            SqlParameter Param2 = new SqlParameter("@cr_id", SqlDbType.UniqueIdentifier);
            Param2.Value = key;

            if (SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, SqlString, Param, Param2) != null)
            {
                return true;
            }
            return false;
        }

        #region 取得下拉式選項
        /// <summary>
        /// 取得下拉式選項
        /// </summary>
        public DataTable GetOption()
        {
            // Returns id and name pairs for a drop-down list, sorted by cr_name.
            string SqlString = "Select cr_id,cr_name From N25175_Censor Order by cr_name ";
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString);
        }
        #endregion

        /// <summary>
        /// Counts every row with this cr_user inside tran, including the caller's own row, and
        /// reports true for a count above zero.
        /// </summary>
        public bool isExistUser(string user, SqlTransaction tran)
        {
            string SqlString = "Select Count(*) From N25175_Censor Where cr_user=@cr_user ";
            SqlParameter Param = new SqlParameter("@cr_user", SqlDbType.NVarChar);
            Param.Value = user;

            if (Convert.ToInt32(SQLServerHelper.ExecuteScalar(tran, CommandType.Text, SqlString, Param)) > 0)
            {
                return true;
            }
            return false;
        }

        public bool isExistUser(string user, Guid key, SqlTransaction tran)
        {
            string SqlString = "Select Count(*) From N25175_Censor Where cr_user=@cr_user AND cr_id<>@cr_id ";
            SqlParameter Param = new SqlParameter("@cr_user", SqlDbType.NVarChar);
            Param.Value = user;
            SqlParameter Param2 = new SqlParameter("@cr_id", SqlDbType.UniqueIdentifier);
            Param2.Value = key;

            if (Convert.ToInt32(SQLServerHelper.ExecuteScalar(tran, CommandType.Text, SqlString, Param, Param2)) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns all GetAllColumn columns of the row whose cr_user and cr_pass both equal the
        /// given strings, fetched through SQLServerHelper.DataRow on the web connection.
        /// </summary>
        public DataRow LoginModel(string user, string pass)
        {
            string SqlString = string.Format("Select {0} From N25175_Censor Where cr_user=@cr_user AND cr_pass=@cr_pass", GetAllColumn());
            SqlParameter Param = new SqlParameter("@cr_user", SqlDbType.NVarChar);
            Param.Value = user;

            SqlParameter Param2 = new SqlParameter("@cr_pass", SqlDbType.NVarChar);
            Param2.Value = pass;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, SqlString, Param, Param2);

            return dr;
        }

    }
}
