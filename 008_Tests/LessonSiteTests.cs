/*
 * Drives the running site over HTTP through Web after an admin login. It uploads timetables built
 * with NPOI, posts forms with PostBack, and follows redirects. It checks HTML fragments, JSON
 * replies and the Excel sheets from export links. It then reads the database through BLL classes
 * to confirm what was stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using PS_BLL;
using PS_Model;
using Xunit;

namespace Project25175.Tests
{
    /// <summary>
    /// 课表、巡查报告与统计页面，经 HTTP 访问已启动的网站（管理员登录后）
    /// </summary>
    public class LessonSiteTests
    {
        /// <summary>
        /// 课表：第3行星期（合并单元格），第4行时段，第5行节次，第6行起每行一个班级
        /// </summary>
        private static byte[] Timetable(params string[][] rows)
        {
            // Sheet row 0 holds a title and row 1 stays empty. A null entry in rows leaves that
            // sheet row out. A lesson cell holds course, then teacher, then classroom, split by
            // line breaks.
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("课表");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("课程表");
            // Column 0 holds the class name. The three lesson columns are Monday morning section
            // 1, Monday afternoon section 5 and Tuesday morning section 1.
            string[][] header = { new[] { "星期", "一", "", "二" }, new[] { "时段", "上午", "下午", "上午" }, new[] { "班级", "1", "5", "1" } };
            for (int r = 0; r < header.Length + rows.Length; r++)
            {
                string[] values = r < header.Length ? header[r] : rows[r - header.Length];
                if (values == null) continue;
                // The + 2 puts the first header row on sheet row 2.
                IRow row = sheet.CreateRow(r + 2);
                for (int c = 0; c < values.Length; c++)
                    row.CreateCell(c).SetCellValue(values[c]);
            }
            // The merge spans columns 1 to 2 of the weekday row, so Monday covers both Monday
            // columns over the blank header cell.
            sheet.AddMergedRegion(new CellRangeAddress(2, 2, 1, 2));
            MemoryStream ms = new MemoryStream();
            workbook.Write(ms);
            return ms.ToArray();
        }

        private static ISheet Excel(Web.Reply reply)
        {
            // The content type is checked before the bytes are parsed as a workbook.
            Assert.Equal("application/vnd.ms-excel", reply.ContentType);
            return new HSSFWorkbook(new MemoryStream(reply.Bytes)).GetSheetAt(0);
        }

        [Fact]
        public void ImportedTimetableShowsInTheWeekAndASecondImportIsRefused()
        {
            TestData data = new TestData().Basics();
            Web web = new Web();
            web.LoginAdmin(data);
            string classA = "24甲" + data.Tag, classB = "25乙" + data.Tag, classC = "丙" + data.Tag;
            // classA has two Monday lessons and a blank Tuesday, the null leaves a blank row,
            // classB has a course-only lesson and a full one, and classC has no lessons.
            byte[] xls = Timetable(
                new[] { classA, "语文" + data.Tag + "\n张" + data.Tag + "\n101", "数学" + data.Tag + "\n张" + data.Tag, "" },
                null,
                new[] { classB, "英语" + data.Tag, "", "体育" + data.Tag + "\n李" + data.Tag + "\n操场" },
                new[] { classC });
            string start = data.Monday.ToString("yyyy-MM-dd"), end = data.Monday.AddDays(1).ToString("yyyy-MM-dd");
            Dictionary<string, string> fields = Web.Fields("txtStart", start, "txtEnd", end, "ddlTerm", data.Term.ToString());

            // A row with a blank class but a course stops the whole import with a message. Nothing
            // is stored, not even classA.
            Web.Reply blank = web.PostBack(web.Get("/sys/Lesson/LessonImport.aspx"), "btnSubmit", fields, "txtFile", Timetable(new[] { classA, "语文" + data.Tag }, new[] { "", "音乐" + data.Tag }));
            Assert.Contains("存在班级为空的课节，请查看课表是否正确！", blank.Body);
            Assert.Empty(new N25175_Class_BLL().GetMaping(new List<string> { classA }));

            Web.Reply import = web.PostBack(web.Get("/sys/Lesson/LessonImport.aspx"), "btnSubmit", fields, "txtFile", xls);
            // A successful import answers 302 to the lesson manager for the imported range.
            Assert.Equal(302, import.Status);
            Assert.Equal(string.Format("/sys/Lesson/LessonManager.aspx?start={0}&end={1}", start, end), import.Location);

            string week = web.Get(import.Location).Body;
            // Four lessons were imported, two per class, each in a td with its 36-character id.
            Assert.Equal(4, Regex.Matches(week, "<td id='[0-9a-f-]{36}' class='t' >").Count);
            // The cell shows teacher, course and classroom, not the sheet's course-first order.
            Assert.Contains(string.Format("张{0}<br/>语文{0}<br/>101", data.Tag), week);
            // With no teacher or classroom, those parts of the cell stay empty.
            Assert.Contains(string.Format("<br/>英语{0}<br/></td>", data.Tag), week);
            Assert.Contains(string.Format("李{0}<br/>体育{0}<br/>操场", data.Tag), week);
            Assert.Contains(start + "【周一】", week);
            Dictionary<string, Guid> classes = new N25175_Class_BLL().GetMaping(new List<string> { classA, classC });
            // classC is created despite having no lessons. The expected years are 2024 for classA
            // and the current year for classC.
            Assert.Equal(new[] { 2024, DateTime.Now.Year }, new[] { classA, classC }.Select(c => new N25175_Class_BLL().GetModel(classes[c]).c_year).ToArray());
            string sunday = data.Monday.AddDays(6).ToString("yyyy-MM-dd");
            // An end that is not a date falls back to the start, giving a one-day range.
            Assert.Contains(sunday + " 至 " + sunday, web.Get("/sys/Lesson/LessonManager.aspx?start=" + sunday + "&end=none").Body);

            Web.Reply again = web.PostBack(web.Get("/sys/Lesson/LessonImport.aspx"), "btnSubmit", fields, "txtFile", xls);
            // A second import over the same range is refused.
            Assert.Contains(string.Format("{0}至{1}时间段内已经存在课节信息，无法执行导入操作！", start, end), again.Body);
        }

        [Fact]
        public void LessonIsAddedEditedWithAndWithoutCascadeAndDeleted()
        {
            TestData data = new TestData().Basics();
            Web web = new Web();
            web.LoginAdmin(data);
            string date = data.Monday.ToString("yyyy-MM-dd");
            Web.Reply add = web.PostBack(web.Get("/sys/Lesson/Lesson_Add.aspx"), "btnSubmit", Web.Fields("ddlTerm", data.Term.ToString(), "ddlClass", data.Class.ToString(),
                "ddlTeacher", data.Teacher.ToString(), "ddll_timeSlot", "上午", "ddlSection", "3", "ddlCourse", data.Course.ToString(), "txtclassroom", "A101", "txtl_sectionDate", date));
            // Adding a lesson redirects to the manager for that lesson's single day.
            Assert.Equal(string.Format("/sys/Lesson/LessonManager.aspx?start={0}&end={0}", date), add.Location);
            N25175_Lesson_BLL bll = new N25175_Lesson_BLL();
            Guid lesson = (Guid)bll.GetDateLesson(data.Monday, data.Monday).Rows[0]["l_id"];
            // A lesson a week later on the same weekday and section, with classroom 101, for the
            // cascade check.
            Guid nextWeek = data.Lesson(data.Monday.AddDays(7), 3);

            string edit = "/sys/Lesson/Lesson_Edit.aspx?id=" + lesson;
            // Without cbCascade, only the edited lesson changes.
            Assert.Contains("window.parent.LessonEditComplete();", web.PostBack(web.Get(edit), "btnSubmit", Web.Fields("txtclassroom", "B202")).Body);
            Assert.Equal(new[] { "B202", "101" }, new[] { bll.GetModel(lesson).l_classroom, bll.GetModel(nextWeek).l_classroom });
            // With cbCascade on and the teacher cleared, the classroom and the null teacher both
            // reach next week's lesson.
            Assert.Contains("window.parent.LessonEditComplete();", web.PostBack(web.Get(edit), "btnSubmit", Web.Fields("txtclassroom", "C303", "ddlTeacher", "", "cbCascade", "on")).Body);
            Assert.Equal(new[] { "C303", "C303" }, new[] { bll.GetModel(lesson).l_classroom, bll.GetModel(nextWeek).l_classroom });
            Assert.True(bll.GetModel(nextWeek).DBNull_l_teacher);

            data.PatrolRecord(lesson, 1, -1, 0);
            // The did query deletes the lesson together with its patrol record and answers JSON
            // state 1.
            Assert.Equal("{\"state\":1}", web.Get("/sys/Lesson/LessonManager.aspx?did=" + lesson).Body);
            Assert.Null(bll.GetModel(lesson));
            Assert.Null(new N25175_PatrolRecord_BLL().GetModel(lesson));
        }

        [Fact]
        public void PatrolRecordIsAddedForALessonAndEdited()
        {
            TestData data = new TestData().Basics();
            Web web = new Web();
            web.LoginAdmin(data);
            Guid lesson = data.Lesson(data.Monday, 1);
            // The test expects the posted fields to land as pr_tState 0, pr_truancyCauses 5,
            // pr_attendance 1 and pr_wsj true, with this censor.
            Web.Reply add = web.PostBack(web.Get("/sys/PatrolRecord/PatrolRecord_Add.aspx?id=" + lesson), "btnSubmit", Web.Fields("ddlCensor", data.Censor.ToString(),
                "ddlZaiGang", "0", "ddlBZGYY", "5", "txtjsqkms", "迟到十分钟", "attendance", "rbcd", "cbwsj", "on"));
            Assert.Contains(string.Format("window.parent.CensorSubmitComplete('{0}')", lesson), add.Body);
            N25175_PatrolRecord_Model model = new N25175_PatrolRecord_BLL().GetModel(lesson);
            Assert.Equal(new object[] { 0, 5, 1, true, false, data.Censor }, new object[] { model.pr_tState, model.pr_truancyCauses, model.pr_attendance, model.pr_wsj, model.pr_sState, model.pr_censor });
            // Once a lesson has a record, its manager cell gets the class 't lesson'.
            Assert.Contains("class='t lesson'", web.Get("/sys/Lesson/LessonManager.aspx?start=" + data.Monday.ToString("yyyy-MM-dd") + "&end=" + data.Monday.ToString("yyyy-MM-dd")).Body);

            Web.Reply edit = web.Get("/sys/PatrolRecord/PatrolRecord_Edit.aspx?id=" + lesson);
            Assert.Contains("迟到十分钟", edit.Body);
            // Only ddlZaiGang, attendance and cbwsj change. The expected model after the save is
            // 1, -1, 0, false, true.
            Web.Reply saved = web.PostBack(edit, "btnSubmit", Web.Fields("ddlZaiGang", "1", "attendance", "rbzc", "cbwsj", null));
            Assert.Contains(string.Format("window.parent.CensorEditComplete('{0}')", lesson), saved.Body);
            model = new N25175_PatrolRecord_BLL().GetModel(lesson);
            Assert.Equal(new object[] { 1, -1, 0, false, true }, new object[] { model.pr_tState, model.pr_truancyCauses, model.pr_attendance, model.pr_wsj, model.pr_sState });

            // The prid query deletes only the patrol record.
            Assert.Equal("{\"state\":1}", web.Get("/sys/Lesson/LessonManager.aspx?prid=" + lesson).Body);
            Assert.Null(new N25175_PatrolRecord_BLL().GetModel(lesson));
        }

        [Fact]
        public void StatisticsPagesListTheRecordsOfTheirDatesAndExportThem()
        {
            TestData data = new TestData().Basics();
            Web web = new Web();
            web.LoginAdmin(data);
            // Monday has two records and Tuesday one. The first and last carry the phone flag.
            data.PatrolRecord(data.Lesson(data.Monday, 1), 0, 2, 1, phone: true, prDate: data.Monday);
            data.PatrolRecord(data.Lesson(data.Monday, 2), 1, -1, 0, prDate: data.Monday);
            data.PatrolRecord(data.Lesson(data.Monday.AddDays(1), 1), 0, 2, 3, phone: true, prDate: data.Monday.AddDays(1));
            string monday = string.Format("start={0:yyyy-MM-dd}&end={0:yyyy-MM-dd}", data.Monday);
            string week = string.Format("start={0:yyyy-MM-dd}&end={1:yyyy-MM-dd}", data.Monday, data.Monday.AddDays(6));

            string attendance = web.Get("/sys/Statistics/StudentAbsence.aspx?" + monday).Body;
            // The Monday page shows Monday's attendance text and not Tuesday's.
            Assert.Contains("<td>迟到</td>", attendance);
            Assert.DoesNotContain("早退又迟到", attendance);
            ISheet sheet = Excel(web.Get("/sys/Statistics/StudentAbsence.aspx?excel=1&" + week));
            // The week export lists the Tuesday record in row 1 above Monday's in row 2, with the
            // text in column 6.
            Assert.Equal(new[] { "迟到", "早退又迟到" }, new[] { 2, 1 }.Select(r => sheet.GetRow(r).GetCell(6).StringCellValue).ToArray());

            Assert.Contains(string.Format("<td>{0}</td><td>2</td><td>2</td>", data.Name("班")), web.Get("/sys/Statistics/StudentClassDiscipline.aspx?" + week).Body);
            sheet = Excel(web.Get("/sys/Statistics/StudentClassDiscipline.aspx?excel=1&" + monday));
            // The Monday export's header has 班级 and 违纪次数 in columns 1 and 2, and the class has 1
            // violation that day.
            Assert.Equal(new[] { "班级", "违纪次数" }, new[] { sheet.GetRow(0).GetCell(1).StringCellValue, sheet.GetRow(0).GetCell(2).StringCellValue });
            Assert.Equal(1, sheet.GetRow(1).GetCell(2).NumericCellValue);

            string absence = web.Get("/sys/Statistics/TeacherAbsence.aspx?teacher=" + data.Teacher + "&" + week).Body;
            Assert.Equal(2, Regex.Matches(absence, "<td>请假</td>").Count);
            // LastRowNum 2 means the header in row 0 plus two record rows.
            Assert.Equal(2, Excel(web.Get("/sys/Statistics/TeacherAbsence.aspx?excel=1&teacher=" + data.Teacher + "&" + week)).LastRowNum);

            Assert.Contains(string.Format("<td>{0}</td><td>2</td><td>0</td><td>0</td><td>2</td>", data.Name("王")), web.Get("/sys/Statistics/TeacherAbsenceStatistics.aspx?" + week).Body);
            // This page's export switch is the excal query parameter, used as it stands.
            sheet = Excel(web.Get("/sys/Statistics/TeacherAbsenceStatistics.aspx?excal=1&" + monday));
            IRow row = Enumerable.Range(1, sheet.LastRowNum).Select(r => sheet.GetRow(r)).Single(r => r.GetCell(0).StringCellValue == data.Name("王"));
            Assert.Equal(new[] { "教师名称", "缺课总计" }, new[] { sheet.GetRow(0).GetCell(0).StringCellValue, sheet.GetRow(0).GetCell(1).StringCellValue });
            // For Monday alone, the teacher's absence total is 1.
            Assert.Equal(1, row.GetCell(1).NumericCellValue);

            string records = web.Get("/sys/Statistics/TeacherPatrolRecord.aspx?censor=" + data.Censor + "&" + monday).Body;
            // Both Monday records of this censor are counted.
            Assert.Contains("共2条", records);
            Assert.Contains("<td>不在岗</td>", records);
        }
    }
}
