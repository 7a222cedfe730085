/*
 * Runs SQL Server commands in three shapes: affected-row count, single value and filled DataTable.
 * Each shape has public overloads that take a connection string or a transaction, and a private
 * core overload that takes an open connection. The connection-string overloads open a connection,
 * run the core and dispose the connection on return. The transaction overloads use
 * trans.Connection and leave it open, so the caller owns commit, rollback and closing. Every core
 * builds its command through PrepareCommand and clears the command's parameters after it runs.
 */
using System.Data;
using System.Data.SqlClient;

namespace Train_DBUtility
{
    /// <summary>
    /// SQL Server 数据访问帮助类
    /// </summary>
    public static class SQLServerHelper
    {
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return ExecuteNonQuery(conn, null, cmdType, cmdText, cmdParms);
            }
        }

        /// <summary>
        /// trans must not be null, and its connection must still be open, because the command runs
        /// on trans.Connection.
        /// </summary>
        public static int ExecuteNonQuery(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            return ExecuteNonQuery(trans.Connection, trans, cmdType, cmdText, cmdParms);
        }

        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return ExecuteScalar(conn, null, cmdType, cmdText, cmdParms);
            }
        }

        public static object ExecuteScalar(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            return ExecuteScalar(trans.Connection, trans, cmdType, cmdText, cmdParms);
        }

        public static DataTable DataTable(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return DataTable(conn, null, cmdType, cmdText, cmdParms);
            }
        }

        public static DataTable DataTable(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            return DataTable(trans.Connection, trans, cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 取第一行，没有数据时返回 null
        /// </summary>
        public static DataRow DataRow(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            DataTable dt = DataTable(connectionString, cmdType, cmdText, cmdParms);
            // Only the first row is returned, and it stays attached to its table, so
            // DataConvert.ToModel can read the column set through it; zero rows give null instead
            // of an exception.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        private static int ExecuteNonQuery(SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            using (SqlCommand cmd = PrepareCommand(conn, trans, cmdType, cmdText, cmdParms))
            {
                int val = cmd.ExecuteNonQuery();
                // A SqlParameter can belong to only one command's collection at a time. Clearing
                // here lets a caller pass the same parameter objects to a later command, as
                // SqlPagingHandler's count and page queries can. If execution throws, this line is
                // skipped and the parameters stay attached.
                cmd.Parameters.Clear();
                return val;
            }
        }

        private static object ExecuteScalar(SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            using (SqlCommand cmd = PrepareCommand(conn, trans, cmdType, cmdText, cmdParms))
            {
                // ExecuteScalar returns the first column of the first row, null when there are no
                // rows, and DBNull.Value when that cell is NULL.
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        private static DataTable DataTable(SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            using (SqlCommand cmd = PrepareCommand(conn, trans, cmdType, cmdText, cmdParms))
            {
                DataTable dt = new DataTable();
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    // Fill is given an already open connection, so it leaves it open; closing
                    // stays with the caller or the using block.
                    da.Fill(dt);
                }
                cmd.Parameters.Clear();
                return dt;
            }
        }

        private static SqlCommand PrepareCommand(SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            // trans is null on the connection-string path; when given, it must belong to conn.
            SqlCommand cmd = new SqlCommand(cmdText, conn, trans);
            cmd.CommandType = cmdType;
            // A null array, as from a params call with an explicit null, adds no parameters.
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
            return cmd;
        }
    }
}
