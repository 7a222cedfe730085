<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditComplete.aspx.cs" Inherits="phone_CensorSubmit_EditComplete" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>修改完成</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <p>巡查报告已修改。</p>
    <p><a href="/phone/PatrolRecord/CurrentDayPatrolRecord.aspx">今日巡查报告</a></p>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
