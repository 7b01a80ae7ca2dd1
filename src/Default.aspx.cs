/*
 * Lists the travel-plan approval report records for DefYear, with a search panel, paging and row
 * selection. Page_Load first checks menu access and ends the response when none is granted. On the
 * first request Page_PreRender fills the two dropdowns, restores or clears the saved search and
 * calls ReLoad. ReLoad is the one path that queries data: it merges the panel inputs, the access
 * level and the user number into SearchValue, asks the DAO for one page, binds the grid and writes
 * the paging state into hidden fields. The search and page buttons rebuild PageBar and call ReLoad
 * again, and each bound row gets a link carrying its row index and page index.
 */
using Core.BaseForm;
using Core.Model;
using DBModel;
using MyLibrary;
using ShareFunc;
using ShareTable.DAO;
using ShareTable.Resource;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ToolsFun;
using static Core.BaseForm.basePage;

namespace UI.PlanApprovalRPTItem.Web.FrmPlanApprovalRPTItem
{
    public partial class Default : basePage
    {
        /// <summary>
        /// Runs after Page_Load, so on the first request the PageBar built here, with ItemsCount 0,
        /// replaces the one Page_Load made; ReLoad then sets the real count.
        /// </summary>
        protected void Page_PreRender(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //PageBar重設
                PageBar = new PageBar()
                {
                    PageSize = ConfigExt.GetAppConfig("PageSize").ToInt(),
                    PageIndex = QueryString.GetValue("pageIndex").ToInt(),
                    ItemsCount = 0,
                    SelectedIndex = QueryString.GetValue("selectedIndex").ToInt()
                };

                // Item values are plan kind codes; 029201 and 029301 are the same codes
                // Modify.CheckData tests for report deadlines.
                ddlplnTrlKind.Items.Add(new ListItem("029201 大陸旅費", "029201"));
                ddlplnTrlKind.Items.Add(new ListItem("029301 國外旅費", "029301"));
                ddlplnTrlKind.Items.Add(new ListItem("020102 訓練費", "020102"));
                //報告狀態
                ddltrlAppRPTStatus.Items.Add(new ListItem("未填寫", "未填寫"));
                ddltrlAppRPTStatus.Items.Add(new ListItem("已填寫", "已填寫"));

                // A query string containing WIN restores the earlier search into the panel
                // controls; any other first request starts from an empty search.
                if (Request.Url.Query.IndexOf("WIN") > -1)
                    DataFunc.SetSearchCtrls(pnlSearch.Controls, SearchValue, 3);
                else
                    SearchValue.Clear();

                //載入資料
                ReLoad();
            }
        }

        /// <summary>
        /// Page Lpad Evnet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The menu ID from the query string and the session user number, with 0 given to
            // DBConvert.ToShort as the fallback, decide the access level stored in Mod.
            string modMenuID = Request.QueryString["MenuID"];
            var intUserNo = DBConvert.ToShort(Session["default_UserSysNo"], 0);

            using (sysMenuBaseDAO dao = new sysMenuBaseDAO())
                Mod = dao.checkMenu(modMenuID, intUserNo);

            // An empty access level shows a message and ends the response, so nothing below runs
            // for users without access.
            if (string.IsNullOrWhiteSpace(Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                Response.End();
            }

            // Kept in a hidden input so the menu ID goes back with each post.
            hdfMenuID.Value = modMenuID;

            if (!IsPostBack)
            {
                // On a postback PageBar is not rebuilt here; the button handlers set it before
                // calling ReLoad.
                PageBar = new PageBar()
                {
                    PageSize = ConfigExt.GetAppConfig("PageSize").ToInt(),
                    PageIndex = QueryString.GetValue("pageIndex").ToInt(),
                    ItemsCount = divPagination.Attributes["ItemsCount"].ToInt(),
                    SelectedIndex = QueryString.GetValue("selectedIndex").ToInt()
                };
            }
        }

