<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>巡课系统</title></head>
<body>
    <form id="form1" runat="server">
        <h1>巡课系统</h1>
        <ul>
            <li><a id="btnSubmit" runat="server" href="/sys/Login.aspx">管理员登录</a></li>
            <li><a href="/phone/Login.aspx">巡查员登录（手机）</a></li>
            <li><a href="/regsiter/Register.aspx">授权注册</a></li>
            <li><a href="/regsiter/RPUser.aspx">找回密码</a></li>
        </ul>
    </form>
</body>
</html>
