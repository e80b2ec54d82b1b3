/*
 * Wraps one OLE DB connection for running SQL text. ExeQuery and GetDataTable each call Open, run
 * their command and then call Close, so the connection is shut between calls. Connection hands out
 * that same object. A failing command comes back as message text or a null table, but a failure to
 * open the connection is thrown to the caller.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Cylatra.Database
{
    public class OleDB
    {
        private OleDbConnection _conn;

        /// <summary>
        /// Create a new instance of OleDB class with the given connection string.
        /// </summary>
        /// <param name="strConnection">The OLE DB connection string.</param>
        public OleDB(string strConnection)
        {
            _conn = new OleDbConnection(strConnection);
        }

        /// <summary>
        /// Gets the OLE DB connection being used.
        /// </summary>
        public OleDbConnection Connection
        {
            get { return _conn; }
        }

        #region 打开,关闭
        /// <summary>
        /// 打开链接
        /// </summary>
        public void Open()
        {
            // The state check skips a second Open on a connection that is already open, which
            // ADO.NET would reject.
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
            }
        }
        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void Close()
        {
            // Only an open connection is closed; any other state is left as it is.
            if (_conn.State == ConnectionState.Open)
            {
                _conn.Close();
            }
        }
        #endregion

        /// <summary>
        /// 执行语句，成功返回null，失败返回错误信息。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>错误信息</returns>
        public string ExeQuery(string sql)
        {
            string message = "";
            // This is called before the try, so an error opening the connection propagates instead
            // of becoming the returned message.
            this.Open();

            OleDbCommand _command = new OleDbCommand();
            _command.Connection = _conn;
            _command.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            _command.CommandText = sql;
            try
            {
                _command.ExecuteNonQuery();
                message = null;
            }
            catch (Exception ex)
            {
                message = ex.Message + ex.TargetSite;
            }
            // This also closes a connection that was already open before the call, such as one a
            // caller opened through Connection.
            this.Close();
            return message;
        }

        /// <summary>
        /// 返回第一个DataTable对象，失败返回null。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string sql)
        {
            this.Open();
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = _conn;
            cmd.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            cmd.CommandText = sql;
            DataTable data = new DataTable();
            OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
            try
            {
                adapter.Fill(data);
            }
            catch
            {
                data = null;
            }
            this.Close();
            return data;
        }
    }
}
