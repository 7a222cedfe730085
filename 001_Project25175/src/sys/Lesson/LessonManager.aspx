<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LessonManager.aspx.cs" Inherits="sys_Lesson_LessonManager" %>
<%@ Register Src="~/sys/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/sys/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>课表</title>
<style>td.lesson { background: #dfd; } td.selected { outline: 2px solid #36c; }</style>
<script>
    var selected = null;
    document.addEventListener('click', function (e) {
        var td = e.target.closest('#lesson td[id]');
        if (!td) return;
        if (selected) selected.classList.remove('selected');
        selected = td;
        td.classList.add('selected');
    });
    function openDialog(url) {
        document.getElementsByName('dialog')[0].src = url;
    }
    function closeDialog() {
        document.getElementsByName('dialog')[0].src = 'about:blank';
    }
    function editLesson() {
        if (selected) openDialog('Lesson_Edit.aspx?id=' + selected.id);
    }
    function patrolRecord() {
        if (selected) openDialog('/sys/PatrolRecord/PatrolRecord_' + (selected.classList.contains('lesson') ? 'Edit' : 'Add') + '.aspx?id=' + selected.id);
    }
    function send(query) {
        var xhr = new XMLHttpRequest();
        xhr.open('GET', location.pathname + '?' + query, false);
        xhr.send();
        var result = xhr.status == 200 ? JSON.parse(xhr.responseText) : { state: -1 };
        if (result.state != 1) alert(result.data || '删除失败！');
        return result.state == 1;
    }
    function deleteLesson() {
        if (selected && confirm('确定删除该课节？') && send('did=' + selected.id)) location.reload();
    }
    function deletePatrolRecord() {
        if (selected && selected.classList.contains('lesson') && confirm('确定删除该课节的巡查报告？') && send('prid=' + selected.id))
            selected.classList.remove('lesson');
    }
    function LessonEditComplete() {
        location.reload();
    }
    function CensorSubmitComplete(id) {
        document.getElementById(id).classList.add('lesson');
        closeDialog();
    }
    function CensorEditComplete(id) {
        closeDialog();
    }
</script>
</head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <form method="get" action="LessonManager.aspx">
        <input type="date" name="start" value="<%: Request["start"] %>" /> 至
        <input type="date" name="end" value="<%: Request["end"] %>" />
        <input type="submit" value="查看课表" />
        <a href="Lesson_Add.aspx">新增课节</a>
        <a href="LessonImport.aspx">导入课表</a>
    </form>
    <p>选中课节：
        <a href="javascript:editLesson()">编辑课节</a>
        <a href="javascript:patrolRecord()">巡查报告</a>
        <a href="javascript:deleteLesson()">删除课节</a>
        <a href="javascript:deletePatrolRecord()">删除巡查报告</a>
    </p>
    <asp:Literal ID="litShow" runat="server" />
    <iframe name="dialog" style="width:100%;height:480px;border:0"></iframe>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
