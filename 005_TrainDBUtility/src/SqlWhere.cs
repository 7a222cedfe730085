/*
 * Accumulates AND-joined conditions as SQL text plus a parallel list of parameters, so values
 * never enter the text. ToWhere returns the conditions without the WHERE keyword, which
 * SqlPagingHandler adds, and ToParameter supplies the matching parameters.
 */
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

        /// <summary>
        /// 以 AND 连接一个条件：Like 且值为文本时匹配包含该值的文本，其它情况按相等比较
        /// </summary>
        public void Add(string column, object value, OperType type)
        {
            // Names follow the number of parameters already added (@where0, @where1 and so on), so
            // they stay unique within one instance.
            string name = "@where" + parameters.Count;
            if (where.Length > 0)
                where.Append(" AND ");
            // Add("t_name", "甲", OperType.Like) gives "t_name LIKE @where0" with value "%甲%". A
            // following Add("ty_id", someGuid, OperType.Like) gives " AND ty_id = @where1",
            // because that value is not a string.
            if (type == OperType.Like && value is string)
            {
                where.AppendFormat("{0} LIKE {1}", column, name);
                value = "%" + value + "%";
            }
            else
                where.AppendFormat("{0} = {1}", column, name);
            parameters.Add(new SqlParameter(name, value));
        }

        /// <summary>
        /// 同三个参数的形式（各调用处均传 false）
        /// </summary>
        public void Add(string column, object value, OperType type, bool flag)
        {
            Add(column, value, type);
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
