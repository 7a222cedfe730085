<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StudentClassDiscipline.aspx.cs" Inherits="sys_Statistics_StudentClassDiscipline" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学生课堂违纪</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h2>学生课堂违纪</h2>
    <p><asp:Literal ID="litTitle" runat="server" /></p>
    <form method="get" action="StudentClassDiscipline.aspx">
        日期：<input type="date" name="start" value="<%: Request["start"] %>" /> 至 <input type="date" name="end" value="<%: Request["end"] %>" />
        <input type="submit" value="查询" />
        <a href="StudentClassDiscipline.aspx?excel=1&amp;<%: Request.QueryString %>">导出Excel</a>
    </form>
    <table border="1">
        <tr><th>年级</th><th>班级</th><th>违纪次数</th><th>玩手机</th><th>睡觉</th><th>吃东西</th><th>吵闹说话</th><th>其他</th></tr>
        <asp:Repeater ID="rptLesson" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("c_year") %></td><td><%# Eval("c_name") %></td><td><%# Eval("total") %></td><td><%# Eval("wsj") %></td><td><%# Eval("sj") %></td><td><%# Eval("cdx") %></td><td><%# Eval("cnsh") %></td><td><%# Eval("qt") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Literal ID="litPage" runat="server" />
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
