/*
 * Registers alert scripts on the page handling the current request, escaping messages for
 * single-quoted JavaScript strings.
 */
using System;
using System.Web;
using System.Web.UI;

namespace MyLibrary
{
    public static class JavaScriptExt
    {
        /// <summary>
        /// 在目前頁面註冊 alert，afterScript 於 alert 之後執行
        /// </summary>
        public static void Alert(string msg, string afterScript = "")
        {
            var page = (Page)HttpContext.Current.Handler;
            // A fresh Guid key on each call keeps several alerts in one request from being dropped
            // as duplicates.
            page.ClientScript.RegisterStartupScript(typeof(JavaScriptExt), Guid.NewGuid().ToString(),
                "alert('" + ToScript(msg) + "');" + afterScript, true);
        }

        /// <summary>
        /// 放進單引號 JavaScript 字串；呼叫端寫的 \\n 保留為換行
        /// </summary>
        public static string ToScript(string msg)
        {
            return msg.Replace("'", "\\'").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }
}
