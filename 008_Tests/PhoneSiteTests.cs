/*
 * Drives the running site's phone and registration pages over HTTP, then reads the database
 * through the BLL classes to check what the pages stored. Each test seeds its own rows with
 * TestData, whose random suffix keeps names apart. Each test uses one Web object, so a login
 * cookie carries from page to page. Each form is fetched before it is posted, because PostBack
 * takes the hidden fields and current values from the fetched page.
 */
using System;
using System.Collections.Generic;
using PS_BLL;
using PS_Model;
using Train_BLL;
using Xunit;

namespace Project25175.Tests
{
    /// <summary>
    /// 巡查员的手机页面、授权注册与找回密码，经 HTTP 访问已启动的网站
    /// </summary>
    public class PhoneSiteTests
    {
        /// <summary>
        /// Fetches the login page and posts it back with the credentials. When remember is false,
        /// cbAutoLogin is set to null, which PostBack leaves out of the body, so the box is posted
        /// unchecked.
        /// </summary>
        private static Web.Reply Login(Web web, string user, string pass, bool remember)
        {
            return web.PostBack(web.Get("/phone/Login.aspx"), "btnSubmit", Web.Fields("txtUser", user, "txtPass", pass, "cbAutoLogin", remember ? "on" : null));
        }

        [Fact]
        public void OfficerLogsInReportsALessonOfTodayAndEditsTheReport()
        {
            TestData data = new TestData().Basics();
            Guid lesson = data.Lesson(DateTime.Today, 2);
            Web web = new Web();
            Assert.Contains("用户名或密码错误，登录失败！", Login(web, data.Name("user"), "wrong", false).Body);
            // A successful login answers with a redirect, and the test reads it from Location
            // because Web does not follow redirects.
            Assert.Equal("/phone/CensorSubmit/ClassSelect.aspx", Login(web, data.Name("user"), "pass", true).Location);
            // With auto-login ticked, the login page itself now redirects, using the cookies this
            // Web object kept.
            Assert.Equal("/phone/CensorSubmit/ClassSelect.aspx", web.Get("/phone/Login.aspx").Location);

            Assert.Contains("LessonSelect.aspx?id=" + data.Class, web.Get("/phone/CensorSubmit/ClassSelect.aspx").Body);
            Assert.Contains("CensorSubmit.aspx?id=" + lesson, web.Get("/phone/CensorSubmit/LessonSelect.aspx?id=" + data.Class).Body);
            Web.Reply form = web.Get("/phone/CensorSubmit/CensorSubmit.aspx?id=" + lesson);
            // Section 2 is at most 4, so TestData.Lesson gives it the slot 上午. The heading joins
            // the slot, section, teacher and course names.
            Assert.Contains(string.Format("上午第2节/{0}/{1}", data.Name("王"), data.Name("语文")), form.Body);
            Web.Reply submitted = web.PostBack(form, "btnSubmit", Web.Fields("ddlZaiGang", "1", "attendance", "rbzc", "cbsj", "on"));
            Assert.Equal("/phone/CensorSubmit/SubmitComplete.aspx", submitted.Location);
            N25175_PatrolRecord_Model model = new N25175_PatrolRecord_BLL().GetModel(lesson);
            // The report is read back by the lesson id, which TestData.PatrolRecord also uses as
            // pr_id. The ticked cbsj box is stored as pr_sj true, and pr_sState is false, the
            // value TestData writes when phone is true.
            Assert.Equal(new object[] { data.Censor, DateTime.Today, true, false }, new object[] { model.pr_censor, model.pr_prDate, model.pr_sj, model.pr_sState });

            Assert.Contains("PatrolRecord_Edit.aspx?id=" + lesson, web.Get("/phone/PatrolRecord/CurrentDayPatrolRecord.aspx").Body);
            Web.Reply edited = web.PostBack(web.Get("/phone/PatrolRecord/PatrolRecord_Edit.aspx?id=" + lesson), "btnSubmit", Web.Fields("attendance", "rbcd"));
            Assert.Equal("/phone/PatrolRecord/EditComplete.aspx", edited.Location);
            // Posting rbcd for attendance changes the stored pr_attendance to 1.
            Assert.Equal(1, new N25175_PatrolRecord_BLL().GetModel(lesson).pr_attendance);
            // The name in this notice is the cr_name that TestData.Basics gives the officer.
            Assert.Contains("该课节已由“巡查员”提交巡查报告", web.Get("/phone/CensorSubmit/CensorSubmit.aspx?id=" + lesson).Body);
        }

