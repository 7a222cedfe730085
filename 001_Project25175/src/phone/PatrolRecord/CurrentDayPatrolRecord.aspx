<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CurrentDayPatrolRecord.aspx.cs" Inherits="phone_PatrolRecord_CurrentDayPatrolRecord" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>今日巡查报告</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h3>今日巡查报告</h3>
    <asp:Repeater ID="rptLesson" runat="server">
        <ItemTemplate>
            <p><a href="PatrolRecord_Edit.aspx?id=<%# Eval("pr_id") %>"><%# Eval("c_name") %> <%# Eval("l_timeSlot") %>第<%# Eval("l_section") %>节 <%# Eval("ce_name") %> <%# Eval("t_name") %></a></p>
        </ItemTemplate>
    </asp:Repeater>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
