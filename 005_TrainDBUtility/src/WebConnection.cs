using System.Configuration;

namespace Train_DBUtility
{
    /// <summary>
    /// 数据库连接字符串（Web.config 中 connectionStrings 的 ConnectionString 项）
    /// </summary>
    public static class WebConnection
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }
    }
}
