<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PatrolRecord_Edit.aspx.cs" Inherits="phone_PatrolRecord_PatrolRecord_Edit" %>
<%@ Register Src="~/phone/MyHeader.ascx" TagPrefix="uc" TagName="MyHeader" %>
<%@ Register Src="~/phone/MyFooter.ascx" TagPrefix="uc" TagName="MyFooter" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>编辑巡查报告</title></head>
<body>
    <uc:MyHeader ID="MyHeader" runat="server" />
    <h3><asp:Literal ID="litLesson" runat="server" /></h3>
    <form id="form1" runat="server">
        <p>教师：<asp:DropDownList ID="ddlZaiGang" runat="server"><asp:ListItem Value="1">在岗</asp:ListItem><asp:ListItem Value="0">不在岗</asp:ListItem></asp:DropDownList>
            不在岗原因：<asp:DropDownList ID="ddlBZGYY" runat="server"><asp:ListItem Value="0">未知</asp:ListItem><asp:ListItem Value="1">开会</asp:ListItem><asp:ListItem Value="2">请假</asp:ListItem><asp:ListItem Value="3">旷课</asp:ListItem><asp:ListItem Value="4">早退</asp:ListItem><asp:ListItem Value="5">迟到</asp:ListItem><asp:ListItem Value="6">出差</asp:ListItem><asp:ListItem Value="7">公务</asp:ListItem><asp:ListItem Value="8">其他</asp:ListItem></asp:DropDownList></p>
        <p>教师情况描述：<asp:TextBox ID="txtjsqkms" runat="server" TextMode="MultiLine" /></p>
        <p>学生出勤：<asp:RadioButton ID="rbzc" runat="server" GroupName="attendance" Text="正常" />
            <asp:RadioButton ID="rbcd" runat="server" GroupName="attendance" Text="迟到" />
            <asp:RadioButton ID="rbzt" runat="server" GroupName="attendance" Text="早退" />
            <asp:RadioButton ID="rbcdzt" runat="server" GroupName="attendance" Text="迟到又早退" /></p>
        <p>课堂违纪：<asp:CheckBox ID="cbwsj" runat="server" Text="玩手机" />
            <asp:CheckBox ID="cbsj" runat="server" Text="睡觉" />
            <asp:CheckBox ID="cbcdx" runat="server" Text="吃东西" />
            <asp:CheckBox ID="cbcn" runat="server" Text="吵闹说话" />
            <asp:CheckBox ID="cbqt" runat="server" Text="其他" />
            <asp:TextBox ID="txtqt" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
    <uc:MyFooter ID="MyFooter" runat="server" />
</body>
</html>
