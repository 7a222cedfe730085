<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RPReply.aspx.cs" Inherits="regsiter_RPReply" %>
<%@ Register Src="~/regsiter/RHead.ascx" TagPrefix="uc" TagName="RHead" %>
<%@ Register Src="~/regsiter/RFooter.ascx" TagPrefix="uc" TagName="RFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找回密码</title></head>
<body>
    <uc:RHead ID="RHead" runat="server" />
    <form id="from1" runat="server">
        <asp:Panel ID="PanelQuestion" runat="server">
            <p>提问：<asp:Label ID="litOldQuestion" runat="server" /></p>
            <p>回答：<asp:TextBox ID="txtOldAnswer" runat="server" /><asp:RequiredFieldValidator ID="rfvt_pass" runat="server" ControlToValidate="txtOldAnswer" ErrorMessage="请填写回答" /></p>
            <asp:Button ID="btnSubmit" runat="server" Text="下一步" OnClick="btnSubmit_Click" />
        </asp:Panel>
        <asp:Panel ID="PanelUpdatePass" runat="server" Visible="false">
            <p>新用户名：<asp:TextBox ID="txtt_user" runat="server" /><asp:RequiredFieldValidator ID="rfvt_user" runat="server" ControlToValidate="txtt_user" ErrorMessage="请填写用户名" /><asp:RegularExpressionValidator ID="revtxtu_user" runat="server" ControlToValidate="txtt_user" ValidationExpression="\w+" ErrorMessage="用户名只能包含字母、数字与下划线" /></p>
            <p>新密码：<asp:TextBox ID="txtt_pass" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtt_pass" ErrorMessage="请填写密码" /></p>
            <p>确认新密码：<asp:TextBox ID="txtt_pass2" runat="server" TextMode="Password" /><asp:CompareValidator ID="cbpass" runat="server" ControlToValidate="txtt_pass2" ControlToCompare="txtt_pass" ErrorMessage="两次输入的密码不一致" /></p>
            <asp:Button ID="btnUpdate" runat="server" Text="保存" OnClick="btnUpdate_Click" />
        </asp:Panel>
    </form>
    <uc:RFooter ID="RFooter" runat="server" />
</body>
</html>
