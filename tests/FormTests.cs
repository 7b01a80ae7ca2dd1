/*
 * Drives Modify.aspx through Site, each case using a new session signed in as user 1. Open loads
 * an application by a JSON Keys value holding year and number. Create saves a new application from
 * the Create form, and Listed reads a stored row back from the list. Assertions look for each
 * action's alert and, on success, the redirect to the list.
 */
using System;
using System.Linq;
using Xunit;

namespace UI.PlanApprovalRPTItem.Tests
{
    /// <summary>
    /// src/Modify.aspx, opened as the list page's buttons open it. Changes seeded applications 3 and 5 only.
    /// </summary>
    public class FormTests
    {
        private const string Form = "/src/Modify.aspx?MenuID=PlanRPT&FormStatus=";
        /// <summary>
        /// The tail that follows the message PageCloseAndBack produces: it closes the alert call
        /// and redirects to Default.aspx with WIN=1.
        /// </summary>
        private const string Back = "');location.href='Default.aspx?MenuID=PlanRPT&WIN=1';";

        private static Site Open(string status, int code)
        {
            var site = new Site(1);
            // Year and number are both sent as JSON strings, escaped for the URL.
            site.Get(Form + status + "&Keys=" + Uri.EscapeDataString("{\"acmYear\":\"" + Site.Year + "\",\"plnTrlAppCode\":\"" + code + "\"}"));
            return site;
        }

        /// <summary>
        /// Saves a new application of plan P01 whose trip ends 2026/03/31, with the changes given.
        /// </summary>
        private static Site Create(params string[] changes)
        {
            var site = new Site(1);
            site.Get(Form + "Create");
            // Changes are applied after the defaults, so a pair such as ddlplnTrlPlanCode, P02
            // replaces P01.
            site.Post("btnSave", new[] { "ddlplnTrlPlanCode", "P01", "txtplnTrlAppName", "測試", "txtappTrlEDate", "2026/03/31" }.Concat(changes).ToArray());
            return site;
        }

        private static string[] Listed(string code)
        {
            var site = new Site(1);
            site.Post("btnSearch", "txtplnTrlAppCode", code);
            // Drops the tooltip and select cell, leaving code, name, kind, trip end date, report
            // date and status.
            return site.Rows()[0].Skip(2).ToArray();
        }

        [Fact]
        public void CreateStoresTheNextNumberAndReturnsToTheList()
        {
            var site = new Site(1);
            site.Get(Form + "Create");
            string code = site.Fields()["txtplnTrlAppCode"];
            // Seeded codes run from 1 to 7, so the next code is at least 8; other cases may
            // already have added more.
            Assert.True(int.Parse(code) >= 8);
            Assert.Contains("<option value=\"P02\">[P02] 海外研討會</option>", site.Html);
            Assert.Equal("", site.Tag("btnDelete"));
            site.Post("btnSave", "ddlplnTrlPlanCode", "P03", "txtplnTrlAppName", "測試新增", "txtappTrlEDate", "2026/03/31",
                "txtptdTrlRPTDate", "2026/04/02", "txtptdTrlAdoptionItem", "1", "txtptdTrlDiscussItem", "0");
            Assert.Contains("alert('資料更新成功！" + Back, site.Html);
            Assert.Equal(new[] { code, "測試新增", "020102", "2026/03/31", "2026/04/02", "已填寫" }, Listed(code));
        }

        [Fact]
        public void EditWritesTheReportAndKeepsTheApplication()
        {
            var site = Open("Edit", 5);
            // Edit locks the application fields, disables the derived counts and offers only the
            // application's own plan.
            Assert.Contains("readonly", site.Tag("txtplnTrlAppName"));
            Assert.Contains("disabled", site.Tag("txtptdTrlRecomItemIn"));
            Assert.Contains("disabled", site.Tag("txtptdTrlNoAdoptionItemIn"));
            Assert.Equal(new[] { "<option selected=\"selected\" value=\"P01\">[P01] 兩岸學術交流</option>" },
                site.Html.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("<option")));
            Assert.Equal("", site.Tag("btnDelete"));
            // The posted name is not stored: reopening shows 北京交流, while the report fields do
            // change.
            site.Post("btnSave", "txtplnTrlAppName", "改名", "txtptdTrlRPTDate", "2026/07/10", "txtptdTrlAdoptionItem", "3", "txtptdTrlDiscussItem", "2");
            Assert.Contains("alert('資料更新成功！" + Back, site.Html);
            var fields = Open("Approve", 5).Fields();
            Assert.Equal(new[] { "北京交流", "2026/07/10", "5", "3", "2" }, new[] { "txtplnTrlAppName", "txtptdTrlRPTDate",
                "txtptdTrlRecomItemIn", "txtptdTrlAdoptionItem", "txtptdTrlDiscussItem" }.Select(f => fields[f]));
        }

