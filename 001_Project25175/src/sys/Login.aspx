<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="sys_Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
    <form id="form1" runat="server">
        <p>用户名：<asp:TextBox ID="txtUser" runat="server" /></p>
        <p>密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /></p>
        <p>验证码：<asp:TextBox ID="txtValid" runat="server" /> <img src="ValidCode.aspx" alt="验证码" onclick="this.src='ValidCode.aspx?'+Math.random()" /></p>
        <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
        <a href="/regsiter/RPUser.aspx">忘记密码</a>
    </form>
</body>
</html>
