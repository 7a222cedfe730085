/*
 * Builds and runs parameterized SQL against the N25175_PatrolRecord table, either for one patrol
 * record model or for conditions the caller supplies. Each column has a name constant and a
 * factory that wraps a value in a typed SqlParameter named @ plus that constant, and Add and
 * Update pair each constant with its factory so placeholders and parameter names line up. Add and
 * Update touch only the columns the model marks as assigned, and they send DBNull when the model's
 * null flag for that column is set. Write methods and the GetModelData, GetScalar and GetData
 * reads run inside the given SqlTransaction when one is passed, and otherwise on
 * WebConnection.ConnectionString. The paging, existence and current-day queries always use the
 * connection string.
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
    /// Inherits the paging helpers RowNumberPageingCount, RowNumberPaging and CursorPageInfo, which
    /// Pageing and CursorPageingQuery delegate to.
    /// </summary>
    public class N25175_PatrolRecord_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Spliced into the INSERT, UPDATE, single-row SELECT, EXISTS, DELETE and scalar
        /// statements; GetData, Pageing and the join queries take their FROM text separately and do
        /// not read it.
        /// </summary>
        public static string TableName = "N25175_PatrolRecord";
        /// <summary>
        /// pr_id
        /// </summary>
        public const string pr_id = "pr_id";
        /// <summary>
        /// Returns a new SqlParameter on every call, so one factory can feed several commands. Its
        /// name must stay @ plus the column constant, because Add, Update and GetModelData write
        /// each placeholder as @ followed by that constant.
        /// </summary>
        public SqlParameter pr_idParam(Object value)
        {
            return new SqlParameter("@pr_id", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = pr_id,
                Value = value
            };
        }

        /// <summary>
        /// pr_index
        /// </summary>
        public const string pr_index = "pr_index";
        /// <summary>
        /// pr_index has a constant and a factory but no branch in Add or Update, so those methods
        /// never write it; within this class it is only read, through GetAllColumn.
        /// </summary>
        public SqlParameter pr_indexParam(Object value)
        {
            return new SqlParameter("@pr_index", SqlDbType.Int)
            {
                SourceColumn = pr_index,
                Value = value
            };
        }

        /// <summary>
        /// pr_censor
        /// </summary>
        public const string pr_censor = "pr_censor";
        public SqlParameter pr_censorParam(Object value)
        {
            return new SqlParameter("@pr_censor", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = pr_censor,
                Value = value
            };
        }

        /// <summary>
        /// pr_tState
        /// </summary>
        public const string pr_tState = "pr_tState";
        public SqlParameter pr_tStateParam(Object value)
        {
            return new SqlParameter("@pr_tState", SqlDbType.Int)
            {
                SourceColumn = pr_tState,
                Value = value
            };
        }

        /// <summary>
        /// pr_truancyCauses
        /// </summary>
        public const string pr_truancyCauses = "pr_truancyCauses";
        public SqlParameter pr_truancyCausesParam(Object value)
        {
            return new SqlParameter("@pr_truancyCauses", SqlDbType.Int)
            {
                SourceColumn = pr_truancyCauses,
                Value = value
            };
        }

        /// <summary>
        /// pr_tNote
        /// </summary>
        public const string pr_tNote = "pr_tNote";
        public SqlParameter pr_tNoteParam(Object value)
        {
            // No Size is set, so ADO.NET infers the parameter length from the string value passed
            // in.
            return new SqlParameter("@pr_tNote", SqlDbType.NVarChar)
            {
                SourceColumn = pr_tNote,
                Value = value
            };
        }

        /// <summary>
        /// pr_attendance
        /// </summary>
        public const string pr_attendance = "pr_attendance";
        public SqlParameter pr_attendanceParam(Object value)
        {
            return new SqlParameter("@pr_attendance", SqlDbType.Int)
            {
                SourceColumn = pr_attendance,
                Value = value
            };
        }

        /// <summary>
        /// pr_sState
        /// </summary>
        public const string pr_sState = "pr_sState";
        public SqlParameter pr_sStateParam(Object value)
        {
            // Bit carries the model's bool flags; pr_sState, pr_cnsh, pr_qt, pr_wsj, pr_sj and
            // pr_cdx all use this type.
            return new SqlParameter("@pr_sState", SqlDbType.Bit)
            {
                SourceColumn = pr_sState,
                Value = value
            };
        }

        /// <summary>
        /// pr_cnsh
        /// </summary>
        public const string pr_cnsh = "pr_cnsh";
        public SqlParameter pr_cnshParam(Object value)
        {
            return new SqlParameter("@pr_cnsh", SqlDbType.Bit)
            {
                SourceColumn = pr_cnsh,
                Value = value
            };
        }

        /// <summary>
        /// pr_qt
        /// </summary>
        public const string pr_qt = "pr_qt";
        public SqlParameter pr_qtParam(Object value)
        {
            return new SqlParameter("@pr_qt", SqlDbType.Bit)
            {
                SourceColumn = pr_qt,
                Value = value
            };
        }

        /// <summary>
        /// pr_qtnote
        /// </summary>
        public const string pr_qtnote = "pr_qtnote";
        public SqlParameter pr_qtnoteParam(Object value)
        {
            return new SqlParameter("@pr_qtnote", SqlDbType.NVarChar)
            {
                SourceColumn = pr_qtnote,
                Value = value
            };
        }

        /// <summary>
        /// pr_wsj
        /// </summary>
        public const string pr_wsj = "pr_wsj";
        public SqlParameter pr_wsjParam(Object value)
        {
            return new SqlParameter("@pr_wsj", SqlDbType.Bit)
            {
                SourceColumn = pr_wsj,
                Value = value
            };
        }

        /// <summary>
        /// pr_sj
        /// </summary>
        public const string pr_sj = "pr_sj";
        public SqlParameter pr_sjParam(Object value)
        {
            return new SqlParameter("@pr_sj", SqlDbType.Bit)
            {
                SourceColumn = pr_sj,
                Value = value
            };
        }

        /// <summary>
        /// pr_cdx
        /// </summary>
        public const string pr_cdx = "pr_cdx";
        public SqlParameter pr_cdxParam(Object value)
        {
            return new SqlParameter("@pr_cdx", SqlDbType.Bit)
            {
                SourceColumn = pr_cdx,
                Value = value
            };
        }

        /// <summary>
        /// pr_prDate
        /// </summary>
        public const string pr_prDate = "pr_prDate";
        public SqlParameter pr_prDateParam(Object value)
        {
            // SqlDbType.Date keeps only the calendar day, so comparisons on pr_prDate ignore any
            // time of day in the value passed.
            return new SqlParameter("@pr_prDate", SqlDbType.Date)
            {
                SourceColumn = pr_prDate,
                Value = value
            };
        }

        /// <summary>
        /// pr_cdate
        /// </summary>
        public const string pr_cdate = "pr_cdate";
        public SqlParameter pr_cdateParam(Object value)
        {
            // pr_cdate and pr_udate keep the full DateTime, unlike pr_prDate.
            return new SqlParameter("@pr_cdate", SqlDbType.DateTime)
            {
                SourceColumn = pr_cdate,
                Value = value
            };
        }

        /// <summary>
        /// pr_udate
        /// </summary>
        public const string pr_udate = "pr_udate";
        public SqlParameter pr_udateParam(Object value)
        {
            return new SqlParameter("@pr_udate", SqlDbType.DateTime)
            {
                SourceColumn = pr_udate,
                Value = value
            };
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="tran">SqlTransaction</param>

        public Boolean Add(N25175_PatrolRecord_Model model, SqlTransaction tran)
        {
            // ParamList holds the parameters and TempList their column names, in the same order.
            // The INSERT text is generated from TempList alone, so every branch below must add to
            // both lists together.
            List<SqlParameter> ParamList = new List<SqlParameter>();
            List<String> TempList = new List<string>();

            // pr_id is included only when assigned; otherwise it is left out of the column list.
            // When DBNull_pr_id is set the parameter value is DBNull, and the column receives NULL
            // instead of the model's value; the same rule holds for every branch below.
            if (model.IsAssignment_pr_id)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_id);
                ParamList.Add(pr_idParam(model.DBNull_pr_id ? Convert.DBNull : model.pr_id));
            }

            if (model.IsAssignment_pr_censor)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_censor);
                ParamList.Add(pr_censorParam(model.DBNull_pr_censor ? Convert.DBNull : model.pr_censor));
            }

            if (model.IsAssignment_pr_tState)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_tState);
                ParamList.Add(pr_tStateParam(model.DBNull_pr_tState ? Convert.DBNull : model.pr_tState));
            }

            if (model.IsAssignment_pr_truancyCauses)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_truancyCauses);
                ParamList.Add(pr_truancyCausesParam(model.DBNull_pr_truancyCauses ? Convert.DBNull : model.pr_truancyCauses));
            }

            if (model.IsAssignment_pr_tNote)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_tNote);
                ParamList.Add(pr_tNoteParam(model.DBNull_pr_tNote ? Convert.DBNull : model.pr_tNote));
            }

            if (model.IsAssignment_pr_attendance)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_attendance);
                ParamList.Add(pr_attendanceParam(model.DBNull_pr_attendance ? Convert.DBNull : model.pr_attendance));
            }

            if (model.IsAssignment_pr_sState)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_sState);
                ParamList.Add(pr_sStateParam(model.DBNull_pr_sState ? Convert.DBNull : model.pr_sState));
            }

            if (model.IsAssignment_pr_cnsh)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_cnsh);
                ParamList.Add(pr_cnshParam(model.DBNull_pr_cnsh ? Convert.DBNull : model.pr_cnsh));
            }

            if (model.IsAssignment_pr_qt)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_qt);
                ParamList.Add(pr_qtParam(model.DBNull_pr_qt ? Convert.DBNull : model.pr_qt));
            }

            if (model.IsAssignment_pr_qtnote)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_qtnote);
                ParamList.Add(pr_qtnoteParam(model.DBNull_pr_qtnote ? Convert.DBNull : model.pr_qtnote));
            }

            if (model.IsAssignment_pr_wsj)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_wsj);
                ParamList.Add(pr_wsjParam(model.DBNull_pr_wsj ? Convert.DBNull : model.pr_wsj));
            }

            if (model.IsAssignment_pr_sj)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_sj);
                ParamList.Add(pr_sjParam(model.DBNull_pr_sj ? Convert.DBNull : model.pr_sj));
            }

            if (model.IsAssignment_pr_cdx)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_cdx);
                ParamList.Add(pr_cdxParam(model.DBNull_pr_cdx ? Convert.DBNull : model.pr_cdx));
            }

            if (model.IsAssignment_pr_prDate)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_prDate);
                ParamList.Add(pr_prDateParam(model.DBNull_pr_prDate ? Convert.DBNull : model.pr_prDate));
            }

            if (model.IsAssignment_pr_cdate)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_cdate);
                ParamList.Add(pr_cdateParam(model.DBNull_pr_cdate ? Convert.DBNull : model.pr_cdate));
            }

            if (model.IsAssignment_pr_udate)
            {/*检查该属性是否赋值*/
                TempList.Add(pr_udate);
                ParamList.Add(pr_udateParam(model.DBNull_pr_udate ? Convert.DBNull : model.pr_udate));
            }

            // Example: with only pr_censor and pr_prDate assigned, the text becomes INSERT INTO
            // N25175_PatrolRecord(pr_censor,pr_prDate) VALUES (@pr_censor,@pr_prDate).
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

            // Drops the comma that the loop leaves after the last placeholder, before the VALUES
            // list is closed.
            SqlString.Remove(SqlString.Length - 1, 1);
            SqlString.Append(')');

            int row = 0;
            // A supplied transaction makes the insert part of it, so it commits or rolls back with
            // the caller's other statements; otherwise the helper is given
            // WebConnection.ConnectionString.
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamList.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamList.ToArray());
            }

            // Success is reported only when the affected-row count is positive.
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

        public Boolean Update(N25175_PatrolRecord_Model model, SqlTransaction tran)
        {
            // SET assignments are built only for assigned columns, each written as name = @name
            // followed by a comma; pr_id and pr_index never appear in the SET list.
            List<SqlParameter> ParamSet = new List<SqlParameter>();
            StringBuilder SqlString = new StringBuilder();

            SqlString.Append(string.Format("Update {0} Set ", TableName));
            if (model.IsAssignment_pr_censor)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_censor));
                ParamSet.Add(pr_censorParam(model.DBNull_pr_censor ? Convert.DBNull : model.pr_censor));
            }

            if (model.IsAssignment_pr_tState)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_tState));
                ParamSet.Add(pr_tStateParam(model.DBNull_pr_tState ? Convert.DBNull : model.pr_tState));
            }

            if (model.IsAssignment_pr_truancyCauses)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_truancyCauses));
                ParamSet.Add(pr_truancyCausesParam(model.DBNull_pr_truancyCauses ? Convert.DBNull : model.pr_truancyCauses));
            }

            if (model.IsAssignment_pr_tNote)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_tNote));
                ParamSet.Add(pr_tNoteParam(model.DBNull_pr_tNote ? Convert.DBNull : model.pr_tNote));
            }

            if (model.IsAssignment_pr_attendance)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_attendance));
                ParamSet.Add(pr_attendanceParam(model.DBNull_pr_attendance ? Convert.DBNull : model.pr_attendance));
            }

            if (model.IsAssignment_pr_sState)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_sState));
                ParamSet.Add(pr_sStateParam(model.DBNull_pr_sState ? Convert.DBNull : model.pr_sState));
            }

            if (model.IsAssignment_pr_cnsh)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_cnsh));
                ParamSet.Add(pr_cnshParam(model.DBNull_pr_cnsh ? Convert.DBNull : model.pr_cnsh));
            }

            if (model.IsAssignment_pr_qt)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_qt));
                ParamSet.Add(pr_qtParam(model.DBNull_pr_qt ? Convert.DBNull : model.pr_qt));
            }

            if (model.IsAssignment_pr_qtnote)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_qtnote));
                ParamSet.Add(pr_qtnoteParam(model.DBNull_pr_qtnote ? Convert.DBNull : model.pr_qtnote));
            }

            if (model.IsAssignment_pr_wsj)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_wsj));
                ParamSet.Add(pr_wsjParam(model.DBNull_pr_wsj ? Convert.DBNull : model.pr_wsj));
            }

            if (model.IsAssignment_pr_sj)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_sj));
                ParamSet.Add(pr_sjParam(model.DBNull_pr_sj ? Convert.DBNull : model.pr_sj));
            }

            if (model.IsAssignment_pr_cdx)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_cdx));
                ParamSet.Add(pr_cdxParam(model.DBNull_pr_cdx ? Convert.DBNull : model.pr_cdx));
            }

            if (model.IsAssignment_pr_prDate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_prDate));
                ParamSet.Add(pr_prDateParam(model.DBNull_pr_prDate ? Convert.DBNull : model.pr_prDate));
            }

            if (model.IsAssignment_pr_cdate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_cdate));
                ParamSet.Add(pr_cdateParam(model.DBNull_pr_cdate ? Convert.DBNull : model.pr_cdate));
            }

            if (model.IsAssignment_pr_udate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", pr_udate));
                ParamSet.Add(pr_udateParam(model.DBNull_pr_udate ? Convert.DBNull : model.pr_udate));
            }

            // Removes the trailing comma of the last assignment. Example: with only pr_tState
            // assigned, the final text is Update N25175_PatrolRecord Set pr_tState = @pr_tState
            // Where pr_id=@pr_id.
            SqlString = SqlString.Length > 0 ? SqlString.Remove(SqlString.Length - 1, 1) : SqlString;
            SqlString.Append(" Where pr_id=@pr_id  ");
            // The key is taken from model.pr_id directly, ignoring IsAssignment_pr_id and
            // DBNull_pr_id, so the caller must set pr_id to the row being changed. A key that
            // matches nothing affects no rows, and the method then returns false.
            ParamSet.Add(pr_idParam(model.pr_id));

            int row = 0;
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }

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
            // Selects every column that GetAllColumn lists, for rows whose pr_id equals key.
            StringBuilder SqlString = new StringBuilder();
            SqlString.Append("Select ");
            SqlString.Append(GetAllColumn());
            SqlString.Append(string.Format(" From {0} ", TableName));
            SqlString.Append(string.Format(" Where {0}=@{0} ", pr_id));

            DataTable dt = null;
            if (tran == null)
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), pr_idParam(key));
            }
            else
            {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, SqlString.ToString(), pr_idParam(key));
            }

            // Only the first row is returned, even if more match. The result is null when none
            // match, so callers must check for null before reading columns.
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
            // Fixed list of all 17 columns, in the order of the constants above; it must be kept
            // in step with them when a column is added or removed.
            return "pr_id, pr_index, pr_censor, pr_tState, pr_truancyCauses, pr_tNote, pr_attendance, pr_sState, pr_cnsh, pr_qt, pr_qtnote, pr_wsj, pr_sj, pr_cdx, pr_prDate, pr_cdate, pr_udate";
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
            // Passes the caller's SQL and page numbers straight to the inherited cursor pager on
            // the web connection. Both out values are filled by that helper, and no transaction
            // can be used here.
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
            // Counts matching rows first. When the count is zero it returns a new DataTable with
            // no columns and skips the page query, so callers that read columns by name must check
            // count or Rows first.
            count = RowNumberPageingCount(WebConnection.ConnectionString, Where, From, param);
            if (count == 0)
            {
                return new DataTable();
            }
            // Where and Order are raw SQL fragments placed into the query, and param must hold
            // every placeholder they use; RowNumberPaging applies the pageStart to pageEnd range.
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
            // Example: the where pr_censor=@pr_censor yields Select 1 Where Exists (Select 1 From
            // N25175_PatrolRecord WHERE pr_censor=@pr_censor ). An empty where drops the WHERE
            // keyword and tests whether the table has any row at all. The outer query returns no
            // row when nothing matches, and any non-null scalar counts as found.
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
            // With an empty where the WHERE keyword is omitted, and the statement removes every
            // row of the table. The returned value is the helper's affected-row count.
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
            // Reports success only when at least one row was deleted, so a condition that matches
            // nothing gives false rather than an error.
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
            // column is placed verbatim in the SELECT, so an aggregate such as COUNT(1) works as
            // well as a plain column name; an empty where reads across the whole table.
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
            // Example: Column pr_id, From N25175_PatrolRecord, Where pr_censor=@pr_censor and an
            // empty Order give Select pr_id From N25175_PatrolRecord WHERE pr_censor=@pr_censor
            // with no ORDER BY. From can be any join text, so this can read beyond the patrol
            // table.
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
        /// 巡查员当天提交的巡查报告
        /// </summary>
        public DataTable CurrentDayPatrolRecord(DateTime date, Guid censor)
        {
            // The column list includes l_ and other joined columns, so the FROM text comes from
            // N25175_Lesson_DAL.LessonFrom rather than TableName.
            string SqlString = string.Format("Select pr_id, l_timeSlot, l_section, l_classroom, c_name, ce_name, t_name From {0} Where pr_censor = @pr_censor AND pr_prDate = @pr_prDate Order By l_section", N25175_Lesson_DAL.LessonFrom);
            // date.Date strips the time of day, so the filter matches every record for that
            // calendar day; the factories' names line up with @pr_censor and @pr_prDate in the
            // text.
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString, pr_censorParam(censor), pr_prDateParam(date.Date));
        }

        /// <summary>
        /// 上课记录：按学期、巡查员、巡课日期过滤的巡查报告，Guid.Empty、DateTime.MinValue 表示不限
        /// </summary>
        public DataTable PageingTeacherPatrolRecord(int pageStart, int pageEnd, Guid term, Guid censor, DateTime start, DateTime end, out int count)
        {
            // where and ParamList grow together, each active filter adding one condition and the
            // parameters it needs. A term or censor equal to Guid.Empty leaves that filter out.
            List<SqlParameter> ParamList = new List<SqlParameter>();
            List<string> where = new List<string>();
            if (term != Guid.Empty)
            {
                where.Add("l_term = @l_term");
                ParamList.Add(new SqlParameter("@l_term", SqlDbType.UniqueIdentifier) { Value = term });
            }
            if (censor != Guid.Empty)
            {
                where.Add("pr_censor = @pr_censor");
                ParamList.Add(pr_censorParam(censor));
            }
            // DateWhere is handed ParamList so it can add its own parameters; an empty result adds
            // no date condition.
            string dateWhere = N25175_Lesson_DAL.DateWhere(pr_prDate, start, end, ParamList);
            if (dateWhere != string.Empty)
                where.Add(dateWhere);
            // CAST of a date to nvarchar(10) yields yyyy-mm-dd text under the same name pr_prDate,
            // so the page shows the day with no time part; tr_name and cr_name come from the term
            // and censor joins added below.
            string Column = "pr_id, CAST(pr_prDate AS nvarchar(10)) AS pr_prDate, l_timeSlot, l_section, c_name, ce_name, t_name, tr_name, cr_name, pr_tState, pr_truancyCauses, pr_attendance, pr_sState";
            // If LessonFrom contains LEFT JOIN N25175_PatrolRecord, the Replace turns it into
            // INNER JOIN, so rows without a matching patrol record drop out. The term and censor
            // joins are inner as well, so records lacking a matching term or censor row are also
            // excluded.
            string From = N25175_Lesson_DAL.LessonFrom.Replace("LEFT JOIN N25175_PatrolRecord", "INNER JOIN N25175_PatrolRecord") + " INNER JOIN N25175_Term ON tr_id = l_term INNER JOIN N25175_Censor ON cr_id = pr_censor";
            // Conditions are joined with AND: with only term set, the Where is l_term = @l_term,
            // and with no filters it is an empty string. Rows sort by newest pr_prDate first, then
            // by l_section.
            return Pageing(Column, From, string.Join(" AND ", where.ToArray()), "pr_prDate DESC, l_section", ParamList.ToArray(), pageStart, pageEnd, out count);
        }
    }
}
