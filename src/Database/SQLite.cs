/*
 * Wraps one SQLiteConnection behind the DBOperator operations. Each execute or query method opens
 * the connection on demand, runs one command, and closes the connection again unless a transaction
 * is active. BeginTrans stores a transaction and sets a flag. While that flag is set, the
 * command-building methods attach the transaction and leave the connection open; CommitTrans or
 * RollbackTrans clear the flag and close. Open also applies the password fields, falling back to
 * the old password and re-keying the file when the new one fails. Most failures are caught into a
 * private message that Error exposes, and the method returns a sentinel such as -1 or null.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;

namespace Cylatra.Database
{
    public class SQLite:DBOperator
    {
        /// <summary>
        /// Shared by every method of this class, and replaced through the Connection setter.
        /// </summary>
        private SQLiteConnection _conn;
        /// <summary>
        /// Holds the transaction from BeginTrans. It is read only while isTransaction is true.
        /// </summary>
        private SQLiteTransaction _trans;
        /// <summary>
        /// When true, commands attach _trans and methods skip their closing Close call, so the
        /// connection stays open across calls until commit or rollback.
        /// </summary>
        private bool isTransaction;
        /// <summary>
        /// When true, Open re-keys the file with PassWord on every fresh open, even if the file
        /// already uses that password.
        /// </summary>
        public bool IsPassword = false;//是否使用密码
        public string PassWord = "";//连接密码
        /// <summary>
        /// Tried only when opening with PassWord throws. After a successful retry, the file is
        /// re-keyed to PassWord.
        /// </summary>
        public string OldPassword = "";//旧密码
        /// <summary>
        /// Keeps the last caught failure as message plus failing method. Nothing resets it on
        /// success, so a stale message can remain after later calls succeed.
        /// </summary>
        private string error = "";
        #region Version 2.0

        /// <summary>
        /// Create a new instance of SQLite class with the given connection string.
        /// </summary>
        /// <param name="strConnection">The SQLite connection string.</param>
        public SQLite(string strConnection)
        {
            // The connection is only created here. Opening happens lazily in Open.
            _conn = new SQLiteConnection(strConnection);
        }

        #endregion

        #region Version 3.0
        /// <summary>
        /// Modifies or gets the SQLite connection being used.
        /// </summary>
        public override IDbConnection Connection
        {
            get { return _conn; }
            // Casting to SQLiteConnection means that assigning any other IDbConnection type throws
            // InvalidCastException.
            set { _conn = (SQLiteConnection)value; }
        }
        #endregion

        #region 打开,关闭，提交

        /// <summary>
        /// 打开链接
        /// </summary>
        public override void Open()
        {
            // Skipping an already open connection keeps repeated Open calls inside a transaction
            // from touching the password or the state.
            if (_conn.State != ConnectionState.Open)
            {

                // An empty PassWord means no key is set before opening.
                if (this.PassWord != "")
                    _conn.SetPassword(this.PassWord);

                // For example, if PassWord is "b" and the file is still keyed with OldPassword
                // "a", the first Open throws. The catch then opens with "a" and changes the key to
                // "b".
                try
                {
                    _conn.Open();
                }
                catch
                {
                    //使用旧密码连接
                    if (this.OldPassword != "")
                    {
                        _conn.SetPassword(this.OldPassword);
                        // If this retry also fails, its exception reaches the caller. Without an
                        // OldPassword, the original exception is rethrown.
                        _conn.Open();
                        //更换密码
                        if (this.PassWord != "")
                        {
                            _conn.ChangePassword(this.PassWord);
                        }
                    }
                    else
                        throw;
                }
                if (IsPassword)
                {
                    _conn.ChangePassword(this.PassWord);//修改密码,sqlite中的修改密码是个先加密后再修改的过程,加密过程是个很费时的过程.所以建议数据库文件可以打开前使用相关工具去掉密码.以免影响性能.									
                }
            }
        }
        /// <summary>
        /// 关闭数据库
        /// </summary>
        public override void Close()
        {
            if (_conn.State == ConnectionState.Open)
            {
                try
                {
                    // Close errors are recorded in error rather than thrown, so commit and
                    // rollback always finish.
                    _conn.Close();
                }
                catch (Exception ex)
                {
                    error = ex.Message + ex.TargetSite;
                }
            }
        }
        /// <summary>
        /// 开始一个事务操作
        /// </summary>
        public override void BeginTrans()
        {
            if (_conn.State != ConnectionState.Open)
            {
                // Opening here means later calls find the connection open, and isTransaction then
                // stops them from closing it.
                this.Open();
            }
            _trans = _conn.BeginTransaction();
            isTransaction = true;
        }
        /// <summary>
        /// 提交事务（所有）
        /// </summary>
        public override void CommitTrans()
        {
            // Reopens when the connection is closed, so CommitTrans without BeginTrans just opens
            // and closes.
            if (_conn.State != ConnectionState.Open)
            {
                this.Open();
            }
            if (isTransaction)
            {
                _trans.Commit();
            }
            // The flag is cleared and the connection closed whether or not a transaction existed.
            isTransaction = false;
            this.Close();
        }
        /// <summary>
        /// 回滚事务,取消所有
        /// </summary>
        public override void RollbackTrans()
        {
            // Unlike CommitTrans, this does not reopen first.
            if (isTransaction)
            {
                _trans.Rollback();
            }
            isTransaction = false;
            this.Close();
        }
        #endregion
        #region 执行普通语句

        /// <summary>
        /// 执行语句，返回受影响的行数，失败返回-1。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>受影响的行数</returns>
        public override int ExeSql(string sql)
        {
            // Stays -1 when ExecuteNonQuery throws. The exception is swallowed into error.
            int count = -1;
            this.Open();
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = _conn;
            cmd.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            if (isTransaction == true)
                cmd.Transaction = _trans;
            cmd.CommandText = sql;
            try
            {
                count = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                error = ex.Message + ex.TargetSite;

            }
            // Inside a transaction the connection must stay open for the following statements, so
            // only a non-transactional call closes it.
            if (!isTransaction)
                this.Close();
            return count;
        }

        /// <summary>
        /// Runs the statement and then reads last_insert_rowid() on the same connection, returning
        /// that rowid, or -1 on failure. A rowid beyond int range makes int.Parse throw, which is
        /// caught and also leaves -1.
        /// </summary>
        public override int ExeSqlIdentity(string sql)
        {
            int count = -1;
            this.Open();
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = _conn;
                cmd.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
                if (isTransaction == true)
                    cmd.Transaction = _trans;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                // last_insert_rowid is tracked per SQLite connection, so it must run on the same
                // _conn as the insert before any close.
                cmd.CommandText = "select last_insert_rowid() as  'identity'";
                SQLiteDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    count = int.Parse(reader[0].ToString());
                // The reader is closed before the connection may be closed below.
                reader.Close();

            }
            catch (Exception ex)
            {
                error = ex.Message + ex.TargetSite;
            }
            if (!isTransaction)
                this.Close();
            return count;
        }
        /// <summary>
        /// 执行语句，成功返回null，失败返回错误信息。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>错误信息</returns>
        public override string ExeQuery(string sql)
        {
            // Callers distinguish success (null) from failure (the error text) instead of reading
            // the Error property.
            string message = "";
            this.Open();

            SQLiteCommand _command = new SQLiteCommand();
            _command.Connection = _conn;
            _command.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            if (isTransaction == true)
                _command.Transaction = _trans;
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
            if (!isTransaction)
                this.Close();
            return message;
        }

        /// <summary>
        /// 执行sql查询返回查询的首行首列
        /// </summary>
        public override string ExeSqlScalar(string sql)
        {
            // Returns the first column of the first row as text, or string.Empty when there are no
            // rows. If the query fails, GetDataTable returns null, dt.Rows throws, and the catch
            // returns null.
            string result = string.Empty;

            this.Open();
            DataTable dt = null;
            try
            {
                // Outside a transaction, GetDataSet has already closed the connection by the time
                // this returns, so the Close below finds it closed.
                dt = GetDataTable(sql);
                if (dt.Rows.Count > 0)
                {
                    result = dt.Rows[0][0].ToString();
                    dt.Dispose();
                    if (result == null)
                        result = "";
                }
            }
            catch (Exception e)
            {
                error = e.Message + e.TargetSite;
                result = null;
            }
            if (!isTransaction)
                this.Close();
            return result;
        }
        #endregion
        #region 返回结果DataSet
        /// <summary>
        /// 返回DataSet对象。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>DataSet</returns>
        private DataSet GetDataSet(string sql)
        {
            // Returns null on failure, which GetDataTable passes on unchanged.
            this.Open();
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = _conn;
            cmd.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            if (isTransaction == true)
                cmd.Transaction = _trans;
            DataSet data = new DataSet();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            cmd.CommandText = sql;
            adapter.SelectCommand = cmd;
            try
            {
                adapter.Fill(data);
            }
            catch (Exception ex)
            {
                error = ex.Message + ex.TargetSite;
                data = null;
            }
            if (!isTransaction)
                this.Close();
            return data;
        }
        #endregion
        #region 返回结果DataTable
        /// <summary>
        /// 返回第一个DataTable对象。
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>DataTable</returns>
        public override DataTable GetDataTable(string sql)
        {
            // Returns null on failure, an empty table when the statement yields no result set, and
            // otherwise only the first table.
            DataSet ds = GetDataSet(sql);
            if (ds == null)
                return null;
            if (ds.Tables.Count > 0)
                return ds.Tables[0];
            else
                return new DataTable();
        }
        #endregion
        #region 执行存储过程和sql语句
        /// <summary>
        /// 执行存储过程，返回受影响的行数，失败返回-1。
        /// </summary>
        /// <param name="p_ProcedureName">存储过程名</param>
        /// <param name="p_SqlParameterArray">参数数组</param>
        /// <returns>受影响的行数</returns>
        public override int ExeProcedure(string p_ProcedureName, IDataParameter[] p_SqlParameterArray)
        {
            int count = -1;
            this.Open();
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.CommandText = p_ProcedureName;
            cmd.Connection = _conn;
            cmd.CommandTimeout = 120000;//命令超时时间设长,避免超时,解决可能导致的锁定现象.
            // The name is executed as plain SQL text, so parameters bind to placeholders in that
            // text.
            cmd.CommandType = CommandType.Text;//SQLite没有存储过程,按Sql语句执行
            if (p_SqlParameterArray != null)
                foreach (SQLiteParameter para in p_SqlParameterArray)
                {
                    cmd.Parameters.Add(para);
                }
            try
            {
                count = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                error = ex.Message + ex.TargetSite;
            }
            if (!isTransaction)
                this.Close();
            return count;
        }
        /// <summary>
        /// 执行存储过程，返回指定表的数据。
        /// </summary>
        /// <param name="p_ProcedureName">存储过程名</param>
        /// <param name="p_SqlParameterArray">参数数组</param>
        /// <param name="p_TableIndex">表序号</param>
        /// <returns>DataTable</returns>
        public override DataTable ExeProcedureGetRecords(string p_ProcedureName, IDataParameter[] p_SqlParameterArray, int p_TableIndex)
        {
            DataSet ds = this.ExeProcedureGetRecords(p_ProcedureName, p_SqlParameterArray);
            // A negative index, or a result with no tables, gives an empty DataTable instead of
            // null.
            if ((ds.Tables.Count > 0) && (p_TableIndex >= 0))
            {
                return ds.Tables[p_TableIndex];
            }
            else
            {
                return new DataTable();
            }
        }

        public override DataSet ExeProcedureGetRecords(string p_ProcedureName, IDataParameter[] p_SqlParameterArray)
        {
            this.Open();
            DataSet ds = new DataSet();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(p_ProcedureName, this._conn);
            adapter.SelectCommand.CommandType = CommandType.Text;//SQLite没有存储过程,按Sql语句执行
            if (p_SqlParameterArray != null)
                foreach (SQLiteParameter para in p_SqlParameterArray)
                {
                    adapter.SelectCommand.Parameters.Add(para);
                }
            // Fill errors are not caught here, so this overload throws to its caller rather than
            // recording error.
            adapter.Fill(ds);
            if (!isTransaction)
                this.Close();
            return ds;
        }

        /// <summary>
        /// 获取表字段数据
        /// </summary>
        /// <param name="table">表名</param>
        /// <returns>字段名列表</returns>
        public override List<string> GetSchemaField(string table)
        {
            try
            {
                // The table name is wrapped in brackets with each ']' doubled, so it stays a
                // single identifier; null becomes an empty name. A failed query yields a null
                // table, and the resulting exception makes this method return null.
                DataTable dt1 = this.GetDataTable("PRAGMA table_info([" + (table ?? "").Replace("]", "]]") + "])");
                List<string> List = new List<string>();//实例化列表

                for (int i = 0; i < dt1.Rows.Count; i++)
                {

                    List.Add(dt1.Rows[i]["name"].ToString());//读取后把所有字段名存放在List列表中
                }
                dt1.Dispose();
                return List;
            }
            catch (Exception ex)
            {
                error = ex.Message + ex.TargetSite;
                return null;
            }
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns>表名列表</returns>
        public override List<string> GetSchemaTable()
        {
            try
            {
                // sqlite_sequence is the internal table SQLite creates for AUTOINCREMENT, so it is
                // excluded from user tables.
                DataTable dt1 = this.GetDataTable("SELECT name FROM sqlite_master WHERE type='table' and name<>'sqlite_sequence' ORDER BY name");
                List<string> List = new List<string>();//实例化列表

                for (int i = 0; i < dt1.Rows.Count; i++)
                {

                    List.Add(dt1.Rows[i][0].ToString());//读取后把所有表名存放在List列表中
                }
                dt1.Dispose();
                return List;
            }
            catch (Exception ex)
            {
                error = ex.Message + ex.TargetSite;
                return null;
            }
        }
        /// <summary>
        /// Holds the last recorded failure from any method, including close errors.
        /// </summary>
        public override string Error
        {
            get
            {
                return error;
            }
        }
        #endregion
    }

}
