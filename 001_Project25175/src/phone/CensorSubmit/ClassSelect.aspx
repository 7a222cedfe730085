<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassSelect.aspx.cs" Inherits="CensorSubmit_ClassSelect" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>选择班级</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h3><asp:Literal ID="LitTitle" runat="server" /></h3>
    <asp:Repeater ID="rptClass" runat="server">
        <ItemTemplate>
            <p><a href="LessonSelect.aspx?id=<%# Eval("c_id") %>"><%# Eval("c_year") %>级 <%# Eval("c_name") %></a></p>
        </ItemTemplate>
    </asp:Repeater>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
