/*
 * Extension shortcuts used by pages: lenient number parsing, query-string reads that never return
 * null, writing to controls found by ID, and alerts.
 */
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ToolsFun;

namespace MyLibrary
{
    public static class Extensions
    {
        /// <summary>
        /// 空白或非數字時為 0
        /// </summary>
        public static int ToInt(this object value)
        {
            // Example: "12" gives 12; null, "", "1.5" or "abc" give 0.
            return DBConvert.ToInt(value, 0);
        }

        public static short ToShort(this object value)
        {
            // Out-of-range text such as "40000" also gives 0.
            return DBConvert.ToShort(value, 0);
        }

        /// <summary>
        /// 查詢字串的值，不存在時為空字串
        /// </summary>
        public static string GetValue(this NameValueCollection queryString, string name, bool isDecode = false)
        {
            // A missing name yields "", so callers such as Uri.EscapeDataString never receive
            // null.
            string value = queryString[name] ?? "";
            return isDecode ? HttpUtility.UrlDecode(value) : value;
        }

        public static void SetControlValue(this Control row, string id, string text)
        {
            // Nothing happens when no control has that ID or the control has no Text.
            if (row.FindControl(id) is ITextControl control)
                control.Text = text;
        }

        public static void SetControlToolTip(this WebControl row, string text)
        {
            row.ToolTip = text;
        }

        public static void Alert(this string msg)
        {
            JavaScriptExt.Alert(msg);
        }
    }
}