        [Fact]
        public void OfficerChangesUserNameAndPasswordAndLogsOut()
        {
            TestData data = new TestData().Basics();
            // A second data set supplies a user name that is already taken.
            TestData other = new TestData().Basics();
            Web web = new Web();
            Login(web, data.Name("user"), "pass", false);
            Web.Reply page = web.Get("/phone/UpdatePass.aspx");
            Assert.Contains(string.Format("用户名【{0}】已存在请重新填写一个用户名!", other.Name("user")), web.PostBack(page, "btnSubmit", Web.Fields("txtNewUser", other.Name("user"), "txtNewPass", "np", "txtNewPass2", "np")).Body);
            // The same fetched page is posted twice, so this attempt starts from the original form
            // values, not from the error reply.
            Assert.Equal("/phone/UpdatePassComplete.aspx", web.PostBack(page, "btnSubmit", Web.Fields("txtNewUser", data.Name("new"), "txtNewPass", "np", "txtNewPass2", "np")).Location);

            // Login.aspx with e=1 renders instead of redirecting, and afterwards class selection
            // sends the browser back to login, so the session is over.
            Assert.Equal(200, web.Get("/phone/Login.aspx?e=1").Status);
            Assert.Equal("/phone/Login.aspx", web.Get("/phone/CensorSubmit/ClassSelect.aspx").Location);
            Assert.Contains("用户名或密码错误，登录失败！", Login(web, data.Name("user"), "pass", false).Body);
            Assert.Equal("/phone/CensorSubmit/ClassSelect.aspx", Login(web, data.Name("new"), "np", false).Location);
        }

        [Fact]
        public void RegistrationIsRefusedByTheLicenceAndRemovesTheAccount()
        {
            TestData data = new TestData();
            Web web = new Web();
            Web.Reply reply = web.PostBack(web.Get("/regsiter/Register.aspx"), "btnSubmit", Web.Fields("TxtCustName", "某中学", "TxtContacts", "张老师", "TxtQQ", "10000",
                "TxtTelePhone", data.Name("1"), "TxtEmail", "a@b.c", "txtt_user", data.Name("reg"), "txtt_pass", "p", "txtt_pass2", "p", "txtNewQuestion", "问", "txtNewAnswer", "答"));
            Assert.Contains(regsiter.RegisterClient.Refusal, reply.Body);
            // The refused registration leaves no administrator under the chosen name.
            Assert.False(new N25175_SystemAdmin_BLL().isExistUser(data.Name("reg")));
        }

        [Fact]
        public void PasswordIsRetrievedByPhoneNumberAndTheAnswer()
        {
            TestData data = new TestData();
            Web web = new Web();
            // LoginAdmin adds an administrator with phone Name("1"), question 问题 and answer 回答,
            // which the lookups below depend on.
            Guid id = web.LoginAdmin(data);
            Assert.Contains("手机号码没有对应的账号！", web.PostBack(web.Get("/regsiter/RPUser.aspx"), "btnSubmit", Web.Fields("txtPhone", data.Name("0"))).Body);
            Web.Reply reply = web.PostBack(web.Get("/regsiter/RPUser.aspx"), "btnSubmit", Web.Fields("txtPhone", data.Name("1")));
            Assert.Contains("问题", reply.Body);
            Assert.Contains("密码提问失败！", web.PostBack(reply, "btnSubmit", Web.Fields("txtOldAnswer", "错")).Body);

            Web.Reply retrieve = web.PostBack(reply, "btnSubmit", Web.Fields("txtOldAnswer", "回答"));
            Assert.Contains("btnUpdate", retrieve.Body);
            Web.Reply complete = web.PostBack(retrieve, "btnUpdate", Web.Fields("txtt_user", data.Name("found"), "txtt_pass", "np", "txtt_pass2", "np"));
            Assert.Contains("已保存新的用户名与密码。", complete.Body);
            // The new name and encrypted new password log in as the same administrator id, so the
            // retrieval rewrote that account.
            Assert.Equal(id, new N25175_SystemAdmin_BLL().LoginModel(data.Name("found"), N25175_SystemAdmin_BLL.EncryptPass("np")).sa_id);
        }
    }
}
