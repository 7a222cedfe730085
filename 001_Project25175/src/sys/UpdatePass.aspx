<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdatePass.aspx.cs" Inherits="sys_UpdatePass" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改用户名与密码</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <form id="form1" runat="server">
        <p>原用户名：<asp:TextBox ID="txtsa_user" runat="server" /></p>
        <p>原密码：<asp:TextBox ID="txtsa_pass" runat="server" TextMode="Password" /></p>
        <p>新用户名：<asp:TextBox ID="txtNewUser" runat="server" /></p>
        <p>新密码：<asp:TextBox ID="txtNewPass" runat="server" TextMode="Password" /></p>
        <p>确认新密码：<asp:TextBox ID="txtNewPass2" runat="server" TextMode="Password" />
            <asp:CompareValidator ID="cvtxtNewPass2" runat="server" ControlToValidate="txtNewPass2" ControlToCompare="txtNewPass" ErrorMessage="两次输入的密码不一致" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
