/*
 * Static helpers that build connection strings for several engines, generate paged SELECT text,
 * compact databases, and escape single-quoted literals. Paging is pure string assembly. The
 * compaction helpers create one connection wrapper (SQLite, MySql, OleDB) or one JRO COM engine
 * per call and run a single maintenance command through it. All supplied values are concatenated
 * into the generated text as given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Data;//dateset;
using System.Text;


namespace Cylatra.Database
{
    public class Static
    {
        #region 数据库连接字符串
        /// <summary>
        /// 获取Sqlserver连接字符串
        /// </summary>
        /// <param name="path">数据源地址</param>
        /// <param name="database">数据库名称</param>
        /// <param name="user">用户名字</param>
        /// <param name="password">密码</param>
        public static string SqlServerlConn(string database,string user, string password, string path)
        {
            // An empty database name falls back to master. Note the parameter order: database
            // first and the server path last, unlike the overload below.
            database = database == "" ? "master" : database;
            return "Provider=SQLOLEDB;Password=" + password + ";User ID=" + user + ";Data Source=" + path + ";Initial Catalog=" + database + ";Connect Timeout=15";
           
        }
        /// <summary>
        /// 获取Sqlserver连接字符串
        /// </summary>
        /// <param name="path">数据源地址</param>
        /// <param name="database">数据库名称</param>
        public static string SqlServerConn(string path, string database)
        {
            database = database == "" ? "master" : database;
            return "Provider=SQLOLEDB;Integrated Security=SSPI;Data Source=" + path + ";Initial Catalog=" + database + ";Connect Timeout=15";
        }
        /// <summary>
        /// 获取Mysql连接字符串
        /// </summary>
        /// <param name="server">服务器地址</param>
        /// <param name="user">用户名字</param>
        /// <param name="password">密码</param>
        /// <param name="database">数据库名称</param>
        /// <param name="charset">字符集</param>
        /// <param name="port">端口</param>
        public static string MysqlConn(string server, string user, string password,string database, string charset, string port)
        {
           
            // Pooling is always on and SslMode is fixed to None.
            return "server=" + server + ";user id=" + user + "; password="+password+"; database=" + database + "; pooling=true;charset=" + charset + ";Port=" + port + ";SslMode=None;";
        }
        /// <summary>
        /// 获取Sqlite连接字符串
        /// </summary>
        /// <param name="path">数据库sqlite.db 地址</param>
        public static string SqliteConn(string path)
        {
            return "Provider=SQLiteOLEDB;Data Source=" + path;
        }
        /// <summary>
        /// 获取Access连接字符串
        /// </summary>
        /// <param name="path">数据库access.mdb 地址</param>
        public static string AccessConn(string path)
        {
            // A pointer size of 8 means a 64-bit process, which needs the ACE provider. Otherwise
            // the 32-bit Jet 4.0 provider is used.
            bool x64 = IntPtr.Size == 8;
            if (x64)
            {
                return "Provider=Microsoft.ACE.OLEDB.12.0;Password=;User ID=;Data Source=" + path+";Jet OLEDB:Database Password=";
            }
            return "Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=;Data Source=" + path + ";Jet OLEDB:Database Password=";
        }
        #endregion
        #region 分页语句生成
        /// <summary>
        /// 获取sqlserver,mssqlserver,access分页查询SQL
        /// </summary>
        /// <param name="pageSize">每页数据量</param>
        /// <param name="pageIndex">待查询页数</param>
        /// <param name="recordCount">数据总数</param>
        /// <param name="pageCount">总页数</param>
        /// <param name="tableName">表名</param>
        /// <param name="queryFields">待查询字段</param>
        /// <param name="primaryKey">主键</param>
        /// <param name="ascending">升序排列?true:false</param>
        /// <param name="condition">条件语句,无条件Null或string.Empty</param>
        public static string AccessPaging(int pageSize, int pageIndex, int recordCount, int pageCount, string tableName, string queryFields, string primaryKey, bool ascending, string condition)
        {
            // Picks one of four query shapes by where pageIndex falls, so neither end needs a full
            // scan. Example with recordCount 95, pageSize 10 and pageCount 10: page 3 ascending
            // takes TOP 10 where the key exceeds the MAX of the first 30 keys. Page 7 takes the
            // last 15 keys descending, then TOP 10 below their MIN, and re-sorts ascending to get
            // rows 70–79.
            if (condition == null)
                condition = string.Empty;
            var sb = new StringBuilder();
            // Page 5 or below counts from the front; pages 6 to 8 count from the back.
            int middlePage = pageCount / 2;
            int firstPage = 0;
            int lastPage = pageCount - 1;
            // Zero or negative indexes all return the first page.
            if (pageIndex <= firstPage)
            {
                sb.Append("SELECT TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sb.Append(" WHERE ").Append(condition);
                sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex > firstPage && pageIndex <= middlePage)
            {
                sb.Append("SELECT TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName).Append(" WHERE ").Append(primaryKey);
                if (ascending)
                    sb.Append(" > (").Append(" SELECT MAX(");
                else
                    sb.Append(" < (").Append(" SELECT MIN(");

                // Skips the pageSize*pageIndex rows before the page.
                sb.Append(primaryKey).Append(") FROM ( SELECT TOP ").Append(pageSize * pageIndex).Append(" ").Append(primaryKey).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sb.Append(" WHERE ").Append(condition);
                sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending)).Append(" ) TableA )");
                // The condition is repeated on the outer query, so both the skipped keys and the
                // returned rows are filtered.
                if (condition != string.Empty)
                    sb.Append(" AND ").Append(condition);
                sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex > middlePage && pageIndex < lastPage)
            {
                sb.Append("SELECT * FROM ( SELECT TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName).Append(" WHERE ").Append(primaryKey);
                if (ascending)
                    sb.Append(" < (").Append(" SELECT MIN(");
                else
                    sb.Append(" > (").Append(" SELECT MAX(");
                // Counts the rows after the page, reading them in reverse order.
                sb.Append(primaryKey).Append(") FROM ( SELECT TOP ").Append(recordCount - pageSize * (pageIndex + 1)).Append(" ").Append(primaryKey).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sb.Append(" WHERE ").Append(condition);
                sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending)).Append(" ) TableA )");
                if (condition != string.Empty)
                    sb.Append(" AND ").Append(condition);
                // The inner TOP runs in reverse order, so the outer ORDER BY restores the
                // requested order.
                sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending)).Append(" ) TableB ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex >= lastPage)
            {
                // The last page takes only the leftover rows, e.g. 95 - 10*9 = 5, read in reverse
                // and then re-sorted.
                sb.Append("SELECT * FROM ( SELECT TOP ").Append(recordCount - pageSize * lastPage).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sb.Append(" WHERE ").Append(condition);
                sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending)).Append(" ) TableA ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取sqlite,mysql分页查询SQL
        /// </summary>
        /// <param name="pageSize">每页数据量</param>
        /// <param name="pageIndex">待查询页数</param>
        /// <param name="pageCount">总页数</param>
        /// <param name="tableName">表名</param>
        /// <param name="queryFields">待查询字段</param>
        /// <param name="primaryKey">主键</param>
        /// <param name="ascending">升序排列?true:false</param>
        /// <param name="condition">条件语句,无条件Null或string.Empty</param>
        public static string SqliteMysqlPaging(int pageSize, int pageIndex, int pageCount, string tableName, string queryFields, string primaryKey, bool ascending, string condition)
        {
            if (condition == null)
                condition = string.Empty;
            var sb = new StringBuilder();

            int firstPage = 0;
            int lastPage = pageCount - 1;
            if (lastPage < 0)
                lastPage = 0;
            // Clamps pageIndex into 0..lastPage. For example, pageSize 20, pageCount 5 and
            // pageIndex 7 clamp to 4, giving "LIMIT 80,20". A pageCount of 0 yields offset 0.
            int pageIndexResult = pageIndex < firstPage ? firstPage : pageIndex;
            pageIndexResult = pageIndexResult > lastPage ? lastPage : pageIndexResult;

            int offset = pageIndexResult * pageSize;
            sb.Append("SELECT ").Append(queryFields).Append(" FROM ").Append(tableName);
            if (condition != String.Empty)
                sb.Append(" WHERE ").Append(condition);
            sb.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            // The "LIMIT offset,count" form is accepted by both SQLite and MySQL.
            sb.Append(" LIMIT ").Append(offset).Append(",").Append(pageSize);

            return sb.ToString();
        }
        /// <summary>
        /// 确定排序类型
        /// </summary>
        private static string GetSortType(bool ascending)
        {
            return ascending ? "ASC" : "DESC";
        }
        #endregion      
        #region 压缩数据库
        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <param name="dbpath">数据库sqlite.db 地址</param>
        public static void CompactSqliteDB(string dbpath)
        {

            SQLite m_sqlite = new SQLite(SqliteConn(dbpath));
            // VACUUM rebuilds the SQLite file, reclaiming its free pages.
            m_sqlite.ExeQuery("VACUUM");     //压缩数据库
        }
        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <param name="conn">mysql数据库连接字符串</param>
        public static void CompactMySqlDB(string conn)
        {
            MySql m_mysql = new MySql(conn);
            // The first column of SHOW TABLES is the table name. Backticks inside a name are
            // doubled so it stays one identifier.
            DataTable dt = m_mysql.GetDataTable("Show Tables");
            string sql = "OPTIMIZE TABLE ";
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                sql = sql + "`" + dt.Rows[i][0].ToString().Replace("`", "``") + "`" + ",";
            }
            if (count > 0)
            {
                // Drops the trailing comma, giving for example "OPTIMIZE TABLE `a`,`b`". With no
                // tables, nothing runs.
                sql = sql.Remove(sql.Length - 1);
                m_mysql.ExeQuery(sql);
            }

        }
        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <param name="conn">sqlserver数据库连接字符串</param>
        public static void CompactSqlServerDB(string conn)
        {
            OleDB m_oledb = new OleDB(conn);
            // 16 is the length of "Initial Catalog=". The value must be followed by ';', which the
            // strings built by SqlServerConn and SqlServerlConn satisfy because Connect Timeout
            // follows it.
            int start = conn.IndexOf("Initial Catalog=", StringComparison.OrdinalIgnoreCase) + 16;
            int end = conn.IndexOf(";", start);
            string database = conn.Substring(start, end - start).Trim();
            // The database name is bracketed with ']' doubled, so it stays a single identifier.
            m_oledb.ExeQuery("DBCC SHRINKDATABASE([" + database.Replace("]", "]]") + "])");
        }
        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <param name="dbpath">数据库access.mdb 地址</param>
        public static void CompactAccessDB(string dbpath)
        {
            // The JRO engine is created late-bound from its ProgID, so CompactDatabase is called
            // through reflection.
            object Engine = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
            bool x64 = IntPtr.Size == 8;
            string provider = "Provider=Microsoft.Jet.OLEDB.4.0";
            if (x64)
            {
                provider = "Provider=Microsoft.ACE.OLEDB.12.0";
            }
            // A GUID file name in the temp folder gives each compaction its own target file.
            string tempdb = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");
            object[] Parameters = new Object[] { AccessConn(dbpath), provider+";Data Source=" + tempdb + ";Jet OLEDB:Engine Type=5" };
            try
            {
                //压缩数据库
                Engine.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, Engine, Parameters);

                // The original file is deleted only after CompactDatabase returns without
                // throwing. On failure, it is left untouched and the finally still releases the
                // COM object.
                System.IO.File.Delete(dbpath);//删除原数据库
                System.IO.File.Move(tempdb, dbpath);   //压缩后改名
            }
            finally
            {
                //释放资源
                Marshal.ReleaseComObject(Engine);
                Engine = null;
            }
        }
        #endregion
        #region 数据目录增加转义符
        /// <summary>
        /// 数据增加转义符
        /// </summary>
        public static string AccessAddSlash(string str)
        {
            // Doubles each single quote, e.g. it's becomes it''s. A null input throws, because
            // null is not equal to "" and Replace is then called on it.
            str = str != "" ? str.Replace("'", "''") : "";
            return str;
        }
        /// <summary>
        /// 数据增加转义符
        /// </summary>
        public static string SqliteAddSlash(string str)
        {
            str = str != "" ? str.Replace("'", "''") : "";

            return str;
        }
        /// <summary>
        /// 数据增加转义符
        /// </summary>
        public static string SqlserverAddSlash(string str)
        {
            str = str != "" ? str.Replace("'", "''") : "";

            return str;
        }
        /// <summary>
        /// 数据增加转义符
        /// </summary>
        public static string MysqlAddSlash(string str)
        {

            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again. For example, a'b\ becomes a\'b\\.
            str = str.Replace("\\", "\\\\");
            str = str.Replace("'", "\\'");
            return str;
        }
        #endregion

    }
}
