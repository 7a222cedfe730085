<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Term_Add.aspx.cs" Inherits="sys_Setting_Term_Term_Add" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>新增学期</title></head>
<body>
    <form id="from1" runat="server">
        <p>学年：<asp:DropDownList ID="ddlSchoolYear" runat="server" /></p>
        <p>学期：<asp:TextBox ID="txtTerm" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
