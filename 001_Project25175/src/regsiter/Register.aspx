<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="Project25175.Register" %>
<%@ Register Src="~/regsiter/RHead.ascx" TagPrefix="uc" TagName="RHead" %>
<%@ Register Src="~/regsiter/RFooter.ascx" TagPrefix="uc" TagName="RFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>授权注册</title></head>
<body>
    <uc:RHead ID="RHead" runat="server" />
    <form id="from1" runat="server">
        <p>单位名称：<asp:TextBox ID="TxtCustName" runat="server" /><asp:RequiredFieldValidator ID="rfvCustName" runat="server" ControlToValidate="TxtCustName" ErrorMessage="请填写单位名称" /></p>
        <p>联系人：<asp:TextBox ID="TxtContacts" runat="server" /><asp:RequiredFieldValidator ID="rfvTxtContacts" runat="server" ControlToValidate="TxtContacts" ErrorMessage="请填写联系人" /></p>
        <p>QQ：<asp:TextBox ID="TxtQQ" runat="server" /><asp:RequiredFieldValidator ID="rfvQQ" runat="server" ControlToValidate="TxtQQ" ErrorMessage="请填写QQ" /></p>
        <p>手机号码：<asp:TextBox ID="TxtTelePhone" runat="server" /><asp:RequiredFieldValidator ID="rfvTxtTelePhone" runat="server" ControlToValidate="TxtTelePhone" ErrorMessage="请填写手机号码" /></p>
        <p>电子邮箱：<asp:TextBox ID="TxtEmail" runat="server" /><asp:RequiredFieldValidator ID="rfvTxtEmail" runat="server" ControlToValidate="TxtEmail" ErrorMessage="请填写电子邮箱" /></p>
        <p>管理员用户名：<asp:TextBox ID="txtt_user" runat="server" /><asp:RequiredFieldValidator ID="rfvt_user" runat="server" ControlToValidate="txtt_user" ErrorMessage="请填写用户名" /><asp:RegularExpressionValidator ID="revtxtu_user" runat="server" ControlToValidate="txtt_user" ValidationExpression="\w+" ErrorMessage="用户名只能包含字母、数字与下划线" /></p>
        <p>密码：<asp:TextBox ID="txtt_pass" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="rfvt_pass" runat="server" ControlToValidate="txtt_pass" ErrorMessage="请填写密码" /></p>
        <p>确认密码：<asp:TextBox ID="txtt_pass2" runat="server" TextMode="Password" /><asp:CompareValidator ID="cbpass" runat="server" ControlToValidate="txtt_pass2" ControlToCompare="txtt_pass" ErrorMessage="两次输入的密码不一致" /></p>
        <p>找回密码提问：<asp:TextBox ID="txtNewQuestion" runat="server" /><asp:RequiredFieldValidator ID="rfvNewQuestion" runat="server" ControlToValidate="txtNewQuestion" ErrorMessage="请填写提问" /></p>
        <p>找回密码回答：<asp:TextBox ID="txtNewAnswer" runat="server" /><asp:RequiredFieldValidator ID="rfvNewAnswer" runat="server" ControlToValidate="txtNewAnswer" ErrorMessage="请填写回答" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="注册" OnClick="btnSubmit_Click" />
    </form>
    <uc:RFooter ID="RFooter" runat="server" />
</body>
</html>
