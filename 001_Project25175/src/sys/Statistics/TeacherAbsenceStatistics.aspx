<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TeacherAbsenceStatistics.aspx.cs" Inherits="sys_Statistics_TeacherAbsenceStatistics" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>教师考勤统计</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h2>教师考勤统计</h2>
    <p><asp:Literal ID="litTitle" runat="server" /></p>
    <form method="get" action="TeacherAbsenceStatistics.aspx">
        日期：<input type="date" name="start" value="<%= startStr %>" /> 至 <input type="date" name="end" value="<%= endStr %>" />
        <input type="submit" value="查询" />
        <a href="TeacherAbsenceStatistics.aspx?excal=1&amp;<%: Request.QueryString %>">导出Excel</a>
    </form>
    <table border="1">
        <tr><th>教师</th><th>缺课总计</th><th>未知</th><th>开会</th><th>请假</th><th>旷课</th><th>早退</th><th>迟到</th><th>出差</th><th>公务</th><th>其他</th></tr>
        <asp:Repeater ID="rptTeacher" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("t_name") %></td><td><%# Eval("tc") %></td><td><%# Eval("tc_0") %></td><td><%# Eval("tc_1") %></td><td><%# Eval("tc_2") %></td><td><%# Eval("tc_3") %></td><td><%# Eval("tc_4") %></td><td><%# Eval("tc_5") %></td><td><%# Eval("tc_6") %></td><td><%# Eval("tc_7") %></td><td><%# Eval("tc_8") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
