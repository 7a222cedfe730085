<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyFooter.ascx.cs" Inherits="sys_MyFooter" %>
<div>巡课系统</div>
