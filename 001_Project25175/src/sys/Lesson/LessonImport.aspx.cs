/*
 * Imports a weekly timetable from an uploaded .xls file into dated lesson records for one term.
 * The button handler checks the form, refuses a date range that already has lessons, and reads
 * sheet 0 into a DataTable through RenderDataTableFromExcel, whose column names carry
 * "weekday_timeSlot_section". It then sorts every lesson cell into seven per-weekday lists and
 * collects the distinct class, course and teacher names. Names that are not already known get new
 * records with fresh GUIDs. Finally the weekly pattern is repeated over each day from start to end
 * into one lesson table, which is passed to ImportLesson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PS_BLL;
using PS_Model;
using Train_Common;
using Train_DBUtility;

public partial class sys_Lesson_LessonImport : System.Web.UI.Page
{
    #region 属性

    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    #endregion

    #region 事件

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断页面是否是第一次加载
        if (!IsPostBack)
        {
            //实例化学期读取对象
            N25175_Term_BLL termBll = new N25175_Term_BLL();
            // Runs only on the first request; on postbacks the drop-down keeps its items and
            // selection through view state.
            DataTable dt = termBll.GetOption();//读取学期选择项
            StaticOper.FillDwList(dt, ddlTerm, true);//绑定到学期DDL
        }
    }
    /// <summary>
    /// 按钮提交点击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The checks run in this order, and each one shows a message and returns before anything
        // is read from the file or written.
        if (!txtFile.HasFile)
        {
            MessageBox.Show(this, "请上传课表！");
            return;
        }
        if (ddlTerm.Text == string.Empty)
        {
            MessageBox.Show(this, "请选择课表对应的学期！");
            return;
        }
        if (txtStart.Text == string.Empty)
        {
            MessageBox.Show(this, "请选择导入起始日期！");
            return;
        }
        if (txtEnd.Text == string.Empty)
        {
            MessageBox.Show(this, "请选择导入截止日期！");
            return;
        }
        // Convert.ToDateTime throws a FormatException on text it cannot parse as a date.
        DateTime startDate = Convert.ToDateTime(txtStart.Text);
        DateTime endDate = Convert.ToDateTime(txtEnd.Text);
        // One timestamp is shared by every class, course, teacher and lesson row created in this
        // import.
        DateTime now = DateTime.Now;
        //指定日期段是否存在课程信息
        N25175_Lesson_BLL lessonBll = new N25175_Lesson_BLL();
        // The import does not merge: if any lesson already falls inside the range, the whole
        // import is refused.
        if (lessonBll.IsExistLesson(startDate, endDate))
        {
            MessageBox.Show(this, string.Format("{0}至{1}时间段内已经存在课节信息，无法执行导入操作！", startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd")));
            return;
        }
        //从EXCEL中读取课表数据
        DataTable sheetData = RenderDataTableFromExcel(txtFile.PostedFile.InputStream);

        // These lists hold distinct names in first-seen order. Their counts are compared with the
        // lookup results below to detect names that need new records.
        List<string> classList = new List<string>();
        List<string> teacherList = new List<string>();
        List<string> courseList = new List<string>();
        // Keys 0 to 6 match the DayOfWeek values, with Sunday = 0. That lets the date loop pick a
        // list directly with (int)curDate.DayOfWeek.
        Dictionary<int, List<string[]>> weeklyLessonList = new Dictionary<int, List<string[]>>();
        for (int i = 0; i < 7; i++)
            weeklyLessonList.Add(i, new List<string[]>());

        for (int i = 0; i < sheetData.Rows.Count; i++)
        {
            DataRow dr = sheetData.Rows[i];//获取行数据
            #region 读取班级信息
            // A blank or missing class cell leaves className empty; lessons in such a row stop
            // the import below before anything is written.
            string className = ToDBC(dr[0].ToString().Trim());//读取课表中的班级字段
            // A row with an empty class cell is accepted only if none of its cells holds a lesson.
            if (className != string.Empty)//判断班级字段不为空
            {
                // Each class must occupy exactly one row, because that row holds its whole week; a
                // second row with the same name aborts the import.
                if (classList.Contains(className))//判断列表是否包含重复的班级名称
                {
                    MessageBox.Show(this, string.Format("{0}班级 重复出现，请查看课表是否正确！", className));
                    return;
                }
                classList.Add(className);
            }
            #endregion
            #region 循环读取课程段
            int colCount = sheetData.Columns.Count;
            // Column 0 is the class column, so lesson columns start at 1.
            for (int j = 1; j < colCount; j++)
            {
                DataColumn column = sheetData.Columns[j];
                // The name has the form "weekday_timeSlot_section", built from header rows 3, 4
                // and 5 of the sheet. Part [0] selects the weekday list, and parts [1] and [2]
                // become l_timeSlot and l_section.
                string[] colHeaders = column.ColumnName.Split('_');
                List<string[]> lessonList = null;
                switch (colHeaders[0])
                {
                    case "一":
                        lessonList = weeklyLessonList[1];
                        break;
                    case "二":
                        lessonList = weeklyLessonList[2];
                        break;
                    case "三":
                        lessonList = weeklyLessonList[3];
                        break;
                    case "四":
                        lessonList = weeklyLessonList[4];
                        break;
                    case "五":
                        lessonList = weeklyLessonList[5];
                        break;
                    case "六":
                        lessonList = weeklyLessonList[6];
                        break;
                    case "日":
                        lessonList = weeklyLessonList[0];
                        break;
                    default:
                        // Any lesson column whose weekday header is not one of the seven
                        // characters aborts the request with an exception.
                        throw new Exception("无效的周期(一，二，三，四，五，六，日)");
                }

                object value = dr[j];
                // DBNull means the sheet had no cell here. An empty-text cell splits into zero
                // lines, so it also yields no lesson.
                if (value != Convert.DBNull)
                {
                    string[] lesson = ((string)value).Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int count = lesson.Length;
                    //转换半角字符
                    for (int k = 0; k < count; k++)
                    {
                        // Full-width and ordinary spaces are removed from every line, including
                        // the classroom. For example, a teacher line "张 三" becomes "张三".
                        string line = lesson[k].Replace('　', ' ').Replace(" ", string.Empty);
                        switch (k)
                        {
                            case 0:
                                line = ToDBC(line);
                                if (!courseList.Contains(line)) courseList.Add(line);
                                break;
                            case 1:
                                line = ToDBC(line);
                                if (!teacherList.Contains(line)) teacherList.Add(line);
                                break;
                            default:
                                break;
                        }
                        lesson[k] = line;
                    }
                    if (count > 0)
                    {
                        if (className == string.Empty)
                        {
                            MessageBox.Show(this, "存在班级为空的课节，请查看课表是否正确！");
                            return;
                        }
                        // The array is read by position when the lesson rows are built: [0] time
                        // slot, [1] section, [2] class, [3] course, [4] teacher, [5] classroom.
                        lessonList.Add(new string[] { 
                            //l_timeSlot
                            colHeaders[1],
                            //l_section
                            colHeaders[2],
                            //班级名称
                            className,
                            //课程
                            lesson[0],
                            //教师
                            count>1?lesson[1]:string.Empty,
                            //教室
                            count>2?lesson[2]:string.Empty
                        });
                    }
                }
            }

            #endregion
        }
        #region 班级匹配
        //实例化班级访问层
        N25175_Class_BLL classBll = new N25175_Class_BLL();
        //匹配班级数据
        Dictionary<string, Guid> classMapping = classBll.GetMaping(classList);
        // GetMaping returns the names it already knows with their ids. A smaller count means some
        // names are new; only those are created, and each new id is added to the mapping so that
        // every later name lookup succeeds.
        if (classMapping.Count != classList.Count)//检查是否有新班级
        {
            List<PS_Model.N25175_Class_Model> m = new List<N25175_Class_Model>();
            foreach (string className in classList)
            {
                if (classMapping.Keys.Contains(className)) continue;
                N25175_Class_Model model = new N25175_Class_Model();
                model.c_id = Guid.NewGuid();
                model.c_name = className;
                //设置默认班级年份
                DateTime time = DateTime.Now;
                int year = time.Year;
                if (model.c_name.Length >= 2)
                {
                    // The class year is taken from the first two characters of the name, e.g.
                    // "21计算机1班" gives 2021; if they are not digits the current year stays.
                    string yearText = string.Format("20{0}", model.c_name.Substring(0, 2));
                    if (!int.TryParse(yearText, out year)) year = time.Year;
                }
                model.c_year = year;
                model.c_cdate = now;
                model.c_udate = now;
                m.Add(model);
                classMapping.Add(model.c_name, model.c_id);
            }
            N25175_Class_BLL bll = new N25175_Class_BLL();
            // The class, course and teacher batches are saved one after another before the
            // lessons. Returning at a later step does not undo batches that were already added.
            if (!bll.AddList(m))
            {
                MessageBox.Show(this, "添加班级失败！");
                return;
            }
        }
        #endregion
        
        #region 课程匹配
        //实例化课程访问层
        N25175_Course_BLL courseBll = new N25175_Course_BLL();
        //匹配课程数据
        Dictionary<string, Guid> courseMapping = courseBll.GetMaping(courseList);
        // Same matching as for classes; courseList is already distinct, so the count comparison
        // holds.
        if (courseMapping.Count != courseList.Count)//检查是否有新课程
        {
            List<N25175_Course_Model> m = new List<N25175_Course_Model>();
            foreach (string courseName in courseList)
            {
                if (courseMapping.Keys.Contains(courseName)) continue;
                N25175_Course_Model model = new N25175_Course_Model();
                model.ce_id = Guid.NewGuid();
                model.ce_name = courseName;
                model.ce_udate = now;
                model.ce_cdate = now;
                m.Add(model);
                courseMapping.Add(model.ce_name, model.ce_id);
            }
            N25175_Course_BLL bll = new N25175_Course_BLL();
            if (!bll.addList(m))
            {
                MessageBox.Show(this, "添加课程失败！");
                return;
            }
        }
        #endregion
        #region 教师匹配
        //实例化教师访问层
        N25175_Teacher_BLL teacherBll = new N25175_Teacher_BLL();
        //匹配教师数据
        Dictionary<string, Guid> teacherMapping = teacherBll.GetMaping(teacherList);
        // Lessons with no teacher line add no name here; they are stored with a null teacher
        // below.
        if (teacherMapping.Count != teacherList.Count)//检查是否有新教师
        {
            List<N25175_Teacher_Model> m = new List<N25175_Teacher_Model>();
            foreach (string name in teacherList)
            {
                if (teacherMapping.Keys.Contains(name)) continue;
                N25175_Teacher_Model model = new N25175_Teacher_Model();
                model.t_id = Guid.NewGuid();
                model.t_idNumber = string.Empty;
                model.t_name = name;
                model.t_note = string.Empty;
                model.t_phone = string.Empty;
                model.t_udate = now;
                model.t_cdate = now;
                m.Add(model);
                teacherMapping.Add(model.t_name, model.t_id);
            }
            N25175_Teacher_BLL bll = new N25175_Teacher_BLL();
            if (!bll.addList(m))
            {
                MessageBox.Show(this, "添加教师失败！");
                return;
            }
        }
        #endregion

        DataTable lessonTable = new DataTable();
        DataColumnCollection columns = lessonTable.Columns;
        columns.Add(new DataColumn("l_id", typeof(Guid)));
        columns.Add(new DataColumn("l_index", typeof(int)));
        columns.Add(new DataColumn("l_term", typeof(Guid)));
        columns.Add(new DataColumn("l_class", typeof(Guid)));
        columns.Add(new DataColumn("l_teacher", typeof(Guid)));
        columns.Add(new DataColumn("l_timeSlot", typeof(string)));
        columns.Add(new DataColumn("l_section", typeof(int)));
        columns.Add(new DataColumn("l_course", typeof(Guid)));
        columns.Add(new DataColumn("l_classroom", typeof(string)));
        columns.Add(new DataColumn("l_sectionDate", typeof(DateTime)));
        columns.Add(new DataColumn("l_cdate", typeof(DateTime)));
        columns.Add(new DataColumn("l_udate", typeof(DateTime)));
        // The term drop-down's selected value must be GUID text, or the Guid constructor throws.
        Guid termID = new Guid(ddlTerm.Text);
        //遍历时间段的每天课程设置
        for (DateTime curDate = startDate; curDate.CompareTo(endDate) <= 0; curDate = curDate.AddDays(1))
        {
            // The loop includes both endpoints. Each day copies every lesson of its weekday, so if
            // Monday has 20 lessons and the range covers two Mondays, 40 Monday rows are created.
            List<string[]> dailyLessonList = weeklyLessonList[(int)curDate.DayOfWeek];
            foreach (string[] lesson in dailyLessonList)
            {
                DataRow newRow = lessonTable.NewRow();
                newRow[0] = Guid.NewGuid();
                // l_index is left null for imported lessons.
                newRow[1] = Convert.DBNull;
                newRow[2] = termID;
                // Every class name in a lesson was added to classList and then to classMapping, so
                // this lookup finds it.
                newRow[3] = classMapping[lesson[2]];
                // An empty teacher string stores DBNull; any other teacher name was mapped above.
                newRow[4] = lesson[4] == string.Empty ? Convert.DBNull : teacherMapping[lesson[4]];
                newRow[5] = lesson[0];
                // The section text from the header row must parse as an integer, or
                // Convert.ToInt32 throws mid-import before any lesson is saved.
                newRow[6] = Convert.ToInt32(lesson[1]);
                newRow[7] = courseMapping[lesson[3]];
                newRow[8] = lesson[5];
                newRow[9] = curDate;
                newRow[10] = now;
                newRow[11] = now;
                lessonTable.Rows.Add(newRow);
            }
        }
        // The redirect passes true, which ends the request, and opens the lesson manager filtered
        // to the imported range.
        lessonBll.ImportLesson(lessonTable);
        this.Response.Redirect(string.Format("LessonManager.aspx?start={0}&end={1}", startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd")), true);
    }
    #endregion
    
    #region 方法
    /// <summary>
    /// 将Excel数据写入DataTable格式
    /// </summary>
    /// <param name="ExcelFileStream"></param>
    /// <returns></returns>
    public DataTable RenderDataTableFromExcel(Stream ExcelFileStream)
    {
        // HSSFWorkbook reads only the binary .xls format; the data is taken from the first sheet.
        HSSFWorkbook workbook = new HSSFWorkbook(ExcelFileStream);
        HSSFSheet sheet = (HSSFSheet)workbook.GetSheetAt(0);
        DataTable tb = new DataTable();
        //第5行为列，表头有星期段和课程段两层结构
        int rowIndex= 4;//行索引为4
        List<string> weeklyColumns = new List<string>();
        List<string> lessonIndex = new List<string>();
        // The third sheet row (index 2) holds the weekday headers. They are expanded so that
        // weeklyColumns[j] gives the weekday for column j.
        HSSFRow weeklyRow = (HSSFRow)sheet.GetRow(2);
        // In NPOI, LastCellNum is one past the last cell index, so it works as an exclusive loop
        // bound.
        int weeklyCellCount = weeklyRow.LastCellNum;//获取星期行的列数量
        //匹配星期列
        for (int j = weeklyRow.FirstCellNum; j < weeklyCellCount; j++)
        {
            ICell cell = weeklyRow.GetCell(j);
            //获取单元格字符串数据
            string cellString = cell.ToString();
            //if curcell in merged cell region set to merged cell first cell string value
            //如果当前单元格在合并单元格内则取合并单元格的字符串值
            if (sheet.GetRow(cell.RowIndex).GetCell(cell.ColumnIndex).IsMergedCell)
            {
                for (int index = 0; index < sheet.NumMergedRegions; index++)
                {
                    NPOI.SS.Util.CellRangeAddress mergedRegion = sheet.GetMergedRegion(index);
                    if (sheet.IsMergedRegion(mergedRegion))
                    {
                        // Only the top-left cell of a merged region adds entries, repeated once
                        // per column it spans. For example, "一" merged across 8 columns adds 8
                        // copies. The region's other cells add nothing, because their columns are
                        // already covered.
                        if (mergedRegion.FirstRow == cell.RowIndex && mergedRegion.FirstColumn == cell.ColumnIndex)
                        {
                            int length = (mergedRegion.LastColumn - mergedRegion.FirstColumn) + 1;
                            for (int i = 0; i < length; i++)
                            {
                                weeklyColumns.Add(cellString);
                            }
                        }
                    }
                }
            }
            else
            {
                weeklyColumns.Add(cellString);
            }
        }

        //匹配课程段索引
        HSSFRow lessonIndexRow = (HSSFRow)sheet.GetRow(3);
        // The same bound as the weekday row keeps the time-slot list the same width as
        // weeklyColumns.
        for (int j = lessonIndexRow.FirstCellNum; j < weeklyCellCount; j++)
        {
            ICell cell = lessonIndexRow.GetCell(j);
            //if curcell in merged cell region set to merged cell first cell string value
            //如果当前单元格在合并单元格内则取合并单元格的字符串值
            string cellString = cell.ToString();
            if (sheet.GetRow(cell.RowIndex).GetCell(cell.ColumnIndex).IsMergedCell)
            {
                for (int index = 0; index < sheet.NumMergedRegions; index++)
                {
                    NPOI.SS.Util.CellRangeAddress mergedRegion = sheet.GetMergedRegion(index);
                    if (sheet.IsMergedRegion(mergedRegion))
                    {
                        if (mergedRegion.FirstRow == cell.RowIndex && mergedRegion.FirstColumn == cell.ColumnIndex)
                        {
                            int length = (mergedRegion.LastColumn - mergedRegion.FirstColumn) + 1;
                            for (int i = 0; i < length; i++)
                            {
                                lessonIndex.Add(cellString);
                            }
                        }
                    }
                }
            }
            else
            {
                lessonIndex.Add(cellString);
            }
        }

        // The fifth row (index 4) holds the section names. Its cell count sets how many table
        // columns exist and how many cells of each data row are read.
        HSSFRow columnNameRow = (HSSFRow)sheet.GetRow(4);
        int cellCount = columnNameRow.LastCellNum;
        for (int j = columnNameRow.FirstCellNum; j < cellCount; j++)
        {
            // DataTable column names must be unique, so each weekday, time slot and section
            // combination may appear only once across the header rows.
            DataColumn column = new DataColumn(string.Format("{0}_{1}_{2}", weeklyColumns[j], lessonIndex[j], columnNameRow.GetCell(j).ToString()));
            tb.Columns.Add(column);
        }

        // Data starts at the sixth row (index 5). A row that exists but has no cells is still
        // added; it gives an empty class and no lessons.
        for (int i = (rowIndex + 1); i <= sheet.LastRowNum; i++)
        {
            HSSFRow row = (HSSFRow)sheet.GetRow(i);
            if (row == null) continue;//空行
            DataRow dataRow = tb.NewRow();

            // Missing cells are left as DBNull; the caller treats DBNull as "no lesson" and reads
            // a missing class cell as an empty class name.
            for (int j = row.FirstCellNum; j < cellCount; j++)
            {
                if (row.GetCell(j) != null)
                    dataRow[j] = row.GetCell(j).ToString();
            }

            tb.Rows.Add(dataRow);
        }
        // The upload stream is closed here, so it cannot be read again later in the request.
        ExcelFileStream.Close();
        workbook = null;
        sheet = null;
        return tb;
    }
    /// <summary>
    /// 导入教师
    /// </summary>
    /// <param name="teacherList">教师列表</param>
    public void ImportTeacher(List<string> teacherList)
    {
        N25175_Teacher_BLL bll = new N25175_Teacher_BLL();
        List<N25175_Teacher_Model> list = new List<N25175_Teacher_Model>();
        foreach (string teacherString in teacherList)
        {
            N25175_Teacher_Model item = new N25175_Teacher_Model();
            item.t_id = Guid.NewGuid();
            item.t_idNumber = "无";
            item.t_name = teacherString;
            item.t_phone = "无";
            item.t_udate = DateTime.Now;
            item.t_cdate = DateTime.Now;
            item.t_note = "自动导入";
            list.Add(item);
        }
        if (!bll.addList(list))
        {
            MessageBox.Show(this, "教师导入失败！");
        }
    }
    /// <summary>
    /// 导入课程
    /// </summary>
    /// <param name="courseList">课程列表</param>
    private void ImportCourse(List<string> courseList)
    {
        N25175_Course_BLL bll = new N25175_Course_BLL();
        List<N25175_Course_Model> list = new List<N25175_Course_Model>();
        foreach (string courseName in courseList)
        {
            N25175_Course_Model item = new N25175_Course_Model();
            item.ce_id = Guid.NewGuid();
            item.ce_name = courseName;
            item.ce_udate = DateTime.Now;
            item.ce_cdate = DateTime.Now;
            list.Add(item);
        }
        if (!bll.addList(list))
        {
            MessageBox.Show(this, "课程导入失败！");
        }
    }
    /// <summary>
    /// 转半角的函数(DBC case)
    /// </summary>
    /// <param name="input">任意字符串</param>
    /// <returns>半角字符串</returns>
    ///<remarks>
    ///全角空格为12288，半角空格为32
    ///其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
    ///</remarks>
    public static string ToDBC(string input)
    {

        // Maps full-width characters to half-width: the full-width space 12288 becomes 32, and
        // codes 65281 to 65374 are shifted down by 65248. For example, '０' (65296) becomes '0'
        // (48). All other characters are left unchanged.
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] == 12288)
            {
                c[i] = (char)32;
                continue;
            }
            if (c[i] > 65280 && c[i] < 65375)
                c[i] = (char)(c[i] - 65248);
        }
        return new string(c);
    }
    #endregion
}
