/*
 * Shared by the business classes. Delete applies a per-key delete to a list of id strings and
 * counts the successes. Transaction runs work on one connection inside a transaction that is
 * either committed or rolled back. TryTransaction turns a SqlException from Transaction into
 * false.
 */
using System;
using System.Data.SqlClient;
using Train_DBUtility;

namespace PS_BLL
{
    /// <summary>
    /// 各业务类共用的批量删除与事务
    /// </summary>
    internal static class BLLHelper
    {
        /// <summary>
        /// 逐项删除，返回删除的数量；无效的编号与存在关联信息的项不删除
        /// </summary>
        public static int Delete(string[] ids, Func<Guid, bool> delete)
        {
            int count = 0;
            foreach (string id in ids)
            {
                Guid key;
                // Strings that are not Guids are skipped and not counted; for {"x", a, b}, where a
                // deletes and b throws a SqlException, the result is 1.
                if (!Guid.TryParse(id, out key))
                    continue;
                try
                {
                    if (delete(key))
                        count++;
                }
                catch (SqlException)
                {
                }
            }
            return count;
        }

        /// <summary>
        /// 在一个事务中执行，出错时回滚并抛出
        /// </summary>
        public static void Transaction(Action<SqlTransaction> work)
        {
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    work(tran);
                    tran.Commit();
                }
                catch
                {
                    // Any exception rolls back before it is rethrown; leaving the using block then
                    // disposes the connection.
                    tran.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 在一个事务中执行，全部成功返回 true，出错时回滚并返回 false
        /// </summary>
        public static bool TryTransaction(Action<SqlTransaction> work)
        {
            try
            {
                Transaction(work);
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }
    }
}
