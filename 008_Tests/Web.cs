/*
 * Lets the tests browse the running site like a browser. One CookieContainer per instance keeps
 * the session across Get and PostBack, and redirects are not followed, so tests read Location
 * themselves. PostBack scrapes the current form values from a fetched page with regular
 * expressions, overlays the caller's values and the pressed button, resolves the form's action
 * against the page URL, and posts the result. The body is URL-encoded, or multipart when a file is
 * attached. Every request ends in Send, which also turns error statuses into an ordinary Reply.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using PS_Model;
using Train_BLL;
using Train_Common;

namespace Project25175.Tests
{
    /// <summary>
    /// 像浏览器一样访问已启动的网站：保留 Cookie，提交页面上的表单（含 ASP.NET 隐藏字段）。
    /// 不用 System.Web 的 HttpUtility：在 mono 的测试进程中它会换掉读取 App.config 的配置系统
    /// </summary>
    public class Web
    {
        /// <summary>
        /// Read from App.config; every path is resolved against this base URL.
        /// </summary>
        public static readonly string SiteUrl = ConfigurationManager.AppSettings["SiteUrl"];
        /// <summary>
        /// Separate Web objects are separate sessions, because each holds its own cookies.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();

        public class Reply
        {
            public string Url;
            public int Status;
            public string Location;
            public string ContentType;
            public byte[] Bytes;
            /// <summary>
            /// Decodes the bytes as UTF-8 on every read, whatever ContentType says.
            /// </summary>
            public string Body { get { return Encoding.UTF8.GetString(Bytes); } }
        }

        /// <summary>
        /// 以管理员登录：写入项目自己的 CookieEncrypt 加密的登录编号
        /// </summary>
        public Guid LoginAdmin(TestData data)
        {
            // Inserts the administrator row directly, with phone Name("1"), question 问题 and answer
            // 回答, then sets the login cookie without visiting any login page.
            Guid id = Guid.NewGuid();
            new N25175_SystemAdmin_BLL().Add(new N25175_SystemAdmin_Model { sa_id = id, sa_user = data.Name("admin"), sa_pass = N25175_SystemAdmin_BLL.EncryptPass("pass"), sa_question = "问题", sa_answer = "回答", sa_phone = data.Name("1") });
            SetCookie(N25175_SystemAdmin_BLL.LoginKey, CookieEncrypt.Encrypt(id.ToString()));
            return id;
        }

        public void SetCookie(string name, string value)
        {
            cookies.Add(new Uri(SiteUrl), new Cookie(name, value));
        }

        /// <summary>
        /// 表单字段：名称与值交替排列
        /// </summary>
        public static Dictionary<string, string> Fields(params string[] pairs)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Names and values alternate, so an odd count makes pairs[i + 1] throw. A repeated
            // name keeps its last value: Fields("a","1","a","2") gives a=2.
            for (int i = 0; i < pairs.Length; i += 2)
                fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        public Reply Get(string path)
        {
            return Send(path, null, null);
        }

        /// <summary>
        /// 提交页面中的表单：页面上各字段的当前值，加上 fields 中的值，以及按下的按钮 button
        /// </summary>
        public Reply PostBack(Reply page, string button, Dictionary<string, string> fields = null, string fileField = null, byte[] file = null)
        {
            Dictionary<string, string> form = FormFields(page.Body);
            // Caller values overwrite scraped ones. A null value stays in the dictionary but is
            // skipped when the body is written, which drops the field.
            if (fields != null)
                foreach (KeyValuePair<string, string> field in fields)
                    form[field.Key] = field.Value;
            // Including the pressed button's name is how the posted form tells which button was
            // clicked.
            form[button] = "submit";
            Match action = Regex.Match(page.Body, "<form [^>]*action=\"([^\"]*)\"");
            // The action is HTML-decoded and resolved relative to the page, so
            // action="./X.aspx?a=1&amp;b=2" on /phone/Login.aspx posts to /phone/X.aspx?a=1&b=2.
            // Without a form tag the post goes back to page.Url.
            string url = action.Success ? new Uri(new Uri(new Uri(SiteUrl), page.Url), WebUtility.HtmlDecode(action.Groups[1].Value)).PathAndQuery : page.Url;
            if (file == null)
            {
                StringBuilder body = new StringBuilder();
                foreach (KeyValuePair<string, string> field in form.Where(f => f.Value != null))
                    body.Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value)).Append('&');
                return Send(url, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
            }
            string boundary = "----" + Guid.NewGuid().ToString("N");
            MemoryStream ms = new MemoryStream();
            foreach (KeyValuePair<string, string> field in form.Where(f => f.Value != null))
                Write(ms, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, field.Key, field.Value));
            // The file part is always named lesson.xls with the Excel content type, whatever the
            // bytes are.
            Write(ms, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"lesson.xls\"\r\nContent-Type: application/vnd.ms-excel\r\n\r\n", boundary, fileField));
            ms.Write(file, 0, file.Length);
            Write(ms, string.Format("\r\n--{0}--\r\n", boundary));
            return Send(url, "multipart/form-data; boundary=" + boundary, ms.ToArray());
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// 表单字段：隐藏、文本、选中的复选框与单选按钮，下拉框的选中项（无选中时为第一项）
        /// </summary>
        private static Dictionary<string, string> FormFields(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Matches only tags written as "<input " followed by attributes. A checkbox or radio
            // counts only when its tag text contains "checked", so unchecked ones are left out as
            // a browser would. A checkbox without a value posts "on".
            foreach (Match input in Regex.Matches(html, "<input ([^>]*)>"))
            {
                string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
                if (name == null || type == "submit" || type == "file" || ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")))
                    continue;
                form[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : string.Empty);
            }
            foreach (Match select in Regex.Matches(html, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // A selected option is found only when selected="selected" comes right before
                // value. Otherwise the first option with a value is used, and a select without any
                // options adds nothing.
                Match option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success)
                    option = Regex.Match(select.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                if (option.Success)
                    form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (Match area in Regex.Matches(html, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            return form;
        }

        private static string Attribute(string tag, string name)
        {
            // The attribute must follow a space and use double quotes, and the first match in the
            // tag wins.
            Match match = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }

        private Reply Send(string path, string contentType, byte[] body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(SiteUrl), path));
            request.CookieContainer = cookies;
            // Redirects come back as replies, so tests can check Location.
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                // PostBack resolves relative form actions against Url.
                return new Reply { Url = request.RequestUri.PathAndQuery, Status = (int)response.StatusCode, Location = response.Headers["Location"], ContentType = response.ContentType, Bytes = ms.ToArray() };
            }
        }
    }
}
