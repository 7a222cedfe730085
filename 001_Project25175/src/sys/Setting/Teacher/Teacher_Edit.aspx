<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Teacher_Edit.aspx.cs" Inherits="sys_Setting_Teacher_Teacher_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑教师</title></head>
<body>
    <form id="from1" runat="server">
        <p>姓名：<asp:TextBox ID="txtt_name" runat="server" /></p>
        <p>手机号码：<asp:TextBox ID="txtt_phone" runat="server" /></p>
        <p>身份证号码：<asp:TextBox ID="txtt_idNumber" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txtt_note" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
