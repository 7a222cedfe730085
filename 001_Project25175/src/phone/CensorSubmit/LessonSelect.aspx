<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LessonSelect.aspx.cs" Inherits="phone_CensorSubmit_LessonSelect" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>选择课节</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h3><asp:Literal ID="litClassName" runat="server" /></h3>
    <asp:Repeater ID="rptLesson" runat="server">
        <ItemTemplate>
            <p><a href="CensorSubmit.aspx?id=<%# Eval("l_id") %>"><%# Eval("l_timeSlot") %>第<%# Eval("l_section") %>节 <%# Eval("ce_name") %> <%# Eval("t_name") %> <%# Eval("l_classroom") %></a><%# Eval("pr_index") == DBNull.Value ? "" : "（已巡查）" %></p>
        </ItemTemplate>
    </asp:Repeater>
    <p><a href="ClassSelect.aspx">返回选择班级</a></p>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
