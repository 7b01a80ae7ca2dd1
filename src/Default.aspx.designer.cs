namespace UI.PlanApprovalRPTItem.Web.FrmPlanApprovalRPTItem
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnlSearch;
        protected global::System.Web.UI.WebControls.TextBox txtplnTrlAppCode;
        protected global::System.Web.UI.WebControls.TextBox txtplnTrlAppName;
        protected global::System.Web.UI.WebControls.DropDownList ddlplnTrlKind;
        protected global::System.Web.UI.WebControls.DropDownList ddltrlAppRPTStatus;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnSearchClear;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfMenuID;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Panel divPagination;
        protected global::System.Web.UI.WebControls.Button btnPage;
        protected global::System.Web.UI.WebControls.HiddenField hdfPageIndex;
        protected global::System.Web.UI.WebControls.HiddenField hdfPageSize;
        protected global::System.Web.UI.WebControls.HiddenField hdfItemsCount;
        protected global::System.Web.UI.WebControls.HiddenField hdfSelectedIndex;
    }
}
