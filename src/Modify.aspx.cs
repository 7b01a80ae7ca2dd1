/*
 * Edits the report part of one travel-plan approval record in one of four form modes: create,
 * edit, approve (view only) and delete. Page_Load checks menu access and ends the response without
 * it. On the first request Page_PreRender uses FormStatus to load the record named by the Keys
 * query value, fill and lock the panels, choose which buttons show and bind the plan dropdown.
 * btnSave_Click builds the model from both panels, passes it through CheckData, derives the
 * recommended item count and writes inside a transaction scope. btnDel_Click instead writes the
 * record back with its report fields set to null.
 */
using Core.BaseForm;
using DBModel;
using MyLibrary;
using Newtonsoft.Json;
using ShareFunc;
using ShareTable.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ToolsFun;

namespace UI.PlanApprovalRPTItem.Web.FrmPlanApprovalRPTItem
{
    public partial class Modify : basePage
    {
        /// <summary>
        /// Same access check as the list page: an empty Mod from checkMenu ends the response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string modMenuID = Request.QueryString["MenuID"];
            var intUserNo = DBConvert.ToShort(Session["default_UserSysNo"], 0);

            using (sysMenuBaseDAO dao = new sysMenuBaseDAO())
                Mod = dao.checkMenu(modMenuID, intUserNo);

            if (string.IsNullOrWhiteSpace(Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                Response.End();
            }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                List<codTrlPlanCode> plans = null;
                string plnTrlPlanCode = "";

                // Create lists every plan of DefYear and prefills a new application number; the
                // other modes show only the record's own plan.
                if (PageFormStatus.Create == FormStatus)
                {
                    plans = getTrlPlanCodes();

                    // GetSystemNo is given the table, its year column, DefYear and the number
                    // column; its result is shown as the new application code.
                    var maxCode = ShareFunc.MellavelFunc.GetSystemNo("actPlanApproval", "acmYear", DefYear, "plnTrlAppCode", null);

                    txtplnTrlAppCode.Text = maxCode.ToString();

                    // A record that does not exist yet cannot be deleted.
                    btnDelete.Visible = false;
                }
                else
                {
                    // getData reads the record keys from the query string; the record's plan code
                    // later selects the dropdown item.
                    var model = getData();
                    plnTrlPlanCode = model.plnTrlPlanCode;

                    // Approve mode shows the record with no way to save or delete.
                    if (PageFormStatus.Approve == FormStatus)
                    {
                        plans = new List<codTrlPlanCode>() { getTrlPlanItem(model.plnTrlPlanCode) };

                        btnSave.Visible = false;
                        btnDelete.Visible = false;

                        DataFunc.SetReadOnly(this.panInputRPTItem.Controls, true);
                    }
                    else if (PageFormStatus.Edit == FormStatus)
                    {
                        plans = new List<codTrlPlanCode>() { getTrlPlanItem(model.plnTrlPlanCode) };

                        if (plans.Where(x => x.plnTrlPlanCode == model.plnTrlPlanCode).FirstOrDefault() == null)
                            plans.Add(getTrlPlanItem(model.plnTrlPlanCode));

                        btnDelete.Visible = false;
                        // These two visible boxes are disabled in edit mode; the recommended count
                        // behind the first is recomputed on save from the adopted and
                        // under-discussion counts.
                        txtptdTrlRecomItemIn.Enabled = false;
                        txtptdTrlNoAdoptionItemIn.Enabled = false;
                    }
                    else if (PageFormStatus.Delete == FormStatus)
                    {
                        plans = new List<codTrlPlanCode>() { getTrlPlanItem(model.plnTrlPlanCode) };

                        btnSave.Visible = false;

                        DataFunc.SetReadOnly(this.panInputRPTItem.Controls, true);
                    }

                    // In every non-create mode the application panel is read-only, so only the
                    // report panel can change.
                    DataFunc.SetReadOnly(this.panInput.Controls, true);
                    // The not-adopted count is set to 0 before binding, so the controls never show
                    // the stored value.
                    model.ptdTrlNoAdoptionItem = 0;
                    DataFunc.SetControls(this.panInput.Controls, model, 3, false);
                    DataFunc.SetControls(this.panInputRPTItem.Controls, model, 3, false);
                    // The hidden field holds the recommended count, an empty string when null, and
                    // the disabled text box mirrors it for display.
                    this.txtptdTrlRecomItem.Value = DBConvert.ToConvert(model.ptdTrlRecomItem, "");
                    this.txtptdTrlRecomItemIn.Text = this.txtptdTrlRecomItem.Value;
                }

                ddlplnTrlPlanCode.DataSource = plans;
                ddlplnTrlPlanCode.DataBind();
                // In create mode plnTrlPlanCode stays empty, so the list keeps its default
                // selection.
                if (!string.IsNullOrEmpty(plnTrlPlanCode))
                    ddlplnTrlPlanCode.SelectedValue = plnTrlPlanCode;

                hdfFormStatus.Value = FormStatus.ToString();
            }
        }

