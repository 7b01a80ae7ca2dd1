namespace UI.PlanApprovalRPTItem.Web.FrmPlanApprovalRPTItem
{
    public partial class Modify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl editDiv;
        protected global::System.Web.UI.WebControls.Panel panInput;
        protected global::System.Web.UI.WebControls.TextBox txtplnTrlAppCode;
        protected global::System.Web.UI.WebControls.DropDownList ddlplnTrlPlanCode;
        protected global::System.Web.UI.WebControls.TextBox txtplnTrlAppName;
        protected global::System.Web.UI.WebControls.TextBox txtappTrlCountry;
        protected global::System.Web.UI.WebControls.TextBox txtappTrlCity;
        protected global::System.Web.UI.WebControls.TextBox txtappTrlSDate;
        protected global::System.Web.UI.WebControls.TextBox txtappTrlEDate;
        protected global::System.Web.UI.WebControls.Panel panInputRPTItem;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlRPTDate;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlCause;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlRecomItemIn;
        protected global::System.Web.UI.WebControls.HiddenField txtptdTrlRecomItem;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlAdoptionItem;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlNoAdoptionItemIn;
        protected global::System.Web.UI.WebControls.HiddenField txtptdTrlNoAdoptionItem;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlDiscussItem;
        protected global::System.Web.UI.WebControls.TextBox txtptdOverdueCause;
        protected global::System.Web.UI.WebControls.TextBox txtptdTrlMemo;
        protected global::System.Web.UI.WebControls.HiddenField hdfFormStatus;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnClose;
    }
}