        [Fact]
        public void ViewShowsEverythingReadOnly()
        {
            var site = Open("Approve", 1);
            // Tag returns an empty string when no such element exists, so this shows that neither
            // button is rendered.
            Assert.Equal("", site.Tag("btnSave") + site.Tag("btnDelete"));
            Assert.Contains("readonly", site.Tag("txtplnTrlAppName"));
            Assert.Contains("readonly", site.Tag("txtptdTrlRPTDate"));
            Assert.Equal("2026/03/20", site.Fields()["txtptdTrlRPTDate"]);
        }

        [Fact]
        public void RemoveEmptiesTheReportAndKeepsTheRow()
        {
            var site = Open("Delete", 3);
            Assert.Equal("", site.Tag("btnSave"));
            site.Post("btnDelete");
            Assert.Contains("alert('資料刪除成功！" + Back, site.Html);
            // The row stays listed, with its report date empty and status 未填寫.
            Assert.Equal(new[] { "3", "首爾研討會", "029301", "2026/05/04", "", "未填寫" }, Listed("3"));
        }

        [Fact]
        public void FailedSaveShowsTheDatabasesMessageAndStays()
        {
            var site = Create("txtplnTrlAppCode", "1", "txtptdTrlCause", "未出國");
            // 23505 is PostgreSQL's unique-violation code, since number 1 already exists. The \n
            // here is the literal backslash-n that ToScript keeps.
            Assert.Contains("alert('儲存失敗!\\n23505: ", site.Html);
            Assert.DoesNotContain("location.href='", site.Html);
        }

        /// <summary>
        /// The trip end is always 2026/03/31. Report date and cause exclude each other, and one of
        /// them is required; a date needs both counts and may not precede the end, while a cause
        /// needs both counts blank. For P01, 2026/05/01 is over a month late. For P02, 2026/07/01
        /// is over three months late unless an overdue cause is given. P03 accepts a date a year
        /// later.
        /// </summary>
        [Theory]
        [InlineData("不可同時輸入報告提出日期與報告未填寫原因", "P01", "2026/04/01", "原因", "1", "1", "")]
        [InlineData("未輸入報告提出日期", "P01", "", "", "", "", "")]
        [InlineData("報告已採行項數，不可為空", "P01", "2026/04/01", "", "", "1", "")]
        [InlineData("報告研議中項數，不可為空", "P01", "2026/04/01", "", "1", "", "")]
        [InlineData("報告提出日期不能小於出國迄日", "P01", "2026/03/30", "", "1", "1", "")]
        [InlineData("資料更新成功", "P01", "2026/03/31", "", "1", "1", "")]
        [InlineData("大陸地區:報告提出日期不能大於出國迄日後1個月", "P01", "2026/05/01", "", "1", "1", "")]
        [InlineData("一般出國:報告提出日期不能大於出國迄日後3個月", "P02", "2026/07/01", "", "1", "1", "")]
        [InlineData("資料更新成功", "P02", "2026/07/01", "", "1", "1", "出差延誤")]
        [InlineData("資料更新成功", "P03", "2027/03/31", "", "1", "1", "")]
        [InlineData("已輸入報告未填寫原因，報告已採行項數不可輸入", "P01", "", "原因", "1", "", "")]
        [InlineData("已輸入報告未填寫原因，報告研議中項數不可輸入", "P01", "", "原因", "", "1", "")]
        public void ReportRules(string message, string plan, string reportDate, string cause, string adopted, string discussed, string overdue)
        {
            var site = Create("ddlplnTrlPlanCode", plan, "txtptdTrlRPTDate", reportDate, "txtptdTrlCause", cause,
                "txtptdTrlAdoptionItem", adopted, "txtptdTrlDiscussItem", discussed, "txtptdOverdueCause", overdue);
            // Uses Contains, so message only needs to match the start of the alert.
            Assert.Contains("alert('" + message, site.Html);
        }
    }
}
