/*
 * Cuts user text to a maximum length and removes < and > characters; null or empty input gives an
 * empty string.
 */
namespace Train_Common
{
    /// <summary>
    /// 输入验证
    /// </summary>
    public static class PageValidate
    {
        /// <summary>
        /// 截取到最大长度，并清除 HTML 小于号和大于号
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // Cutting happens before removal, so the result can be shorter than maxLength:
            // "<b>abc" with 4 becomes "<b>a" and then "ba".
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            return text.Replace("<", string.Empty).Replace(">", string.Empty);
        }
    }
}
