<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SchoolYear_Edit.aspx.cs" Inherits="sys_Setting_SchoolYear_SchoolYear_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑学年</title></head>
<body>
    <form id="from1" runat="server">
        <p>学年：<asp:TextBox ID="txty_name" runat="server" /><asp:RequiredFieldValidator ID="rfvy_name" runat="server" ControlToValidate="txty_name" ErrorMessage="请填写学年" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
