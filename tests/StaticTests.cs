/*
 * Exercises the Static helpers: SQL Server connection strings, the paging SQL builders, the
 * quote-escaping functions and database compaction. Where possible the generated SQL is run for
 * real, on a temporary SQLite file per test and on a MariaDB test database through Database.MySql.
 * Results are therefore checked as rows rather than only as text.
 */
using System;
using System.Data;
using System.IO;
using Cylatra.Database;
using Xunit;

namespace Cylatra.Tests
{
    public class StaticTests : IDisposable
    {
        // The test database and user that .ci/run creates on this machine's MariaDB.
        private static readonly string MysqlConnStr = Static.MysqlConn("localhost", "cylatra", "cylatra", "cylatra_test", "utf8", "3306");
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Rows get ids 1 to count, each with a 1000-character name, so emptying a large table
        /// leaves many free pages.
        /// </summary>
        private SQLite NumbersTable(int count)
        {
            SQLite db = new SQLite(Static.SqliteConn(path));
            db.ExeQuery("CREATE TABLE t (id INTEGER PRIMARY KEY, name TEXT)");
            for (int i = 1; i <= count; i++)
                db.ExeSql("INSERT INTO t (name) VALUES ('" + new string('x', 1000) + "')");
            return db;
        }

        [Fact]
        public void SqlServerConnStringsFallBackToMaster()
        {
            Assert.Contains("Initial Catalog=master;", Static.SqlServerConn("host", ""));
            Assert.Contains("User ID=sa;Data Source=host;Initial Catalog=master;", Static.SqlServerlConn("", "sa", "pw", "host"));
            Assert.Contains("Initial Catalog=db;", Static.SqlServerConn("host", "db"));
        }

        [Fact]
        public void SqliteMysqlPagingGivesThePageOnSqlite()
        {
            SQLite db = NumbersTable(10);
            // This is zero-based page 1 of size 3. The filter leaves ids 2 to 10, and descending
            // they run 10,9,8 (page 0) then 7,6,5.
            DataTable page = db.GetDataTable(Static.SqliteMysqlPaging(3, 1, 4, "t", "id", "id", false, "id > 1"));
            Assert.Equal(new[] { "7", "6", "5" }, new[] { page.Rows[0][0].ToString(), page.Rows[1][0].ToString(), page.Rows[2][0].ToString() });
            // A page past the last one gives the last page.
            page = db.GetDataTable(Static.SqliteMysqlPaging(3, 9, 4, "t", "id", "id", true, null));
            // Ascending, ids 1 to 10 in pages of 3 fill indexes 0 to 3, and the fourth argument 4
            // is the page count. Index 9 therefore becomes index 3, which holds only id 10.
            Assert.Single(page.Rows);
            Assert.Equal("10", page.Rows[0][0].ToString());
        }

        [Fact]
        public void SqliteMysqlPagingGivesThePageOnMariaDB()
        {
            Database.MySql db = new Database.MySql(MysqlConnStr);
            db.ExeQuery("DROP TABLE IF EXISTS paging");
            Assert.Null(db.ExeQuery("CREATE TABLE paging (id INT PRIMARY KEY)"));
            db.ExeQuery("INSERT INTO paging VALUES (1),(2),(3),(4),(5),(6),(7)");
            // Seven rows at three to a page make three pages; zero-based page 1 holds ids 4 to 6.
            DataTable page = db.GetDataTable(Static.SqliteMysqlPaging(3, 1, 3, "paging", "id", "id", true, string.Empty));
            Assert.Equal(3, page.Rows.Count);
            Assert.Equal("4", page.Rows[0][0].ToString());
            Assert.Equal("6", page.Rows[2][0].ToString());
        }

