/*
 * Writes an alert script straight into the response output; in ListTests, the refused-access case
 * sees exactly this as the whole body.
 */
using MyLibrary;
using System.Web;

namespace ToolsFun
{
    public static class WebMsgFun
    {
        /// <summary>
        /// 直接寫入回應的 alert，呼叫端隨後結束回應
        /// </summary>
        public static void Show(string msg)
        {
            HttpContext.Current.Response.Charset = "utf-8";
            HttpContext.Current.Response.Write("<script>alert('" + JavaScriptExt.ToScript(msg) + "');</script>");
        }
    }
}
