/*
 * Handles administrator sign-in and account upkeep. Login hashes the password with EncryptPass,
 * looks the admin up through the data layer and, on a match, writes the admin's sa_id into an
 * encrypted session cookie. GetLoginKey reads that cookie back, NotLoginBack redirects when it is
 * missing, and Exit clears it. Passwords are stored and compared only as EncryptPass hashes, so
 * LoginModel expects a password that is already hashed.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using PS_DAL;
using PS_Model;
using Train_Common;

namespace Train_BLL
{
    /// <summary>
    /// 系统管理员业务逻辑：登录、账号与找回密码
    /// </summary>
    public class N25175_SystemAdmin_BLL
    {
        /// <summary>
        /// 登录编号 Cookie 名称
        /// </summary>
        public const string LoginKey = "N25175_SystemAdmin";

        private readonly N25175_SystemAdmin_DAL dal = new N25175_SystemAdmin_DAL();

        /// <summary>
        /// 登录，成功时保存登录编号
        /// </summary>
        public bool Login(string user, string pass)
        {
            N25175_SystemAdmin_Model model = LoginModel(user, EncryptPass(pass));
            if (model == null)
                return false;
            // DateTime.MinValue leaves Expires unset, which makes this a session cookie that is
            // dropped when the browser closes.
            CookieEncrypt.SetCookie(LoginKey, model.sa_id.ToString(), DateTime.MinValue);
            return true;
        }

        /// <summary>
        /// 按用户名与加密后的密码取管理员，不存在时返回 null
        /// </summary>
        public N25175_SystemAdmin_Model LoginModel(string user, string pass)
        {
            return DataConvert.ToModel<N25175_SystemAdmin_Model>(dal.LoginModel(user, pass));
        }

        public N25175_SystemAdmin_Model GetModel(Guid key)
        {
            return DataConvert.ToModel<N25175_SystemAdmin_Model>(dal.GetModelData(key, null));
        }

        public N25175_SystemAdmin_Model GetPhoneModel(string phone)
        {
            return DataConvert.ToModel<N25175_SystemAdmin_Model>(dal.GetPhoneModel(phone));
        }

        public bool Add(N25175_SystemAdmin_Model model)
        {
            return dal.Add(model, null);
        }

        public bool Update(N25175_SystemAdmin_Model model)
        {
            return dal.Update(model, null);
        }

        public bool Delete(Guid key)
        {
            // The condition names @sa_id, which must match the parameter built by sa_idParam.
            return dal.Delete("sa_id=@sa_id", null, dal.sa_idParam(key));
        }

        public bool isExistUser(string user)
        {
            return dal.isExistUser(user);
        }

        public bool isExistPhone(string phone)
        {
            return dal.isExistPhone(phone);
        }

        /// <summary>
        /// 修改用户名与密码，成功返回空字符串，否则返回提示信息
        /// </summary>
        public string UpdatePass(N25175_SystemAdmin_Model model)
        {
            // A clash is another admin with the same user name. The admin's own row is excluded by
            // sa_id, so keeping the current name passes.
            if (dal.isExist("sa_user=@sa_user AND sa_id<>@sa_id", dal.sa_userParam(model.sa_user), dal.sa_idParam(model.sa_id)))
                return string.Format("用户名【{0}】已存在，请重新填写一个用户名！", model.sa_user);
            return dal.Update(model, null) ? string.Empty : "错误！保存失败";
        }

        /// <summary>
        /// 当前登录的管理员编号，未登录时为 Guid.Empty
        /// </summary>
        public static Guid GetLoginKey()
        {
            HttpCookie cookie = CookieEncrypt.GetCookie(LoginKey);
            Guid key;
            // A missing cookie, a failed decryption and a non-Guid value all give Guid.Empty.
            return cookie != null && Guid.TryParse(cookie.Value, out key) ? key : Guid.Empty;
        }

        /// <summary>
        /// 未登录时转到登录页
        /// </summary>
        public static void NotLoginBack()
        {
            // Passing true to Redirect ends the current response, so the protected page does not
            // go on running.
            if (GetLoginKey() == Guid.Empty)
                HttpContext.Current.Response.Redirect("/sys/Login.aspx", true);
        }

        /// <summary>
        /// 退出登录，back 为 true 时转到登录页
        /// </summary>
        public static void Exit(bool back)
        {
            CookieEncrypt.ClearCookie(LoginKey);
            if (back)
                HttpContext.Current.Response.Redirect("/sys/Login.aspx", true);
        }

        /// <summary>
        /// 密码的单向散列
        /// </summary>
        public static string EncryptPass(string pass)
        {
            // BitConverter gives uppercase hex pairs joined by dashes, and removing the dashes
            // leaves 64 hex characters. The same input always gives the same string, which the
            // lookup by hash depends on.
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(pass))).Replace("-", string.Empty);
        }
    }
}
