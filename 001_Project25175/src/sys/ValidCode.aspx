<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ValidCode.aspx.cs" Inherits="sys_ValidCode" %>