        /// <summary>
        /// 資料重新整理
        /// </summary>
        public void ReLoad()
        {
            int recordCount = 0;
            // Copies the panel's search inputs into SearchValue for DefYear before the access keys
            // are added.
            DataFunc.SetSearchValue(SearchValue, pnlSearch, DefYear.ToString());

            IEnumerable<ShareTable.Models.actPlanAppRPTItemModel> data = null;
            string userSysNo = Session["default_UserSysNo"].ToString();

            #region 檢查是否承辦人
            // Removing before adding makes each ReLoad replace the mod and default_usrNo entries
            // instead of adding them a second time; the DAO receives both along with the search
            // terms.
            if (SearchValue.ContainsKey("mod"))
            {
                SearchValue.Remove("mod");
            }
            SearchValue.Add("mod", Mod);

            // 是否承辦人調查，以及承辦人FK為何
            if (SearchValue.ContainsKey("default_usrNo"))
            {
                SearchValue.Remove("default_usrNo");
            }
            SearchValue.Add("default_usrNo", userSysNo);

            // 取得DAO物件
            using (actPlanAppRPTItemDAO dao = new actPlanAppRPTItemDAO())
                data = dao.getList(DBConvert.ToShort(DefYear, 0), SearchValue
                    , PageBar.PageIndex, PageBar.PageSize, out recordCount);

            #endregion
            // recordCount, filled through getList's out parameter, becomes ItemsCount for the
            // pager.
            PageBar.ItemsCount = recordCount;

            this.GridView1.DataSource = data;
            this.GridView1.DataBind();

            #region SetPageBar
            // These hidden fields carry the paging state through the next post, where
            // btnPage_Click reads them back.
            hdfPageSize.Value = PageBar.PageSize.ToString();
            hdfPageIndex.Value = PageBar.PageIndex.ToString();
            hdfItemsCount.Value = recordCount.ToString();
            hdfSelectedIndex.Value = PageBar.SelectedIndex.ToString();
            
            #endregion
        }

        /// <summary>
        /// Marks the selected row, points its select link back to this page with the row and page
        /// index, and sets a tooltip from the record keys.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            GridViewRow GridR = e.Row;

            // The cast runs for every row type, but value is read only inside the data-row branch,
            // where DataItem is the bound model.
            var value = GridR.DataItem as ShareTable.Models.actPlanAppRPTItemModel;

            if (GridR.RowType == DataControlRowType.DataRow)
            {
                if ((GridR.RowState & DataControlRowState.Selected) == DataControlRowState.Selected)
                    GridR.SetControlValue("hlkSelect", "V");

                LinkButton btnEdit = GridR.FindControl("hlkSelect") as LinkButton;
                // For the third row of the first page this builds the page path followed by
                // ?MenuID=…&selectedIndex=2&pageIndex=0, so the link posts back with that
                // selection in the query string.
                string url = Request.Url.LocalPath;
                url = string.Format("{0}?MenuID={1}&selectedIndex={2}&pageIndex={3}",
                    url, QueryString.GetValue("MenuID"), GridR.RowIndex, PageBar.PageIndex);

                btnEdit.PostBackUrl = url;

                if (PageBar.SelectedIndex == GridR.RowIndex)
                    btnEdit.Text = "V";

                // The tooltip is the year and application code joined by an underscore, e.g. 112
                // and 5 give 112_5.
                string planAppCodeName = value.actPlanApprovalModel_B.acmYear + "_" +
                   value.actPlanApprovalModel_B.plnTrlAppCode;

                GridR.SetControlToolTip(planAppCodeName);
            }
        }

        #region Button Event

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // A new search starts at the first page with the first row selected; ItemsCount
                // keeps its default until ReLoad sets it.
                PageBar = new PageBar()
                {
                    PageIndex = 0,
                    SelectedIndex = 0,
                    PageSize = ConfigExt.GetAppConfig("PageSize").ToInt()
                };

                ReLoad();
            }
            catch (Exception ex)
            {
                var strMessage = "資料查詢發生錯誤！" + Environment.NewLine;
                // Only one level of InnerException is unwrapped; its message, or the outer one
                // when there is none, goes through ToErrorMsg.
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strMessage += DBConvert.ToErrorMsg(ex.Message);
                }
                else
                {
                    strMessage += DBConvert.ToErrorMsg(ex.Message);
                }

                strMessage.Alert();
            }
        }

        protected void hlkSelect_Click(object sender, EventArgs e)
        {
            // Shows V on the row whose position matches selectedIndex from the query string and
            // resets every other row to the select label.
            int selectIndex = QueryString["selectedIndex"].ToInt();

            for (int i = 0; i < this.GridView1.Rows.Count; i++)
            {
                LinkButton btnEdit = this.GridView1.Rows[i].FindControl("hlkSelect") as LinkButton;
                if (selectIndex == i)
                    btnEdit.Text = "V";
                else
                    btnEdit.Text = "選取";
            }
        }

        /// <summary>
        /// 查詢條件清除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Only clears the panel controls; the grid keeps its rows until the next search.
            DataFunc.ClearCtrlsData(pnlSearch.Controls, 0, "", "");
        }

        protected void btnPage_Click(object sender, EventArgs e)
        {
            // Rebuilds PageBar from the hidden fields as they come back with the post, then
            // reloads that page.
            PageBar = new PageBar()
            {
                PageSize = hdfPageSize.Value.ToInt(),
                PageIndex = hdfPageIndex.Value.ToInt(),
                ItemsCount = hdfItemsCount.Value.ToInt(),
                SelectedIndex = hdfSelectedIndex.Value.ToInt()
            };
            ReLoad();
        }
        #endregion
    }
}
