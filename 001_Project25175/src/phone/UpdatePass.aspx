<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdatePass.aspx.cs" Inherits="phone_UpdatePass" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>修改用户名与密码</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <form id="from1" runat="server">
        <p>新用户名：<asp:TextBox ID="txtNewUser" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtxtNewUser" runat="server" ControlToValidate="txtNewUser" ErrorMessage="请填写用户名" />
            <asp:RegularExpressionValidator ID="revUser" runat="server" ControlToValidate="txtNewUser" ValidationExpression="\w+" ErrorMessage="用户名只能包含字母、数字与下划线" /></p>
        <p>新密码：<asp:TextBox ID="txtNewPass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="rfvtxtNewPass" runat="server" ControlToValidate="txtNewPass" ErrorMessage="请填写密码" /></p>
        <p>确认新密码：<asp:TextBox ID="txtNewPass2" runat="server" TextMode="Password" />
            <asp:CompareValidator ID="cvtxtNewPass2" runat="server" ControlToValidate="txtNewPass2" ControlToCompare="txtNewPass" ErrorMessage="两次输入的密码不一致" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
