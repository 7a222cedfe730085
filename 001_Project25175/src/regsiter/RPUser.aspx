<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RPUser.aspx.cs" Inherits="RetrievePass_RPUser" %>
<%@ Register Src="~/regsiter/RHead.ascx" TagPrefix="uc" TagName="RHead" %>
<%@ Register Src="~/regsiter/RFooter.ascx" TagPrefix="uc" TagName="RFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找回密码</title></head>
<body>
    <uc:RHead ID="RHead" runat="server" />
    <form id="from1" runat="server">
        <p>注册时填写的手机号码：<asp:TextBox ID="txtPhone" runat="server" /><asp:RequiredFieldValidator ID="rfvCustName" runat="server" ControlToValidate="txtPhone" ErrorMessage="请填写手机号码" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="下一步" OnClick="btnSubmit_Click" />
    </form>
    <uc:RFooter ID="RFooter" runat="server" />
</body>
</html>
