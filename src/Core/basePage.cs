/*
 * Base class for the web pages, exposing request and session state in ready form. SearchValue
 * keeps one dictionary per request path in session, so a page's search survives navigation, and
 * FormStatus reads the page mode from the query string. PageCloseAndBack shows an alert and then
 * sends the browser back to Default.aspx for the same MenuID.
 */
using Core.Model;
using MyLibrary;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;

namespace Core.BaseForm
{
    /// <summary>
    /// 頁面共用基底
    /// </summary>
    public class basePage : Page
    {
        public enum PageFormStatus { Create, Edit, Approve, Delete }

        /// <summary>
        /// 使用者於此選單的權限
        /// </summary>
        public string Mod { get; set; }

        public PageBar PageBar { get; set; }

        public NameValueCollection QueryString
        {
            get { return Request.QueryString; }
        }

        /// <summary>
        /// 查詢條件，依頁面存於 Session
        /// </summary>
        public Dictionary<string, string> SearchValue
        {
            get
            {
                // Callers fill the returned dictionary in place, and the same session object is
                // handed back on later requests.
                string key = "SearchValue_" + Request.Path;
                if (Session[key] == null)
                    Session[key] = new Dictionary<string, string>();
                return (Dictionary<string, string>)Session[key];
            }
        }

        /// <summary>
        /// 民國年
        /// </summary>
        public short DefYear
        {
            // Example: in 2025 this gives 114.
            get { return (short)(DateTime.Now.Year - 1911); }
        }

        public PageFormStatus FormStatus
        {
            get
            {
                // Without a FormStatus value TryParse fails and status keeps its default, Create.
                Enum.TryParse(QueryString.GetValue("FormStatus"), out PageFormStatus status);
                return status;
            }
        }

        public string UserName
        {
            get { return Session["default_UserName"] as string; }
        }

        /// <summary>
        /// 顯示訊息後回到清單頁
        /// </summary>
        public void PageCloseAndBack(string msg)
        {
            // WIN=1 makes the list page restore the saved search, as ListTests shows.
            string url = "Default.aspx?MenuID=" + Uri.EscapeDataString(QueryString.GetValue("MenuID")) + "&WIN=1";
            JavaScriptExt.Alert(msg, "location.href='" + url + "';");
        }
    }
}
