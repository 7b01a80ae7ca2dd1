/*
 * Row of the actPlanApproval table: the application fields (plan, name, place, trip dates,
 * content), then the report fields and audit columns. The DAOs read and write it through property
 * names that match the column names.
 */
using System;

namespace DBModel
{
    /// <summary>
    /// 出國計畫申請及報告
    /// </summary>
    public class actPlanApproval
    {
        /// <summary>
        /// acmYear and plnTrlAppCode together identify a row in every DAO where clause.
        /// </summary>
        public short acmYear { get; set; }
        public int plnTrlAppCode { get; set; }
        public string plnTrlPlanCode { get; set; }
        public string plnTrlAppName { get; set; }
        public string appTrlCountry { get; set; }
        public string appTrlCity { get; set; }
        public DateTime? appTrlSDate { get; set; }
        public DateTime? appTrlEDate { get; set; }
        public string appTrlContent { get; set; }
        /// <summary>
        /// A report counts as filled when this date is set or ptdTrlCause is non-empty.
        /// </summary>
        public DateTime? ptdTrlRPTDate { get; set; }
        public string ptdTrlCause { get; set; }
        public short? ptdTrlRecomItem { get; set; }
        public short? ptdTrlAdoptionItem { get; set; }
        public short? ptdTrlNoAdoptionItem { get; set; }
        public short? ptdTrlDiscussItem { get; set; }
        public string ptdOverdueCause { get; set; }
        public string ptdTrlMemo { get; set; }
        public short codCodeVer { get; set; }
        public string codModifyUser { get; set; }
        public DateTime? codModifyDTime { get; set; }
    }
}
