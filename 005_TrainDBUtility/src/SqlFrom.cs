/*
 * Builds a FROM clause that starts from one table and appends INNER JOINs in call order. On
 * SqlFrom("A"), InnerJoin("A", "B", "x", "y") yields "A INNER JOIN B ON A.x = B.y"; a later join
 * is appended after it.
 */
using System.Text;

namespace Train_DBUtility
{
    /// <summary>
    /// 表名称及多表关联
    /// </summary>
    public class SqlFrom
    {
        private readonly StringBuilder from = new StringBuilder();

        public SqlFrom(string table)
        {
            from.Append(table);
        }

        public void InnerJoin(string leftTable, string rightTable, string leftColumn, string rightColumn)
        {
            from.AppendFormat(" INNER JOIN {1} ON {0}.{2} = {1}.{3}", leftTable, rightTable, leftColumn, rightColumn);
        }

        public string ToFrom()
        {
            return from.ToString();
        }
    }
}