        /// <summary>
        /// 取得出國計畫編號
        /// </summary>
        /// <returns></returns>
        private List<codTrlPlanCode> getTrlPlanCodes()
        {
            List<codTrlPlanCode> dt = null;

            using (codTrlPlanCodeDAO dao = new codTrlPlanCodeDAO())
            {
                dt = dao.getListByYear(DefYear);
            }

            // Each name is rewritten in place with its code in brackets, e.g. code A1 and name X
            // become [A1] X.
            for (int i = 0; i < dt.Count; i++)
                dt[i].plnTrlPlanName = String.Format("[{0}] {1}", dt[i].plnTrlPlanCode, dt[i].plnTrlPlanName);

            return dt;
        }
        private codTrlPlanCode getTrlPlanItem(string plnTrlPlanCode)
        {
            codTrlPlanCode dt = null;

            using (codTrlPlanCodeDAO dao = new codTrlPlanCodeDAO())
            {
                dt = dao.getData(DefYear, plnTrlPlanCode);
            }

            // Same bracketed label as getTrlPlanCodes, so the single-item lists match the
            // create-mode list.
            dt.plnTrlPlanName = String.Format("[{0}] {1}", dt.plnTrlPlanCode, dt.plnTrlPlanName);

            return dt;
        }

        /// <summary>
        /// 加載資料
        /// </summary>
        private actPlanApproval getData()
        {
            // Keys is a JSON object whose acmYear and plnTrlAppCode are converted to short and int
            // to form the record key.
            string strID = QueryString.GetValue("Keys", true);
            dynamic keys = JsonConvert.DeserializeObject(strID);
            actPlanApproval dt = null;
            // An empty Keys value returns null.
            if (!string.IsNullOrEmpty(strID))
            {
                string acmYear = keys.acmYear;
                string plnTrlAppCode = keys.plnTrlAppCode;
                using (actPlanApprovalDAO dao = new actPlanApprovalDAO())
                {
                    //顯示資料
                    dt = dao.getData(acmYear.ToShort(), plnTrlAppCode.ToInt());
                }
            }

            return dt;
        }

        /// <summary>
        /// 儲存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Both panels are read into one model; acmYear and codCodeVer both take DefYear, and
            // the modify user and time are stamped here.
            actPlanApproval pl = new actPlanApproval();
            DataFunc.SetModel(pl, panInput.Controls, 3);
            DataFunc.SetModel(pl, panInputRPTItem.Controls, 3);
            pl.acmYear = DefYear.ToShort();
            pl.codCodeVer = pl.acmYear;
            pl.codModifyUser = UserName;
            pl.codModifyDTime = DateTime.Now;
            // The application content is taken from the application name.
            pl.appTrlContent = pl.plnTrlAppName;

            // CheckData shows its own alert, so a failed check just stops the save.
            if (!CheckData(pl))
                return;

            // Missing counts become 0 before adding, e.g. 3 adopted and 2 under discussion give a
            // recommended count of 5, and 3 with none under discussion give 3.
            var intAdoptionItem = DBConvert.ToShort(pl.ptdTrlAdoptionItem, 0);
            var intDiscussItem = DBConvert.ToShort(pl.ptdTrlDiscussItem, 0);
            pl.ptdTrlRecomItem = DBConvert.ToShort(intAdoptionItem + intDiscussItem, 0);

