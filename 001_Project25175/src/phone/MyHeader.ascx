<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyHeader.ascx.cs" Inherits="phone_MyHeader" %>
<div>
    <a href="/phone/CensorSubmit/ClassSelect.aspx">选择班级</a>
    <a href="/phone/PatrolRecord/CurrentDayPatrolRecord.aspx">今日巡查</a>
    <a href="/phone/UpdatePass.aspx">修改密码</a>
    <a href="/phone/Login.aspx?e=1">退出</a>
</div>
