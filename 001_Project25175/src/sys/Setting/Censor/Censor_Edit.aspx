<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Censor_Edit.aspx.cs" Inherits="sys_Setting_Censor_Censor_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑巡查员</title></head>
<body>
    <form id="from1" runat="server">
        <p>姓名：<asp:TextBox ID="txtcr_name" runat="server" /></p>
        <p>手机号码：<asp:TextBox ID="txtcr_phone" runat="server" /></p>
        <p>用户名：<asp:TextBox ID="txtcr_user" runat="server" /></p>
        <p>密码（不修改请留空）：<asp:TextBox ID="txtcr_pass" runat="server" TextMode="Password" /></p>
        <p>备注：<asp:TextBox ID="txtcr_note" runat="server" /></p>
        <p><asp:CheckBox ID="chkcr_cancel" runat="server" Text="注销" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
