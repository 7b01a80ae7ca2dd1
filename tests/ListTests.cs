/*
 * Drives Default.aspx through Site with page size 3, covering rights checks, each search filter
 * with its count, paging, row selection, clearing, and the return with WIN=1. Search signs in a
 * new user and posts the search button with the given fields; every other field keeps what the
 * page rendered.
 */
using System.Linq;
using Xunit;

namespace UI.PlanApprovalRPTItem.Tests
{
    /// <summary>
    /// src/Default.aspx (PageSize 3) on the seeded applications 1 to 7; FormTests adds others after them and
    /// changes 3 and 5 only.
    /// </summary>
    public class ListTests
    {
        /// <summary>
        /// The exact body WebMsgFun.Show writes; equality proves nothing else was rendered.
        /// </summary>
        private const string Refused = "<script>alert('您沒有權限進入此單元。');</script>";

        private static Site Search(int user, params string[] fields)
        {
            var site = new Site(user);
            site.Post("btnSearch", fields);
            return site;
        }

        [Fact]
        public void SignedInUserSeesTheYearsApplicationsByCodeOnePageAtATime()
        {
            var site = new Site(1);
            // The first page of three, ordered by code.
            Assert.Equal(new[] { "1", "2", "3" }, site.Codes());
            // Row layout: tooltip year_code, select cell (V on the selected row, the first by
            // default), code, name, kind, trip end date, report date, status.
            Assert.Equal(new[] { Site.Year + "_1", "V", "1", "上海學術交流", "029201", "2026/03/05", "2026/03/20", "已填寫" }, site.Rows()[0]);
            Assert.Equal("未填寫", site.Rows()[1][7]);
            Assert.Contains("value=\"029301\">029301 國外旅費", site.Html);
            // At least 7, since FormTests may add applications.
            Assert.True(int.Parse(site.Fields()["hdfItemsCount"]) >= 7);
        }

        [Fact]
        public void UserWithoutRightsIsRefusedOnBothPages()
        {
            var site = new Site(3);
            // User 3 has no right to this menu, on the list and the form alike.
            Assert.Equal(Refused, site.Html);
            site.Get("/src/Modify.aspx?MenuID=PlanRPT&FormStatus=Create");
            Assert.Equal(Refused, site.Html);
        }

        [Fact]
        public void SearchFiltersByEachFieldAndCountsAllMatches()
        {
            var site = Search(1, "txtplnTrlAppName", "研", "ddlplnTrlKind", "029301");
            // Name containing 研 and kind 029301: of the name matches 2, 3, 4, 6 and 7, only 2, 3
            // and 7 remain.
            Assert.Equal(new[] { "2", "3", "7" }, site.Codes());
            // Earlier filters are blanked explicitly, because Post resends the current field
            // values.
            site.Post("btnSearch", "txtplnTrlAppName", "", "ddlplnTrlKind", "", "txtplnTrlAppCode", "4");
            Assert.Equal(new[] { "4" }, site.Codes());
            site.Post("btnSearch", "txtplnTrlAppCode", "999");
            Assert.Empty(site.Rows());
            // hdfItemsCount falls to 0 when nothing matches.
            Assert.Equal("0", site.Fields()["hdfItemsCount"]);
        }

        [Theory]
        [InlineData("已填寫", "1")]
        [InlineData("未填寫", "2")]
        public void SearchByReportState(string state, string first)
        {
            var site = Search(1, "ddltrlAppRPTStatus", state);
            Assert.Equal(first, site.Codes()[0]);
            // Column 7 is the report status.
            Assert.All(site.Rows(), r => Assert.Equal(state, r[7]));
        }

        [Fact]
        public void HandlerSeesOnlyThePlansHeHandles()
        {
            // User 2 sees only 2, 3 and 7, where user 1 sees five matches.
            Assert.Equal(new[] { "2", "3", "7" }, Search(2, "txtplnTrlAppName", "研").Codes());
            Assert.Equal("5", Search(1, "txtplnTrlAppName", "研").Fields()["hdfItemsCount"]);
        }

        [Fact]
        public void PagingKeepsTheSearch()
        {
            var site = Search(1, "txtplnTrlAppName", "研");
            // Page index 1 skips the first 3 matches, leaving 6 and 7.
            site.Post("btnPage", "hdfPageIndex", "1");
            Assert.Equal(new[] { "6", "7" }, site.Codes());
            site.Post("btnPage", "hdfPageIndex", "0");
            Assert.Equal(new[] { "2", "3", "4" }, site.Codes());
        }

        [Fact]
        public void SelectingARowMarksItAndKeepsTheRows()
        {
            var site = Search(1, "txtplnTrlAppName", "研");
            site.Select(1);
            // The V moves to the clicked row, while the rows and the search text stay.
            Assert.Equal(new[] { "選取", "V", "選取" }, site.Rows().Select(r => r[1]));
            Assert.Equal(new[] { "_2", "_3", "_4" }.Select(c => Site.Year + c), site.Rows().Select(r => r[0]));
            Assert.Equal("研", site.Fields()["txtplnTrlAppName"]);
        }

        [Fact]
        public void ClearingEmptiesTheSearchFields()
        {
            var site = new Site(1);
            site.Post("btnSearchClear", "txtplnTrlAppName", "研", "txtplnTrlAppCode", "2", "ddlplnTrlKind", "029301", "ddltrlAppRPTStatus", "未填寫");
            // Every txt and ddl field comes back empty, whatever was posted.
            Assert.All(site.Fields().Where(f => f.Key.StartsWith("txt") || f.Key.StartsWith("ddl")), f => Assert.Equal("", f.Value));
        }

        [Fact]
        public void ComingBackRestoresTheSearchAndAnyOtherVisitStartsAfresh()
        {
            var site = Search(1, "ddlplnTrlKind", "020102");
            // WIN=1, the address PageCloseAndBack returns to, restores the 020102 filter; without
            // it, the first unfiltered page shows.
            site.Get("/src/Default.aspx?MenuID=PlanRPT&WIN=1");
            // Takes only two codes because FormTests may add 020102 applications after 7.
            Assert.Equal(new[] { "4", "6" }, site.Codes().Take(2));
            Assert.Equal("020102", site.Fields()["ddlplnTrlKind"]);
            site.Get("/src/Default.aspx?MenuID=PlanRPT");
            Assert.Equal(new[] { "1", "2", "3" }, site.Codes());
        }
    }
}
