/*
 * Tests the business layer against the database its classes connect to. Each test builds its own
 * rows with TestData, usually starting from Basics, and then calls one or more BLL classes. It
 * asserts on the returned models, DataTables, counts and message strings. Names go through
 * data.Name and Like filters use data.Tag, so a test picks out its own rows among those that other
 * tests left behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PS_BLL;
using PS_Model;
using Train_BLL;
using Train_DBUtility;
using Xunit;

namespace Project25175.Tests
{
    /// <summary>
    /// 业务逻辑层，数据由测试写入
    /// </summary>
    public class BllTests
    {
        /// <summary>
        /// GetMaping returns a name-to-id dictionary that holds only names already stored. The
        /// list-add methods store a batch whole or not at all.
        /// </summary>
        [Fact]
        public void MapingAndAddListStoreNewNamesAllOrNothing()
        {
            TestData data = new TestData().Basics();
            N25175_Class_BLL classBll = new N25175_Class_BLL();
            // Only 班 exists at this point, because 新班 is added further down. So the dictionary has
            // that single key and silently drops the unknown name.
            Dictionary<string, Guid> map = classBll.GetMaping(new List<string> { data.Name("班"), data.Name("新班") });
            Assert.Equal(new[] { data.Name("班") }, map.Keys.ToArray());
            Assert.Equal(data.Class, map[data.Name("班")]);
            // An empty name list gives an empty dictionary rather than null. The DAL's
            // GetMapingData returns null for the same input.
            Assert.Empty(classBll.GetMaping(new List<string>()));

            Guid id = Guid.NewGuid();
            // The second and third courses share one ce_id, so the batch clashes on the key.
            List<N25175_Course_Model> courses = new List<N25175_Course_Model> {
                new N25175_Course_Model { ce_id = Guid.NewGuid(), ce_name = data.Name("数学") },
                new N25175_Course_Model { ce_id = id, ce_name = data.Name("英语") },
                new N25175_Course_Model { ce_id = id, ce_name = data.Name("物理") } };
            // addList reports false instead of throwing.
            Assert.False(new N25175_Course_BLL().addList(courses));
            // Nothing from the failed batch survives. 数学 had a unique id and is still absent.
            Assert.Empty(new N25175_Course_BLL().GetMaping(new List<string> { data.Name("数学") }));
            // Removing the third course also removes the duplicate id, so the same two-course list
            // then goes in whole.
            courses.RemoveAt(2);
            Assert.True(new N25175_Course_BLL().addList(courses));
            Assert.Equal(2, new N25175_Course_BLL().GetMaping(new List<string> { data.Name("数学"), data.Name("英语") }).Count);

            // The class list method is spelled AddList, while the course and teacher ones are
            // addList.
            Assert.True(classBll.AddList(new List<N25175_Class_Model> { new N25175_Class_Model { c_id = Guid.NewGuid(), c_year = 2030, c_name = data.Name("新班") } }));
            Assert.True(new N25175_Teacher_BLL().addList(new List<N25175_Teacher_Model> { new N25175_Teacher_Model { t_id = Guid.NewGuid(), t_name = data.Name("李") } }));
            // 新班 now resolves as well, so both names map.
            Assert.Equal(2, classBll.GetMaping(new List<string> { data.Name("班"), data.Name("新班") }).Count);
            Assert.Single(new N25175_Teacher_BLL().GetMaping(new List<string> { data.Name("李") }));
        }

        [Fact]
        public void DeleteByIdAndByListCountsOnlyWhatWasDeleted()
        {
            TestData data = new TestData().Basics();
            // Two free school years are added next to the Basics one, which the Basics term refers
            // to.
            N25175_SchoolYear_BLL bll = new N25175_SchoolYear_BLL();
            Guid free1 = Guid.NewGuid(), free2 = Guid.NewGuid();
            bll.Add(new N25175_SchoolYear_Model { y_id = free1, y_name = data.Name("A") });
            bll.Add(new N25175_SchoolYear_Model { y_id = free2, y_name = data.Name("B") });

            // Delete over a string array returns how many rows it actually removed. free1 counts
            // as one. The referenced Basics year stays. "not-a-guid" and the unknown id remove
            // nothing. The result is 1.
            Assert.Equal(1, bll.Delete(new[] { free1.ToString(), data.SchoolYear.ToString(), "not-a-guid", Guid.NewGuid().ToString() }));
            Assert.Null(bll.GetModel(free1));
            Assert.NotNull(bll.GetModel(data.SchoolYear));
            // Delete by Guid returns true once and false for a row that is already gone.
            Assert.True(bll.Delete(free2));
            Assert.False(bll.Delete(free2));
            // For a referenced row, the single-id Delete lets the SqlException escape, while the
            // array form above counts it as not deleted.
            Assert.Throws<System.Data.SqlClient.SqlException>(() => bll.Delete(data.SchoolYear));
        }

        [Fact]
        public void PageingGivesTheTotalAndOptionsListTheRecords()
        {
            TestData data = new TestData().Basics();
            N25175_Term_BLL bll = new N25175_Term_BLL();
            // Two more terms join the Basics one, so three names carry data.Tag.
            for (int i = 0; i < 2; i++)
                bll.Add(new N25175_Term_Model { tr_id = Guid.NewGuid(), tr_year = data.SchoolYear, tr_name = data.Name("T" + i) });
            SqlWhere where = new SqlWhere();
            where.Add("tr_name", data.Tag, OperType.Like);
            SqlFrom from = new SqlFrom("N25175_Term");
            from.InnerJoin("N25175_Term", "N25175_SchoolYear", "tr_year", "y_id");
            int total = 0;
            // The last two numbers are the first and last row of the window, 1-based and
            // inclusive: rows 1 to 2 out of 3. total receives the count of all matches, not of the
            // page.
            DataTable dt = bll.Pageing("tr_id AS id, y_name, tr_name", from.ToFrom(), where.ToWhere(), "tr_name DESC", where.ToParameter(), 1, 2, ref total);
            Assert.Equal(3, total);
            // Descending by name puts the Basics term 学期 ahead of T1. T0 would be row 3, outside
            // the window.
            Assert.Equal(new object[] { data.Name("学期"), data.Name("T1") }, new[] { dt.Rows[0]["tr_name"], dt.Rows[1]["tr_name"] });
            // y_name comes through the inner join on tr_year = y_id.
            Assert.Equal(data.Name("学年"), dt.Rows[0]["y_name"]);

            // GetOption rows carry the id in column 0 and the display name in column 1.
            Assert.Contains(new N25175_Censor_BLL().GetOption().Rows.Cast<DataRow>(), r => r[0].Equals(data.Censor));
            Assert.Contains(new N25175_Teacher_BLL().GetOption().Rows.Cast<DataRow>(), r => r[1].Equals(data.Name("王")));
        }

        [Fact]
        public void TimetableClassesAndLessonsOfTheDay()
        {
            TestData data = new TestData().Basics();
            N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
            // This lesson is Monday section 1 and gets a patrol record. The next one is Tuesday
            // section 5, with no teacher and no record.
            Guid reported = data.Lesson(data.Monday, 1);
            Guid open = data.Lesson(data.Monday.AddDays(1), 5, withTeacher: false);
            data.PatrolRecord(reported, 1, -1, 0);

            // The week before Monday holds none of this test's lessons. Tuesday to Sunday holds
            // the open one.
            Assert.False(bll.IsExistLesson(data.Monday.AddDays(-7), data.Monday.AddDays(-1)));
            Assert.True(bll.IsExistLesson(data.Monday.AddDays(1), data.Monday.AddDays(6)));

            DataTable dt = bll.GetDateLesson(data.Monday, data.Monday.AddDays(6));
            // Rows come in date order.
            Assert.Equal(new object[] { reported, open }, dt.Rows.Cast<DataRow>().Select(r => r["l_id"]).ToArray());
            // l_sectionDate is returned as yyyy-MM-dd text, not as a DateTime.
            Assert.Equal(data.Monday.ToString("yyyy-MM-dd"), dt.Rows[0]["l_sectionDate"]);
            // The patrol record and teacher columns are outer-joined, so a lesson without either
            // reads DBNull there.
            Assert.NotEqual(DBNull.Value, dt.Rows[0]["pr_index"]);
            Assert.Equal(DBNull.Value, dt.Rows[1]["pr_index"]);
            Assert.Equal(DBNull.Value, dt.Rows[1]["t_name"]);
            Assert.Equal(data.Name("班"), dt.Rows[1]["c_name"]);
            Assert.Equal(data.Name("语文"), dt.Rows[1]["ce_name"]);

            // GetDateClass lists the classes that have a lesson on that day. Wednesday has none.
            DataTable classes = bll.GetDateClass(data.Monday);
            Assert.Equal(new object[] { data.Class }, classes.Rows.Cast<DataRow>().Select(r => r["c_id"]).ToArray());
            Assert.Empty(bll.GetDateClass(data.Monday.AddDays(2)).Rows.Cast<DataRow>());
            DataTable lessons = bll.GetDateClassLesson(data.Monday.AddDays(1), data.Class);
            Assert.Equal(open, Assert.Single(lessons.Rows.Cast<DataRow>())["l_id"]);
        }

        [Fact]
        public void ImportLessonStoresAllRowsOrNothing()
        {
            TestData data = new TestData().Basics();
            N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
            // The second row loses its teacher to check that a null l_teacher imports.
            DataTable table = LessonTable(data, data.Monday, data.Monday.AddDays(1));
            table.Rows[1]["l_teacher"] = DBNull.Value;
            DataTable failing = table.Copy();
            // The failing copy points its second row at a course id that has no row, so that
            // insert breaks.
            failing.Rows[1]["l_course"] = Guid.NewGuid();

            // ImportLesson lets the failure surface as an exception.
            Assert.ThrowsAny<Exception>(() => bll.ImportLesson(failing));
            // The first, valid row of the failing import is not kept either, so the week has no
            // lessons.
            Assert.False(bll.IsExistLesson(data.Monday, data.Monday.AddDays(6)));

            bll.ImportLesson(table);
            DataTable dt = bll.GetDateLesson(data.Monday, data.Monday.AddDays(6));
            Assert.Equal(2, dt.Rows.Count);
            // The null teacher is stored as null.
            Assert.Equal(DBNull.Value, dt.Rows[1]["t_name"]);
        }

        /// <summary>
        /// LessonImport 页面所建的课节表
        /// </summary>
        private static DataTable LessonTable(TestData data, params DateTime[] dates)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "l_id", "l_index", "l_term", "l_class", "l_teacher", "l_timeSlot", "l_section", "l_course", "l_classroom", "l_sectionDate", "l_cdate", "l_udate" })
                table.Columns.Add(column, column == "l_index" || column == "l_section" ? typeof(int) : column == "l_timeSlot" || column == "l_classroom" ? typeof(string) : column.EndsWith("date") || column.EndsWith("Date") ? typeof(DateTime) : typeof(Guid));
            // One row per date, each with l_index left DBNull and the same term, class, teacher,
            // slot, section, course and classroom.
            foreach (DateTime date in dates)
                table.Rows.Add(Guid.NewGuid(), DBNull.Value, data.Term, data.Class, data.Teacher, "上午", 1, data.Course, "101", date, DateTime.Now, DateTime.Now);
            return table;
        }

        [Fact]
        public void CascadeUpdateChangesTheSameWeeklyLessonOnLaterDatesOnly()
        {
            TestData data = new TestData().Basics();
            N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
            // Five lessons: one a week earlier, the edited one, the same weekday and section a
            // week later, the day after that, and a later week in section 2.
            Guid earlier = data.Lesson(data.Monday, 1);
            Guid edited = data.Lesson(data.Monday.AddDays(7), 1);
            Guid nextWeek = data.Lesson(data.Monday.AddDays(14), 1);
            Guid otherDay = data.Lesson(data.Monday.AddDays(15), 1);
            Guid otherSection = data.Lesson(data.Monday.AddDays(21), 2);

            N25175_Lesson_Model model = bll.GetModel(edited);
            model.l_classroom = "202";
            // DBNull_l_teacher asks the update to write a null teacher.
            model.DBNull_l_teacher = true;
            Assert.True(bll.CascadeUpdate(model));

            // Only lessons dated after the edited one with its weekday and section take the
            // change. The earlier lesson, the other day and the other section keep 101.
            Assert.Equal(new[] { "101", "202", "202", "101", "101" }, new[] { earlier, edited, nextWeek, otherDay, otherSection }.Select(id => bll.GetModel(id).l_classroom).ToArray());
            // The null teacher is carried to the matching later lesson.
            Assert.True(bll.GetModel(nextWeek).DBNull_l_teacher);
            // The carried-over lesson keeps its own date.
            Assert.Equal(data.Monday.AddDays(14), bll.GetModel(nextWeek).l_sectionDate);
            Assert.False(bll.GetModel(otherDay).DBNull_l_teacher);
        }

        [Fact]
        public void StatisticsListsKeepToTheirRecordsAndDatesAndTheirExcelForms()
        {
            TestData data = new TestData().Basics();
            N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
            // Three records: two for Monday lessons and one for Tuesday, the first and third with
            // the phone flag.
            data.PatrolRecord(data.Lesson(data.Monday, 1), 0, 2, 1, phone: true);
            data.PatrolRecord(data.Lesson(data.Monday, 2), 1, -1, 0);
            data.PatrolRecord(data.Lesson(data.Monday.AddDays(1), 1), 0, 6, 3, phone: true);
            DateTime start = data.Monday, end = data.Monday;
            int total = 0;

            // Both bounds are Monday. Of the two Monday records only one is listed, with
            // pr_attendance 1, so total is 1.
            DataTable attendance = bll.GetStudentAttendanceIllegal(start, end, 1, 14, ref total);
            Assert.Equal(1, total);
            Assert.Equal(1, attendance.Rows[0]["pr_attendance"]);
            DataTable excel = bll.GetStudentAttendanceIllegalExcel(start, end);
            Assert.Equal("迟到", Assert.Single(excel.Rows.Cast<DataRow>())["出勤情况"]);
            // DateTime.MinValue as the end lifts the upper bound, so the Tuesday record joins
            // Monday's and the class has 2 rows.
            Assert.Equal(2, bll.GetStudentAttendanceIllegalExcel(start, DateTime.MinValue).Rows.Cast<DataRow>().Count(r => r["班级"].Equals(data.Name("班"))));

            DataTable discipline = bll.GetStudentClassDiscipline(start, end.AddDays(1), 1, 14, ref total);
            DataRow row = discipline.Rows.Cast<DataRow>().Single(r => r["c_id"].Equals(data.Class));
            // Over Monday to Tuesday the class row has total 2, wsj 2 and sj 0. The Monday record
            // without the phone flag adds nothing.
            Assert.Equal(new object[] { 2, 2, 0 }, new[] { row["total"], row["wsj"], row["sj"] });
            Assert.Equal(2, bll.GetStudentClassDisciplineExcel(start, end.AddDays(1)).Rows.Cast<DataRow>().Single(r => r["班级"].Equals(data.Name("班")))["玩手机"]);

            // DateTime.MinValue as the start drops the lower bound. Up to Monday, only the first
            // record qualifies, with cause value 2.
            DataTable absence = bll.GetAbsence(data.Teacher, DateTime.MinValue, end, 1, 14, ref total);
            Assert.Equal(1, total);
            Assert.Equal(2, absence.Rows[0]["pr_truancyCauses"]);
            // An unknown teacher gives no rows.
            Assert.Equal(0, bll.GetAbsence(Guid.NewGuid(), start, end, 1, 14, ref total).Rows.Count);
            // The Excel form gives the cause as text, one row per record over Monday to Tuesday.
            Assert.Equal(new[] { "出差", "请假" }, bll.GetAbsenceExcel(data.Teacher, start, end.AddDays(1)).Rows.Cast<DataRow>().Select(r => r["缺课原因"]).ToArray());
        }

        [Fact]
        public void PatrolRecordsOfTheDayAndTheFilteredRecordList()
        {
            TestData data = new TestData().Basics();
            // A second data set brings its own censor, class and term. Its lesson also falls on
            // data.Monday.
            TestData other = new TestData().Basics();
            data.PatrolRecord(data.Lesson(data.Monday, 1), 1, -1, 0, prDate: data.Monday);
            data.PatrolRecord(data.Lesson(data.Monday, 2), 1, -1, 0, prDate: data.Monday.AddDays(1));
            other.PatrolRecord(other.Lesson(data.Monday, 3), 1, -1, 0, prDate: data.Monday);
            N25175_PatrolRecord_BLL bll = new N25175_PatrolRecord_BLL();

            // The filter is on pr_prDate and the censor. data's second record is dated Tuesday,
            // and other's Monday record has another censor, so one row is left.
            Assert.Single(bll.CurrentDayPatrolRecord(data.Monday, data.Censor).Rows.Cast<DataRow>());
            Assert.Empty(bll.CurrentDayPatrolRecord(data.Monday.AddDays(2), data.Censor).Rows.Cast<DataRow>());

            int total = 0;
            // Guid.Empty and DateTime.MinValue switch those filters off. The term alone finds both
            // of data's records.
            bll.PageingTeacherPatrolRecord(1, 14, data.Term, Guid.Empty, DateTime.MinValue, DateTime.MinValue, ref total);
            Assert.Equal(2, total);
            // The censor alone finds other's single record, with its class name.
            DataTable dt = bll.PageingTeacherPatrolRecord(1, 14, Guid.Empty, other.Censor, DateTime.MinValue, DateTime.MinValue, ref total);
            Assert.Equal(1, total);
            Assert.Equal(other.Name("班"), dt.Rows[0]["c_name"]);
            // The date filter uses pr_prDate: data's second lesson is on Monday but its record is
            // dated Tuesday.
            bll.PageingTeacherPatrolRecord(1, 14, Guid.Empty, Guid.Empty, data.Monday.AddDays(1), data.Monday.AddDays(1), ref total);
            Assert.Equal(1, total);
            // The term and Monday together leave only data's first record.
            bll.PageingTeacherPatrolRecord(1, 14, data.Term, Guid.Empty, data.Monday, data.Monday, ref total);
            Assert.Equal(1, total);
        }

        [Fact]
        public void OfficerLoginRefusesAWrongPasswordAndACancelledOfficer()
        {
            TestData data = new TestData().Basics();
            N25175_Censor_BLL bll = new N25175_Censor_BLL();
            // Login returns the message to show, not a flag.
            Assert.Equal("用户名或密码错误，登录失败！", bll.Login(data.Name("user"), "wrong", false));
            // Only cr_cancel is set, so only that column changes.
            bll.Update(new N25175_Censor_Model { cr_id = data.Censor, cr_cancel = true });
            // A cancelled officer is refused even with the right password.
            Assert.Equal("该巡查员已注销，无法登录！", bll.Login(data.Name("user"), "pass", false));
            // The second argument excludes that id. A foreign id finds the name taken, while
            // excluding its owner does not.
            Assert.True(bll.isExistUser(data.Name("user"), Guid.NewGuid()));
            Assert.False(bll.isExistUser(data.Name("user"), data.Censor));
        }

        [Fact]
        public void AdminUpdatePassRefusesAUserNameTakenByAnotherAccount()
        {
            // No Basics here: the test needs only the two admins it adds.
            TestData data = new TestData();
            N25175_SystemAdmin_BLL bll = new N25175_SystemAdmin_BLL();
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            bll.Add(new N25175_SystemAdmin_Model { sa_id = first, sa_user = data.Name("a"), sa_pass = N25175_SystemAdmin_BLL.EncryptPass("p") });
            bll.Add(new N25175_SystemAdmin_Model { sa_id = second, sa_user = data.Name("b"), sa_pass = N25175_SystemAdmin_BLL.EncryptPass("p") });
            // Login takes the plain password. LoginModel below takes the EncryptPass form.
            Assert.False(bll.Login(data.Name("a"), "wrong"));

            // Renaming the second account to the first one's user name is refused with a message
            // naming it.
            string result = bll.UpdatePass(new N25175_SystemAdmin_Model { sa_id = second, sa_user = data.Name("a"), sa_pass = N25175_SystemAdmin_BLL.EncryptPass("q") });
            Assert.Equal(string.Format("用户名【{0}】已存在，请重新填写一个用户名！", data.Name("a")), result);
            // Keeping its own name returns an empty string and saves the new password.
            Assert.Equal(string.Empty, bll.UpdatePass(new N25175_SystemAdmin_Model { sa_id = second, sa_user = data.Name("b"), sa_pass = N25175_SystemAdmin_BLL.EncryptPass("q") }));
            Assert.Equal(second, bll.LoginModel(data.Name("b"), N25175_SystemAdmin_BLL.EncryptPass("q")).sa_id);
            // After the change, the old password's hash no longer matches.
            Assert.Null(bll.LoginModel(data.Name("b"), N25175_SystemAdmin_BLL.EncryptPass("p")));
        }
    }
}
