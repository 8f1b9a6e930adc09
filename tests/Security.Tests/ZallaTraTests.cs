/*
 * Runs ZallaTra's factory on the Odbc engine against live MariaDB and PostgreSQL, and each theory
 * runs once per connection string. Engine and syntax are set through static factory calls, so Open
 * sets them again before every database test, then recreates zt_items empty. All statements go
 * through Run, which binds values by position and returns ExecuteScalar's result. The builder
 * tests compare the rows each generated statement leaves behind, and the schema tests check
 * information_schema or the returned error text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using DorveTo;
using Xunit;
using ZallaTra;

namespace Security.Tests
{
    /// <summary>ZallaTra's Odbc engine over unixODBC against the MariaDB and PostgreSQL that .ci/run starts.</summary>
    public class ZallaTraTests
    {
        // MariaDB runs the session in MSSQL mode, which takes the [bracketed] names the factory writes.
        public const string MariaDb = "Driver={MariaDB Unicode};Server=localhost;Database=zallatra;Uid=zallatra;Pwd=zallatra;InitStmt=SET sql_mode='MSSQL'";
        /// <summary>
        /// This session gets no MSSQL mode, so the bracketed names the factory writes for schema
        /// changes are rejected here.
        /// </summary>
        public const string PostgreSql = "Driver={PostgreSQL Unicode};Server=localhost;Port=5432;Database=zallatra;Uid=zallatra;Pwd=zallatra";

        /// <summary>
        /// Opens a connection and gives every test a fresh, empty zt_items.
        /// </summary>
        static DbConnection Open(string connectionString)
        {
            // Resets engine and syntax because later tests switch them to Sql, MsAccess, OleDb or
            // an unknown name, and those settings would otherwise carry over.
            ZallaTraFactory.Initialize(ZallaTraFactory.DbEngine.Odbc);
            ZallaTraFactory.InitializeSyntax("strSql");
            DbConnection connection = ZallaTraFactory.CreateConnection(connectionString);
            connection.Open();
            // Dropping before creating means rows from an earlier test, or from a failed run,
            // never carry over.
            Run(connection, "DROP TABLE IF EXISTS zt_items");
            Run(connection, "CREATE TABLE zt_items (id INT NOT NULL, name VARCHAR(40))");
            return connection;
        }

        /// <summary>
        /// Parameters get no names and are added in argument order, matching the ? placeholders,
        /// which ODBC binds by position. For statements that return no rows the result is ignored.
        /// </summary>
        static object Run(DbConnection connection, string sql, params object[] values)
        {
            DbCommand command = ZallaTraFactory.CreateCommand(connection);
            command.CommandText = sql;
            foreach (object value in values)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }
            return ZallaTraFactory.ExecuteScalar(command);
        }

        /// <summary>
        /// Starts a Sql-syntax builder with one NVarChar entry for fld; callers add more entries or
        /// where conditions.
        /// </summary>
        static IsSqlStatementBuilder Builder(string fld, string val)
        {
            var builder = new IsSqlStatementBuilder(ZallaTraFactory.SqlSyntax.Sql);
            builder.AddEntry(fld, val, IsSqlStatementBuilder.SqlType.SqlNVarChar, true);
            return builder;
        }

        [Theory]
        [InlineData(MariaDb)]
        [InlineData(PostgreSql)]
        public void BuiltStatementsRunOnTheServer(string connectionString)
        {
            using (DbConnection connection = Open(connectionString))
            {
                Assert.IsType<OdbcConnection>(connection);
                // The apostrophe checks that the value is written so the server stores O'Neil
                // intact, which the read-back on the next lines confirms.
                var insert = Builder("name", "O'Neil");
                insert.AddEntry("id", "1", IsSqlStatementBuilder.SqlType.SqlInt, true);
                Run(connection, insert.GetInsertSql("zt_items"));
                Assert.Equal("O'Neil", Run(connection, "SELECT name FROM zt_items WHERE id = ?", 1));

                var update = Builder("name", "Ann");
                // Both conditions are joined by AND and both match row 1, so the update must
                // change only that row from O'Neil to Ann.
                update.AddWhereEntry("id", "1", "AND", IsSqlStatementBuilder.SqlType.SqlInt);
                update.AddWhereEntry("name", "O'Neil", "AND", IsSqlStatementBuilder.SqlType.SqlNVarChar);
                Run(connection, update.GetUpdateSql("zt_items"));
                Assert.Equal("Ann", Run(connection, "SELECT name FROM zt_items WHERE id = ?", 1));

                var unset = Builder("name", "Bob");
                // A where entry with an empty value matches no row here, so neither the update nor
                // the delete below may touch the Ann row.
                unset.AddWhereEntry("name", "", "AND", IsSqlStatementBuilder.SqlType.SqlNVarChar);
                Run(connection, unset.GetUpdateSql("zt_items"));
                Run(connection, unset.GetDeleteSql("zt_items"));
                Assert.Equal("Ann", Run(connection, "SELECT name FROM zt_items WHERE id = ?", 1));

                var delete = new IsSqlStatementBuilder(ZallaTraFactory.SqlSyntax.Sql);
                delete.AddWhereEntry("name", "Ann", "AND", IsSqlStatementBuilder.SqlType.SqlNVarChar);
                // The same where clause is counted first, so the delete is shown to hit exactly
                // one row before it runs.
                Assert.Equal(1, Convert.ToInt32(Run(connection, "SELECT COUNT(*) FROM zt_items WHERE " + delete.GetWhereClause())));
                Run(connection, delete.GetDeleteSql("zt_items"));
                Assert.Equal(0, Convert.ToInt32(Run(connection, "SELECT COUNT(*) FROM zt_items")));
            }
        }

        [Theory]
        [InlineData(MariaDb)]
        [InlineData(PostgreSql)]
        public void NullEntriesAreWrittenAsNullAndWhereEntriesKeepTheirComparison(string connectionString)
        {
            using (DbConnection connection = Open(connectionString))
            {
                Run(connection, "INSERT INTO zt_items (id, name) VALUES (?, ?)", 1, "a");
                var insert = new IsSqlStatementBuilder(ZallaTraFactory.SqlSyntax.Sql);
                insert.AddEntry("id", "2", IsSqlStatementBuilder.SqlType.SqlInt, true);
                // NullString with the false flag must reach the server as SQL NULL, read back as
                // DBNull.Value.
                insert.AddEntry("name", QlmDataStatic.NullString, IsSqlStatementBuilder.SqlType.SqlNVarChar, false);
                Run(connection, insert.GetInsertSql("zt_items"));
                Assert.Equal(DBNull.Value, Run(connection, "SELECT name FROM zt_items WHERE id = ?", 2));

                var update = Builder("name", "b");
                // The ">" comparison makes the condition id > 1: row 1 keeps "a" and only row 2
                // becomes "b".
                update.AddWhereEntry("id", "1", "AND", IsSqlStatementBuilder.SqlType.SqlInt, ">");
                Run(connection, update.GetUpdateSql("zt_items"));
                Assert.Equal("a", Run(connection, "SELECT name FROM zt_items WHERE id = ?", 1));
                Assert.Equal("b", Run(connection, "SELECT name FROM zt_items WHERE id = ?", 2));

                var clear = new IsSqlStatementBuilder(ZallaTraFactory.SqlSyntax.Sql);
                // The same NullString entry in an update sets an existing value back to NULL.
                clear.AddEntry("name", QlmDataStatic.NullString, IsSqlStatementBuilder.SqlType.SqlNVarChar, false);
                clear.AddWhereEntry("id", "2", "AND", IsSqlStatementBuilder.SqlType.SqlInt);
                Run(connection, clear.GetUpdateSql("zt_items"));
                Assert.Equal(DBNull.Value, Run(connection, "SELECT name FROM zt_items WHERE id = ?", 2));
            }
        }

        [Theory]
        [InlineData(MariaDb)]
        [InlineData(PostgreSql)]
        public void CopyDataAddsEachMissingValueOnceAndLeavesTheTargetOpen(string connectionString)
        {
            // A second connection holds the target table, so the test can check that CopyData
            // leaves it open.
            using (DbConnection source = Open(connectionString))
            using (DbConnection target = ZallaTraFactory.CreateConnection(connectionString))
            {
                target.Open();
                Run(target, "DROP TABLE IF EXISTS zt_names");
                Run(target, "CREATE TABLE zt_names (name VARCHAR(40))");
                Run(target, "INSERT INTO zt_names (name) VALUES (?)", "a");
                // Source holds a, b, b and target already holds a; afterwards target must have one
                // a and one b, so existing values are skipped and a duplicate is added once.
                foreach (string name in new[] { "a", "b", "b" })
                {
                    Run(source, "INSERT INTO zt_items (id, name) VALUES (?, ?)", 1, name);
                }

                Assert.True(IsDbUtils.CopyData(source, "zt_items", "name", target, "zt_names", "name", out string error), error);
                Assert.Equal(ConnectionState.Open, target.State);
                Assert.Equal(1, Convert.ToInt32(Run(target, "SELECT COUNT(*) FROM zt_names WHERE name = ?", "a")));
                Assert.Equal(1, Convert.ToInt32(Run(target, "SELECT COUNT(*) FROM zt_names WHERE name = ?", "b")));
            }
        }

        [Fact]
        public void StoredProcedureIsWrittenOnAServerOutsideTheCloud()
        {
            using (DbConnection connection = Open(MariaDb))
            {
                // Dropping first makes sure the count below sees the procedure this call creates.
                Run(connection, "DROP PROCEDURE IF EXISTS zt_proc");
                string error = null;
                Assert.True(IsDbUtils.AddOrUpdateStoredProcedure(connection, null, "zt_proc", "CREATE PROCEDURE zt_proc() SELECT 1", "zt_role", ref error), error);
                Assert.Equal(1, Convert.ToInt32(Run(connection, "SELECT COUNT(*) FROM information_schema.routines WHERE routine_schema = DATABASE() AND routine_name = ?", "zt_proc")));
            }
        }

        [Fact]
        public void ProcessFilterFixesTheTimeSeparatorsOfAQuotedDate()
        {
            // Dots between the time parts become colons; in the next case the slashes in the date
            // also become dashes, and error stays empty.
            Assert.Equal("'2020-01-01T10:20:30.1234567'", IsDbUtils.ProcessFilter("'2020-01-01T10.20.30.1234567'", false, true, out string error));
            Assert.Equal("'2020-01-01T10:20:30.1234567'", IsDbUtils.ProcessFilter("'2020/01/01T10.20.30.1234567'", false, true, out error));
            Assert.Empty(error);
        }

        [Theory]
        [InlineData(MariaDb)]
        [InlineData(PostgreSql)]
        public void TruncateTableEmptiesItAndReportsAMissingTable(string connectionString)
        {
            using (DbConnection connection = Open(connectionString))
            {
                Run(connection, "INSERT INTO zt_items (id, name) VALUES (?, ?)", 1, "a");
                // Truncating an existing table succeeds; a missing table returns false with the
                // server's message in error.
                Assert.True(ZallaTraFactory.TruncateTable(connection, "zt_items", out string error), error);
                Assert.Equal(0, Convert.ToInt32(Run(connection, "SELECT COUNT(*) FROM zt_items")));

                Assert.False(ZallaTraFactory.TruncateTable(connection, "zt_missing", out error));
                Assert.NotEmpty(error);
            }
        }

        [Fact]
        public void AddColumnConvertsTheTypeForSqlSyntax()
        {
            using (DbConnection connection = Open(MariaDb))
            {
                // The type name Double is written as float, which MariaDB reports as data_type
                // float.
                Assert.True(ZallaTraFactory.AddColumn(connection, "zt_items", "price", "Double", "", out string error), error);
                Assert.Equal("float", Run(connection, "SELECT data_type FROM information_schema.columns WHERE table_schema = DATABASE() AND table_name = ? AND column_name = ?", "zt_items", "price"));
            }
        }

        [Fact]
        public void AddColumnWritesTheDefaultAndTheConstraintForSqlSyntax()
        {
            using (DbConnection connection = Open(MariaDb))
            {
                // The default 7 and the UNIQUE constraint both reach the column; MariaDB shows a
                // unique key as UNI.
                Assert.True(ZallaTraFactory.AddColumn(connection, "zt_items", "qty", "Int", "7", "UNIQUE", false, out string error), error);
                Assert.Equal("7", Run(connection, "SELECT column_default FROM information_schema.columns WHERE table_schema = DATABASE() AND table_name = ? AND column_name = ?", "zt_items", "qty"));
                Assert.Equal("UNI", Run(connection, "SELECT column_key FROM information_schema.columns WHERE table_schema = DATABASE() AND table_name = ? AND column_name = ?", "zt_items", "qty"));
            }
        }

        [Fact]
        public void AddPrimaryKeysAddsOneAndReportsTheServersRefusalOfASecond()
        {
            using (DbConnection connection = Open(MariaDb))
            {
                // MariaDB names a table's primary key PRIMARY, so the lookup finds the column the
                // call used.
                Assert.True(ZallaTraFactory.AddPrimaryKeys(connection, "zt_items", new[] { "id" }, out string error), error);
                Assert.Equal("id", Run(connection, "SELECT column_name FROM information_schema.key_column_usage WHERE table_schema = DATABASE() AND table_name = ? AND constraint_name = ?", "zt_items", "PRIMARY"));

                // A table can have one primary key, so the second call fails and passes on the
                // server's message.
                Assert.False(ZallaTraFactory.AddPrimaryKeys(connection, "zt_items", new[] { "name" }, out error));
                Assert.Contains("Multiple primary key", error);
            }
        }

        [Fact]
        public void BracketedSchemaStatementsFailOnPostgreSqlWithTheirSql()
        {
            using (DbConnection connection = Open(PostgreSql))
            {
                // The error carries the failed SQL in parentheses, with the bracketed names that
                // PostgreSQL rejects.
                Assert.False(ZallaTraFactory.AddColumn(connection, "zt_items", "price", "Double", "", out string error));
                Assert.Contains("(ALTER TABLE [zt_items] ADD COLUMN [price] float)", error);
                Assert.False(ZallaTraFactory.AddPrimaryKeys(connection, "zt_items", new[] { "id" }, out error));
                Assert.NotEmpty(error);
            }
        }

        [Fact]
        public void SqlEngineDropsTheProviderEntryAndKeepsItsNeighboursApart()
        {
            // No connection is opened; only the rewritten connection string is compared.
            ZallaTraFactory.Initialize(ZallaTraFactory.DbEngine.Sql);
            DbConnection connection = ZallaTraFactory.CreateConnection("Server=localhost;Provider=SQLOLEDB;Database=zallatra");
            // Provider=SQLOLEDB is removed and its neighbours are joined by a single semicolon.
            Assert.Equal("Server=localhost;Database=zallatra", connection.ConnectionString);
        }

        [Fact]
        public void EngineAndSyntaxNamesMatchInAnyCase()
        {
            // The upper-case name still selects MsAccess.
            ZallaTraFactory.InitializeSyntax("STRMSACCESS");
            Assert.Equal(ZallaTraFactory.SqlSyntax.MsAccess, ZallaTraFactory.Syntax);
            // Mixed case is accepted, and with this name the factory still returns an
            // OdbcConnection.
            ZallaTraFactory.Initialize("StrOleDb");
            Assert.IsType<OdbcConnection>(ZallaTraFactory.CreateConnection(MariaDb));
            // Any other name falls back to OleDb, which gives no connection off Windows.
            ZallaTraFactory.Initialize("other");
            // An unknown name gives null instead of throwing.
            Assert.Null(ZallaTraFactory.CreateConnection(MariaDb));
        }
    }
}
