<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SchoolYear.aspx.cs" Inherits="sys_Setting_SchoolYear_SchoolYear" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学年管理</title><script src="/sys/Setting/list.js"></script></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h2>学年管理</h2>
    <form method="get" action="SchoolYear.aspx">
        名称：<input type="text" name="name" value="<%: Request["name"] %>" />
        <input type="submit" value="查询" />
        <a href="SchoolYear_Add.aspx" target="dialog">新增</a>
        <a href="javascript:deleteChecked()">删除选中项</a>
    </form>
    <table border="1">
        <tr><th></th><th><a href="javascript:sortBy('y_name')">学年</a></th><th><a href="javascript:sortBy('y_cdate')">创建时间</a></th><th><a href="javascript:sortBy('y_udate')">修改时间</a></th><th>操作</th></tr>
        <asp:Repeater ID="rptData" runat="server">
            <ItemTemplate>
                <tr><td><input type="checkbox" name="chk" value="<%# Eval("id") %>" /></td><td><%# Eval("y_name") %></td><td><%# Eval("y_cdate", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# Eval("y_udate", "{0:yyyy-MM-dd HH:mm}") %></td><td><a href="SchoolYear_Edit.aspx?id=<%# Eval("id") %>" target="dialog">编辑</a> <a href="javascript:deleteOne('<%# Eval("id") %>')">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Literal ID="litPage" runat="server" />
    <iframe name="dialog" style="width:100%;height:320px;border:0"></iframe>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
