<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyFooter.ascx.cs" Inherits="phone_MyFooter" %>
<div>巡课系统</div>
