/*
 * Collects column expressions for a SELECT list in insertion order and joins them with commas.
 * Add("t_id") then Add("t_name", "name") gives "t_id,t_name AS name"; with nothing added the
 * result is an empty string.
 */
using System.Collections.Generic;

namespace Train_DBUtility
{
    /// <summary>
    /// 查询栏位
    /// </summary>
    public class SqlColumn
    {
        private readonly List<string> columns = new List<string>();

        public void Add(string name)
        {
            columns.Add(name);
        }

        public void Add(string name, string alias)
        {
            columns.Add(string.Format("{0} AS {1}", name, alias));
        }

        public string ToColumn()
        {
            return string.Join(",", columns.ToArray());
        }
    }
}
