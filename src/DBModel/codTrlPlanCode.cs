namespace DBModel
{
    /// <summary>
    /// 出國計畫代碼
    /// </summary>
    public class codTrlPlanCode
    {
        public short acmYear { get; set; }
        public string plnTrlPlanCode { get; set; }
        public string plnTrlPlanName { get; set; }
        /// <summary>
        /// 029201 大陸旅費, 029301 國外旅費, 020102 訓練費
        /// </summary>
        public string plnTrlKind { get; set; }
    }
}
