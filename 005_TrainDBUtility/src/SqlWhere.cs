using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace Train_DBUtility
{
    /// <summary>
    /// 过滤条件，值一律以参数传递
    /// </summary>
    public class SqlWhere
    {
        private readonly StringBuilder where = new StringBuilder();
        private readonly List<SqlParameter> parameters = new List<SqlParameter>();

        public void Add(string column, object value, OperType type)
        {
            Add(column, value, type, false);
        }

        /// <param name="isOr">true 时以 OR 连接前一条件</param>
        public void Add(string column, object value, OperType type, bool isOr)
        {
            string name = "@where" + parameters.Count;
            if (where.Length > 0)
                where.Append(isOr ? " OR " : " AND ");
            if (type == OperType.Like && value is string)
            {
                where.AppendFormat("{0} LIKE {1}", column, name);
                value = "%" + value + "%";
            }
            else
                where.AppendFormat("{0} = {1}", column, name);
            parameters.Add(new SqlParameter(name, value));
        }

        public string ToWhere()
        {
            return where.ToString();
        }

        public SqlParameter[] ToParameter()
        {
            return parameters.ToArray();
        }
    }
}
