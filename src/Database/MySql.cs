/*
 * Runs SQL text against MySQL over the single connection built in the constructor. Each method
 * opens the connection, runs its command and closes it again, so calls can follow one another.
 * Failures come back as values rather than exceptions: ExeQuery returns the error text and
 * GetDataTable returns null.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace Cylatra.Database
{
    public class MySql
    {
        private MySqlConnection _conn;

        /// <summary>
        /// Create a new instance of MySql class with the given connection string.
        /// </summary>
        /// <param name="strConnection">The MySql connection string.</param>
        public MySql(string strConnection)
        {
            _conn = new MySqlConnection(strConnection);
        }

        /// <summary>
        /// 执行语句，成功返回null，失败返回错误信息。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>错误信息</returns>
        public string ExeQuery(string sql)
        {
            string message = "";
            MySqlCommand _command = new MySqlCommand();
            _command.Connection = _conn;
            _command.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            _command.CommandText = sql;
            try
            {
                _conn.Open();
                _command.ExecuteNonQuery();
                message = null;
            }
            catch (Exception ex)
            {
                // TargetSite is the method that threw, appended straight after the message with no
                // separator; a null TargetSite adds nothing.
                message = ex.Message + ex.TargetSite;
            }
            // Reached after success and failure alike. Close on a connection that never opened
            // does nothing, and leaving it open would make the next call's Open throw.
            _conn.Close();
            return message;
        }

        /// <summary>
        /// 返回第一个DataTable对象，失败返回null。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string sql)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = _conn;
            cmd.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            cmd.CommandText = sql;
            DataTable data = new DataTable();
            MySqlDataAdapter adapter = new MySqlDataAdapter(cmd);
            try
            {
                _conn.Open();
                adapter.Fill(data);
            }
            catch
            {
                // No error text is kept here, so null is the only sign of failure.
                data = null;
            }
            _conn.Close();
            return data;
        }
    }
}
