/*
 * Reads and writes rows of the N25175_Teacher table through SQLServerHelper and the paging helpers
 * inherited from SqlPagingHandler. Add and Update build their statement only from model fields
 * whose IsAssignment flag is set. Each such field is paired with a parameter from the matching
 * xxxParam method, so column names and parameter names must stay in step. Methods that take a
 * SqlTransaction run inside it when it is non-null and otherwise use
 * WebConnection.ConnectionString; the paging, existence, mapping, statistics and option queries
 * always use the connection string. The generic methods put caller-supplied column, where and
 * order text into the SQL and bind only the parameters passed with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text;

using Train_DBUtility;



namespace PS_DAL
{
	/// <summary>
	/// 此代码由代码生成器自动生成，请不要在此代码上进行更改!!!!
	/// 表N25175_Teacher(Project_N25175)数据访问类
	/// </summary>
	
	public class N25175_Teacher_DAL : SqlPagingHandler
	{
		/// <summary>
		/// Table name used by the generic statements of this class. It is static and not readonly.
		/// </summary>
		public static string TableName = "N25175_Teacher";
		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		public N25175_Teacher_DAL()
		{

		}
		#endregion
		#region 参数
		/// <summary>
		/// 常量：t_id
		/// </summary>
		public const string t_id = "t_id";
		/// <summary>
		/// 常量：t_index
		/// </summary>
		public const string t_index = "t_index";
		/// <summary>
		/// 常量：t_name
		/// </summary>
		public const string t_name = "t_name";
		/// <summary>
		/// 常量：t_phone
		/// </summary>
		public const string t_phone = "t_phone";
		/// <summary>
		/// 常量：t_idNumber
		/// </summary>
		public const string t_idNumber = "t_idNumber";
		/// <summary>
		/// 常量：t_note
		/// </summary>
		public const string t_note = "t_note";
		/// <summary>
		/// 常量：t_cdate
		/// </summary>
		public const string t_cdate = "t_cdate";
		/// <summary>
		/// 常量：t_udate
		/// </summary>
		public const string t_udate = "t_udate";
		#endregion
		#region 生成参数方法
		/// <summary>
		/// 创建参数@t_id
		/// </summary>
		public SqlParameter t_idParam(Object value)
		{
			// Every helper names its parameter "@" plus the column constant and sets SourceColumn
			// to that constant; Add writes "@" + column into VALUES, so renaming only one side
			// breaks the binding.
			return new SqlParameter("@t_id", SqlDbType.UniqueIdentifier) { SourceColumn = t_id, Value = value };
		}
		/// <summary>
		/// 创建参数@t_index
		/// </summary>
		public SqlParameter t_indexParam(Object value)
		{
			return new SqlParameter("@t_index", SqlDbType.Int) { SourceColumn = t_index, Value = value };
		}
		/// <summary>
		/// 创建参数@t_name
		/// </summary>
		public SqlParameter t_nameParam(Object value)
		{
			return new SqlParameter("@t_name", SqlDbType.NVarChar) { SourceColumn = t_name, Value = value };
		}
		/// <summary>
		/// 创建参数@t_phone
		/// </summary>
		public SqlParameter t_phoneParam(Object value)
		{
			return new SqlParameter("@t_phone", SqlDbType.NVarChar) { SourceColumn = t_phone, Value = value };
		}
		/// <summary>
		/// 创建参数@t_idNumber
		/// </summary>
		public SqlParameter t_idNumberParam(Object value)
		{
			return new SqlParameter("@t_idNumber", SqlDbType.NVarChar) { SourceColumn = t_idNumber, Value = value };
		}
		/// <summary>
		/// 创建参数@t_note
		/// </summary>
		public SqlParameter t_noteParam(Object value)
		{
			return new SqlParameter("@t_note", SqlDbType.NVarChar) { SourceColumn = t_note, Value = value };
		}
		/// <summary>
		/// 创建参数@t_cdate
		/// </summary>
		public SqlParameter t_cdateParam(Object value)
		{
			return new SqlParameter("@t_cdate", SqlDbType.DateTime) { SourceColumn = t_cdate, Value = value };
		}
		/// <summary>
		/// 创建参数@t_udate
		/// </summary>
		public SqlParameter t_udateParam(Object value)
		{
			return new SqlParameter("@t_udate", SqlDbType.DateTime) { SourceColumn = t_udate, Value = value };
		}
		#endregion
		
		/// <summary>
		/// 方法 新增一条数据
		/// </summary>
		public bool Add(PS_Model.N25175_Teacher_Model model, SqlTransaction tran)
		{
			// Columns and parameters are appended in pairs, so ColumnList[i] and paramList[i]
			// always describe the same field; t_index has no branch, so an insert never supplies
			// it.
			List<SqlParameter> paramList = new List<SqlParameter>();
			List<string> ColumnList = new List<string>();
			if (model.IsAssignment_t_id)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_id);
				// A set DBNull flag sends Convert.DBNull, which is SQL NULL, instead of the
				// property value; an unassigned field is left out of the statement entirely.
				paramList.Add(t_idParam(model.DBNull_t_id==true? Convert.DBNull : model.t_id));
			}
			if (model.IsAssignment_t_name)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_name);
				paramList.Add(t_nameParam(model.DBNull_t_name==true? Convert.DBNull : model.t_name));
			}
			if (model.IsAssignment_t_phone)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_phone);
				paramList.Add(t_phoneParam(model.DBNull_t_phone==true? Convert.DBNull : model.t_phone));
			}
			if (model.IsAssignment_t_idNumber)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_idNumber);
				paramList.Add(t_idNumberParam(model.DBNull_t_idNumber==true? Convert.DBNull : model.t_idNumber));
			}
			if (model.IsAssignment_t_note)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_note);
				paramList.Add(t_noteParam(model.DBNull_t_note==true? Convert.DBNull : model.t_note));
			}
			if (model.IsAssignment_t_cdate)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_cdate);
				paramList.Add(t_cdateParam(model.DBNull_t_cdate==true? Convert.DBNull : model.t_cdate));
			}
			if (model.IsAssignment_t_udate)
			{
				ColumnList.Add(N25175_Teacher_DAL.t_udate);
				paramList.Add(t_udateParam(model.DBNull_t_udate==true? Convert.DBNull : model.t_udate));
			}

			// Example: with only t_id and t_name assigned, the text becomes "INSERT INTO
			// N25175_Teacher(t_id,t_name) VALUES (@t_id,@t_name)".
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO ");
			strSql.Append(TableName);
			strSql.Append('(');
			strSql.Append(string.Join(",", ColumnList.ToArray()));
			strSql.Append(") VALUES (");
			foreach (string column in ColumnList)
			{
				strSql.Append('@');
				strSql.Append(column);
				strSql.Append(",");
			}
			// Drops the comma after the last placeholder before the closing parenthesis is added.
			strSql.Remove(strSql.Length - 1, 1);

			strSql.Append(')');
			int result = 0 ;
			// A non-null transaction runs the insert on its connection, so the row commits or
			// rolls back with the caller's other work.
			if(tran!=null)
			{
				result =SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
			else
			{
				result =SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
			// result is the affected-row count from ExecuteNonQuery; one inserted row gives true.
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
		/// 方法 更新一条数据
		/// </summary>
		public bool Update(PS_Model.N25175_Teacher_Model model, SqlTransaction tran)
		{
			List<SqlParameter> paramList = new List<SqlParameter>();
			StringBuilder strSql = new StringBuilder();
			// Only assigned fields among t_name through t_udate become SET items; t_id serves as
			// the key and t_index is never written here.
			strSql.Append(string.Format("Update {0} Set ", TableName));
			if (model.IsAssignment_t_name)
			{
				strSql.Append(string.Format("{0} = @{0},", t_name));
				paramList.Add(t_nameParam(model.DBNull_t_name==true? Convert.DBNull : model.t_name));
			}
			if (model.IsAssignment_t_phone)
			{
				strSql.Append(string.Format("{0} = @{0},", t_phone));
				paramList.Add(t_phoneParam(model.DBNull_t_phone==true? Convert.DBNull : model.t_phone));
			}
			if (model.IsAssignment_t_idNumber)
			{
				strSql.Append(string.Format("{0} = @{0},", t_idNumber));
				paramList.Add(t_idNumberParam(model.DBNull_t_idNumber==true? Convert.DBNull : model.t_idNumber));
			}
			if (model.IsAssignment_t_note)
			{
				strSql.Append(string.Format("{0} = @{0},", t_note));
				paramList.Add(t_noteParam(model.DBNull_t_note==true? Convert.DBNull : model.t_note));
			}
			if (model.IsAssignment_t_cdate)
			{
				strSql.Append(string.Format("{0} = @{0},", t_cdate));
				paramList.Add(t_cdateParam(model.DBNull_t_cdate==true? Convert.DBNull : model.t_cdate));
			}
			if (model.IsAssignment_t_udate)
			{
				strSql.Append(string.Format("{0} = @{0},", t_udate));
				paramList.Add(t_udateParam(model.DBNull_t_udate==true? Convert.DBNull : model.t_udate));
			}
			
			// When at least one field is assigned, this strips the comma after the last "col =
			// @col" item before the WHERE is appended.
			strSql = strSql.Length > 0 ? strSql.Remove(strSql.Length - 1, 1) : strSql;
			strSql.Append(" Where t_id=@t_id  ");
			// The key parameter takes model.t_id directly, ignoring both IsAssignment_t_id and
			// DBNull_t_id.
			paramList.Add(t_idParam(model.t_id));
			int result = 0;
			//执行并返回
			if(tran!=null)
			{
				result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
			else
			{
				result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
			// False when no row has that t_id.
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
		/// 得到一个对象实体，主键在一个字段情况下使用
		/// </summary>
		public DataRow GetModelData(Guid key, SqlTransaction tran)
		{
			// Example: builds "Select t_id, t_index, ... From N25175_Teacher  Where t_id=@t_id "
			// with the key bound as a UniqueIdentifier.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("Select ");

			strSql.Append(GetAllColumn());
			strSql.Append(string.Format(" From {0} ", TableName));
			strSql.Append(string.Format(" Where {0}=@{0} ", t_id));
			DataTable dt = null;
			if(tran==null)
			{
				dt =SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), t_idParam(key));
			}
			else
			{
				dt =SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), t_idParam(key));
			}

			// Only the first row is returned; null means no row has that key.
			if ( dt.Rows.Count > 0 )
			{
				return dt.Rows[0];
			}
			return null;
		}

		/// <summary>
		/// 获得所有列数据
		/// </summary>
		public string GetAllColumn()
		{
			// Lists all eight column constants and is used as the select list by GetModelData.
			return "t_id, t_index, t_name, t_phone, t_idNumber, t_note, t_cdate, t_udate";
		}

		/// <summary>
		/// 游标分页
		/// </summary>
		/// <param name="execSql">执行的语句</param>
		/// <param name="pageindex">页码</param>
		/// <param name="pagesize">页大小</param>
		/// <param name="pageCount">out总页数</param>
		/// <param name="recoredcount">out记录总数</param>
		public DataTable CursorPageingQuery(string execSql, int pageindex
	 	    , int pagesize, out int pageCount, out int recoredcount)
		{
		    // Passes straight to the inherited cursor pager on the web connection; execSql is run
		    // as given.
		    return CursorPageInfo(WebConnection.ConnectionString, execSql,
		     pageindex, pagesize, out pageCount, out recoredcount);
		}
		
		/// <summary>
		/// is分页
		/// </summary>
		/// <param name="Column">String column 显示的列（支持函数，别名，一个分页执行中只能支持一个函数写法）( t_id,t_name)</param>
		/// <param name="From">String from 表名或者多表连接( N25175_Teacher join N25175_Table b On a.id=b.aid)</param>
		/// <param name="Where">String where 数据的条件( t_state=1 )</param>
		/// <param name="Order">String order不包含Order by 关键字(t_id desc,t_name)</param>
		/// <param name="param">传入的语句参数</param>
		/// <param name="pageStart">int pageStart ( &gt ; )</param>
		/// <param name="pageEnd">int pageEnd ( &lt ; )</param>
		/// <param name="count">总数</param>
		public DataTable Pageing(string Column, string From, string Where, string Order, SqlParameter[] param, int pageStart, int pageEnd, out int count)
		{
    		// The count runs first; when it is zero, the page query is skipped and an empty
    		// DataTable with no columns is returned.
    		count = RowNumberPageingCount(WebConnection.ConnectionString, Where, From, param);
    		if (count == 0)
    		{
    		    return new DataTable();
    		}
    		return RowNumberPaging(WebConnection.ConnectionString, Column, From, Where, Order, param, pageStart, pageEnd);
		}
		
		/// <summary>
		/// 方法 N25175_Teacher是否存在该记录
		/// </summary>
		public bool isExist(string where ,params SqlParameter[] param)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("Select 1");
			
			// Example: where "t_name=@n" gives "Select 1 Where Exists (Select 1 From
			// N25175_Teacher WHERE t_name=@n )"; an empty where only checks whether the table has
			// any row.
			strSql.Append(string.Format(" Where Exists (Select 1 From {0} {1} {2} )", TableName,  where != string.Empty  ? "WHERE" : string.Empty, where));

			// The outer select yields a row only when the inner one matches, so a null scalar is
			// read as no matching record.
			if (SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param) != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int DeleteWhere(string where, SqlTransaction tran, params SqlParameter[] param)
		{
			StringBuilder strSql = new StringBuilder();
			// An empty where leaves out the Where keyword, so every row of the table is deleted.
			strSql.Append(string.Format("Delete From {0} {1} {2} " , TableName , where !=string.Empty ? "Where" : string.Empty , where));
			int result = 0;
			if(tran!=null)
			{
				result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
			}
			else
			{
				result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
			}
			// Returns the affected-row count, so a caller can tell how many rows were removed.
			return result ;
		}

		/// <summary>
		/// 方法 删除一条数据
		/// </summary>
		public bool Delete(string where, SqlTransaction tran, params SqlParameter[] param)
		{
			// True when at least one row was deleted, whatever where text was given.
			if ( DeleteWhere(where , tran,  param) > 0 )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 得到某个字段存在值时某条记录的值    如果获取多个字段的值则column = "column ,column2"
		/// </summary>
		public Object GetScalar(string column, string where, SqlTransaction tran, params SqlParameter[] param)
		{
			StringBuilder strSql = new StringBuilder();
			// column and where are inserted into the text as given, with WHERE added only for a
			// non-empty where.
			strSql.Append(string.Format("Select {0} From {1} {2} {3} ", column, TableName,  where != string.Empty ? "WHERE" : string.Empty, where));
			Object o = null;
			if(tran!=null)
			{
				o = SQLServerHelper.ExecuteScalar(tran, CommandType.Text, strSql.ToString(), param);
			}
			else
			{
				o = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
			}
			return o;
		}

		/// <summary>
		/// 得到列表
		/// </summary>
		/// <param name="Column">要查询的字段</param>
		/// <param name="From">表明或多表连接（加别名）</param>
		/// <param name="Where">条件</param>
		/// <param name="Order">排序（如下格式 col1,col2,col3）</param>
		public DataTable GetData(string Column,string From,string Where,string Order, SqlTransaction tran, params SqlParameter[] param)
		{
			// Unlike the other methods, the source comes from From rather than TableName. Example:
			// Column "t_id,t_name", From "N25175_Teacher", Where "", Order "t_name" gives "Select
			// t_id,t_name From N25175_Teacher   ORDER BY  t_name".
			string strSql = string.Format("Select {0} From {1} {2} {3} {4} {5}  " ,
				Column,
				From,
				Where != string.Empty ? "WHERE " : string.Empty,Where,
				Order != string.Empty ? "ORDER BY " : string.Empty , Order);
			DataTable dt = null;
			if(tran!=null)
			{
				dt = SQLServerHelper.DataTable(tran, CommandType.Text, strSql, param);
			}
			else
			{
				dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, param);
			}
			return dt;
		}

        /// <summary>
        /// 根据教师名称获取ID
        /// </summary>
        public DataTable GetMapingData(List<string> teacherList)
        {
            StringBuilder sb = new StringBuilder();
            List<SqlParameter> paramList = new List<SqlParameter>();
            foreach (var item in teacherList)
            {
                // Names are numbered by the list count before each add, giving @name0, @name1 and
                // so on in list order; a null name is bound as an empty string.
                string paramName = "@name" + paramList.Count;
                sb.Append(paramName);
                sb.Append(',');
                paramList.Add(new SqlParameter(paramName, SqlDbType.NVarChar) { Value = item ?? string.Empty });
            }

            // Removes the trailing comma; an empty list leaves nothing, and the method then
            // returns null rather than an empty table.
            string teacherWhere = sb.Length > 0 ? sb.Remove(sb.Length - 1, 1).ToString() : string.Empty;
            if (teacherWhere == string.Empty)
            {
                return null;
            }

            // Example: names "A" and "B" give "Where t_name in(@name0,@name1)"; each matching
            // teacher comes back with id and name, and a name not in the table yields no row.
            string sql = string.Format("Select t_id,t_name From N25175_Teacher Where t_name in({0})", teacherWhere);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString,CommandType.Text, sql, paramList.ToArray());
        }

        /// <summary>
        /// 获取时间范围内教师不在岗次数统计数据（按不在岗原因）
        /// </summary>
        /// <param name="start">开始时间</param>
        /// <param name="end">截止时间</param>
        /// <returns></returns>
        public DataTable GetTeacherOngoingStatistics(DateTime start, DateTime end)
        {
            // Joins teachers to lessons through l_teacher and lessons to patrol records through
            // l_id = pr_id. It keeps records with pr_tState = 0 whose l_sectionDate lies between
            // start and end, both ends inclusive, and counts them per teacher and pr_truancyCauses
            // in column zg.
            string sql = @"SELECT t_index,t_id,t_name, pr_truancyCauses ,Count(*) as 'zg' FROM  
                        (N25175_Teacher INNER JOIN N25175_Lesson ON t_id = l_teacher)
                        INNER JOIN N25175_PatrolRecord ON l_id = pr_id
                        WHERE pr_tState = 0 AND l_sectionDate >= @start AND l_sectionDate <= @end
                        GROUP BY t_index,t_id,t_name,pr_truancyCauses";

            SqlParameter startParam = new SqlParameter("@start", SqlDbType.DateTime);
            startParam.Value = start;
            SqlParameter endParam = new SqlParameter("@end", SqlDbType.DateTime);
            endParam.Value = end;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, startParam, endParam);
        }

        /// <summary>
        /// Returns t_id and t_name of every teacher sorted by name, always on the web connection.
        /// </summary>
        public DataTable GetOption()
        {
            string sql = "Select t_id,t_name From N25175_Teacher Order by t_name  ";
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql);

        }

    }
}
