<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyHeader.ascx.cs" Inherits="sys_MyHeader" %>
<div>
    <a href="/sys/Lesson/LessonManager.aspx">课表</a>
    <a href="/sys/Lesson/LessonImport.aspx">导入课表</a> |
    <a href="/sys/Statistics/StudentAbsence.aspx">学生出勤违纪</a>
    <a href="/sys/Statistics/StudentClassDiscipline.aspx">学生课堂违纪</a>
    <a href="/sys/Statistics/TeacherAbsence.aspx">教师缺课详细</a>
    <a href="/sys/Statistics/TeacherAbsenceStatistics.aspx">教师考勤统计</a>
    <a href="/sys/Statistics/TeacherPatrolRecord.aspx">上课记录</a> |
    <a href="/sys/Setting/SchoolYear/SchoolYear.aspx">学年</a>
    <a href="/sys/Setting/Term/Term.aspx">学期</a>
    <a href="/sys/Setting/Class/Class.aspx">班级</a>
    <a href="/sys/Setting/Course/Course.aspx">课程</a>
    <a href="/sys/Setting/Teacher/Teacher.aspx">教师</a>
    <a href="/sys/Setting/Censor/Censor.aspx">巡查员</a> |
    <a href="/sys/UpdatePass.aspx">修改密码</a>
    <a href="/sys/index/Question.aspx">找回密码提问</a>
    <a href="/sys/Login.aspx?e=1">退出</a>
</div>
