<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="RFooter.ascx.cs" Inherits="regsiter_RFooter" %>
<div>巡课系统</div>
