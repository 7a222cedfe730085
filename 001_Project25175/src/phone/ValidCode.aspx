<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ValidCode.aspx.cs" Inherits="phone_ValidCode" %>
