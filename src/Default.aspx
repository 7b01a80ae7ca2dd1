<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="UI.PlanApprovalRPTItem.Web.FrmPlanApprovalRPTItem.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>出國報告填寫</title>
    <script>
        function byId(id) { return document.getElementById(id); }
        function goPage(i) { byId('hdfPageIndex').value = i; byId('btnPage').click(); }
        // 開啟填寫頁；新增以外須先選取一列，其 tooltip 為 年度_申請編號
        function openForm(status) {
            var url = 'Modify.aspx?MenuID=' + encodeURIComponent(byId('hdfMenuID').value) + '&FormStatus=' + status;
            if (status != 'Create') {
                var rows = byId('GridView1') ? byId('GridView1').rows : [], keys = null;
                for (var i = 0; i < rows.length; i++)
                    if (rows[i].title && rows[i].cells[0].innerText.trim() == 'V') keys = rows[i].title.split('_');
                if (!keys) { alert('請先選取資料。'); return; }
                url += '&Keys=' + encodeURIComponent(JSON.stringify({ acmYear: keys[0], plnTrlAppCode: keys[1] }));
            }
            location.href = url;
        }
        window.onload = function () {
            var i = +byId('hdfPageIndex').value, size = +byId('hdfPageSize').value, count = +byId('hdfItemsCount').value;
            var pages = Math.max(1, Math.ceil(count / size)), html = '共 ' + count + ' 筆，第 ' + (i + 1) + ' / ' + pages + ' 頁 ';
            if (i > 0) html += '<a href="javascript:goPage(' + (i - 1) + ')">上一頁</a> ';
            if (i + 1 < pages) html += '<a href="javascript:goPage(' + (i + 1) + ')">下一頁</a>';
            byId('pager').innerHTML = html;
        };
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            申請編號 <asp:TextBox ID="txtplnTrlAppCode" runat="server" />
            申請名稱 <asp:TextBox ID="txtplnTrlAppName" runat="server" />
            經費類別 <asp:DropDownList ID="ddlplnTrlKind" runat="server"><asp:ListItem Text="全部" Value="" /></asp:DropDownList>
            報告狀態 <asp:DropDownList ID="ddltrlAppRPTStatus" runat="server"><asp:ListItem Text="全部" Value="" /></asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
            <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
        </asp:Panel>
        <input id="hdfMenuID" type="hidden" runat="server" />
        <p>
            <input type="button" value="新增" onclick="openForm('Create')" />
            <input type="button" value="修改" onclick="openForm('Edit')" />
            <input type="button" value="檢視" onclick="openForm('Approve')" />
            <input type="button" value="刪除" onclick="openForm('Delete')" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" EmptyDataText="查無資料" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="選取">
                    <ItemTemplate><asp:LinkButton ID="hlkSelect" runat="server" Text="選取" OnClick="hlkSelect_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="申請編號"><ItemTemplate><%# Eval("actPlanApprovalModel_B.plnTrlAppCode") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="申請名稱"><ItemTemplate><%# Eval("actPlanApprovalModel_B.plnTrlAppName") %></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="經費類別" DataField="plnTrlKind" />
                <asp:TemplateField HeaderText="出國迄日"><ItemTemplate><%# Eval("actPlanApprovalModel_B.appTrlEDate", "{0:yyyy/MM/dd}") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="報告提出日期"><ItemTemplate><%# Eval("actPlanApprovalModel_B.ptdTrlRPTDate", "{0:yyyy/MM/dd}") %></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="報告狀態" DataField="trlAppRPTStatus" />
            </Columns>
        </asp:GridView>
        <asp:Panel ID="divPagination" runat="server">
            <span id="pager"></span>
            <asp:Button ID="btnPage" runat="server" OnClick="btnPage_Click" style="display:none" />
            <asp:HiddenField ID="hdfPageIndex" runat="server" />
            <asp:HiddenField ID="hdfPageSize" runat="server" />
            <asp:HiddenField ID="hdfItemsCount" runat="server" />
            <asp:HiddenField ID="hdfSelectedIndex" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>
