<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TeacherPatrolRecord.aspx.cs" Inherits="sys_Statistics_TeacherPatrolRecord" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上课记录</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h2>上课记录</h2>
    <form method="get" action="TeacherPatrolRecord.aspx">
        学期：<select name="term"><%= bindTerm() %></select> 巡查员：<select name="censor"><%= bindCensor() %></select>
        巡课日期：<input type="date" name="start" value="<%: Request["start"] %>" /> 至 <input type="date" name="end" value="<%: Request["end"] %>" />
        <input type="submit" value="查询" />
    </form>
    <table border="1">
        <tr><th>巡课日期</th><th>时段</th><th>节次</th><th>班级</th><th>课程</th><th>教师</th><th>学期</th><th>巡查员</th><th>教师在岗</th></tr>
        <asp:Repeater ID="rptData" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("pr_prDate") %></td><td><%# Eval("l_timeSlot") %></td><td><%# Eval("l_section") %></td><td><%# Eval("c_name") %></td><td><%# Eval("ce_name") %></td><td><%# Eval("t_name") %></td><td><%# Eval("tr_name") %></td><td><%# Eval("cr_name") %></td><td><%# (int)Eval("pr_tState") == 1 ? "在岗" : "不在岗" %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Literal ID="litPage" runat="server" />
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
