/*
 * Stores and looks up administrator accounts in the N25175_SystemAdmin table through
 * SQLServerHelper, assembling SQL text at run time and passing values as SqlParameters. Add and
 * Update write only the columns whose IsAssignment_ flag the model has set, sending DBNull.Value
 * where the DBNull_ flag is set, and Update finds its row by sa_id. Generic readers (GetModelData,
 * GetScalar, GetData, paging) sit beside account queries: LoginModel matches user name and
 * password together, isExistUser and isExistPhone count matches, and GetPhoneModel fetches by
 * phone. Methods taking a SqlTransaction use it when non-null and otherwise the connection string;
 * the account queries always use the connection string.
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
    /// Extends SqlPagingHandler, whose inherited CursorPageInfo, RowNumberPageingCount and
    /// RowNumberPaging back the paging methods; there are no instance fields, so calls share no
    /// state.
    /// </summary>
    public class N25175_SystemAdmin_DAL : SqlPagingHandler
    {
      #region 数据库基本参数
        /// <summary>
        /// Used by the generic methods; LoginModel, isExistUser, isExistPhone and GetPhoneModel
        /// write the same table name into their SQL directly, so a rename must touch them too.
        /// </summary>
        public static string TableName = "N25175_SystemAdmin";
        public const string sa_id = "sa_id";
        /// <summary>
        /// Every factory names its parameter '@' plus the column constant; Add and Update build
        /// placeholders the same way, so a constant and its factory must change together or the
        /// statement will reference an undeclared parameter.
        /// </summary>
        public SqlParameter sa_idParam(object value)
         {
             return new SqlParameter("@sa_id", SqlDbType.UniqueIdentifier) {SourceColumn=sa_id,Value=value};
         }
        /// <summary>
        /// sa_index appears in GetAllColumn, yet neither Add nor Update writes it, so through this
        /// class it is only read.
        /// </summary>
        public const string sa_index = "sa_index";
        public SqlParameter sa_indexParam(object value)
         {
             return new SqlParameter("@sa_index", SqlDbType.Int) {SourceColumn=sa_index,Value=value};
         }
        public const string sa_user = "sa_user";
        public SqlParameter sa_userParam(object value)
         {
             return new SqlParameter("@sa_user", SqlDbType.NVarChar) {SourceColumn=sa_user,Value=value};
         }
        /// <summary>
        /// sa_pass is the value LoginModel compares in its WHERE clause; Add and Update store
        /// whatever string the model carries here.
        /// </summary>
        public const string sa_pass = "sa_pass";
        public SqlParameter sa_passParam(object value)
         {
             return new SqlParameter("@sa_pass", SqlDbType.NVarChar) {SourceColumn=sa_pass,Value=value};
         }
        public const string sa_name = "sa_name";
        public SqlParameter sa_nameParam(object value)
         {
             return new SqlParameter("@sa_name", SqlDbType.NVarChar) {SourceColumn=sa_name,Value=value};
         }
        public const string sa_note = "sa_note";
        public SqlParameter sa_noteParam(object value)
         {
             return new SqlParameter("@sa_note", SqlDbType.NVarChar) {SourceColumn=sa_note,Value=value};
         }
        public const string sa_question = "sa_question";
        public SqlParameter sa_questionParam(object value)
         {
             return new SqlParameter("@sa_question", SqlDbType.NVarChar) {SourceColumn=sa_question,Value=value};
         }
        public const string sa_answer = "sa_answer";
        public SqlParameter sa_answerParam(object value)
         {
             return new SqlParameter("@sa_answer", SqlDbType.NVarChar) {SourceColumn=sa_answer,Value=value};
         }
        public const string sa_phone = "sa_phone";
        public SqlParameter sa_phoneParam(object value)
         {
             return new SqlParameter("@sa_phone", SqlDbType.NVarChar) {SourceColumn=sa_phone,Value=value};
         }
        public const string sa_cdate = "sa_cdate";
        public SqlParameter sa_cdateParam(object value)
         {
             return new SqlParameter("@sa_cdate", SqlDbType.DateTime) {SourceColumn=sa_cdate,Value=value};
         }
        public const string sa_udate = "sa_udate";
        public SqlParameter sa_udateParam(object value)
         {
             return new SqlParameter("@sa_udate", SqlDbType.DateTime) {SourceColumn=sa_udate,Value=value};
         }
      #endregion
      #region 基本方法

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="model"></param>
        public bool Add(N25175_SystemAdmin_Model model, SqlTransaction tran)
        {
            List<SqlParameter> Param = new List<SqlParameter>();
            List<string> ColumnList = new List<string>();
            #region 赋值
            // A column is inserted only when its IsAssignment_ flag is set, so an unset column
            // takes the table's default or NULL. When its DBNull_ flag is also set, DBNull.Value
            // replaces the property and SQL NULL is stored.
            if (model.IsAssignment_sa_id)
            {
                ColumnList.Add(sa_id);
                Param.Add(sa_idParam(model.DBNull_sa_id ? DBNull.Value : (Object)model.sa_id));
            }
            if (model.IsAssignment_sa_user)
            {
                ColumnList.Add(sa_user);
                Param.Add(sa_userParam(model.DBNull_sa_user ? DBNull.Value : (Object)model.sa_user));
            }
            if (model.IsAssignment_sa_pass)
            {
                ColumnList.Add(sa_pass);
                Param.Add(sa_passParam(model.DBNull_sa_pass ? DBNull.Value : (Object)model.sa_pass));
            }
            if (model.IsAssignment_sa_name)
            {
                ColumnList.Add(sa_name);
                Param.Add(sa_nameParam(model.DBNull_sa_name ? DBNull.Value : (Object)model.sa_name));
            }
            if (model.IsAssignment_sa_note)
            {
                ColumnList.Add(sa_note);
                Param.Add(sa_noteParam(model.DBNull_sa_note ? DBNull.Value : (Object)model.sa_note));
            }
            if (model.IsAssignment_sa_question)
            {
                ColumnList.Add(sa_question);
                Param.Add(sa_questionParam(model.DBNull_sa_question ? DBNull.Value : (Object)model.sa_question));
            }
            if (model.IsAssignment_sa_answer)
            {
                ColumnList.Add(sa_answer);
                Param.Add(sa_answerParam(model.DBNull_sa_answer ? DBNull.Value : (Object)model.sa_answer));
            }
            if (model.IsAssignment_sa_phone)
            {
                ColumnList.Add(sa_phone);
                Param.Add(sa_phoneParam(model.DBNull_sa_phone ? DBNull.Value : (Object)model.sa_phone));
            }
            if (model.IsAssignment_sa_cdate)
            {
                ColumnList.Add(sa_cdate);
                Param.Add(sa_cdateParam(model.DBNull_sa_cdate ? DBNull.Value : (Object)model.sa_cdate));
            }
            if (model.IsAssignment_sa_udate)
            {
                ColumnList.Add(sa_udate);
                Param.Add(sa_udateParam(model.DBNull_sa_udate ? DBNull.Value : (Object)model.sa_udate));
            }
            #endregion
            StringBuilder sqlBuilder = new StringBuilder("");
            sqlBuilder.Append("INSERT INTO ");
            sqlBuilder.Append(TableName);
            sqlBuilder.Append("(");
            // Example: with sa_id, sa_user and sa_pass assigned, this and the loop below produce
            // INSERT INTO N25175_SystemAdmin(sa_id,sa_user,sa_pass) VALUES
            // (@sa_id,@sa_user,@sa_pass).
            sqlBuilder.Append(string.Join(",", ColumnList.ToArray()));

            sqlBuilder.Append(") VALUES (");
            
            foreach (var item in ColumnList)
            {
                sqlBuilder.Append("@");
                sqlBuilder.Append(item);
                sqlBuilder.Append(",");
            }
            // Removes the comma left after the last placeholder so the VALUES list closes cleanly.
            sqlBuilder.Remove(sqlBuilder.Length - 1, 1);
            sqlBuilder.Append(")");
            int result = 0;
            // Inside a caller's transaction the insert commits or rolls back with it; with null,
            // the helper runs it alone on WebConnection.ConnectionString.
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
            }
            // True only when at least one row was reported as inserted.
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
        public bool Update(N25175_SystemAdmin_Model model, SqlTransaction tran)
        { 
            List<SqlParameter> Param = new List<SqlParameter>();
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append(string.Format("Update {0} Set ", TableName));
            #region 赋值
            // Follows Add's flag rules, but sa_id is kept out of the SET list because it
            // identifies the row in the WHERE clause.
            if (model.IsAssignment_sa_user)
            {
                sqlBuilder.Append(sa_user + " = @" + sa_user + ",");
                Param.Add(sa_userParam(model.DBNull_sa_user ? DBNull.Value : (Object)model.sa_user));
            }
            if (model.IsAssignment_sa_pass)
            {
                sqlBuilder.Append(sa_pass + " = @" + sa_pass + ",");
                Param.Add(sa_passParam(model.DBNull_sa_pass ? DBNull.Value : (Object)model.sa_pass));
            }
            if (model.IsAssignment_sa_name)
            {
                sqlBuilder.Append(sa_name + " = @" + sa_name + ",");
                Param.Add(sa_nameParam(model.DBNull_sa_name ? DBNull.Value : (Object)model.sa_name));
            }
            if (model.IsAssignment_sa_note)
            {
                sqlBuilder.Append(sa_note + " = @" + sa_note + ",");
                Param.Add(sa_noteParam(model.DBNull_sa_note ? DBNull.Value : (Object)model.sa_note));
            }
            if (model.IsAssignment_sa_question)
            {
                sqlBuilder.Append(sa_question + " = @" + sa_question + ",");
                Param.Add(sa_questionParam(model.DBNull_sa_question ? DBNull.Value : (Object)model.sa_question));
            }
            if (model.IsAssignment_sa_answer)
            {
                sqlBuilder.Append(sa_answer + " = @" + sa_answer + ",");
                Param.Add(sa_answerParam(model.DBNull_sa_answer ? DBNull.Value : (Object)model.sa_answer));
            }
            if (model.IsAssignment_sa_phone)
            {
                sqlBuilder.Append(sa_phone + " = @" + sa_phone + ",");
                Param.Add(sa_phoneParam(model.DBNull_sa_phone ? DBNull.Value : (Object)model.sa_phone));
            }
            if (model.IsAssignment_sa_cdate)
            {
                sqlBuilder.Append(sa_cdate + " = @" + sa_cdate + ",");
                Param.Add(sa_cdateParam(model.DBNull_sa_cdate ? DBNull.Value : (Object)model.sa_cdate));
            }
            if (model.IsAssignment_sa_udate)
            {
                sqlBuilder.Append(sa_udate + " = @" + sa_udate + ",");
                Param.Add(sa_udateParam(model.DBNull_sa_udate ? DBNull.Value : (Object)model.sa_udate));
            }
      #endregion
            // Strips the comma after the final assignment. Example: only sa_phone assigned gives
            // Update N25175_SystemAdmin Set sa_phone = @sa_phone Where sa_id=@sa_id.
            sqlBuilder = sqlBuilder.Length>0 ? sqlBuilder.Remove(sqlBuilder.Length - 1, 1):sqlBuilder;
            sqlBuilder.Append(" Where sa_id=@sa_id  ");
            // The key is always taken from model.sa_id, whatever its IsAssignment_ or DBNull_
            // flags say, so the model must hold the id of the row to change.
            Param.Add(sa_idParam(model.sa_id));
            int Result = 0;
             if (tran != null)
             {
                 Result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
             }
             else
             {
                 Result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sqlBuilder.ToString(), Param.ToArray());
             }

             // False when no row has that sa_id, because the affected-row count is zero.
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
            strSql.Append(string.Format(" Where {0}=@{0} ", sa_id));

            DataTable dt = null;
            if (tran == null)
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter[] { sa_idParam(key) });
            }
            else {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), new SqlParameter[] { sa_idParam(key) });
            }
            // Only the first row is returned; when no row has that sa_id the method returns null.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Fixes the column order of the rows returned by GetModelData, LoginModel and
        /// GetPhoneModel.
        /// </summary>
        public string GetAllColumn()
        {
            return "sa_id, sa_index, sa_user, sa_pass, sa_name, sa_note, sa_question, sa_answer, sa_phone, sa_cdate, sa_udate";
        }

        #region 分页
        //游标分页
        public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount, out int recoredcount)
        {
            // Pass-through to the inherited CursorPageInfo with the connection string; the SQL
            // text, page index and page size are not checked here.
            return CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recoredcount);
        }
        //行号分页
        public DataTable Pageing(string Column, string From, string Where, string Order, SqlParameter[] param, int pageStart, int pageEnd, out int count)
        {
            // Counting first means a zero count returns a new, column-less DataTable and skips the
            // paging query; the count call takes Where before From, while RowNumberPaging takes
            // From before Where.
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
            // The outer SELECT returns a row only when the inner query matches, so a non-null
            // scalar means a match; an empty where checks whether the table has any row.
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
            // With an empty where no Where keyword is written, so every row of the table is
            // deleted; the helper's affected-row count is returned.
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
            // Turns DeleteWhere's row count into true when one or more rows were removed.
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
            // Example: column 'COUNT(*)' with where 'sa_phone=@sa_phone' and sa_phoneParam(value)
            // gives Select COUNT(*) From N25175_SystemAdmin WHERE sa_phone=@sa_phone; the raw
            // object is returned unconverted.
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
            // Keywords are added only for non-empty parts. Example: Column 'sa_id,sa_name', From
            // 'N25175_SystemAdmin', Where 'sa_note=@n' and Order '' give Select sa_id,sa_name From
            // N25175_SystemAdmin WHERE sa_note=@n; From is taken as given, not from TableName.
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
        /// 通过用户名，密码获取对应信息
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public DataRow LoginModel(string user, string pass)
        {
            // Both conditions must match the same row, so a correct user name with any other
            // password string finds nothing.
            string sql = string.Format("Select {0} From N25175_SystemAdmin Where sa_user=@sa_user And sa_pass=@sa_pass",GetAllColumn());
            // The parameters are built inline rather than through the factories, but with the same
            // @sa_user and @sa_pass names the SQL text expects.
            SqlParameter p_user = new SqlParameter("@sa_user",SqlDbType.NVarChar);
            p_user.Value = user;

            SqlParameter p_pass = new SqlParameter("@sa_pass", SqlDbType.NVarChar);
            p_pass.Value = pass;

            // The result is whatever SQLServerHelper.DataRow returns for this query.
            return Train_DBUtility.SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, p_user, p_pass);
        }

        /// <summary>
        /// 判断用户名是否存在
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool isExistUser(string user) {
            // This query's placeholder is @user, not @sa_user, so swapping in sa_userParam would
            // require changing the SQL text as well.
            string sql = "Select Count(*) From N25175_SystemAdmin Where sa_user=@user ";
            SqlParameter p_user = new SqlParameter("@user",SqlDbType.NVarChar);
            p_user.Value = user;
          // Convert.ToInt32 turns the COUNT(*) scalar into an int; any count above zero, including
          // duplicates, means the user name is taken.
          int result= Convert.ToInt32(Train_DBUtility.SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,CommandType.Text,sql,p_user));
          if (result > 0)
          {
              return true;
          }
          else {
              return false;
          }
        }

        /// <summary>
        /// 判断电话是否存在
        /// </summary>
        /// <param name="telePhone"></param>
        /// <returns></returns>
        public bool isExistPhone(string telePhone)
        {
            // Same counting pattern as isExistUser, matched on sa_phone; true when one or more
            // accounts share the phone.
            string sql = "Select Count(*) From N25175_SystemAdmin Where sa_phone=@sa_phone ";
            SqlParameter tele_Phone = new SqlParameter("@sa_phone", SqlDbType.NVarChar);
            tele_Phone.Value = telePhone;
            int result = Convert.ToInt32(Train_DBUtility.SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, tele_Phone));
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
        /// 通过电话获取信息
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public DataRow GetPhoneModel(string phone) {
              // Selects the full column list for the phone match and returns whatever
              // SQLServerHelper.DataRow gives for it.
              string sql = string.Format("Select {0} From N25175_SystemAdmin Where sa_phone=@sa_phone",GetAllColumn());
              SqlParameter p_phone = new SqlParameter("@sa_phone",SqlDbType.NVarChar);
              p_phone.Value = phone;
              return SQLServerHelper.DataRow(WebConnection.ConnectionString,CommandType.Text,sql,p_phone);
        }
       #endregion
    }
}
