/*
 * Static helpers that change schema, data, views, stored procedures and roles through any ADO.NET
 * DbConnection by building SQL text and running it on the caller's connection. Most database
 * methods share one shape: clear errorMessage, create a command, execute it through a reader,
 * return true on success, put a formatted message into errorMessage on an exception, and close the
 * reader in finally. Table, column and object names go into the SQL text unchanged, so callers
 * supply them ready to use. The view and procedure helpers branch on IsAzure, a test of the
 * connection string, and the role helpers do nothing unless IsWindows is true. The filter helpers
 * only work on strings: ProcessFilter trims a filter with SafeSqlLiteral and rewrites quoted dates
 * through FixDateFormat.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace ZallaTra
{
    /// <summary>
    /// Holds no state; every member is static and works only on the arguments passed in.
    /// </summary>
    public class IsDbUtils
    {
        #region table and columns functions

        /// <summary>
        /// Builds ALTER TABLE table ADD column type, so table Orders, column Note and type
        /// NVARCHAR(50) give ALTER TABLE Orders ADD Note NVARCHAR(50). The type text is inserted
        /// verbatim, so it may also carry NULL or DEFAULT clauses.
        /// </summary>
        public static bool AddColumn(DbConnection connection, string table, string column, string type, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                string script = string.Format("ALTER TABLE {0} ADD {1} {2}", table, column, type);
                command.CommandText = script;
                // The DDL runs through ExecuteReader and no rows are read; finally closes the
                // reader so the connection can take the next command.
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error adding column {0} to table {1}. {2}", column, table, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Runs arbitrary SQL text as one command and reports only success or failure; any result
        /// sets are dropped when the reader is closed.
        /// </summary>
        public static bool ExecuteScript(DbConnection connection, string script, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                command.CommandText = script;
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                // The whole script is echoed into the message, so a large script gives a long
                // message.
                errorMessage = string.Format("Error executing script {0}. {1}", script, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        public static bool RemoveColumn(DbConnection connection, string table, string column, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                // The column text is placed straight after DROP with no other keyword.
                string script = string.Format("ALTER TABLE {0} DROP {1}", table, column);
                command.CommandText = script;
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error removing column {0} on table {1}. {2}", column, table, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Tests existence by selecting the column: if the query runs, the column exists. Any
        /// failure, whether a missing table, a broken connection or a missing column, yields false
        /// with the server's message in errorMessage.
        /// </summary>
        public static bool ColumnExists(DbConnection connection, string table, string column, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                string script = string.Format("SELECT {0} FROM {1}", column, table);
                command.CommandText = script;
                // No rows are read; opening the reader is enough to show that the column resolves.
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error checking existence of column {0} on table {1}. {2}", column, table, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        #endregion

        #region data functions

        /// <summary>
        /// Copies the distinct values of one source column into one target column across two
        /// connections, which may point at different databases. A value is inserted only when no
        /// target row already holds it, so a second run adds nothing new. The first failed insert
        /// stops the copy and returns false, and rows already inserted stay.
        /// </summary>
        public static bool CopyData(DbConnection connection1, string srcTable, string srcField, DbConnection connection2, string tgtTable, string tgtField, out string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection1.CreateCommand();
                string script = string.Format("SELECT DISTINCT {0} FROM {1}", srcField, srcTable);
                command.CommandText = script;
                dr = command.ExecuteReader();
                // An empty source skips the loop and still returns true.
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Values pass through ToString, so each one is inserted as text and a
                        // DBNull becomes an empty string. Quotes are doubled, so O'Brien appears
                        // as 'O''Brien' in the SQL.
                        string value = EscapeLiteral(dr[srcField].ToString());
                        // With tgtTable T, tgtField F and value A the script is INSERT INTO T(F)
                        // SELECT 'A' WHERE NOT EXISTS (SELECT 1 FROM T WHERE F = 'A'), so the
                        // server skips duplicates within the same statement.
                        script = string.Format("INSERT INTO {0}({1}) SELECT '{2}' WHERE NOT EXISTS (SELECT 1 FROM {0} WHERE {1} = '{2}')", tgtTable, tgtField, value);
                        int inserted = 0;
                        // Each row gets a fresh command, disposed in the inner finally, while the
                        // source reader stays open on connection1 for the whole loop.
                        DbCommand command2 = connection2.CreateCommand();
                        try
                        {
                            command2.CommandText = script;
                            command2.ExecuteNonQuery();
                            inserted++;
                        }
                        catch (Exception e)
                        {
                            errorMessage = string.Format("Error inserting data on {0}.{1} -> {2}.{3}. {4}, {5}, {6}", srcTable, srcField, tgtTable, tgtField, e.Message, inserted, connection1.DataSource);
                            // Returning from inside the loop still runs the outer finally, which
                            // closes the source reader.
                            return false;
                        }
                        finally
                        {
                            command2.Dispose();
                        }
                    }
                }
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error inserting data on {0}.{1} -> {2}.{3}. {4}, {5}", srcTable, srcField, tgtTable, tgtField, e.Message, connection1.DataSource);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        #endregion

        #region views

        /// <summary>
        /// Drops a view by name. Off Azure the drop is guarded by a lookup in
        /// INFORMATION_SCHEMA.VIEWS, so a missing view is not an error; on Azure the plain DROP
        /// VIEW runs. A failure fills errorMessage but still returns true, so callers can only
        /// detect it through a non-empty errorMessage.
        /// </summary>
        public static bool DropView(DbConnection connection, string view, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                string script = string.Empty;
                if (IsAzure(connection.ConnectionString))
                {
                    script = "DROP VIEW " + view;
                }
                else
                {
                    // The name is matched against TABLE_NAME only, with no schema filter, and a
                    // newline joins the IF and the DROP into one batch.
                    script = "IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS V WHERE V.TABLE_NAME = '" + view + "')" + Environment.NewLine + "DROP VIEW " + view;
                }

                command.CommandText = script;
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error dropping view {0}. {1}", view, e.Message);
                result = true;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Drops a stored procedure when INFORMATION_SCHEMA.ROUTINES lists it. On Azure it returns
        /// false at once, without touching the database, and leaves errorMessage empty. As in
        /// DropView, an execution error still returns true with errorMessage set.
        /// </summary>
        public static bool DropStoredProcedure(DbConnection connection, string sp, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                string script = string.Empty;

                if (IsAzure(connection.ConnectionString))
                {
                    return false;
                }
                else
                {
                    script = "IF EXISTS (SELECT SPECIFIC_NAME FROM INFORMATION_SCHEMA.ROUTINES R WHERE R.SPECIFIC_NAME = '" + sp + "')" + Environment.NewLine + "DROP PROCEDURE " + sp;
                }

                command.CommandText = script;
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error dropping stored procedure {0}. {1}", sp, e.Message);
                result = true;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        public static bool StoredProcedureExists(DbConnection connection, string sp, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                result = false;
                DbCommand command = connection.CreateCommand();
                string script = string.Empty;

                if (IsAzure(connection.ConnectionString))
                {
                    // On Azure this reports false even if the procedure exists.
                    return false;
                }
                else
                {
                    // The script returns one row only when the lookup matches, so a successful
                    // Read means the procedure exists and an empty result means it does not.
                    script = "IF EXISTS (SELECT SPECIFIC_NAME FROM INFORMATION_SCHEMA.ROUTINES R WHERE R.SPECIFIC_NAME = '" + sp + "') SELECT 1";
                    command.CommandText = script;
                    dr = command.ExecuteReader();
                    if (dr.Read())
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error executing stored procedure {0}. {1}", sp, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Treats a connection as Azure SQL when the Azure SQL host suffix appears anywhere in the
        /// connection string, ignoring case. A null connection string throws from IndexOf, which
        /// the callers' catch blocks turn into a failure.
        /// </summary>
        private static bool IsAzure(string connectionString)
        {
            bool result = connectionString.IndexOf("database.windows.net", StringComparison.OrdinalIgnoreCase) != -1;
            return result;
        }

        /// <summary>
        /// Replaces a view: drops it if INFORMATION_SCHEMA.VIEWS lists it, then runs viewSql, which
        /// must hold the complete CREATE VIEW statement. The Azure branch and the no-schema branch
        /// build the same script; only a non-blank schema adds the TABLE_SCHEMA filter and a
        /// schema-qualified DROP.
        /// </summary>
        public static bool AddView(DbConnection connection, string schema, string viewName, string viewSql, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                string script = string.Empty;

                bool isAzure = IsAzure(connection.ConnectionString);

                if (isAzure)
                {
                    // CREATE VIEW must start its own batch in T-SQL, so the definition runs
                    // through EXEC with its quotes doubled: CREATE VIEW v AS SELECT 'a' x becomes
                    // EXEC('CREATE VIEW v AS SELECT ''a'' x').
                    script = string.Format("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS V WHERE V.TABLE_NAME = '{0}') DROP VIEW {0}" + Environment.NewLine + "EXEC('{1}')", viewName, EscapeLiteral(viewSql));
                }
                else if (string.IsNullOrWhiteSpace(schema))
                {
                    script = string.Format("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS V WHERE V.TABLE_NAME = '{0}') DROP VIEW {0}" + Environment.NewLine + "EXEC('{1}')", viewName, EscapeLiteral(viewSql));
                }
                else
                {
                    script = string.Format("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS V WHERE V.TABLE_SCHEMA = '{0}' AND V.TABLE_NAME = '{1}') " +
                        "DROP VIEW {0}.{1}" + Environment.NewLine + "EXEC('{2}')", schema, viewName, EscapeLiteral(viewSql));
                }

                command.CommandText = script;
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                // The message carries the view name, the full definition and the server error on
                // separate lines.
                errorMessage = string.Format("Error executing script for {0}:" + Environment.NewLine + "{1}" + Environment.NewLine + "{2}", viewName, viewSql, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Runs spSql verbatim, so it must be a complete CREATE or ALTER PROCEDURE script, then
        /// grants EXECUTE on spName to spRole. Azure connections return false before anything runs.
        /// spName feeds only the grant and the error message, and schema is not read.
        /// </summary>
        public static bool AddOrUpdateStoredProcedure(DbConnection connection, string schema, string spName, string spSql, string spRole, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                DbCommand command = connection.CreateCommand();
                bool isAzure = IsAzure(connection.ConnectionString);
                string script = string.Empty;
                if (isAzure)
                {
                    return false;
                }
                script = spSql;
                command.CommandText = script;
                dr = command.ExecuteReader();
                // The reader is closed here, before GrantPermission sends its own command on the
                // same connection.
                dr.Close();
                // The grant does not affect the return value. GrantPermission resets errorMessage
                // and fills it only when the grant fails, so a failed grant shows up only there.
                GrantPermission(connection, spName, spRole, ref errorMessage);
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Error executing script {0}. {1}", spName, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        #endregion

        #region roles and permission

        /// <summary>
        /// Grants EXECUTE on the named object to a role. Off Windows it returns false with
        /// errorMessage left empty, which marks a skip rather than an error.
        /// </summary>
        public static bool GrantPermission(DbConnection connection, string sqlObject, string spRole, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                if (!IsWindows())
                {
                    return result = false;
                }

                DbCommand command = connection.CreateCommand();
                command.CommandText = string.Format("GRANT EXECUTE ON {0} TO {1}", sqlObject, spRole);
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Unable to grant permission on {0} to role {1}. Error message is {2}", sqlObject, spRole, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        public static bool CreateRole(DbConnection connection, string roleName, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                if (!IsWindows())
                {
                    return result = false;
                }

                DbCommand command = connection.CreateCommand();
                command.CommandText = "CREATE ROLE " + roleName;
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                int hr = e.HResult;
                // An exception whose HResult equals either listed code becomes a warning message
                // and counts as success. Any other code returns false with an error message.
                if (!(((hr == -2146232060) || (hr == -2147217900))))
                {
                    errorMessage = string.Format("ERROR CREATING ROLE {0}. Error message is {1}", roleName, e.Message);
                    result = false;
                }
                else
                {
                    errorMessage = string.Format("WARNING: CREATING ROLE {0}. User {1} already exists", roleName, "");
                    result = true;
                }
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Adds the role to the login named by the User ID entry of the connection string, through
        /// sp_addrolemember with both names quoted and escaped.
        /// </summary>
        public static bool AddRoleToCurrentUser(DbConnection connection, string roleName, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                if (!IsWindows())
                {
                    return result = false;
                }

                DbCommand command = connection.CreateCommand();
                // The OLE DB builder is used only to parse the connection string and read the User
                // ID key; the command itself still goes through the caller's connection.
                System.Data.OleDb.OleDbConnectionStringBuilder byConnection = new System.Data.OleDb.OleDbConnectionStringBuilder(connection.ConnectionString);
                string user = byConnection["User ID"].ToString();
                command.CommandText = string.Format("EXEC sp_addrolemember '{0}', '{1}'", EscapeLiteral(roleName), EscapeLiteral(user));
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("WARNING: ADDING ROLE {0} TO CURRENT USER. Error message is {1}", roleName, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        /// <summary>
        /// Works like AddRoleToCurrentUser, except that the member name comes from the caller
        /// instead of the connection string.
        /// </summary>
        public static bool AddRoleToUser(DbConnection connection, string user, string roleName, ref string errorMessage)
        {
            bool result = false;

            errorMessage = string.Empty;
            DbDataReader dr = null;
            try
            {
                if (!IsWindows())
                {
                    return result = false;
                }

                DbCommand command = connection.CreateCommand();
                command.CommandText = string.Format("EXEC sp_addrolemember '{0}', '{1}'", EscapeLiteral(roleName), EscapeLiteral(user));
                dr = command.ExecuteReader();
                result = true;
            }
            catch (Exception e)
            {
                errorMessage = string.Format("WARNING: ADDING ROLE {0} TO USER. Error message is {1}", roleName, e.Message);
                result = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return result;
        }

        #endregion

        #region auxiliar

        /// <summary>
        /// Serializes a DataTable to XML with each column as an attribute: columns Id and Name,
        /// dsName Root and elementName Row give &lt;Root&gt;&lt;Row Id="1" Name="x"
        /// /&gt;&lt;/Root&gt;. A null table or a blank dsName returns an empty string, and no
        /// schema is written.
        /// </summary>
        public static string ConvertDataTableToXML(DataTable dtBuildSQL, string dsName, string elementName)
        {
            string result = string.Empty;
            if (dtBuildSQL != null && !string.IsNullOrWhiteSpace(dsName))
            {
                DataSet data = new DataSet(dsName);
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                System.IO.StringWriter stringWriter = new System.IO.StringWriter(stringBuilder);

                // Merging adds the table to the new DataSet, with AddWithKey bringing its primary
                // key along. Tables[0] is that merged table, renamed below to elementName.
                data.Merge(dtBuildSQL, true, System.Data.MissingSchemaAction.AddWithKey);
                data.Tables[0].TableName = elementName;

                foreach (System.Data.DataColumn column in data.Tables[0].Columns)
                {
                    // Attribute mapping puts each column value on the row element instead of in a
                    // child element.
                    column.ColumnMapping = System.Data.MappingType.Attribute;
                }

                data.WriteXml(stringWriter, System.Data.XmlWriteMode.IgnoreSchema);
                result = stringBuilder.ToString();
            }
            return result;
        }

        /// <summary>
        /// Cuts the text after the first semicolon that lies outside single quotes, keeping the
        /// semicolon; text without such a semicolon comes back whole. For a='x;y'; DROP the quoted
        /// semicolon is skipped and the result is a='x;y';.
        /// </summary>
        public static string SafeSqlLiteral(string fieldValue)
        {
            try
            {
                char[] physicalQ = new char[] { '\'' };
                int numChar = 0;
                bool oddChar = false;
                string value = fieldValue;
                char c = '\0';

                for (int i = 0; i < value.Length; i++)
                {
                    c = value[i];
                    if (c == physicalQ[0])
                    {
                        // Each quote flips oddChar, so numChar is 1 inside a quoted run and 0
                        // after it. A doubled quote inside a literal flips twice and leaves the
                        // state unchanged.
                        oddChar = !oddChar;
                        if (oddChar)
                            numChar++;
                        else
                            numChar--;
                    }
                    if (c == ';')
                    {
                        if (numChar == 0)
                        {
                            return fieldValue.Substring(0, i + 1);
                        }
                    }
                }
            }
            catch
            {
            }
            // A null input throws on Length inside the try, is swallowed by the empty catch, and
            // comes back as null.
            return fieldValue;
        }

        /// <summary>
        /// Prepares a filter clause: optionally trims it with SafeSqlLiteral, then optionally
        /// rewrites quoted dates into the yyyy-MM-ddTHH:mm:ss.fffffff form through FixDateFormat.
        /// Null or blank filters come back as given.
        /// </summary>
        public static string ProcessFilter(string filter, bool safeLiteral, bool fixDateFormat, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(filter))
            {
                return filter;
            }
            else
            {
                string result = ((safeLiteral != false) ? SafeSqlLiteral(filter) : filter);
                if (fixDateFormat)
                {
                    try
                    {
                        string[] patterns = new string[] { @"\b\d{4}-\d{2}-\d{2}\b", @"\b\d{2}-\d{2}-\d{4}\b", "[0-9]{4}-[0-9]{2}-[0-9]{2}T[0-9]{2}:[0-9]{2}:[0-9]{2}.*", "[0-9]{4}-[0-9]{2}-[0-9]{2}T[0-9]{2}:[0-9]{2}:[0-9]{2}", "[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}-*", "[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}", "[0-9]{4}-[0-9]{2}-[0-9]{2}", @"\b[0-9]{2}-[0-9]{2}-[0-9]{4}\b", @"\b[0-9]{2}/[0-9]{2}/[0-9]{4}\b", "This month", "This week", "This year", "Today", "Tomorrow", "Yesterday", "All periods", "Next month", "Next week" };
                        // Splits an upper-cased copy at each separator string, matched as plain
                        // text, and drops empty pieces. The pieces are only searched for
                        // candidates; replacements are made in result itself.
                        string[] all = result.ToUpper().Split(patterns, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < all.Length; i++)
                        {
                            string token = all[i].Trim();
                            // Only pieces that begin with a quote are date candidates. All their
                            // quotes are stripped, and what remains must start with a digit.
                            if (token.StartsWith("'"))
                            {
                                string date = token.Replace("'", "");
                                if (!string.IsNullOrWhiteSpace(date) && char.IsDigit(date[0]))
                                {
                                    string newDate = string.Empty;
                                    if (FixDateFormat(date, ref newDate))
                                    {
                                        // Every occurrence of the old text in the filter is
                                        // replaced, not only the one in this piece;
                                        // '2020-01-02T10.20.30.1234567' becomes
                                        // '2020-01-02T10:20:30.1234567'.
                                        result = result.Replace(date, newDate);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure keeps the rewrites made so far and still returns result, with
                        // the error only in errorMessage.
                        errorMessage = string.Format("Error processing filter {0}. {1}", filter, e.Message);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Tries three spellings against the exact format: the date as given, then every dot but
        /// the last turned into a colon, then slashes also turned into dashes. It returns true only
        /// when a rewrite was needed and parses. A date already in the format returns false and
        /// leaves newDate untouched; after a later false, newDate may hold a partial rewrite.
        /// </summary>
        public static bool FixDateFormat(string date, ref string newDate)
        {
            string format = "yyyy-MM-ddTHH:mm:ss.fffffff";
            try
            {
                System.DateTime date_time = DateTime.ParseExact(date, format, System.Globalization.CultureInfo.InvariantCulture);
                return false;
            }
            catch
            {
            }

            int lastDot = date.LastIndexOf('.');
            // For 2020-01-02T10.20.30.1234567 the last dot stays as the fraction separator, giving
            // 2020-01-02T10:20:30.1234567. With no dot, or a dot only at index 0, the text is kept
            // as is.
            newDate = lastDot > 0 ? date.Substring(0, lastDot).Replace('.', ':') + date.Substring(lastDot) : date;
            try
            {
                System.DateTime date_time = DateTime.ParseExact(newDate, format, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
            }
            // 2020/01/02T10.20.30.1234567 fails the step above and parses here as
            // 2020-01-02T10:20:30.1234567.
            newDate = newDate.Replace('/', '-');
            try
            {
                System.DateTime date_time = DateTime.ParseExact(newDate, format, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// The role and permission methods check this before running, so off Windows they return
        /// false without touching the database; the OLE DB connection string builder they use is a
        /// Windows-only library.
        /// </summary>
        public static bool IsWindows()
        {
            return OperatingSystem.IsWindows();
        }

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a T-SQL string literal; null comes
        /// back as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