            #region SaveData
            string strMsg = "";
            bool isSucess = true;
            try
            {
                // All writes share one transaction scope; if any call throws, Complete is skipped
                // and disposing the scope rolls the work back.
                using (TransactionScope scope = new TransactionScope())
                {
                    using (actPlanAppRPTItemDAO dao = new actPlanAppRPTItemDAO())
                    {
                        if (FormStatus == PageFormStatus.Edit)
                        {
                            // In edit mode Save runs only when Modify reports true.
                            if (dao.Modify(pl))
                                dao.Save();
                        }
                        // Create and Delete save without a condition after Add or Del.
                        if (FormStatus == PageFormStatus.Create)
                        {
                            dao.Add(pl);
                            dao.Save();
                        }
                        if (FormStatus == PageFormStatus.Delete)
                        {
                            dao.Del(pl);
                            dao.Save();
                        }
                    }

                    scope.Complete();
                }
                strMsg = "資料更新成功！";
            }
            catch (Exception ex)
            {
                isSucess = false;
                strMsg = "儲存失敗!\\n" + ex.Message;
            }

            // On success the page closes and returns with the message; otherwise the error text is
            // shown in an alert and the form stays open.
            if (isSucess)
                PageCloseAndBack(strMsg);
            else
                JavaScriptExt.Alert(strMsg);

