/*
 * Collects ORDER BY terms in call order: Add("t_name", true) then Add("t_id", false) gives "t_name
 * DESC,t_id ASC", and no terms give an empty string.
 */
using System.Collections.Generic;

namespace Train_DBUtility
{
    /// <summary>
    /// 排序
    /// </summary>
    public class SqlOrder
    {
        private readonly List<string> orders = new List<string>();

        public void Add(string column, bool desc)
        {
            orders.Add(desc ? column + " DESC" : column + " ASC");
        }

        public string ToOrder()
        {
            return string.Join(",", orders.ToArray());
        }
    }
}
