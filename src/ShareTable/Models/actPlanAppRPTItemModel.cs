using DBModel;

namespace ShareTable.Models
{
    /// <summary>
    /// 報告清單的一列
    /// </summary>
    public class actPlanAppRPTItemModel
    {
        public actPlanApproval actPlanApprovalModel_B { get; set; }
        public string plnTrlKind { get; set; }
        /// <summary>
        /// 已填寫 / 未填寫
        /// </summary>
        public string trlAppRPTStatus { get; set; }
    }
}
