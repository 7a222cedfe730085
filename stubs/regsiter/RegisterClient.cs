// Stand-in for the maker's licence client and licence server, which cannot be had here. It always
// refuses: no key is accepted, and no setting, date or call turns the licence on.
namespace regsiter
{
    /// <summary>
    /// 授权客户端（替身）：授权服务器始终拒绝
    /// </summary>
    public class RegisterClient
    {
        /// <summary>
        /// 授权服务器的拒绝信息
        /// </summary>
        public const string Refusal = "授权失败：授权服务器拒绝了本软件的授权请求！";

        private readonly string code;

        /// <param name="code">产品编号</param>
        public RegisterClient(string code)
        {
            this.code = code;
        }

        /// <summary>
        /// 在线检查授权，始终未授权
        /// </summary>
        public bool CheckKeyOnline(out string msg)
        {
            msg = Refusal;
            return false;
        }

        /// <summary>
        /// 客户状态：1 未注册（2 提示信息，3 已注册不会出现）
        /// </summary>
        public int CheckState(out string msg)
        {
            msg = string.Format("产品{0}尚未注册", code);
            return 1;
        }

        /// <summary>
        /// 向授权服务器申请注册，始终被拒绝
        /// </summary>
        public bool RegisterServer(string code, string key, string unitName, string url, string contacts, string qq, string phone, string email, out string remark)
        {
            remark = Refusal;
            return false;
        }
    }
}
