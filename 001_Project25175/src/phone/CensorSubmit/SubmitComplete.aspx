<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SubmitComplete.aspx.cs" Inherits="phone_CensorSubmit_SubmitComplete" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>提交完成</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <p>巡查报告已提交。</p>
    <p><a href="ClassSelect.aspx">继续巡查</a> <a href="/phone/PatrolRecord/CurrentDayPatrolRecord.aspx">今日巡查报告</a></p>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
