<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdatePassComplete.aspx.cs" Inherits="phone_UpdatePassComplete" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>修改完成</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <p>已保存新的用户名与密码。</p>
    <p><a href="/phone/CensorSubmit/ClassSelect.aspx">返回</a></p>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
