/*
 * Seeds rows straight through the DAL classes for the web tests, suffixing every name with a
 * per-instance random Tag so tests never clash on names. Basics must run first: Lesson and
 * PatrolRecord read the Term, Class, Course, Teacher and Censor ids it fills in. All tests in this
 * assembly run one after another.
 */
using System;
using PS_DAL;
using PS_Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project25175.Tests
{
    /// <summary>
    /// 测试用数据：名称带随机后缀，各测试互不影响
    /// </summary>
    public class TestData
    {
        private static readonly Random Random = new Random();
        /// <summary>
        /// The first 8 hex digits of a new Guid, shared by every Name of this instance.
        /// </summary>
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// 本测试独用的一个星期一，其它测试的课节不在这一周
        /// </summary>
        public readonly DateTime Monday = new DateTime(2100, 1, 4).AddDays(7 * Random.Next(40000));
        /// <summary>
        /// These stay Guid.Empty until Basics assigns them.
        /// </summary>
        public Guid SchoolYear, Term, Class, Course, Teacher, Censor;

        public string Name(string prefix)
        {
            return prefix + Tag;
        }

        /// <summary>
        /// 学年、学期、班级、课程、教师与巡查员各一
        /// </summary>
        public TestData Basics()
        {
            // One timestamp serves as both the created and updated time of every row.
            DateTime now = DateTime.Now;
            SchoolYear = Guid.NewGuid();
            new N25175_SchoolYear_DAL().Add(new N25175_SchoolYear_Model { y_id = SchoolYear, y_name = Name("学年"), y_cdate = now, y_udate = now }, null);
            Term = Guid.NewGuid();
            // The term points at the school year added just before it, so the order of these
            // inserts matters.
            new N25175_Term_DAL().Add(new N25175_Term_Model { tr_id = Term, tr_year = SchoolYear, tr_name = Name("学期"), tr_cdate = now, tr_udate = now }, null);
            Class = Guid.NewGuid();
            new N25175_Class_DAL().Add(new N25175_Class_Model { c_id = Class, c_year = 2024, c_name = Name("班"), c_cdate = now, c_udate = now }, null);
            Course = Guid.NewGuid();
            new N25175_Course_DAL().Add(new N25175_Course_Model { ce_id = Course, ce_name = Name("语文"), ce_cdate = now, ce_udate = now }, null);
            Teacher = Guid.NewGuid();
            new N25175_Teacher_DAL().Add(new N25175_Teacher_Model { t_id = Teacher, t_name = Name("王"), t_phone = "", t_idNumber = "", t_note = "", t_cdate = now, t_udate = now }, null);
            Censor = Guid.NewGuid();
            // The password goes through the censor BLL's EncryptPass, so a login posting "pass"
            // matches it.
            new N25175_Censor_DAL().Add(new N25175_Censor_Model { cr_id = Censor, cr_name = "巡查员", cr_user = Name("user"), cr_pass = PS_BLL.N25175_Censor_BLL.EncryptPass("pass"), cr_cancel = false, cr_cdate = now, cr_udate = now }, null);
            return this;
        }

        /// <summary>
        /// 该班级在 date 的一节课
        /// </summary>
        public Guid Lesson(DateTime date, int section, bool withTeacher = true)
        {
            // Sections 1 to 4 get 上午 and later ones 下午, for example 2 gives 上午 and 5 gives 下午. The
            // date is stored without its time.
            N25175_Lesson_Model model = new N25175_Lesson_Model { l_id = Guid.NewGuid(), l_term = Term, l_class = Class, l_timeSlot = section <= 4 ? "上午" : "下午", l_section = section, l_course = Course, l_classroom = "101", l_sectionDate = date.Date, l_cdate = DateTime.Now, l_udate = DateTime.Now };
            if (withTeacher)
                model.l_teacher = Teacher;
            else
                model.DBNull_l_teacher = true;
            Assert.True(new N25175_Lesson_DAL().Add(model, null));
            return model.l_id;
        }

        /// <summary>
        /// 课节的巡查报告；tState 为 0 时教师不在岗，原因为 cause
        /// </summary>
        public void PatrolRecord(Guid lesson, int tState, int cause, int attendance, bool phone = false, DateTime? prDate = null)
        {
            // The record's id is the lesson id, so a lesson holds at most this one report. phone
            // sets pr_wsj and clears pr_sState, and prDate defaults to today without its time.
            N25175_PatrolRecord_Model model = new N25175_PatrolRecord_Model { pr_id = lesson, pr_censor = Censor, pr_tState = tState, pr_truancyCauses = cause, pr_tNote = "", pr_attendance = attendance, pr_sState = !phone, pr_cnsh = false, pr_qt = false, pr_qtnote = "", pr_wsj = phone, pr_sj = false, pr_cdx = false, pr_prDate = (prDate ?? DateTime.Today).Date, pr_cdate = DateTime.Now, pr_udate = DateTime.Now };
            Assert.True(new N25175_PatrolRecord_DAL().Add(model, null));
        }
    }
}
