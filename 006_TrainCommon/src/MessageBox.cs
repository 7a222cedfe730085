/*
 * Emits client script into a Web Forms page: Show wraps a message in an alert call, and
 * WriterScript registers any script to run after the page loads.
 */
using System.Web;
using System.Web.UI;

namespace Train_Common
{
    /// <summary>
    /// 页面脚本提示
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// 弹出提示框
        /// </summary>
        public static void Show(Page page, string msg)
        {
            // JavaScriptStringEncode escapes quotes and line breaks, so the message cannot close
            // the string literal.
            WriterScript(page, string.Format("alert('{0}');", HttpUtility.JavaScriptStringEncode(msg)));
        }

        /// <summary>
        /// 页面加载后执行脚本
        /// </summary>
        public static void WriterScript(Page page, string script)
        {
            // The key comes from the script's hash, so the same script registered twice on one
            // page runs once; true adds the script tags.
            page.ClientScript.RegisterStartupScript(page.GetType(), "script" + script.GetHashCode(), script, true);
        }
    }
}
