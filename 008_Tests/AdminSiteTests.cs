/*
 * Exercise the admin site end to end over HTTP against a running site and its database, using Web
 * for GET requests and postbacks and TestData to seed rows. The tests cover the captcha image and
 * the redirects for anonymous requests, a full add, list, page, edit and delete cycle for each
 * settings section, and changing the admin's credentials and security question. Several checks
 * also read back through the business classes to confirm what the pages stored.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PS_Model;
using Train_BLL;
using Xunit;

namespace Project25175.Tests
{
    /// <summary>
    /// 管理员登录、账号与基础设置页面，经 HTTP 访问已启动的网站
    /// </summary>
    public class AdminSiteTests
    {
        [Fact]
        public void LoginEndsAtTheLicenceRefusalAndPagesWithoutTheCookieGoToLogin()
        {
            Web web = new Web();
            Web.Reply captcha = web.Get("/sys/ValidCode.aspx");
            Assert.Equal("image/png", captcha.ContentType.ToLower());
            // The first four bytes must be the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { captcha.Bytes[0], captcha.Bytes[1], captcha.Bytes[2], captcha.Bytes[3] });

            Web.Reply login = web.PostBack(web.Get("/sys/Login.aspx"), "btnLogin", Web.Fields("txtUser", "admin", "txtPass", "pass", "txtValid", "x"));
            // The login attempt must end on the refusal text and must not redirect.
            Assert.Contains(regsiter.RegisterClient.Refusal, login.Body);
            Assert.Null(login.Location);

            // Without the login cookie, each protected page must answer 302 to the login page.
            foreach (string page in new[] { "/sys/UpdatePass.aspx", "/sys/Setting/Term/Term.aspx", "/sys/index/Question.aspx" })
            {
                Web.Reply reply = web.Get(page);
                Assert.Equal(302, reply.Status);
                Assert.Equal("/sys/Login.aspx", reply.Location);
            }
        }

        /// <summary>
        /// Each row gives the settings folder, the name field to post, that field's maximum length
        /// and the label used in the length error.
        /// </summary>
        [Theory]
        [InlineData("SchoolYear", "txty_name", 50, "学年")]
        [InlineData("Term", "txtTerm", 50, "学期")]
        [InlineData("Class", "txtClassName", 50, "班级名称")]
        [InlineData("Course", "txtce_name", 50, "课程名称")]
        [InlineData("Teacher", "txtt_name", 50, "教师姓名")]
        [InlineData("Censor", "txtcr_name", 10, "姓名")]
        public void SettingsSectionAddsListsEditsAndDeletes(string section, string nameField, int maxLength, string label)
        {
            TestData data = new TestData().Basics();
            Web web = new Web();
            web.LoginAdmin(data);
            string list = string.Format("/sys/Setting/{0}/{0}.aspx", section);
            // Every section gets the same field set: the name under that section's field name,
            // plus fixed values for school year, class year and censor login.
            Func<string, Dictionary<string, string>> fields = name => Web.Fields(nameField, name, "ddlSchoolYear", data.SchoolYear.ToString(), "txt_year", "2024", "txtcr_user", name + "u", "txtcr_pass", "p");

            // Both names contain the tag, so the name filter below finds exactly these two rows.
            string tag = data.Tag + "s";
            foreach (string name in new[] { "甲" + tag, "乙" + tag })
            {
                Web.Reply add = web.PostBack(web.Get(string.Format("/sys/Setting/{0}/{0}_Add.aspx", section)), "btnSubmit", fields(name));
                Assert.Contains("window.parent.reload();", add.Body);
            }

            // One row per page spreads the two rows over two pages; page 2 must show the totals
            // and a single checkbox row.
            Web.Reply page2 = web.Get(list + "?name=" + tag + "&rows=1&page=2&sort=id&order=asc");
            Assert.Equal(200, page2.Status);
            Assert.Contains("共2条 第2/2页", page2.Body);
            Assert.Single(Regex.Matches(page2.Body, "name=\"chk\""));
            // Reads an item's id from the first checkbox value in the list filtered by that item's
            // name.
            Func<string, string> idOf = name => Regex.Match(web.Get(list + "?name=" + name).Body, "name=\"chk\" value=\"([^\"]+)\"").Groups[1].Value;
            string first = idOf("甲" + tag), second = idOf("乙" + tag);

            string edit = string.Format("/sys/Setting/{0}/{0}_Edit.aspx?id={1}", section, first);
            // One character over the limit must produce the length message with both numbers.
            Web.Reply tooLong = web.PostBack(web.Get(edit), "btnSubmit", fields(new string('长', maxLength + 1)));
            Assert.Contains(string.Format("{0}最多只能填写{1}个字符！当前{2}字符", label, maxLength, maxLength + 1), tooLong.Body);
            string renamed = data.Tag.Substring(1); // 巡查员姓名最多10个字符
            // The new name is posted with a leading <i> tag. The list must then show it with the
            // brackets gone and under the same id, which shows the edit updated the row instead of
            // inserting a new one.
            Assert.Contains("window.parent.reload();", web.PostBack(web.Get(edit), "btnSubmit", fields("<i>" + renamed)).Body);
            Assert.Contains("<td>i" + renamed + "</td>", web.Get(list + "?name=" + renamed).Body);
            Assert.Equal(first, idOf("i" + renamed));

            // A single delete reports success as JSON.
            Assert.Equal("{\"state\":1,\"data\":\"已成功删除该项！\"}", web.Get(list + "?did=" + first).Body);
            // The batch includes the id already deleted, so only one row is counted.
            Assert.Equal("{\"state\":1,\"data\":\"共删除1项！\"}", web.Get(list + "?dlist=" + second + "," + first).Body);
            Assert.Contains("共0条", web.Get(list + "?name=" + tag).Body);
            // Editing a deleted id shows the not-found message.
            Assert.Contains("信息已不存在！", web.Get(edit).Body);
        }

        [Fact]
        public void CensorEditKeepsTheCreationDateAndClassYearMustBeANumber()
        {
            TestData data = new TestData().Basics();
            Web web = new Web();
            web.LoginAdmin(data);
            PS_BLL.N25175_Censor_BLL censors = new PS_BLL.N25175_Censor_BLL();
            // The creation date is read before the edit so the check below can show that saving
            // leaves it unchanged.
            DateTime created = censors.GetModel(data.Censor).cr_cdate;
            string edit = "/sys/Setting/Censor/Censor_Edit.aspx?id=" + data.Censor;
            Assert.Contains("window.parent.reload();", web.PostBack(web.Get(edit), "btnSubmit", Web.Fields("txtcr_note", "改")).Body);
            Assert.Equal(created, censors.GetModel(data.Censor).cr_cdate);

            // An empty class year must be rejected on both the add page and the edit page.
            foreach (string page in new[] { "Class_Add.aspx", "Class_Edit.aspx?id=" + data.Class })
                Assert.Contains("年级只能填写数字！", web.PostBack(web.Get("/sys/Setting/Class/" + page), "btnSubmit", Web.Fields("txtClassName", data.Name("班"), "txt_year", "")).Body);
        }

        [Fact]
        public void AdminChangesUserNameAndPasswordAfterTheOldOnesAndTheSecurityQuestion()
        {
            TestData data = new TestData();
            Web web = new Web();
            Guid id = web.LoginAdmin(data);
            N25175_SystemAdmin_BLL bll = new N25175_SystemAdmin_BLL();

            // A wrong old password must be refused before anything changes.
            Web.Reply wrong = web.PostBack(web.Get("/sys/UpdatePass.aspx"), "btnSubmit", Web.Fields("txtsa_user", data.Name("admin"), "txtsa_pass", "wrong", "txtNewUser", data.Name("new"), "txtNewPass", "np", "txtNewPass2", "np"));
            Assert.Contains("原用户名或密码不正确，请重新填写！", wrong.Body);
            Web.Reply right = web.PostBack(web.Get("/sys/UpdatePass.aspx"), "btnSubmit", Web.Fields("txtsa_user", data.Name("admin"), "txtsa_pass", "pass", "txtNewUser", data.Name("new"), "txtNewPass", "np", "txtNewPass2", "np"));
            Assert.Contains("已保存修改密码！", right.Body);
            // The new credentials must find the same admin, with the password compared as its
            // EncryptPass hash.
            Assert.Equal(id, bll.LoginModel(data.Name("new"), N25175_SystemAdmin_BLL.EncryptPass("np")).sa_id);

            Web.Reply question = web.Get("/sys/index/Question.aspx");
            Assert.Contains("问题", question.Body);
            // The old answer must match before a new question and answer are accepted; the model
            // is then reloaded to confirm both were stored.
            Assert.Contains("修改失败，旧提问回答错误！", web.PostBack(question, "btnSubmit", Web.Fields("txtOldAnswer", "错", "txtNewQuestion", "新问题", "txtNewAnswer", "新回答")).Body);
            Assert.Contains("已成功修改，找回密码提问与回答！", web.PostBack(question, "btnSubmit", Web.Fields("txtOldAnswer", "回答", "txtNewQuestion", "新问题", "txtNewAnswer", "新回答")).Body);
            N25175_SystemAdmin_Model model = bll.GetModel(id);
            Assert.Equal(new[] { "新问题", "新回答" }, new[] { model.sa_question, model.sa_answer });
        }
    }
}
