<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RPComplete.aspx.cs" Inherits="regsiter_RPComplete" %>
<%@ Register Src="~/regsiter/RHead.ascx" TagPrefix="uc" TagName="RHead" %>
<%@ Register Src="~/regsiter/RFooter.ascx" TagPrefix="uc" TagName="RFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找回密码完成</title></head>
<body>
    <uc:RHead ID="RHead" runat="server" />
    <p>已保存新的用户名与密码。</p>
    <p><a href="/sys/Login.aspx">管理员登录</a></p>
    <uc:RFooter ID="RFooter" runat="server" />
</body>
</html>
