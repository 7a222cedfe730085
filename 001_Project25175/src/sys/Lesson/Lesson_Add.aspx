<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Lesson_Add.aspx.cs" Inherits="sys_Lesson_Lesson_Add" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>新增课节</title></head>
<body>
    <form id="form1" runat="server">
        <p>学期：<asp:DropDownList ID="ddlTerm" runat="server" /></p>
        <p>日期：<asp:TextBox ID="txtl_sectionDate" runat="server" /></p>
        <p>班级：<asp:DropDownList ID="ddlClass" runat="server" /></p>
        <p>时段：<asp:DropDownList ID="ddll_timeSlot" runat="server"><asp:ListItem>上午</asp:ListItem><asp:ListItem>下午</asp:ListItem><asp:ListItem>晚上</asp:ListItem></asp:DropDownList>
            节次：<asp:DropDownList ID="ddlSection" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
        <p>课程：<asp:DropDownList ID="ddlCourse" runat="server" /></p>
        <p>教师：<asp:DropDownList ID="ddlTeacher" runat="server" /></p>
        <p>教室：<asp:TextBox ID="txtclassroom" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
