<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="RHead.ascx.cs" Inherits="regsiter_RHead" %>
<div><h2>巡课系统</h2></div>