        [Fact]
        public void AccessPagingBranches()
        {
            // 14 records, 3 to a page, 5 pages: pages 1 and 2 are up to the middle, page 3 is past it.
            Assert.Equal("SELECT TOP 3 * FROM t WHERE a=1 ORDER BY id ASC",
                Static.AccessPaging(3, 0, 14, 5, "t", "*", "id", true, "a=1"));
            // For index 2, the inner TOP 6 covers the first 2×3 rows, and the outer query takes
            // the next 3 above their maximum.
            Assert.Equal("SELECT TOP 3 * FROM t WHERE id > ( SELECT MAX(id) FROM ( SELECT TOP 6 id FROM t WHERE a=1 ORDER BY id ASC ) TableA ) AND a=1 ORDER BY id ASC",
                Static.AccessPaging(3, 2, 14, 5, "t", "*", "id", true, "a=1"));
            // Index 3 is counted from the end. It skips the last 14 − 3×3 − 3 = 2 rows in
            // descending order, takes the 3 below their minimum and puts them back in ascending
            // order. A null filter adds no WHERE.
            Assert.Equal("SELECT * FROM ( SELECT TOP 3 * FROM t WHERE id < ( SELECT MIN(id) FROM ( SELECT TOP 2 id FROM t ORDER BY id DESC ) TableA ) ORDER BY id DESC ) TableB ORDER BY id ASC",
                Static.AccessPaging(3, 3, 14, 5, "t", "*", "id", true, null));
            // The last index holds 14 − 4×3 = 2 rows, read as the top 2 descending and then
            // reversed; an empty filter acts like null.
            Assert.Equal("SELECT * FROM ( SELECT TOP 2 * FROM t ORDER BY id DESC ) TableA ORDER BY id ASC",
                Static.AccessPaging(3, 4, 14, 5, "t", "*", "id", true, ""));
        }

        [Fact]
        public void AddSlashQuotesReadBackOnSqlite()
        {
            SQLite db = new SQLite(Static.SqliteConn(path));
            db.ExeQuery("CREATE TABLE s (a TEXT, b TEXT, c TEXT)");
            string value = "it's";
            // Each escaped copy sits in its own single-quoted SQLite literal, so each function's
            // output must read back there as the original text.
            Assert.Equal(1, db.ExeSql("INSERT INTO s VALUES ('" + Static.AccessAddSlash(value) + "', '"
                + Static.SqliteAddSlash(value) + "', '" + Static.SqlserverAddSlash(value) + "')"));
            DataRow row = db.GetDataTable("SELECT a, b, c FROM s").Rows[0];
            Assert.Equal(new object[] { value, value, value }, row.ItemArray);
        }

        [Fact]
        public void MysqlAddSlashReadsBackOnMariaDB()
        {
            Database.MySql db = new Database.MySql(MysqlConnStr);
            db.ExeQuery("DROP TABLE IF EXISTS slash");
            db.ExeQuery("CREATE TABLE slash (a TEXT)");
            // Besides the quote, the value has backslashes, including one at the very end. By
            // default MariaDB reads a backslash inside a literal as an escape, so these must be
            // escaped as well.
            string value = @"it's C:\dir\";
            Assert.Null(db.ExeQuery("INSERT INTO slash VALUES ('" + Static.MysqlAddSlash(value) + "')"));
            Assert.Equal(value, db.GetDataTable("SELECT a FROM slash").Rows[0][0]);
        }

        [Fact]
        public void CompactSqliteDBShrinksTheFile()
        {
            NumbersTable(200).ExeSql("DELETE FROM t");
            long before = new FileInfo(path).Length;
            Static.CompactSqliteDB(path);
            Assert.True(new FileInfo(path).Length < before / 10);
        }

        [Fact]
        public void CompactMySqlDBOptimizesEveryTable()
        {
            Database.MySql db = new Database.MySql(MysqlConnStr);
            // Every table in the test database is dropped first, so the count below covers only
            // the two tables made here. Table names are quoted by doubling any backtick.
            foreach (DataRow table in db.GetDataTable("SHOW TABLES").Rows)
                db.ExeQuery("DROP TABLE `" + table[0].ToString().Replace("`", "``") + "`");
            foreach (string table in new[] { "`first`", "`odd``name`" })
            {
                // MyISAM reports the gap left by the deleted middle row as DATA_FREE, which the
                // count picks up.
                db.ExeQuery("CREATE TABLE " + table + " (a TEXT) ENGINE=MyISAM");
                db.ExeQuery("INSERT INTO " + table + " VALUES (REPEAT('x', 1000)), (REPEAT('y', 1000)), (REPEAT('z', 1000))");
                db.ExeQuery("DELETE FROM " + table + " WHERE a LIKE 'y%'");
            }
            string freeSql = "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = 'cylatra_test' AND DATA_FREE > 0";
            Assert.Equal("2", db.GetDataTable(freeSql).Rows[0][0].ToString());
            Static.CompactMySqlDB(MysqlConnStr);
            // A count of zero means CompactMySqlDB reached both tables, including the one whose
            // name holds a backtick.
            Assert.Equal("0", db.GetDataTable(freeSql).Rows[0][0].ToString());
        }
    }
}
