<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Question.aspx.cs" Inherits="sys_index_Question" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找回密码提问</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <form id="form1" runat="server">
        <p>原提问：<asp:Literal ID="litOldQuestion" runat="server" /></p>
        <p>原回答：<asp:TextBox ID="txtOldAnswer" runat="server" /></p>
        <p>新提问：<asp:TextBox ID="txtNewQuestion" runat="server" /></p>
        <p>新回答：<asp:TextBox ID="txtNewAnswer" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
