<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="phone_Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>巡查员登录</title></head>
<body>
    <form id="form1" runat="server">
        <p>用户名：<asp:TextBox ID="txtUser" runat="server" /></p>
        <p>密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /></p>
        <p><asp:CheckBox ID="cbAutoLogin" runat="server" Text="记住我" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="登录" OnClick="btnLogin_Click" />
    </form>
</body>
</html>
