/*
 * Builds and runs SQL Server commands for the N25175_Lesson table and for lesson reports that join
 * classes, courses, teachers, patrol records and censors. Each column name is a public constant
 * paired with a factory that makes a typed parameter named "@" plus that column. Add, Update and
 * the lookups build SQL text from those same names, so a constant and its parameter name must stay
 * in step. Most write and lookup methods take an optional SqlTransaction and otherwise use
 * WebConnection.ConnectionString. The statistics methods build their filters with DateWhere and
 * JoinWhere and pass them to Query, which either reads every row or uses the inherited row-number
 * paging.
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
    /// RowNumberPageingCount, RowNumberPaging and CursorPageInfo used below come from
    /// SqlPagingHandler.
    /// </summary>
    public class N25175_Lesson_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Add, Update, GetModelData, isExist, DeleteWhere and GetScalar use this name. LessonFrom,
        /// GetDateClass and GetLaterWeeklyLesson write the table name out in full, so changing this
        /// field does not affect them.
        /// </summary>
        public static string TableName = "N25175_Lesson";
        /// <summary>
        /// l_id
        /// </summary>
        public const string l_id = "l_id";
        /// <summary>
        /// Every factory sets SourceColumn to the constant and names the parameter "@" plus the
        /// constant. Add relies on that naming when it writes "@" + column into VALUES.
        /// </summary>
        public SqlParameter l_idParam(Object value)
        {
            return new SqlParameter("@l_id", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = l_id,
                Value = value
            };
        }

        /// <summary>
        /// l_index
        /// </summary>
        public const string l_index = "l_index";
        /// <summary>
        /// l_index appears in GetAllColumn but neither Add nor Update writes it.
        /// </summary>
        public SqlParameter l_indexParam(Object value)
        {
            return new SqlParameter("@l_index", SqlDbType.Int)
            {
                SourceColumn = l_index,
                Value = value
            };
        }

        /// <summary>
        /// l_term
        /// </summary>
        public const string l_term = "l_term";
        public SqlParameter l_termParam(Object value)
        {
            return new SqlParameter("@l_term", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = l_term,
                Value = value
            };
        }

        /// <summary>
        /// l_class
        /// </summary>
        public const string l_class = "l_class";
        public SqlParameter l_classParam(Object value)
        {
            return new SqlParameter("@l_class", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = l_class,
                Value = value
            };
        }

        /// <summary>
        /// l_teacher
        /// </summary>
        public const string l_teacher = "l_teacher";
        public SqlParameter l_teacherParam(Object value)
        {
            return new SqlParameter("@l_teacher", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = l_teacher,
                Value = value
            };
        }

        /// <summary>
        /// l_timeSlot
        /// </summary>
        public const string l_timeSlot = "l_timeSlot";
        /// <summary>
        /// No Size is set on this NVarChar parameter, so SqlClient sizes it from the value it is
        /// given.
        /// </summary>
        public SqlParameter l_timeSlotParam(Object value)
        {
            return new SqlParameter("@l_timeSlot", SqlDbType.NVarChar)
            {
                SourceColumn = l_timeSlot,
                Value = value
            };
        }

        /// <summary>
        /// l_section
        /// </summary>
        public const string l_section = "l_section";
        public SqlParameter l_sectionParam(Object value)
        {
            return new SqlParameter("@l_section", SqlDbType.Int)
            {
                SourceColumn = l_section,
                Value = value
            };
        }

        /// <summary>
        /// l_course
        /// </summary>
        public const string l_course = "l_course";
        public SqlParameter l_courseParam(Object value)
        {
            return new SqlParameter("@l_course", SqlDbType.UniqueIdentifier)
            {
                SourceColumn = l_course,
                Value = value
            };
        }

        /// <summary>
        /// l_classroom
        /// </summary>
        public const string l_classroom = "l_classroom";
        public SqlParameter l_classroomParam(Object value)
        {
            return new SqlParameter("@l_classroom", SqlDbType.NVarChar)
            {
                SourceColumn = l_classroom,
                Value = value
            };
        }

        /// <summary>
        /// l_sectionDate
        /// </summary>
        public const string l_sectionDate = "l_sectionDate";
        /// <summary>
        /// SqlDbType.Date carries no time of day. Callers in this class also pass date.Date.
        /// </summary>
        public SqlParameter l_sectionDateParam(Object value)
        {
            return new SqlParameter("@l_sectionDate", SqlDbType.Date)
            {
                SourceColumn = l_sectionDate,
                Value = value
            };
        }

        /// <summary>
        /// l_cdate
        /// </summary>
        public const string l_cdate = "l_cdate";
        public SqlParameter l_cdateParam(Object value)
        {
            return new SqlParameter("@l_cdate", SqlDbType.DateTime)
            {
                SourceColumn = l_cdate,
                Value = value
            };
        }

        /// <summary>
        /// l_udate
        /// </summary>
        public const string l_udate = "l_udate";
        public SqlParameter l_udateParam(Object value)
        {
            return new SqlParameter("@l_udate", SqlDbType.DateTime)
            {
                SourceColumn = l_udate,
                Value = value
            };
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="tran">SqlTransaction</param>

        public Boolean Add(N25175_Lesson_Model model, SqlTransaction tran)
        {
            // TempList and ParamList grow in step: one column name and one parameter for each
            // property whose IsAssignment flag is set. A property whose DBNull flag is set is sent
            // as SQL NULL instead of its value.
            List<SqlParameter> ParamList = new List<SqlParameter>();
            List<String> TempList = new List<string>();

            if (model.IsAssignment_l_id)
            {/*检查该属性是否赋值*/
                TempList.Add(l_id);
                ParamList.Add(l_idParam(model.DBNull_l_id ? Convert.DBNull : model.l_id));
            }

            if (model.IsAssignment_l_term)
            {/*检查该属性是否赋值*/
                TempList.Add(l_term);
                ParamList.Add(l_termParam(model.DBNull_l_term ? Convert.DBNull : model.l_term));
            }

            if (model.IsAssignment_l_class)
            {/*检查该属性是否赋值*/
                TempList.Add(l_class);
                ParamList.Add(l_classParam(model.DBNull_l_class ? Convert.DBNull : model.l_class));
            }

            if (model.IsAssignment_l_teacher)
            {/*检查该属性是否赋值*/
                TempList.Add(l_teacher);
                ParamList.Add(l_teacherParam(model.DBNull_l_teacher ? Convert.DBNull : model.l_teacher));
            }

            if (model.IsAssignment_l_timeSlot)
            {/*检查该属性是否赋值*/
                TempList.Add(l_timeSlot);
                ParamList.Add(l_timeSlotParam(model.DBNull_l_timeSlot ? Convert.DBNull : model.l_timeSlot));
            }

            if (model.IsAssignment_l_section)
            {/*检查该属性是否赋值*/
                TempList.Add(l_section);
                ParamList.Add(l_sectionParam(model.DBNull_l_section ? Convert.DBNull : model.l_section));
            }

            if (model.IsAssignment_l_course)
            {/*检查该属性是否赋值*/
                TempList.Add(l_course);
                ParamList.Add(l_courseParam(model.DBNull_l_course ? Convert.DBNull : model.l_course));
            }

            if (model.IsAssignment_l_classroom)
            {/*检查该属性是否赋值*/
                TempList.Add(l_classroom);
                ParamList.Add(l_classroomParam(model.DBNull_l_classroom ? Convert.DBNull : model.l_classroom));
            }

            if (model.IsAssignment_l_sectionDate)
            {/*检查该属性是否赋值*/
                TempList.Add(l_sectionDate);
                ParamList.Add(l_sectionDateParam(model.DBNull_l_sectionDate ? Convert.DBNull : model.l_sectionDate));
            }

            if (model.IsAssignment_l_cdate)
            {/*检查该属性是否赋值*/
                TempList.Add(l_cdate);
                ParamList.Add(l_cdateParam(model.DBNull_l_cdate ? Convert.DBNull : model.l_cdate));
            }

            if (model.IsAssignment_l_udate)
            {/*检查该属性是否赋值*/
                TempList.Add(l_udate);
                ParamList.Add(l_udateParam(model.DBNull_l_udate ? Convert.DBNull : model.l_udate));
            }

            StringBuilder SqlString = new StringBuilder();
            SqlString.Append("INSERT INTO ");
            SqlString.Append(TableName);
            SqlString.Append('(');
            // The column list and the VALUES list are built from the same TempList, so their order
            // always matches.
            SqlString.Append(String.Join(",", TempList.ToArray()));
            SqlString.Append(") VALUES (");
            foreach (string item in TempList)
            {
                SqlString.Append('@');
                SqlString.Append(item);
                SqlString.Append(",");
            }

            // Drops the comma after the last parameter. For example, with only l_id and l_term
            // assigned, the text becomes "INSERT INTO N25175_Lesson(l_id,l_term) VALUES
            // (@l_id,@l_term)".
            SqlString.Remove(SqlString.Length - 1, 1);
            SqlString.Append(')');

            int row = 0;
            // With a transaction the insert joins it and commits or rolls back with it. Otherwise
            // it runs on its own connection.
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamList.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamList.ToArray());
            }

            // True when at least one row was inserted.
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

        public Boolean Update(N25175_Lesson_Model model, SqlTransaction tran)
        {
            List<SqlParameter> ParamSet = new List<SqlParameter>();
            StringBuilder SqlString = new StringBuilder();

            // Each assigned property appends "column = @column," to the SET list. l_id is never
            // part of SET; it only identifies the row.
            SqlString.Append(string.Format("Update {0} Set ", TableName));
            if (model.IsAssignment_l_term)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_term));
                ParamSet.Add(l_termParam(model.DBNull_l_term ? Convert.DBNull : model.l_term));
            }

            if (model.IsAssignment_l_class)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_class));
                ParamSet.Add(l_classParam(model.DBNull_l_class ? Convert.DBNull : model.l_class));
            }

            if (model.IsAssignment_l_teacher)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_teacher));
                ParamSet.Add(l_teacherParam(model.DBNull_l_teacher ? Convert.DBNull : model.l_teacher));
            }

            if (model.IsAssignment_l_timeSlot)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_timeSlot));
                ParamSet.Add(l_timeSlotParam(model.DBNull_l_timeSlot ? Convert.DBNull : model.l_timeSlot));
            }

            if (model.IsAssignment_l_section)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_section));
                ParamSet.Add(l_sectionParam(model.DBNull_l_section ? Convert.DBNull : model.l_section));
            }

            if (model.IsAssignment_l_course)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_course));
                ParamSet.Add(l_courseParam(model.DBNull_l_course ? Convert.DBNull : model.l_course));
            }

            if (model.IsAssignment_l_classroom)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_classroom));
                ParamSet.Add(l_classroomParam(model.DBNull_l_classroom ? Convert.DBNull : model.l_classroom));
            }

            if (model.IsAssignment_l_sectionDate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_sectionDate));
                ParamSet.Add(l_sectionDateParam(model.DBNull_l_sectionDate ? Convert.DBNull : model.l_sectionDate));
            }

            if (model.IsAssignment_l_cdate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_cdate));
                ParamSet.Add(l_cdateParam(model.DBNull_l_cdate ? Convert.DBNull : model.l_cdate));
            }

            if (model.IsAssignment_l_udate)
            {/*检查该属性是否赋值*/
                SqlString.Append(string.Format("{0} = @{0},", l_udate));
                ParamSet.Add(l_udateParam(model.DBNull_l_udate ? Convert.DBNull : model.l_udate));
            }

            // Removes the trailing comma. With l_term and l_udate assigned, the result is "Update
            // N25175_Lesson Set l_term = @l_term,l_udate = @l_udate Where l_id=@l_id".
            SqlString = SqlString.Length > 0 ? SqlString.Remove(SqlString.Length - 1, 1) : SqlString;
            SqlString.Append(" Where l_id=@l_id  ");
            // l_id is added without checking its IsAssignment flag, so model.l_id must hold the
            // key of the row to change.
            ParamSet.Add(l_idParam(model.l_id));

            int row = 0;
            if (tran != null)
            {
                row = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }
            else
            {
                row = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), ParamSet.ToArray());
            }

            // False when no row has the given l_id.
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
            // Selects the GetAllColumn list for one l_id. It returns the first row, or null when
            // nothing matches.
            StringBuilder SqlString = new StringBuilder();
            SqlString.Append("Select ");
            SqlString.Append(GetAllColumn());
            SqlString.Append(string.Format(" From {0} ", TableName));
            SqlString.Append(string.Format(" Where {0}=@{0} ", l_id));

            DataTable dt = null;
            if (tran == null)
            {
                dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString.ToString(), l_idParam(key));
            }
            else
            {
                dt = SQLServerHelper.DataTable(tran, CommandType.Text, SqlString.ToString(), l_idParam(key));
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
            // The list GetModelData and GetLaterWeeklyLesson select. It must name every column
            // callers read from the returned rows.
            return "l_id, l_index, l_term, l_class, l_teacher, l_timeSlot, l_section, l_course, l_classroom, l_sectionDate, l_cdate, l_udate";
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
            // execSql is passed to the base paging routine as given, on the default connection.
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
            // The count runs first. When it is zero, an empty DataTable with no columns is
            // returned and the paging query is skipped. pageStart and pageEnd are passed through
            // unchanged.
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
            // With an empty where, no WHERE keyword is written and the check covers the whole
            // table. The outer Select 1 yields a row only when the subquery finds one, so a
            // non-null scalar means a match.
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
            // With an empty where, the statement has no WHERE clause and applies to every row of
            // the table. The returned value is the count of affected rows.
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
            // True when at least one row was deleted.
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
            // column is inserted into the text as given and may be an expression. The result is
            // whatever SQLServerHelper.ExecuteScalar returns.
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
            // The WHERE and ORDER BY keywords are only written when their clause is non-empty.
            // Empty strings give a plain "Select Column From From".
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
        /// 课节、班级、课程、教师与巡查报告的关联
        /// </summary>
        public const string LessonFrom = "N25175_Lesson INNER JOIN N25175_Class ON c_id = l_class INNER JOIN N25175_Course ON ce_id = l_course LEFT JOIN N25175_Teacher ON t_id = l_teacher LEFT JOIN N25175_PatrolRecord ON pr_id = l_id";

        /// <summary>
        /// 日期条件，DateTime.MinValue 表示不限
        /// </summary>
        public static string DateWhere(string column, DateTime start, DateTime end, List<SqlParameter> param)
        {
            // Adds a bound only for a date that is not DateTime.MinValue. With only start set, the
            // result is "l_sectionDate >= @start" and one parameter is added. With both set, the
            // result is "l_sectionDate >= @start AND l_sectionDate <= @end". With neither set, it
            // returns an empty string and param is untouched. The parameter names are fixed, so
            // one query can hold only one DateWhere.
            List<string> where = new List<string>();
            if (start != DateTime.MinValue)
            {
                where.Add(string.Format("{0} >= @start", column));
                // .Date drops the time, so the range is inclusive of whole days at both ends.
                param.Add(new SqlParameter("@start", SqlDbType.Date) { Value = start.Date });
            }
            if (end != DateTime.MinValue)
            {
                where.Add(string.Format("{0} <= @end", column));
                param.Add(new SqlParameter("@end", SqlDbType.Date) { Value = end.Date });
            }
            return string.Join(" AND ", where.ToArray());
        }

        /// <summary>
        /// 课表：时间段内的课节，l_sectionDate 为 yyyy-MM-dd 文本，未巡查的课节 pr_index 为 NULL
        /// </summary>
        public DataTable GetDateLesson(DateTime start, DateTime end)
        {
            List<SqlParameter> ParamList = new List<SqlParameter>();
            // LessonFrom inner-joins class and course, so lessons without those rows drop out. It
            // left-joins teacher and patrol record (pr_id = l_id), so lessons with no teacher or
            // no report remain, with NULL t_name or pr_index. The date is cast to text here.
            string SqlString = string.Format("Select l_id, CAST(l_sectionDate AS nvarchar(10)) AS l_sectionDate, l_timeSlot, l_section, l_classroom, c_index, c_year, l_class, c_name, t_name, ce_name, pr_index From {0} Where {1} Order By l_sectionDate, l_section",
                LessonFrom, DateWhere(l_sectionDate, start, end, ParamList));
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString, ParamList.ToArray());
        }

        /// <summary>
        /// 当天有课的班级
        /// </summary>
        public DataTable GetDateClass(DateTime date)
        {
            // DISTINCT returns a class once even when it has several lessons on that date.
            string SqlString = "Select DISTINCT c_id, c_index, c_year, c_name From N25175_Class INNER JOIN N25175_Lesson ON l_class = c_id Where l_sectionDate = @l_sectionDate Order By c_year desc, c_name";
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString, l_sectionDateParam(date.Date));
        }

        /// <summary>
        /// 班级当天的课节
        /// </summary>
        public DataTable GetDateClassLesson(DateTime date, Guid classKey)
        {
            // Returns the class's lessons for that day in section order, with pr_index NULL where
            // no patrol report exists.
            string SqlString = string.Format("Select l_id, l_timeSlot, l_section, l_classroom, ce_name, t_name, pr_index From {0} Where l_class = @l_class AND l_sectionDate = @l_sectionDate Order By l_section", LessonFrom);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, SqlString, l_classParam(classKey), l_sectionDateParam(date.Date));
        }

        /// <summary>
        /// 同一班级、时段、节次、星期，日期在 model.l_sectionDate 之后的课节
        /// </summary>
        public DataTable GetLaterWeeklyLesson(N25175_Lesson_Model model, SqlTransaction tran)
        {
            // SQL selects the same class, time slot and section with a later date. The weekday
            // match is done in the loop below, not in SQL.
            string SqlString = string.Format("Select {0} From N25175_Lesson Where l_class = @l_class AND l_timeSlot = @l_timeSlot AND l_section = @l_section AND l_sectionDate > @l_sectionDate", GetAllColumn());
            DataTable dt = SQLServerHelper.DataTable(tran, CommandType.Text, SqlString, l_classParam(model.l_class), l_timeSlotParam(model.l_timeSlot), l_sectionParam(model.l_section), l_sectionDateParam(model.l_sectionDate));
            // dt.Select() returns a separate array of rows, so removing rows from dt.Rows inside
            // the loop does not disturb the iteration.
            foreach (DataRow dr in dt.Select())
            {
                // Keeps only rows a whole number of weeks later. A row 14 days after gives 14 % 7
                // = 0 and stays; a row 10 days after gives 3 and is removed.
                if (((DateTime)dr[l_sectionDate] - model.l_sectionDate).Days % 7 != 0)
                    dt.Rows.Remove(dr);
            }
            return dt;
        }

        /// <summary>
        /// 学生出勤违纪：出勤不正常的巡查报告
        /// </summary>
        public DataTable GetStudentAttendanceIllegal(string Column, DateTime start, DateTime end, bool all, int pageStart, int pageEnd, out int count)
        {
            List<SqlParameter> ParamList = new List<SqlParameter>();
            // Attendance.Normal is passed as its int value. Lessons with no patrol report drop
            // out, because a NULL pr_attendance fails the <> test and the extra INNER JOIN needs a
            // matching censor.
            ParamList.Add(new SqlParameter("@normal", SqlDbType.Int) { Value = (int)Attendance.Normal });
            string Where = JoinWhere("pr_attendance <> @normal", DateWhere(l_sectionDate, start, end, ParamList));
            return Query(Column, LessonFrom + " INNER JOIN N25175_Censor ON cr_id = pr_censor", Where, "l_sectionDate DESC, l_section", ParamList, all, pageStart, pageEnd, out count);
        }

        /// <summary>
        /// 学生课堂违纪：按班级聚合各项违纪次数
        /// </summary>
        public DataTable GetStudentClassDiscipline(string Column, DateTime start, DateTime end, bool all, int pageStart, int pageEnd, out int count)
        {
            List<SqlParameter> ParamList = new List<SqlParameter>();
            // Only reports with pr_sState false are counted.
            ParamList.Add(new SqlParameter("@sState", SqlDbType.Bit) { Value = false });
            // Groups those reports per class. COUNT(*) gives total, and each bit column is cast to
            // int so SUM counts the reports where it is true. For example, three reports with
            // pr_sj set on two of them give total 3 and sj 2. Column selects from the derived
            // table Discipline, so paging counts classes, not reports.
            string From = string.Format("(Select c_id, c_year, c_name, COUNT(*) AS total, SUM(CAST(pr_wsj AS int)) AS wsj, SUM(CAST(pr_sj AS int)) AS sj, SUM(CAST(pr_cdx AS int)) AS cdx, SUM(CAST(pr_cnsh AS int)) AS cnsh, SUM(CAST(pr_qt AS int)) AS qt From {0} Where {1} Group By c_id, c_year, c_name) AS Discipline",
                LessonFrom, JoinWhere("pr_sState = @sState", DateWhere(l_sectionDate, start, end, ParamList)));
            return Query(Column, From, string.Empty, "total DESC, c_name", ParamList, all, pageStart, pageEnd, out count);
        }

        /// <summary>
        /// 教师缺课详细：教师不在岗的巡查报告，teacher 为 Guid.Empty 时不限教师
        /// </summary>
        public DataTable GetAbsence(string Column, Guid teacher, DateTime start, DateTime end, bool all, int pageStart, int pageEnd, out int count)
        {
            List<SqlParameter> ParamList = new List<SqlParameter>();
            // Only reports whose pr_tState equals 0 are listed.
            ParamList.Add(new SqlParameter("@tState", SqlDbType.Int) { Value = 0 });
            string Where = "pr_tState = @tState";
            // Guid.Empty means no teacher filter and no @l_teacher parameter.
            if (teacher != Guid.Empty)
            {
                Where = JoinWhere(Where, "l_teacher = @l_teacher");
                ParamList.Add(l_teacherParam(teacher));
            }
            Where = JoinWhere(Where, DateWhere(l_sectionDate, start, end, ParamList));
            // Replace changes the teacher join to INNER JOIN, so lessons with no teacher drop out.
            // It only works while the text matches LessonFrom exactly.
            return Query(Column, LessonFrom.Replace("LEFT JOIN N25175_Teacher", "INNER JOIN N25175_Teacher") + " INNER JOIN N25175_Censor ON cr_id = pr_censor", Where, "l_sectionDate DESC, l_section", ParamList, all, pageStart, pageEnd, out count);
        }

        /// <summary>
        /// Only where2 is checked for emptiness. JoinWhere("a", "") gives "a", and JoinWhere("a",
        /// "b") gives "a AND b".
        /// </summary>
        public static string JoinWhere(string where1, string where2)
        {
            return where2 == string.Empty ? where1 : where1 + " AND " + where2;
        }

        /// <summary>
        /// 全部数据（all）或 pageStart 至 pageEnd 行
        /// </summary>
        private DataTable Query(string Column, string From, string Where, string Order, List<SqlParameter> ParamList, bool all, int pageStart, int pageEnd, out int count)
        {
            // When all is false, the result is limited to rows pageStart to pageEnd through
            // Pageing. When all is true, every row is read and count is the number of rows
            // returned.
            if (!all)
                return Pageing(Column, From, Where, Order, ParamList.ToArray(), pageStart, pageEnd, out count);
            DataTable dt = GetData(Column, From, Where, Order, null, ParamList.ToArray());
            count = dt.Rows.Count;
            return dt;
        }
    }
}
