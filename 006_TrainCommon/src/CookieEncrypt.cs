/*
 * Stores cookie values AES-encrypted and reads them back decrypted. Encrypt puts the IV in front
 * of the ciphertext and URL-token-encodes the result, and Decrypt splits that IV off again, so the
 * two must stay in step. SetCookie and GetCookie wrap them around the current HTTP response and
 * request, and a value that cannot be decoded or decrypted reads back as null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Train_Common
{
    /// <summary>
    /// 加密保存的 Cookie
    /// </summary>
    public static class CookieEncrypt
    {
        /// <summary>
        /// The key is the SHA-256 hash of a fixed string: 32 bytes, so AES-256. It comes out the
        /// same in every process, which lets cookies written by one run be decrypted by another.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("N25175.CookieEncrypt"));

        /// <summary>
        /// 写入 Cookie，expires 为 DateTime.MinValue 时随浏览器关闭失效
        /// </summary>
        public static void SetCookie(string name, string value, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(name, Encrypt(value));
            // HttpOnly keeps the cookie out of reach of client script.
            cookie.HttpOnly = true;
            if (expires != DateTime.MinValue)
                cookie.Expires = expires;
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 读取并解密 Cookie，不存在或无法解密时返回 null
        /// </summary>
        public static HttpCookie GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                return null;
            try
            {
                // The result is a new cookie carrying only the plain value; the request cookie's
                // other settings are not copied.
                return new HttpCookie(name, Decrypt(cookie.Value));
            }
            catch (Exception)
            {
                // Malformed tokens and failed padding checks both end here, so an altered or
                // unreadable value reads as a missing cookie.
                return null;
            }
        }

        /// <summary>
        /// 清除 Cookie
        /// </summary>
        public static void ClearCookie(string name)
        {
            HttpCookie cookie = new HttpCookie(name, string.Empty);
            // An expiry in the past makes the browser discard the cookie.
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        public static string Encrypt(string value)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] data = Encoding.UTF8.GetBytes(value);
                // Aes.Create generates a fresh random IV for each instance, and the defaults are
                // CBC with PKCS7 padding, so equal inputs encrypt to different outputs each time.
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                // The layout is the 16-byte IV followed by the ciphertext.
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return HttpServerUtility.UrlTokenEncode(result);
            }
        }

        public static string Decrypt(string value)
        {
            byte[] data = HttpServerUtility.UrlTokenDecode(value);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                // BlockSize is 128 bits, so the first 16 bytes are read back as the IV.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
        }
    }
}