            #endregion
        }

        /// <summary>
        /// 刪除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            bool isSucess = false;
            string strMsg = "";

            #region Model
            // Only the application panel is read, and the report fields are then set to null, so
            // the record passed to Modify has its report data emptied.
            actPlanApproval pl = new actPlanApproval();
            DataFunc.SetModel(pl, panInput.Controls, 3);
            pl.acmYear = DefYear.ToShort();
            pl.codCodeVer = pl.acmYear;
            pl.codModifyUser = UserName;

            pl.appTrlContent = null;
            pl.ptdTrlCause = null;
            pl.ptdTrlRPTDate = null;
            pl.ptdTrlRecomItem = null;
            pl.ptdTrlAdoptionItem = null;
            pl.ptdTrlNoAdoptionItem = null;
            pl.ptdTrlDiscussItem = null;
            pl.ptdTrlMemo = null;
            #endregion

            #region SaveData
            try
            {
                // Same transaction pattern as btnSave_Click: Save only after Modify returns true,
                // and Complete only when nothing has thrown.
                using (TransactionScope scope = new TransactionScope())
                {
                    using (actPlanAppRPTItemDAO dao = new actPlanAppRPTItemDAO())
                    {
                        if (dao.Modify(pl))
                            dao.Save();
                    }
                    scope.Complete();
                }

                strMsg = "資料刪除成功！";
                // isSucess is set only after the scope completes, so any exception leaves it false
                // and the alert path runs.
                isSucess = true;
            }
            catch (Exception ex)
            {
                strMsg = "刪除失敗!" + Environment.NewLine + ex.Message;
            }
            if (isSucess)
                PageCloseAndBack(strMsg);
            else
                JavaScriptExt.Alert(strMsg);
            #endregion
        }



        /// <summary>
        /// 檢查表單填寫狀態
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckData(DBModel.actPlanApproval model)
        {
            // Each test treats an empty ToString result as not entered; exactly one of report date
            // and not-filled reason must be given.
            if (!string.IsNullOrEmpty(model.ptdTrlRPTDate.ToString()) && !string.IsNullOrEmpty(model.ptdTrlCause))
            {
                JavaScriptExt.Alert("不可同時輸入報告提出日期與報告未填寫原因。");
                return false;
            }
            else if (string.IsNullOrEmpty(model.ptdTrlRPTDate.ToString()) && string.IsNullOrEmpty(model.ptdTrlCause))
            {
                JavaScriptExt.Alert("未輸入報告提出日期，請輸入報告未填寫原因。");
                return false;
            }
            else
            {
                // With a report date, both the adopted and under-discussion counts are required
                // before the date is checked.
                if (!string.IsNullOrEmpty(model.ptdTrlRPTDate.ToString()))
                {
                    if (string.IsNullOrEmpty(model.ptdTrlAdoptionItem.ToString()))
                    {
                        JavaScriptExt.Alert("報告已採行項數，不可為空。");
                        return false;
                    }

                    if (string.IsNullOrEmpty(model.ptdTrlDiscussItem.ToString()))
                    {
                        JavaScriptExt.Alert("報告研議中項數，不可為空。");
                        return false;
                    }

                    // Dates are parsed from the text boxes, not taken from the model.
                    DateTime dtEnd = DBConvert.ToDate(txtappTrlEDate.Text).Value;
                    DateTime dtRpt = DBConvert.ToDate(txtptdTrlRPTDate.Text).Value;

                    // A report dated before the trip end is rejected; the same day passes.
                    if (dtEnd > dtRpt)
                    {
                        JavaScriptExt.Alert("報告提出日期不能小於出國迄日！");
                        return false;
                    }
                    else
                    {
                        //取得出國計畫檔資訊
                        DBModel.codTrlPlanCode pl = null;
                        // Modes other than create find the plan through the application number in
                        // txtplnTrlAppCode, 0 when it is not a number.
                        using (codTrlPlanCodeDAO dao = new codTrlPlanCodeDAO())
                        {
                            // A new application is not stored yet: its plan is the one chosen in the list.
                            pl = FormStatus == PageFormStatus.Create ? dao.getData(DefYear, ddlplnTrlPlanCode.SelectedValue)
                                : dao.GetDataByPlnTrlAppCode(DefYear, DBConvert.ToInt(txtplnTrlAppCode.Text, 0));
                        }

                        // Kind 029201 allows one month after the trip end: for a trip ending on
                        // day 10, a report on day 10 of the next month is on time and day 11 needs
                        // an overdue reason. Kinds other than 029201 and 029301 get no deadline
                        // check.
                        if ("029201".Equals(pl.plnTrlKind))
                        {
                            // 是否有填寫逾期原因

                            if (dtRpt > dtEnd.AddMonths(1) && string.IsNullOrWhiteSpace(txtptdOverdueCause.Text))
                            {
                                JavaScriptExt.Alert("大陸地區:報告提出日期不能大於出國迄日後1個月！\\n應填寫報告逾期原因");
                                return false;
                            }
                            else if (dtRpt <= dtEnd.AddMonths(1))
                            {
                                // A report within the deadline needs no overdue reason.
                                txtptdOverdueCause.Text = "";
                                // model is the object btnSave_Click saves, so nulling it here
                                // clears any stored reason.
                                model.ptdOverdueCause = null;
                            }
                        }
                        else if ("029301".Equals(pl.plnTrlKind))
                        {
                            // Kind 029301 follows the same rule with a three-month limit.
                            if (dtRpt > dtEnd.AddMonths(3) && string.IsNullOrWhiteSpace(txtptdOverdueCause.Text))
                            {
                                JavaScriptExt.Alert("一般出國:報告提出日期不能大於出國迄日後3個月！\\n應填寫報告逾期原因");
                                return false;
                            }
                            else if (dtRpt <= dtEnd.AddMonths(3))
                            {
                                txtptdOverdueCause.Text = "";
                                model.ptdOverdueCause = null;
                            }
                        }
                    }


                }

                // A not-filled reason excludes both counts; any entered count is rejected.
                if (!string.IsNullOrEmpty(model.ptdTrlCause))
                {
                    if (!string.IsNullOrEmpty(model.ptdTrlAdoptionItem.ToString()))
                    {
                        JavaScriptExt.Alert("已輸入報告未填寫原因，報告已採行項數不可輸入。");
                        return false;
                    }

                    if (!string.IsNullOrEmpty(model.ptdTrlDiscussItem.ToString()))
                    {
                        JavaScriptExt.Alert("已輸入報告未填寫原因，報告研議中項數不可輸入。");
                        return false;

                    }
                }

                // Reached only when no rule raised an alert.
                return true;
            }
        }
    }
}
