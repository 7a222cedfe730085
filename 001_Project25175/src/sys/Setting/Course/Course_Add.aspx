<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Course_Add.aspx.cs" Inherits="sys_Setting_Course_Course_Add" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>新增课程</title></head>
<body>
    <form id="from1" runat="server">
        <p>课程名称：<asp:TextBox ID="txtce_name" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
