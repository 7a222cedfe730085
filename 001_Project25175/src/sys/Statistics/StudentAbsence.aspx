<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StudentAbsence.aspx.cs" Inherits="sys_Statistics_StudentAbsence" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学生出勤违纪</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h2>学生出勤违纪</h2>
    <form method="get" action="StudentAbsence.aspx">
        日期：<input type="date" name="start" value="<%: Request["start"] %>" /> 至 <input type="date" name="end" value="<%: Request["end"] %>" />
        <input type="submit" value="查询" />
        <a href="StudentAbsence.aspx?excel=1&amp;<%: Request.QueryString %>">导出Excel</a>
    </form>
    <table border="1">
        <tr><th>日期</th><th>时段</th><th>节次</th><th>班级</th><th>课程</th><th>教师</th><th>出勤情况</th><th>巡查员</th></tr>
        <asp:Repeater ID="rptLesson" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("l_sectionDate") %></td><td><%# Eval("l_timeSlot") %></td><td><%# Eval("l_section") %></td><td><%# Eval("c_name") %></td><td><%# Eval("ce_name") %></td><td><%# Eval("t_name") %></td><td><%# AttendanceToString((int)Eval("pr_attendance")) %></td><td><%# Eval("cr_name") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Literal ID="litPage" runat="server" />
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
