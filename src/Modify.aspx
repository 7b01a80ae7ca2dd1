<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Modify.aspx.cs" Inherits="UI.PlanApprovalRPTItem.Web.FrmPlanApprovalRPTItem.Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>出國報告</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="editDiv" runat="server">
            <asp:Panel ID="panInput" runat="server" GroupingText="出國計畫申請">
                申請編號 <asp:TextBox ID="txtplnTrlAppCode" runat="server" /><br />
                出國計畫 <asp:DropDownList ID="ddlplnTrlPlanCode" runat="server" DataTextField="plnTrlPlanName" DataValueField="plnTrlPlanCode" /><br />
                申請名稱 <asp:TextBox ID="txtplnTrlAppName" runat="server" /><br />
                國家 <asp:TextBox ID="txtappTrlCountry" runat="server" />
                城市 <asp:TextBox ID="txtappTrlCity" runat="server" /><br />
                出國起日 <asp:TextBox ID="txtappTrlSDate" runat="server" placeholder="yyyy/MM/dd" />
                出國迄日 <asp:TextBox ID="txtappTrlEDate" runat="server" placeholder="yyyy/MM/dd" />
            </asp:Panel>
            <asp:Panel ID="panInputRPTItem" runat="server" GroupingText="出國報告">
                報告提出日期 <asp:TextBox ID="txtptdTrlRPTDate" runat="server" placeholder="yyyy/MM/dd" /><br />
                報告未填寫原因 <asp:TextBox ID="txtptdTrlCause" runat="server" /><br />
                報告建議項數 <asp:TextBox ID="txtptdTrlRecomItemIn" runat="server" />
                <asp:HiddenField ID="txtptdTrlRecomItem" runat="server" />
                報告已採行項數 <asp:TextBox ID="txtptdTrlAdoptionItem" runat="server" />
                報告未採行項數 <asp:TextBox ID="txtptdTrlNoAdoptionItemIn" runat="server" />
                <asp:HiddenField ID="txtptdTrlNoAdoptionItem" runat="server" />
                報告研議中項數 <asp:TextBox ID="txtptdTrlDiscussItem" runat="server" /><br />
                報告逾期原因 <asp:TextBox ID="txtptdOverdueCause" runat="server" /><br />
                備註 <asp:TextBox ID="txtptdTrlMemo" runat="server" />
            </asp:Panel>
        </div>
        <asp:HiddenField ID="hdfFormStatus" runat="server" />
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnDelete" runat="server" Text="刪除" OnClick="btnDel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="儲存" OnClick="btnSave_Click" />
            <asp:Button ID="btnClose" runat="server" Text="關閉"
                OnClientClick="location.href = 'Default.aspx?MenuID=' + encodeURIComponent(new URLSearchParams(location.search).get('MenuID')) + '&WIN=1'; return false;" />
        </asp:Panel>
    </form>
</body>
</html>
