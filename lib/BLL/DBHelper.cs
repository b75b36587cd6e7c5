/*
 * Runs PostgreSQL statements on a fresh connection for each call, binding args by position to @p0,
 * @p1 and so on. ExecuteScalar is built on ExecuteTable.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace EvreTix.BLL
{
    /// <summary>
    /// PostgreSQL 数据访问,参数依次命名为 @p0、@p1……
    /// </summary>
    internal static class DBHelper
    {
        private static NpgsqlCommand Command(string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            for (int i = 0; i < args.Length; i++)
            {
                // C# null becomes DBNull.Value so it is sent as SQL NULL; the name "p"+i matches
                // @p0, @p1 in the SQL text.
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static DataTable ExecuteTable(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(sql, args)))
            {
                // Fill opens the closed connection and closes it again afterwards.
                adapter.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 第一行第一列,没有数据时为 null
        /// </summary>
        public static object ExecuteScalar(string sql, params object[] args)
        {
            DataTable dt = ExecuteTable(sql, args);
            // No rows gives null, but a NULL first cell gives DBNull.Value.
            return dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = Command(sql, args))
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
