/*
 * xUnit builds a fresh instance for every test, so each test gets its own temporary database path,
 * which Dispose deletes. Table creates table t on that path. The tests check SQLite's statement
 * results, its failure values, transactions, parameterised commands, schema listing and the
 * password setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Cylatra.Database;
using Xunit;

namespace Cylatra.Tests
{
    public class SQLiteTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            File.Delete(path);
        }

        private SQLite Table()
        {
            SQLite db = new SQLite(Static.SqliteConn(path));
            db.ExeQuery("CREATE TABLE t (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT)");
            return db;
        }

        [Fact]
        public void Statements()
        {
            SQLite db = Table();
            Assert.Equal(1, db.ExeSqlIdentity("INSERT INTO t (name) VALUES ('a')"));
            Assert.Equal(2, db.ExeSqlIdentity("INSERT INTO t (name) VALUES ('b')"));
            // There is no WHERE clause, so both inserted rows change and the count is 2.
            Assert.Equal(2, db.ExeSql("UPDATE t SET name = 'c'"));
            // ExeSqlScalar returns the first cell as a string, so the count is compared as "2".
            Assert.Equal("2", db.ExeSqlScalar("SELECT COUNT(*) FROM t WHERE name = 'c'"));
            Assert.Equal("c", db.GetDataTable("SELECT name FROM t WHERE id = 2").Rows[0]["name"]);
        }

        [Fact]
        public void FailuresGiveMinusOneNullOrTheError()
        {
            SQLite db = Table();
            Assert.Equal(-1, db.ExeSql("INSERT INTO missing VALUES (1)"));
            Assert.Contains("missing", db.Error);
            Assert.Contains("syntax error", db.ExeQuery("SELEC 1"));
            Assert.Null(db.GetDataTable("SELECT nothing FROM t"));
            Assert.Contains("nothing", db.Error);
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "x.db");
            // The parent folder doesn't exist, so Open lets the SQLiteException through instead of
            // turning it into a return value.
            Assert.Throws<SQLiteException>(() => new SQLite(Static.SqliteConn(missing)).Open());
        }

        [Fact]
        public void CommitKeepsAndRollbackDrops()
        {
            SQLite db = Table();
            db.BeginTrans();
            db.ExeSql("INSERT INTO t (name) VALUES ('kept')");
            // A read on the same object inside the open transaction already sees the uncommitted
            // row.
            Assert.Equal("1", db.ExeSqlScalar("SELECT COUNT(*) FROM t"));
            db.CommitTrans();
            db.BeginTrans();
            db.ExeSql("INSERT INTO t (name) VALUES ('dropped')");
            db.RollbackTrans();
            // After the rollback only the committed row is left, so group_concat yields just
            // "kept".
            Assert.Equal("kept", db.ExeSqlScalar("SELECT group_concat(name) FROM t"));
        }

        [Fact]
        public void ProceduresRunTheirSqlInsideATransaction()
        {
            SQLite db = Table();
            db.BeginTrans();
            // The "procedure" is plain SQL text with a named parameter, run inside the open
            // transaction; it affects 1 row.
            Assert.Equal(1, db.ExeProcedure("INSERT INTO t (name) VALUES (@name)", new IDataParameter[] { new SQLiteParameter("@name", "a") }));
            Assert.Equal("a", db.ExeProcedureGetRecords("SELECT name FROM t WHERE id = @id", new IDataParameter[] { new SQLiteParameter("@id", 1) }, 0).Rows[0]["name"]);
            db.CommitTrans();
            Assert.Equal("a", db.ExeSqlScalar("SELECT name FROM t"));
        }

        [Fact]
        public void SchemaListsTablesAndFields()
        {
            SQLite db = Table();
            db.ExeSqlIdentity("INSERT INTO t (name) VALUES ('a')");
            db.ExeQuery("CREATE TABLE a (x INTEGER, y TEXT)");
            // Expected in name order, not creation order, and without the internal sequence table
            // that SQLite keeps for the AUTOINCREMENT column.
            Assert.Equal(new List<string> { "a", "t" }, db.GetSchemaTable());
            Assert.Equal(new List<string> { "x", "y" }, db.GetSchemaField("a"));
        }

        [Fact]
        public void PassWordEncrypts()
        {
            SQLite db = new SQLite(Static.SqliteConn(path));
            db.PassWord = "secret";
            db.ExeQuery("CREATE TABLE t (name TEXT)");
            db.ExeSql("INSERT INTO t VALUES ('hidden')");

            // A new object on the same file without the password can't read it, so GetDataTable
            // returns null.
            Assert.Null(new SQLite(Static.SqliteConn(path)).GetDataTable("SELECT name FROM t"));
            SQLite reopened = new SQLite(Static.SqliteConn(path));
            reopened.PassWord = "secret";
            // Both PassWord and IsPassword are set to open the existing file with its password.
            reopened.IsPassword = true;
            Assert.Equal("hidden", reopened.ExeSqlScalar("SELECT name FROM t"));
            Assert.Equal("hidden", db.ExeSqlScalar("SELECT name FROM t"));
        }
    }
}
