<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RegisterComplete.aspx.cs" Inherits="regsiter_RegisterComplete" %>
<%@ Register Src="~/regsiter/RHead.ascx" TagPrefix="uc" TagName="RHead" %>
<%@ Register Src="~/regsiter/RFooter.ascx" TagPrefix="uc" TagName="RFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>注册完成</title></head>
<body>
    <uc:RHead ID="RHead" runat="server" />
    <p>本软件已完成授权注册。</p>
    <p><a href="/sys/Login.aspx">管理员登录</a></p>
    <uc:RFooter ID="RFooter" runat="server" />
</body>
</html>
