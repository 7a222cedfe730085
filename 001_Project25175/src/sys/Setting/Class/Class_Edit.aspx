<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Class_Edit.aspx.cs" Inherits="sys_Setting_Class_Class_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑班级</title></head>
<body>
    <form id="from1" runat="server">
        <p>年级：<asp:TextBox ID="txt_year" runat="server" /></p>
        <p>班级名称：<asp:TextBox ID="txtClassName" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
