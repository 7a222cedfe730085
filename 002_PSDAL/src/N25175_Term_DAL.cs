/*
 * Reads and writes rows of the N25175_Term table through SQLServerHelper and the paging helpers
 * inherited from SqlPagingHandler. Add and Update include only model fields whose IsAssignment
 * flag is set, and each is bound through the matching trxxxParam method. Methods that take a
 * SqlTransaction run inside it when it is non-null and otherwise use
 * WebConnection.ConnectionString. GetOption joins each term to N25175_SchoolYear through tr_year
 * to produce labelled options.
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
	/// 表N25175_Term(Project_N25175)数据访问类
	/// </summary>
	
	public class N25175_Term_DAL : SqlPagingHandler
	{
		/// <summary>
		/// Table name used by the generic statements of this class. It is static and not readonly.
		/// </summary>
		public static string TableName = "N25175_Term";
		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		public N25175_Term_DAL()
		{

		}
		#endregion
		#region 参数
		/// <summary>
		/// 常量：tr_id
		/// </summary>
		public const string tr_id = "tr_id";
		/// <summary>
		/// 常量：tr_index
		/// </summary>
		public const string tr_index = "tr_index";
		/// <summary>
		/// 常量：tr_year
		/// </summary>
		public const string tr_year = "tr_year";
		/// <summary>
		/// 常量：tr_name
		/// </summary>
		public const string tr_name = "tr_name";
		/// <summary>
		/// 常量：tr_cdate
		/// </summary>
		public const string tr_cdate = "tr_cdate";
		/// <summary>
		/// 常量：tr_udate
		/// </summary>
		public const string tr_udate = "tr_udate";
		#endregion
		#region 生成参数方法
		/// <summary>
		/// 创建参数@tr_id
		/// </summary>
		public SqlParameter tr_idParam(Object value)
		{
			// Each helper names its parameter "@" plus the column constant, which is the same text
			// Add writes into VALUES, so the two must be renamed together.
			return new SqlParameter("@tr_id", SqlDbType.UniqueIdentifier) { SourceColumn = tr_id, Value = value };
		}
		/// <summary>
		/// 创建参数@tr_index
		/// </summary>
		public SqlParameter tr_indexParam(Object value)
		{
			return new SqlParameter("@tr_index", SqlDbType.Int) { SourceColumn = tr_index, Value = value };
		}
		/// <summary>
		/// 创建参数@tr_year
		/// </summary>
		public SqlParameter tr_yearParam(Object value)
		{
			// tr_year is bound as a UniqueIdentifier; GetOption matches it against y_id of
			// N25175_SchoolYear.
			return new SqlParameter("@tr_year", SqlDbType.UniqueIdentifier) { SourceColumn = tr_year, Value = value };
		}
		/// <summary>
		/// 创建参数@tr_name
		/// </summary>
		public SqlParameter tr_nameParam(Object value)
		{
			return new SqlParameter("@tr_name", SqlDbType.NVarChar) { SourceColumn = tr_name, Value = value };
		}
		/// <summary>
		/// 创建参数@tr_cdate
		/// </summary>
		public SqlParameter tr_cdateParam(Object value)
		{
			return new SqlParameter("@tr_cdate", SqlDbType.DateTime) { SourceColumn = tr_cdate, Value = value };
		}
		/// <summary>
		/// 创建参数@tr_udate
		/// </summary>
		public SqlParameter tr_udateParam(Object value)
		{
			return new SqlParameter("@tr_udate", SqlDbType.DateTime) { SourceColumn = tr_udate, Value = value };
		}
		#endregion
		
		/// <summary>
		/// 方法 新增一条数据
		/// </summary>
		public bool Add(PS_Model.N25175_Term_Model model, SqlTransaction tran)
		{
			// Columns and parameters are appended in pairs so their positions line up; tr_index
			// has no branch, so an insert never supplies it.
			List<SqlParameter> paramList = new List<SqlParameter>();
			List<string> ColumnList = new List<string>();
			if (model.IsAssignment_tr_id)
			{
				ColumnList.Add(N25175_Term_DAL.tr_id);
				// A set DBNull flag sends SQL NULL through Convert.DBNull; an unassigned field is
				// omitted from the insert.
				paramList.Add(tr_idParam(model.DBNull_tr_id==true? Convert.DBNull : model.tr_id));
			}
			if (model.IsAssignment_tr_year)
			{
				ColumnList.Add(N25175_Term_DAL.tr_year);
				paramList.Add(tr_yearParam(model.DBNull_tr_year==true? Convert.DBNull : model.tr_year));
			}
			if (model.IsAssignment_tr_name)
			{
				ColumnList.Add(N25175_Term_DAL.tr_name);
				paramList.Add(tr_nameParam(model.DBNull_tr_name==true? Convert.DBNull : model.tr_name));
			}
			if (model.IsAssignment_tr_cdate)
			{
				ColumnList.Add(N25175_Term_DAL.tr_cdate);
				paramList.Add(tr_cdateParam(model.DBNull_tr_cdate==true? Convert.DBNull : model.tr_cdate));
			}
			if (model.IsAssignment_tr_udate)
			{
				ColumnList.Add(N25175_Term_DAL.tr_udate);
				paramList.Add(tr_udateParam(model.DBNull_tr_udate==true? Convert.DBNull : model.tr_udate));
			}

			// Example: with tr_id, tr_year and tr_name assigned, the text becomes "INSERT INTO
			// N25175_Term(tr_id,tr_year,tr_name) VALUES (@tr_id,@tr_year,@tr_name)".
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
			// Drops the comma after the last placeholder before the closing parenthesis.
			strSql.Remove(strSql.Length - 1, 1);

			strSql.Append(')');
			int result = 0 ;
			// A non-null transaction runs the insert on its connection so it shares the caller's
			// commit or rollback.
			if(tran!=null)
			{
				result =SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
			else
			{
				result =SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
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
		public bool Update(PS_Model.N25175_Term_Model model, SqlTransaction tran)
		{
			List<SqlParameter> paramList = new List<SqlParameter>();
			StringBuilder strSql = new StringBuilder();
			// Only assigned fields among tr_year through tr_udate become SET items; tr_id is the
			// key and tr_index is never written.
			strSql.Append(string.Format("Update {0} Set ", TableName));
			if (model.IsAssignment_tr_year)
			{
				strSql.Append(string.Format("{0} = @{0},", tr_year));
				paramList.Add(tr_yearParam(model.DBNull_tr_year==true? Convert.DBNull : model.tr_year));
			}
			if (model.IsAssignment_tr_name)
			{
				strSql.Append(string.Format("{0} = @{0},", tr_name));
				paramList.Add(tr_nameParam(model.DBNull_tr_name==true? Convert.DBNull : model.tr_name));
			}
			if (model.IsAssignment_tr_cdate)
			{
				strSql.Append(string.Format("{0} = @{0},", tr_cdate));
				paramList.Add(tr_cdateParam(model.DBNull_tr_cdate==true? Convert.DBNull : model.tr_cdate));
			}
			if (model.IsAssignment_tr_udate)
			{
				strSql.Append(string.Format("{0} = @{0},", tr_udate));
				paramList.Add(tr_udateParam(model.DBNull_tr_udate==true? Convert.DBNull : model.tr_udate));
			}
			
			// When at least one field is assigned, this strips the comma after the last SET item.
			strSql = strSql.Length > 0 ? strSql.Remove(strSql.Length - 1, 1) : strSql;
			strSql.Append(" Where tr_id=@tr_id  ");
			// The key parameter takes model.tr_id directly, ignoring its IsAssignment and DBNull
			// flags.
			paramList.Add(tr_idParam(model.tr_id));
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
			// False when no row has that tr_id.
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
			StringBuilder strSql = new StringBuilder();
			strSql.Append("Select ");

			strSql.Append(GetAllColumn());
			strSql.Append(string.Format(" From {0} ", TableName));
			strSql.Append(string.Format(" Where {0}=@{0} ", tr_id));
			DataTable dt = null;
			if(tran==null)
			{
				dt =SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), tr_idParam(key));
			}
			else
			{
				dt =SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), tr_idParam(key));
			}

			// Only the first row is returned; null means no term has that key.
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
			// All six column constants, used as the select list by GetModelData.
			return "tr_id, tr_index, tr_year, tr_name, tr_cdate, tr_udate";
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
		    return CursorPageInfo(WebConnection.ConnectionString, execSql,
		     pageindex, pagesize, out pageCount, out recoredcount);
		}
		
		/// <summary>
		/// is分页
		/// </summary>
		/// <param name="Column">String column 显示的列（支持函数，别名，一个分页执行中只能支持一个函数写法）( t_id,t_name)</param>
		/// <param name="From">String from 表名或者多表连接( N25175_Term join N25175_Table b On a.id=b.aid)</param>
		/// <param name="Where">String where 数据的条件( t_state=1 )</param>
		/// <param name="Order">String order不包含Order by 关键字(t_id desc,t_name)</param>
		/// <param name="param">传入的语句参数</param>
		/// <param name="pageStart">int pageStart ( &gt ; )</param>
		/// <param name="pageEnd">int pageEnd ( &lt ; )</param>
		/// <param name="count">总数</param>
		public DataTable Pageing(string Column, string From, string Where, string Order, SqlParameter[] param, int pageStart, int pageEnd, out int count)
		{
    		// Counts first; a zero count skips the page query and returns an empty DataTable with
    		// no columns.
    		count = RowNumberPageingCount(WebConnection.ConnectionString, Where, From, param);
    		if (count == 0)
    		{
    		    return new DataTable();
    		}
    		return RowNumberPaging(WebConnection.ConnectionString, Column, From, Where, Order, param, pageStart, pageEnd);
		}
		
		/// <summary>
		/// 方法 N25175_Term是否存在该记录
		/// </summary>
		public bool isExist(string where ,params SqlParameter[] param)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("Select 1");
			
			// Example: where "tr_name=@n" gives "Select 1 Where Exists (Select 1 From N25175_Term
			// WHERE tr_name=@n )"; a null scalar means no match.
			strSql.Append(string.Format(" Where Exists (Select 1 From {0} {1} {2} )", TableName,  where != string.Empty  ? "WHERE" : string.Empty, where));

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
			// An empty where omits the Where keyword and deletes every row of the table.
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
			return result ;
		}

		/// <summary>
		/// 方法 删除一条数据
		/// </summary>
		public bool Delete(string where, SqlTransaction tran, params SqlParameter[] param)
		{
			// True when DeleteWhere reports at least one removed row.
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
			// column and where are inserted as given, with WHERE added only for a non-empty where.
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
			// The source is taken from From, not TableName; WHERE and ORDER BY are added only when
			// Where and Order are non-empty.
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

        public DataTable GetOption()
        {
            // Returns tr_id and one unnamed column made of the school year name, " | " and the
            // term name; the inner join drops terms whose tr_year matches no y_id, and the rows
            // are sorted by year name, then term name.
            string sql = "Select tr_id,y_name+' | '+tr_name From N25175_Term INNER JOIN N25175_SchoolYear ON y_id = tr_year Order by y_name,tr_name   ";
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql);
        }
    }
}
