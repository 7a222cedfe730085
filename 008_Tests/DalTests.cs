/*
 * Tests the DAL classes directly, one class per table, without the business layer. Rows are
 * written through Add and Update with a null or open SqlTransaction. They are read back as
 * DataRows, so column values, nulls and types can be checked. Where clauses are text with @
 * placeholders, whose SqlParameters come from the per-column Param helpers. The file also covers
 * row-window paging, commit and rollback, the per-table lookup queries and a delete refused by a
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PS_DAL;
using PS_Model;
using Train_DBUtility;
using Xunit;

namespace Project25175.Tests
{
    /// <summary>
    /// 数据访问层经 SQL Server 替身读写 PostgreSQL
    /// </summary>
    public class DalTests
    {
        [Fact]
        public void CensorRecordIsAddedReadUpdatedCheckedAndDeletedWithEveryColumnType()
        {
            N25175_Censor_DAL dal = new N25175_Censor_DAL();
            DateTime created = new DateTime(2024, 3, 5, 8, 30, 15);
            // The DBNull_ flags ask Add to write null for cr_phone and cr_udate. cr_note is left
            // unset.
            N25175_Censor_Model model = new N25175_Censor_Model { cr_id = Guid.NewGuid(), cr_name = "张三", cr_user = "u" + Guid.NewGuid().ToString("N"), cr_pass = "p", cr_cancel = true, cr_cdate = created };
            model.DBNull_cr_phone = true;
            model.DBNull_cr_udate = true;
            // A null transaction runs the statement on its own connection.
            Assert.True(dal.Add(model, null));

            DataRow dr = dal.GetModelData(model.cr_id, null);
            Assert.Equal(model.cr_id, dr["cr_id"]);
            // cr_index is never set on the model but comes back as an int filled by the database.
            Assert.IsType<int>(dr["cr_index"]);
            Assert.Equal("张三", dr["cr_name"]);
            Assert.Equal(true, dr["cr_cancel"]);
            Assert.Equal(created, dr["cr_cdate"]);
            Assert.Equal(DBNull.Value, dr["cr_phone"]);
            Assert.Equal(DBNull.Value, dr["cr_udate"]);
            // A column that was neither set nor flagged also reads as null.
            Assert.Equal(DBNull.Value, dr["cr_note"]);

            // Update writes only fields assigned on the model. cr_name keeps its value, while
            // cr_cancel = false is written even though it is the default.
            Assert.True(dal.Update(new N25175_Censor_Model { cr_id = model.cr_id, cr_phone = "13800000000", cr_cancel = false }, null));
            dr = dal.GetModelData(model.cr_id, null);
            Assert.Equal("13800000000", dr["cr_phone"]);
            Assert.Equal(false, dr["cr_cancel"]);
            Assert.Equal("张三", dr["cr_name"]);

            // The where text names @cr_id, and cr_idParam supplies that parameter.
            Assert.True(dal.isExist("cr_id=@cr_id", dal.cr_idParam(model.cr_id)));
            Assert.True(dal.Delete("cr_id=@cr_id", null, dal.cr_idParam(model.cr_id)));
            Assert.False(dal.isExist("cr_id=@cr_id", dal.cr_idParam(model.cr_id)));
            // After the delete, GetModelData gives null, and Update of the missing row returns
            // false.
            Assert.Null(dal.GetModelData(model.cr_id, null));
            Assert.False(dal.Update(new N25175_Censor_Model { cr_id = model.cr_id, cr_name = "x" }, null));
        }

        [Fact]
        public void PageingSortsOnAnAliasFiltersAndCounts()
        {
            TestData data = new TestData();
            N25175_SchoolYear_DAL dal = new N25175_SchoolYear_DAL();
            for (int i = 0; i < 3; i++)
                dal.Add(new N25175_SchoolYear_Model { y_id = Guid.NewGuid(), y_name = data.Name("Y" + i), y_cdate = DateTime.Now, y_udate = DateTime.Now }, null);

            SqlColumn column = new SqlColumn();
            column.Add("y_id", "id");
            column.Add("y_name", "name");
            SqlWhere where = new SqlWhere();
            where.Add("y_name", data.Tag, OperType.Like);
            SqlOrder order = new SqlOrder();
            // Ordering uses the alias "name", and true gives descending order, as the rows below
            // show.
            order.Add("name", true);
            int count;
            // 2 and 3 are the first and last row: sorted Y2, Y1, Y0, so rows 2 to 3 are Y1, Y0.
            // count gets all 3 matches.
            DataTable dt = dal.Pageing(column.ToColumn(), N25175_SchoolYear_DAL.TableName, where.ToWhere(), order.ToOrder(), where.ToParameter(), 2, 3, out count);
            Assert.Equal(3, count);
            Assert.Equal(new object[] { data.Name("Y1"), data.Name("Y0") }, new[] { dt.Rows[0]["name"], dt.Rows[1]["name"] });

            where = new SqlWhere();
            where.Add("y_name", "none" + data.Tag, OperType.Like);
            // No match gives an empty table and a count of 0.
            Assert.Equal(0, dal.Pageing(column.ToColumn(), N25175_SchoolYear_DAL.TableName, where.ToWhere(), order.ToOrder(), where.ToParameter(), 1, 14, out count).Rows.Count);
            Assert.Equal(0, count);
        }

        [Fact]
        public void TransactionCommitsOrRollsBackTheInserts()
        {
            TestData data = new TestData();
            N25175_Course_DAL dal = new N25175_Course_DAL();
            // The rollback pass runs first, then the commit pass, each with its own course name.
            foreach (bool commit in new[] { false, true })
            {
                string name = data.Name(commit ? "commit" : "rollback");
                using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
                {
                    conn.Open();
                    SqlTransaction tran = conn.BeginTransaction();
                    dal.Add(new N25175_Course_Model { ce_id = Guid.NewGuid(), ce_name = name }, tran);
                    // Passing the same transaction lets GetScalar see the uncommitted insert.
                    Assert.NotNull(dal.GetScalar("ce_id", "ce_name=@ce_name", tran, dal.ce_nameParam(name)));
                    if (commit) tran.Commit(); else tran.Rollback();
                }
                // Once the connection is closed, only the committed name exists.
                Assert.Equal(commit, dal.isExist("ce_name=@ce_name", dal.ce_nameParam(name)));
            }
        }

        [Fact]
        public void LessonAndPatrolRecordStoreDatesAndANullTeacher()
        {
            TestData data = new TestData().Basics();
            DateTime day = data.Monday;
            // With no teacher the lesson stores null in l_teacher. Its date reads back as the
            // DateTime given.
            Guid lesson = data.Lesson(day, 2, withTeacher: false);
            DataRow dr = new N25175_Lesson_DAL().GetModelData(lesson, null);
            Assert.Equal(day, dr["l_sectionDate"]);
            Assert.Equal(DBNull.Value, dr["l_teacher"]);
            Assert.Equal("上午", dr["l_timeSlot"]);

            // The patrol record is keyed by the lesson id, so pr_id below is the lesson id.
            data.PatrolRecord(lesson, 0, 3, 1, prDate: day);
            N25175_PatrolRecord_DAL prDal = new N25175_PatrolRecord_DAL();
            // Only pr_attendance and pr_sj are assigned, so pr_censor keeps its inserted value.
            Assert.True(prDal.Update(new N25175_PatrolRecord_Model { pr_id = lesson, pr_attendance = 2, pr_sj = true }, null));
            dr = prDal.GetModelData(lesson, null);
            Assert.Equal(day, dr["pr_prDate"]);
            Assert.Equal(2, dr["pr_attendance"]);
            Assert.Equal(true, dr["pr_sj"]);
            Assert.Equal(data.Censor, dr["pr_censor"]);
        }

        [Fact]
        public void GivenSpecialQueriesRunOnTheStandIn()
        {
            TestData data = new TestData().Basics();

            // The unknown class name is dropped, leaving one row.
            DataTable map = new N25175_Class_DAL().GetMapingData(new List<string> { data.Name("班"), data.Name("无此班") });
            Assert.Equal(1, map.Rows.Count);
            Assert.Equal(data.Class, map.Rows[0]["c_id"]);
            // An empty list gives null rather than an empty table.
            Assert.Null(new N25175_Teacher_DAL().GetMapingData(new List<string>()));

            DataRow term = new N25175_Term_DAL().GetOption().Select("tr_id='" + data.Term + "'")[0];
            // The term option's column 1 joins the school year name and term name with " | ".
            Assert.Equal(data.Name("学年") + " | " + data.Name("学期"), term[1]);

            Assert.True(new N25175_Censor_DAL().isExistUser(data.Name("user"), Guid.NewGuid()));
            Assert.False(new N25175_Censor_DAL().isExistUser(data.Name("user"), data.Censor));
            // LoginModel compares the stored password with the string as given. The EncryptPass
            // output of the right password finds the row, and plain text finds nothing.
            Assert.Equal(data.Censor, new N25175_Censor_DAL().LoginModel(data.Name("user"), PS_BLL.N25175_Censor_BLL.EncryptPass("pass"))["cr_id"]);
            Assert.Null(new N25175_Censor_DAL().LoginModel(data.Name("user"), "wrong"));

            N25175_SystemAdmin_DAL admin = new N25175_SystemAdmin_DAL();
            Guid adminId = Guid.NewGuid();
            // The admin is stored with the literal pass "hash", which LoginModel then matches
            // unchanged.
            admin.Add(new N25175_SystemAdmin_Model { sa_id = adminId, sa_user = data.Name("admin"), sa_pass = "hash", sa_phone = data.Name("139") }, null);
            Assert.Equal(adminId, admin.LoginModel(data.Name("admin"), "hash")["sa_id"]);
            Assert.True(admin.isExistUser(data.Name("admin")));
            Assert.False(admin.isExistUser(data.Name("nobody")));
            Assert.True(admin.isExistPhone(data.Name("139")));
            Assert.Equal(adminId, admin.GetPhoneModel(data.Name("139"))["sa_id"]);
            Assert.Null(admin.GetPhoneModel(data.Name("000")));

            DateTime day = data.Monday;
            // Three records for the Basics teacher on one day. The statistics row is then picked
            // by t_id.
            data.PatrolRecord(data.Lesson(day, 1), 0, 5, 0);
            data.PatrolRecord(data.Lesson(day, 2), 0, 5, 0);
            data.PatrolRecord(data.Lesson(day, 3), 1, -1, 0);
            DataRow[] stat = new N25175_Teacher_DAL().GetTeacherOngoingStatistics(day, day).Select("t_id='" + data.Teacher + "'");
            Assert.Single(stat);
            // The test expects 5 for pr_truancyCauses and 2 for zg from these three records.
            Assert.Equal(5, (int)stat[0]["pr_truancyCauses"]);
            Assert.Equal(2, (int)stat[0]["zg"]);
            // Code reading teacher rows by index depends on column 4 being t_idNumber.
            Assert.Equal("t_idNumber", new N25175_Teacher_DAL().GetModelData(data.Teacher, null).Table.Columns[4].ColumnName);
        }

        [Fact]
        public void DeletingARowOthersReferToFailsWithSqlException()
        {
            TestData data = new TestData().Basics();
            N25175_SchoolYear_DAL dal = new N25175_SchoolYear_DAL();
            // The school year is referenced by the Basics term, so the delete throws and the row
            // stays.
            Assert.Throws<SqlException>(() => dal.Delete("y_id=@y_id", null, dal.y_idParam(data.SchoolYear)));
            Assert.True(dal.isExist("y_id=@y_id", dal.y_idParam(data.SchoolYear)));
        }
    }
}
