/*
 * Business layer for the lesson table, built on N25175_Lesson_DAL. Delete, ImportLesson and
 * CascadeUpdate run their DAL calls inside BLLHelper.Transaction, so a failure rolls back every
 * step and rethrows instead of returning false. The reports come in pairs. The paged method turns
 * page and rows into a row range. The Excel method asks for every row with Chinese column aliases
 * and, where there is a code column, swaps the codes for text through CodeToText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PS_DAL;
using PS_Model;
using Train_Common;

namespace PS_BLL
{
    /// <summary>
    /// 课节业务逻辑
    /// </summary>
    public class N25175_Lesson_BLL
    {
        private readonly N25175_Lesson_DAL dal = new N25175_Lesson_DAL();

        /// <summary>
        /// 新增
        /// </summary>
        public bool Add(N25175_Lesson_Model model)
        {
            return dal.Add(model, null);
        }

        /// <summary>
        /// 更新已赋值的栏位
        /// </summary>
        public bool Update(N25175_Lesson_Model model)
        {
            return dal.Update(model, null);
        }

        /// <summary>
        /// 取实体，不存在时返回 null
        /// </summary>
        public N25175_Lesson_Model GetModel(Guid key)
        {
            return DataConvert.ToModel<N25175_Lesson_Model>(dal.GetModelData(key, null));
        }

        /// <summary>
        /// 在一个事务中删除课节及其巡查报告（巡查报告的编号即课节的编号）
        /// </summary>
        public bool Delete(Guid key)
        {
            bool result = false;
            // Patrol records are deleted before the lesson, in the same transaction. The result
            // reflects only the lesson delete and is set inside the closure.
            BLLHelper.Transaction(tran =>
            {
                N25175_PatrolRecord_DAL patrolRecordDal = new N25175_PatrolRecord_DAL();
                patrolRecordDal.DeleteWhere("pr_id=@pr_id", tran, patrolRecordDal.pr_idParam(key));
                result = dal.Delete("l_id=@l_id", tran, dal.l_idParam(key));
            });
            return result;
        }

        /// <summary>
        /// Indexed by the pr_attendance code: codes 0 to 3 map to the four entries, and any other
        /// code becomes empty text in CodeToText.
        /// </summary>
        private static readonly string[] AttendanceText = { "正常", "迟到", "早退", "早退又迟到" };
        /// <summary>
        /// The entries follow the TruancyCauses values 0 to 8 in order, so a code indexes its text
        /// directly.
        /// </summary>
        private static readonly string[] TruancyCausesText = { "未知", "开会", "请假", "旷课", "早退", "迟到", "出差", "公务", "其他" };

        /// <summary>
        /// 课表：时间段内的课节
        /// </summary>
        public DataTable GetDateLesson(DateTime start, DateTime end)
        {
            return dal.GetDateLesson(start, end);
        }

        /// <summary>
        /// 当天有课的班级
        /// </summary>
        public DataTable GetDateClass(DateTime date)
        {
            return dal.GetDateClass(date);
        }

        /// <summary>
        /// 班级当天的课节
        /// </summary>
        public DataTable GetDateClassLesson(DateTime date, Guid classKey)
        {
            return dal.GetDateClassLesson(date, classKey);
        }

        /// <summary>
        /// 时间段内是否已有课节
        /// </summary>
        public bool IsExistLesson(DateTime start, DateTime end)
        {
            List<SqlParameter> param = new List<SqlParameter>();
            // DateWhere adds its parameters to param while it builds the clause. Arguments are
            // evaluated left to right, so ToArray runs after DateWhere and carries those
            // parameters.
            return dal.isExist(N25175_Lesson_DAL.DateWhere(N25175_Lesson_DAL.l_sectionDate, start, end, param), param.ToArray());
        }

        /// <summary>
        /// 在一个事务中导入课节（数据表的栏位为课节栏位）
        /// </summary>
        public void ImportLesson(DataTable lessonTable)
        {
            BLLHelper.Transaction(tran =>
            {
                // The columns of each row are mapped onto a model; a failed row rolls back every
                // row imported so far.
                foreach (DataRow dr in lessonTable.Rows)
                    dal.Add(DataConvert.ToModel<N25175_Lesson_Model>(dr), tran);
            });
        }

        /// <summary>
        /// 级联修改：修改课节，并把修改应用到之后各周同一星期、班级、时段、节次的课节（各自的日期不变）
        /// </summary>
        public bool CascadeUpdate(N25175_Lesson_Model model)
        {
            bool result = false;
            Guid key = model.l_id;
            DateTime date = model.l_sectionDate;
            BLLHelper.Transaction(tran =>
            {
                // The stored row is read before the update, so the later lessons are found from
                // the stored values and not from the edited model.
                N25175_Lesson_Model old = DataConvert.ToModel<N25175_Lesson_Model>(dal.GetModelData(key, tran));
                result = dal.Update(model, tran);
                if (!result)
                    return;
                foreach (DataRow dr in dal.GetLaterWeeklyLesson(old, tran).Rows)
                {
                    // Each later lesson gets the model's assigned fields under its own key and
                    // date, so its date stays as it was.
                    model.l_id = (Guid)dr[N25175_Lesson_DAL.l_id];
                    model.l_sectionDate = (DateTime)dr[N25175_Lesson_DAL.l_sectionDate];
                    dal.Update(model, tran);
                }
            });
            // The caller's key and date are put back. If the transaction throws, these lines are
            // not reached.
            model.l_id = key;
            model.l_sectionDate = date;
            return result;
        }

        /// <summary>
        /// 学生出勤违纪，第 page 页
        /// </summary>
        public DataTable GetStudentAttendanceIllegal(DateTime start, DateTime end, int page, int rows, ref int total)
        {
            // page 3 with rows 20 gives rows 41 to 60, and page 1 gives rows 1 to 20;
            // l_sectionDate is cast to nvarchar(10) for display.
            return dal.GetStudentAttendanceIllegal("pr_id, CAST(l_sectionDate AS nvarchar(10)) AS l_sectionDate, l_timeSlot, l_section, c_name, ce_name, t_name, pr_attendance, cr_name",
                start, end, false, (page - 1) * rows + 1, page * rows, out total);
        }

        /// <summary>
        /// 学生出勤违纪，全部，供导出
        /// </summary>
        public DataTable GetStudentAttendanceIllegalExcel(DateTime start, DateTime end)
        {
            int total;
            // The export passes true with 0, 0 as the bounds and discards total.
            DataTable dt = dal.GetStudentAttendanceIllegal("CAST(l_sectionDate AS nvarchar(10)) AS '日期', l_timeSlot AS '时段', l_section AS '节次', c_name AS '班级', ce_name AS '课程', t_name AS '教师', pr_attendance AS '出勤情况', cr_name AS '巡查员'",
                start, end, true, 0, 0, out total);
            return CodeToText(dt, "出勤情况", AttendanceText);
        }

        /// <summary>
        /// 学生课堂违纪（按班级统计），第 page 页
        /// </summary>
        public DataTable GetStudentClassDiscipline(DateTime start, DateTime end, int page, int rows, ref int total)
        {
            // Uses the same page-to-row mapping. There is no code column in this report, so the
            // rows are returned unconverted.
            return dal.GetStudentClassDiscipline("c_id, c_year, c_name, total, wsj, sj, cdx, cnsh, qt", start, end, false, (page - 1) * rows + 1, page * rows, out total);
        }

        /// <summary>
        /// 学生课堂违纪（按班级统计），全部，供导出
        /// </summary>
        public DataTable GetStudentClassDisciplineExcel(DateTime start, DateTime end)
        {
            int total;
            // Nothing is converted here; the counts come back as the DAL produces them.
            return dal.GetStudentClassDiscipline("c_year AS '年级', c_name AS '班级', total AS '违纪次数', wsj AS '玩手机', sj AS '睡觉', cdx AS '吃东西', cnsh AS '吵闹说话', qt AS '其他'", start, end, true, 0, 0, out total);
        }

        /// <summary>
        /// 教师缺课详细，第 page 页；teacher 为 Guid.Empty 时为全部教师
        /// </summary>
        public DataTable GetAbsence(Guid teacher, DateTime start, DateTime end, int page, int rows, ref int total)
        {
            // The paged version leaves pr_truancyCauses as a code; only the export converts it to
            // text.
            return dal.GetAbsence("pr_id, CAST(l_sectionDate AS nvarchar(10)) AS l_sectionDate, l_timeSlot, l_section, t_name, c_name, ce_name, pr_truancyCauses, pr_tNote, cr_name",
                teacher, start, end, false, (page - 1) * rows + 1, page * rows, out total);
        }

        /// <summary>
        /// 教师缺课详细，全部，供导出
        /// </summary>
        public DataTable GetAbsenceExcel(Guid teacher, DateTime start, DateTime end)
        {
            int total;
            DataTable dt = dal.GetAbsence("CAST(l_sectionDate AS nvarchar(10)) AS '日期', l_timeSlot AS '时段', l_section AS '节次', t_name AS '教师', c_name AS '班级', ce_name AS '课程', pr_truancyCauses AS '缺课原因', pr_tNote AS '情况描述', cr_name AS '巡查员'",
                teacher, start, end, true, 0, 0, out total);
            return CodeToText(dt, "缺课原因", TruancyCausesText);
        }

        /// <summary>
        /// 把代码栏位换成对应的文字
        /// </summary>
        private static DataTable CodeToText(DataTable dt, string column, string[] texts)
        {
            // A new string column is added because the code column keeps its own type once it
            // holds data.
            DataColumn text = dt.Columns.Add(column + "_text", typeof(string));
            foreach (DataRow dr in dt.Rows)
            {
                // Convert.ToInt32 throws on a DBNull code. Codes outside the range, such as 9 for
                // nine texts, become empty.
                int code = Convert.ToInt32(dr[column]);
                dr[text] = code >= 0 && code < texts.Length ? texts[code] : string.Empty;
            }
            // SetOrdinal puts the text column at the code column's position and pushes the code
            // column one to the right. After Remove, the rename is allowed because the old name is
            // free. Example: the code column is at ordinal 6, so the text goes to 6, the code
            // moves to 7 and is removed, and the text takes the code's name.
            text.SetOrdinal(dt.Columns[column].Ordinal);
            dt.Columns.Remove(column);
            text.ColumnName = column;
            return dt;
        }
    }
}
