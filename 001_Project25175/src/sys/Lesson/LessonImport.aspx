<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LessonImport.aspx.cs" Inherits="sys_Lesson_LessonImport" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导入课表</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <form id="from" runat="server" enctype="multipart/form-data">
        <p>起始日期：<asp:TextBox ID="txtStart" runat="server" /><asp:RequiredFieldValidator ID="rfvtxtStart1" runat="server" ControlToValidate="txtStart" ErrorMessage="请选择导入起始日期" /></p>
        <p>截止日期：<asp:TextBox ID="txtEnd" runat="server" /><asp:RequiredFieldValidator ID="rfvtxtEnd2" runat="server" ControlToValidate="txtEnd" ErrorMessage="请选择导入截止日期" /></p>
        <p>学期：<asp:DropDownList ID="ddlTerm" runat="server" /><asp:RequiredFieldValidator ID="rfvtxtTerm" runat="server" ControlToValidate="ddlTerm" ErrorMessage="请选择学期" /></p>
        <p>课表（.xls）：<asp:FileUpload ID="txtFile" runat="server" /><asp:RequiredFieldValidator ID="rfvtxtFile" runat="server" ControlToValidate="txtFile" ErrorMessage="请上传课表" /></p>
        <p>课表格式：第3行为星期（一至日），第4行为时段，第5行为节次，第6行起每行一个班级，第1列为班级名称，每格依次分行填写课程、教师、教室。</p>
        <asp:Button ID="btnSubmit" runat="server" Text="导入" OnClick="btnSubmit_Click" />
    </form>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
