/*
 * Business layer for the censor table. CRUD, paging and option calls forward to N25175_Censor_DAL
 * with no transaction. Login state is kept in two cookies through CookieEncrypt. Login hashes the
 * password with EncryptPass before the DAL lookup, so a stored password only matches if it was
 * made by the same hash. GetLoginKey reads the login cookie back, and NotLoginBack and Exit build
 * on it; all three are static, so pages can call them without an instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PS_DAL;
using PS_Model;
using Train_Common;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace PS_BLL
{
    /// <summary>
    /// 巡查员业务逻辑
    /// </summary>
    public class N25175_Censor_BLL
    {
        private readonly N25175_Censor_DAL dal = new N25175_Censor_DAL();

        /// <summary>
        /// 新增
        /// </summary>
        public bool Add(N25175_Censor_Model model)
        {
            return dal.Add(model, null);
        }

        /// <summary>
        /// 更新已赋值的栏位
        /// </summary>
        public bool Update(N25175_Censor_Model model)
        {
            return dal.Update(model, null);
        }

        /// <summary>
        /// 取实体，不存在时返回 null
        /// </summary>
        public N25175_Censor_Model GetModel(Guid key)
        {
            return DataConvert.ToModel<N25175_Censor_Model>(dal.GetModelData(key, null));
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(Guid key)
        {
            return dal.Delete("cr_id=@cr_id", null, dal.cr_idParam(key));
        }

        /// <summary>
        /// 批量删除，返回删除的数量
        /// </summary>
        public int Delete(string[] ids)
        {
            // The method group binds to Delete(Guid), so each parsed id goes through the cr_id
            // delete above.
            return BLLHelper.Delete(ids, Delete);
        }

        /// <summary>
        /// 分页，取第 start 至 end 行
        /// </summary>
        public DataTable Pageing(string column, string from, string where, string order, SqlParameter[] param, int start, int end, ref int count)
        {
            // The incoming value of count is not used: it is passed on as an out argument, which
            // the DAL must assign.
            return dal.Pageing(column, from, where, order, param, start, end, out count);
        }

        /// <summary>
        /// 下拉选项
        /// </summary>
        public DataTable GetOption()
        {
            return dal.GetOption();
        }

        /// <summary>
        /// 登录编号 Cookie 名称
        /// </summary>
        public const string LoginKey = "N25175_Censor";
        /// <summary>
        /// 自动登录 Cookie 名称
        /// </summary>
        public const string AutoLogin = "N25175_AutoLogin";

        /// <summary>
        /// 登录，成功返回空字符串，否则返回提示信息；autoLogin 时登录信息保存 30 天
        /// </summary>
        public string Login(string user, string pass, bool autoLogin)
        {
            // The credential check comes before the cancelled check, so a cancelled account with a
            // wrong password gets the wrong-credentials message.
            N25175_Censor_Model model = DataConvert.ToModel<N25175_Censor_Model>(dal.LoginModel(user, EncryptPass(pass)));
            if (model == null)
                return "用户名或密码错误，登录失败！";
            if (model.cr_cancel)
                return "该巡查员已注销，无法登录！";
            // Both cookies get the same expiry: 30 days ahead when autoLogin is set, otherwise
            // DateTime.MinValue.
            DateTime expires = autoLogin ? DateTime.Now.AddDays(30) : DateTime.MinValue;
            CookieEncrypt.SetCookie(LoginKey, model.cr_id.ToString(), expires);
            CookieEncrypt.SetCookie(AutoLogin, autoLogin.ToString(), expires);
            return string.Empty;
        }

        /// <summary>
        /// 用户名是否已被 key 以外的巡查员使用
        /// </summary>
        public bool isExistUser(string user, Guid key)
        {
            return dal.isExistUser(user, key);
        }

        /// <summary>
        /// 当前登录的巡查员编号，未登录时为 Guid.Empty
        /// </summary>
        public static Guid GetLoginKey()
        {
            HttpCookie cookie = CookieEncrypt.GetCookie(LoginKey);
            Guid key;
            // A missing cookie and a value that is not a Guid both give Guid.Empty.
            return cookie != null && Guid.TryParse(cookie.Value, out key) ? key : Guid.Empty;
        }

        /// <summary>
        /// 未登录时转到登录页
        /// </summary>
        public static void NotLoginBack()
        {
            // Passing true ends the current response, so page code after this call does not run.
            if (GetLoginKey() == Guid.Empty)
                HttpContext.Current.Response.Redirect("/phone/Login.aspx", true);
        }

        /// <summary>
        /// 退出登录，back 为 true 时转到登录页
        /// </summary>
        public static void Exit(bool back)
        {
            // Both cookies are cleared before the redirect, because a redirect with true ends the
            // response.
            CookieEncrypt.ClearCookie(LoginKey);
            CookieEncrypt.ClearCookie(AutoLogin);
            if (back)
                HttpContext.Current.Response.Redirect("/phone/Login.aspx", true);
        }

        /// <summary>
        /// 密码的单向散列
        /// </summary>
        public static string EncryptPass(string pass)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(pass))).Replace("-", string.Empty);
        }
    }
}
