/*
 * Hides the choice between the SqlClient, OleDb and Odbc ADO.NET providers behind one set of
 * static methods that return the base DbConnection, DbCommand, DbDataReader, DbDataAdapter and
 * DbCommandBuilder types. Two static fields, set by the Initialize methods, decide every later
 * call: the engine picks which provider class is built or cast to, and the syntax decides how
 * AddColumn writes its ALTER TABLE text. Objects made by one call are passed back into others and
 * cast to the engine's own type, so the engine should be set once, before any connection is
 * created, and not changed while those objects are in use. For the Sql engine each path first
 * removes any provider entry from the connection string, which SqlConnection would not accept. The
 * schema helpers build DDL text, run it on a connection the caller supplies and turn any exception
 * into a false result plus a message.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZallaTra
{
    /// <summary>
    /// A static class in all but name: it has no instance members, and all state sits in the two
    /// static fields below, shared by every caller in the process.
    /// </summary>
    public class ZallaTraFactory
    {

        /// <summary>
        /// Sets the engine directly; nothing is built or checked here, and the value only takes
        /// effect on the next factory call.
        /// </summary>
        public static void Initialize( DbEngine engine )
        {
            _engine = engine;
        }

        /// <summary>
        /// Picks the engine from a descriptive string rather than from the enum. A null string
        /// throws NullReferenceException at ToLower.
        /// </summary>
        public static void Initialize( string engine )
        {
            // Lowercasing makes the marker search case-insensitive. Two marker substrings are
            // tested in order, the first one found wins, and a string with neither falls through
            // to OleDb.
            engine = engine.ToLower();
            bool blnUsingSql = ( engine.IndexOf( "strodbc" ) != -1 );
            if( blnUsingSql )
            {
                _engine = DbEngine.Sql;
            }
            else
            {
                bool blnUsingOdbc = ( engine.IndexOf( "stroledb" ) != -1 );
                if( blnUsingOdbc )
                {
                    _engine = DbEngine.Odbc;
                }
                else
                {
                    _engine = DbEngine.OleDb;
                }
            }
        }

        /// <summary>
        /// Picks the SQL dialect used by AddColumn and CreateDataType. As with Initialize, a null
        /// argument throws at ToLower.
        /// </summary>
        public static void InitializeSyntax( string syntax )
        {
            syntax = syntax.ToLower();
            bool blnUsingSql = ( syntax.IndexOf( "strsql" ) != -1 );
            if( blnUsingSql )
            {
                _syntax = SqlSyntax.Sql;
            }
            else
            {
                bool blnUsingMsAccess = ( syntax.IndexOf( "strmsaccess" ) != -1 );
                if( blnUsingMsAccess )
                {
                    _syntax = SqlSyntax.MsAccess;
                }
                else
                {
                    // An unrecognised string selects Sql syntax, not the MsAccess value the field
                    // starts with, so any call to this method replaces that starting value.
                    _syntax = SqlSyntax.Sql;
                }
            }
        }

        /// <summary>
        /// Its values select the provider in every switch below; Odbc also acts as the default
        /// branch, so any value cast outside these three behaves like Odbc.
        /// </summary>
        public enum DbEngine
        {
            OleDb = 0,
            Sql = 1,
            Odbc = 2
        }

        public enum SqlSyntax
        {
            Sql = 0,
            MsAccess = 1
        }

        #region Methods

        /// <summary>
        /// The engine in effect if neither Initialize overload is called, so by default the OleDb
        /// branches run.
        /// </summary>
        static DbEngine _engine = DbEngine.OleDb;
        /// <summary>
        /// Starting dialect. It stays MsAccess until InitializeSyntax is called, and AddColumn's
        /// two-statement Access path is used until then.
        /// </summary>
        static SqlSyntax _syntax = SqlSyntax.MsAccess;
        /// <summary>
        /// Read-only view of the chosen dialect; it can only be changed through InitializeSyntax.
        /// </summary>
        public static SqlSyntax Syntax
        {
            get
            {
                return _syntax;
            }
        }

        /// <summary>
        /// Removes a "provider=" entry, matched without regard to case, together with the
        /// separator after it. For example, "Provider=X;Data Source=s" becomes "Data Source=s".
        /// SqlConnection does not accept a provider keyword, so the Sql paths pass strings through
        /// here first.
        /// </summary>
        public static string StripProviderFromConnectionString( string connectionString )
        {
            // The lookbehind only matches "provider=" at the very start or directly after a
            // semicolon, so an entry with a space before the keyword is left as it is. When the
            // entry is last, as in "Data Source=s;Provider=X", only the entry itself is removed
            // and the result is "Data Source=s;".
            string strServer = Regex.Replace( connectionString, @"(?<=^|;)provider=[^;]*(;|$)", "", RegexOptions.IgnoreCase );
            return strServer;
        }

        /// <summary>
        /// Rewrites the connection's own string in place. It runs only on a non-null, closed
        /// connection, because SqlConnection refuses a new ConnectionString while it is open. A
        /// null argument, which the "as" casts elsewhere produce for a connection of the wrong
        /// type, is silently skipped.
        /// </summary>
        public static void StripProviderFromSqlConnection( SqlConnection connection )
        {
            if( Object.ReferenceEquals( connection, null ) == false && connection.State == ConnectionState.Closed )
            {
                string strServer = StripProviderFromConnectionString( connection.ConnectionString );
                // The string is assigned only when the regex removed something, so a connection
                // with no provider entry is left as it is.
                bool blnChanged = ( strServer != connection.ConnectionString );
                if( blnChanged )
                {
                    connection.ConnectionString = strServer;
                }
            }
        }


        /// <summary>
        /// Returns null for OleDb when IsDbUtils.IsWindows() is false, so callers must handle a null
        /// connection.
        /// </summary>
        public static DbConnection CreateConnection( string connectionString )
        {
            // For Sql the provider entry is removed before construction, since the SqlConnection
            // constructor would throw on it. The OleDb branch depends on IsDbUtils.IsWindows, and
            // Odbc also covers any unexpected engine value.
            DbConnection connection = null;

            switch( _engine )
            {
                case DbEngine.Sql:
                    connectionString = StripProviderFromConnectionString( connectionString );
                    SqlConnection msSqlConnection = new SqlConnection( connectionString );
                    connection = msSqlConnection;
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        connection = null;
                    }
                    else
                    {
                        OleDbConnection oleDbConnection = new OleDbConnection( connectionString );
                        connection = oleDbConnection;
                    }
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcConnection odbcConnection = new OdbcConnection( connectionString );
                    connection = odbcConnection;
                    break;
            }
            return connection;
        }


        /// <summary>
        /// The connection must be of the engine's provider type. Each branch uses an "as" cast, so
        /// a mismatched connection becomes null and the following CreateCommand call throws
        /// NullReferenceException. On OleDb the method returns null when IsWindows is false.
        /// </summary>
        public static DbCommand CreateCommand( DbConnection connection )
        {
            DbCommand command = null;

            switch( _engine )
            {
                case DbEngine.Sql:
                    SqlConnection sqlConnection = connection as SqlConnection;
                    // The provider entry is stripped before the command is made. That works only
                    // while the connection is still closed, so connections the factory creates get
                    // fixed the first time they are used.
                    StripProviderFromSqlConnection( sqlConnection );
                    SqlCommand sqlCommand = sqlConnection.CreateCommand();
                    command = sqlCommand;
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        command = null;
                    }
                    else
                    {
                        OleDbConnection oleDbConnection = connection as OleDbConnection;
                        OleDbCommand oleDbCommand = oleDbConnection.CreateCommand();
                        command = oleDbCommand;
                    }
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcConnection odbcConnection = connection as OdbcConnection;
                    OdbcCommand odbcCommand = odbcConnection.CreateCommand();
                    command = odbcCommand;
                    break;
            }

            return command;
        }


        /// <summary>
        /// Opens the connection itself when it is closed, unlike ExecuteNonQuery and ExecuteScalar.
        /// With CommandBehavior.Default, closing the reader does not close the connection, so the
        /// caller still owns the connection and must close both.
        /// </summary>
        public static DbDataReader ExecuteReader( DbCommand command )
        {
            DbDataReader dataReader = null;

            switch( _engine )
            {
                case DbEngine.Sql:
                    SqlCommand sqlCommand = command as SqlCommand;
                    // The strip has to come before Open: once the connection is open its
                    // ConnectionString can no longer be replaced.
                    StripProviderFromSqlConnection( sqlCommand.Connection );
                    if( command.Connection.State == ConnectionState.Closed )
                    {
                        ( sqlCommand as SqlCommand ).Connection.Open();
                    }
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader(CommandBehavior.Default);
                    dataReader = sqlReader;
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        dataReader = null;
                    }
                    else
                    {
                        OleDbCommand oleDbCommand = command as OleDbCommand;
                        // The same open-if-closed rule as the Sql branch; a connection that is
                        // already open, or in some other state, is used as it is.
                        bool blnOpenConnection = ( oleDbCommand.Connection.State == ConnectionState.Closed );
                        if( blnOpenConnection )
                        {
                            oleDbCommand.Connection.Open();
                        }
                        OleDbDataReader oleDbReader = oleDbCommand.ExecuteReader(CommandBehavior.Default);
                        dataReader = oleDbReader;
                    }
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcCommand odbcCommand = command as OdbcCommand;
                    if( odbcCommand.Connection.State == ConnectionState.Closed )
                    {
                        ( odbcCommand as OdbcCommand ).Connection.Open();
                    }
                    // The Odbc branch calls the parameterless overload, which runs with default
                    // command behavior just like the other two branches.
                    OdbcDataReader odbcReader = odbcCommand.ExecuteReader();
                    dataReader = odbcReader;
                    break;
            }
            return dataReader;
        }


        /// <summary>
        /// Runs the command on a connection the caller has already opened; unlike ExecuteReader it
        /// does not open one. The result is the provider's affected-row count. For statements that
        /// change no rows the providers also return -1, so -1 alone does not tell that case apart
        /// from the OleDb branch being skipped.
        /// </summary>
        public static int ExecuteNonQuery( DbCommand command )
        {
            // -1 is also what comes back from the OleDb branch when IsWindows is false, because
            // that path breaks out before any command runs.
            int intResults = -1;
            switch( _engine )
            {
                case DbEngine.Sql:
                    SqlCommand sqlCommand = command as SqlCommand;
                    StripProviderFromSqlConnection( ( sqlCommand as SqlCommand ).Connection );
                    intResults = sqlCommand.ExecuteNonQuery();
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        intResults = -1;
                        break;
                    }
                    OleDbCommand oleDbCommand = command as OleDbCommand;
                    intResults = oleDbCommand.ExecuteNonQuery();
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcCommand odbcCommand = command as OdbcCommand;
                    intResults = odbcCommand.ExecuteNonQuery();
                    break;
            }
            return intResults;
        }

        /// <summary>
        /// Returns the first column of the first row. null can mean an empty result set or, on
        /// OleDb, that IsWindows was false; the connection must already be open.
        /// </summary>
        public static object ExecuteScalar( DbCommand command )
        {
            object objResults = null;

            switch( _engine )
            {
                case DbEngine.Sql:
                    SqlCommand sqlCommand = command as SqlCommand;
                    StripProviderFromSqlConnection( sqlCommand.Connection );
                    objResults = sqlCommand.ExecuteScalar();
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        objResults = null;
                    }
                    else
                    {
                        OleDbCommand oleDbCommand = command as OleDbCommand;
                        objResults = oleDbCommand.ExecuteScalar();
                    }
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcCommand odbcCommand = command as OdbcCommand;
                    objResults = odbcCommand.ExecuteScalar();
                    break;
            }
            return objResults;
        }

        /// <summary>
        /// Makes an empty adapter of the engine's type. The caller must attach the Select and other
        /// commands, which should come from CreateCommand so that their types match the adapter's.
        /// </summary>
        public static DbDataAdapter CreateDataAdapter()
        {
            DbEngine engine = _engine;
            DbDataAdapter da = null;
            switch( engine )
            {
                case DbEngine.Sql:
                    da = new SqlDataAdapter();
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        da = null;
                    }
                    else
                    {
                        OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter();
                        da = oleDbDataAdapter;
                    }
                    break;
                    
                case DbEngine.Odbc:
                default:
                    da = new OdbcDataAdapter();
                    break;
            }
            return da;
        }

        /// <summary>
        /// The adapter gets only a connection string and builds its own connection from it. For Sql
        /// the provider entry is stripped first, because SqlDataAdapter passes that string to a new
        /// SqlConnection.
        /// </summary>
        public static DbDataAdapter CreateDataAdapter( string command, string connectionString )
        {
            DbDataAdapter da = null;
            switch( _engine )
            {
                case DbEngine.Sql:
                    connectionString = StripProviderFromConnectionString( connectionString );
                    SqlDataAdapter sqlDataAdapter = new SqlDataAdapter( command, connectionString );
                    da = sqlDataAdapter;
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        da = null;
                    }
                    else
                    {
                        OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter( command, connectionString );
                        da = oleDbDataAdapter;
                    }
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter( command, connectionString );
                    da = odbcDataAdapter;
                    break;
            }
            return da;
        }


        /// <summary>
        /// Builds a command builder that derives the insert, update and delete commands from the
        /// adapter's SelectCommand. The adapter must match the engine: the Sql branch uses "as" and
        /// then reads SelectCommand, so a mismatch throws NullReferenceException, while the other
        /// two branches use direct casts that throw InvalidCastException.
        /// </summary>
        public static DbCommandBuilder CreateCommandBuilder( DbDataAdapter dataAdapter )
        {
            DbEngine engine = _engine;

            DbCommandBuilder builder = null;
            switch( engine )
            {
                case DbEngine.Sql:
                    SqlDataAdapter sqlDataAdapter = dataAdapter as SqlDataAdapter;
                    SqlCommand sqlCommand = sqlDataAdapter.SelectCommand;
                    // The stripping is guarded because an adapter may have no SelectCommand yet,
                    // or one without a connection, and the builder can still be created in that
                    // state.
                    SqlConnection connection = ( sqlCommand == null ) ? null : sqlCommand.Connection;
                    if( connection != null )
                    {
                        StripProviderFromSqlConnection( sqlDataAdapter.SelectCommand.Connection );
                    }
                    SqlCommandBuilder sqlBuilder = new SqlCommandBuilder( sqlDataAdapter );
                    builder = sqlBuilder;
                    break;

                case DbEngine.OleDb:
                    bool blnWinNT = IsDbUtils.IsWindows();
                    if( blnWinNT == false )
                    {
                        builder = null;
                    }
                    else
                    {
                        OleDbCommandBuilder oledbBuilder = new OleDbCommandBuilder( (OleDbDataAdapter)dataAdapter );
                        builder = oledbBuilder;
                    }
                    break;

                case DbEngine.Odbc:
                default:
                    OdbcCommandBuilder odbcBuilder = new OdbcCommandBuilder( (OdbcDataAdapter)dataAdapter );
                    builder = odbcBuilder;
                    break;
            }

            return builder;
        }

        #endregion Methods



        #region Schema Methods


        /// <summary>
        /// Maps a generic column type to Sql syntax. The input is lowercased, and any syntax other
        /// than Sql returns it unchanged in that lowercase form. The checks run in order and only
        /// the first keyword found is replaced. For example, "MEMO" becomes "memo" and then
        /// "Longtext", and "Double" becomes "float"; a type with no listed keyword, such as
        /// "TEXT(25)", comes back only lowercased as "text(25)".
        /// </summary>
        static string CreateDataType( SqlSyntax syntax, string type )
        {
            type = type.ToLower();
            if( syntax != SqlSyntax.Sql )
            {
                return type;
            }

            int intPosition = type.IndexOf( "memo" );
            if( intPosition != -1 )
            {
                type = type.Replace( "memo", "Longtext" );
            }
            else
            {
                intPosition = type.IndexOf( "double" );
                if( intPosition != -1 )
                {
                    type = type.Replace( "double", "float" );
                }
                else
                {
                    intPosition = type.IndexOf( "binary" );
                    if( intPosition != -1 )
                    {
                        type = type.Replace( "binary", " Image" );
                    }
                    else
                    {
                        intPosition = type.IndexOf( "clob" );
                        if( intPosition != -1 )
                        {
                            type = type.Replace( "clob", "Ntext" );
                        }
                        else
                        {
                            // This test matches only when " image" has a space before it; the
                            // replacement just restores the capital letter. A plain "image" with
                            // nothing before it, or any other type not listed, keeps its lowercase
                            // text.
                            intPosition = type.IndexOf( " image" );
                            if( intPosition != -1 )
                            {
                                type = type.Replace( " image", " Image" );
                            }
                            else
                            {
                                intPosition = type.IndexOf( "blob" );
                                if( intPosition != -1 )
                                {
                                    type = type.Replace( "blob", "Image" );
                                }
                            }
                        }
                    }
                }
            }
            return type;
        }

        /// <summary>
        /// Add a primary key(s)/index to the table
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="table">Name of table</param>
        /// <param name="columns">Name of columns to add</param>
        /// <returns>Returns true if successful</returns>
        public static bool AddPrimaryKeys( DbConnection connection, string table, string[] columns, out string errorMessage )
        {
            bool returnValue = false;

            StringBuilder strSQL;
            int intCount = 0;

            // The provider entry is stripped before the command is created so the command's
            // connection string has no provider entry; as in CreateCommand, this has effect only
            // while the connection is closed.
            bool isSqlEngine = _engine == DbEngine.Sql;
            if( isSqlEngine )
            {
                SqlConnection open_connection = connection as SqlConnection;
                StripProviderFromSqlConnection( open_connection );
            }

            // CreateCommand runs outside the try, so its exceptions, and the null it returns on
            // OleDb when IsWindows is false, are not turned into an error message: the first use
            // of the null command throws to the caller.
            DbCommand command = CreateCommand(connection);
            errorMessage = String.Empty;

            // Trace for table "T" and columns ["A","B"]: pass 0 appends "] ADD CONSTRAINT [PK_T_A]
            // PRIMARY KEY ( [A] )", pass 1 appends " , CONSTRAINT [PK_T_B] PRIMARY KEY ( [B]", and
            // the final " )" gives "Alter Table [T] ADD CONSTRAINT [PK_T_A] PRIMARY KEY ( [A] ) ,
            // CONSTRAINT [PK_T_B] PRIMARY KEY ( [B] )".
            strSQL = new StringBuilder( String.Concat("Alter Table [", table) );

            // A null array throws here, outside the try. An empty array skips the loop and leaves
            // "Alter Table [T )", and any error the database raises for that text comes back
            // through errorMessage.
            while( intCount < columns.Length )
            {
                if( intCount > 0 )
                {
                    strSQL.Append( " , CONSTRAINT " );
                }

                // One constraint per column; each but the last is closed here, the last by " )" below.
                strSQL.Append( String.Format( "{0}[PK_{1}_{2}] PRIMARY KEY ( [{2}]{3}", ( intCount == 0 ) ? "] ADD CONSTRAINT " : String.Empty,
                    table, columns[intCount], ( intCount < columns.Length - 1 ) ? " )" : String.Empty ) );

                intCount++;
            }
            strSQL.Append( " )" );
            command.CommandText = strSQL.ToString();

            // The statement runs through DbCommand.ExecuteNonQuery directly, not through the
            // factory method, so the caller must open the connection beforehand.
            try
            {
                command.ExecuteNonQuery();
                returnValue = true;
            }
            catch( Exception ex )
            {
                errorMessage = ex.Message;
            }
            return returnValue;
        }

        /// <summary>
        /// Adds the column with no constraint, passing an empty string so that the constraint step
        /// in the full overload is skipped.
        /// </summary>
        public static bool AddColumn( DbConnection connection, string table, string column, string type, string defaultValue, out string errorMessage )
        {
            bool returnValue = false;
            returnValue = ZallaTraFactory.AddColumn(connection, table, column, type, defaultValue, string.Empty, out errorMessage);
            return returnValue;
        }
        /// <summary>
        /// Passes allowNull as false, so with Sql syntax a non-blank default is written into the
        /// ADD COLUMN statement.
        /// </summary>
        public static bool AddColumn( DbConnection connection, string table, string column, string type, string defaultValue, string constraint, out string errorMessage )
        {
            bool returnValue = false;
            returnValue = ZallaTraFactory.AddColumn(connection, table, column, type, defaultValue, constraint, false, out errorMessage);
            return returnValue;
        }

        /// <summary>
        /// Add a field to a table
        /// </summary>
        /// <param name="table">Name of table</param>
        /// <param name="column">Name of column</param>
        /// <param name="type">Type of column</param>
        /// <param name="defaultValue">Default value for all rows</param>
        /// <param name="constraint">Constraint for column</param>
        /// <returns>Returns true if successful</returns>
        public static bool AddColumn( DbConnection connection, string table, string column, string type, string defaultValue, string constraint, bool allowNull, out string errorMessage )
        {
            // Adds one column with one or two statements run on the caller's open connection. The
            // whole body sits inside the try, so every failure, including a null or mismatched
            // connection, returns false with the message and the last SQL text in errorMessage.
            bool returnValue = false;

            DbDataReader cur_dataReader = null;
            string strSQL = string.Empty;
            errorMessage = string.Empty;

            try
            {
                if( _engine == DbEngine.Sql )
                {
                    SqlConnection open_connection = connection as SqlConnection;
                    StripProviderFromSqlConnection( open_connection );
                }

                // Every statement goes through this one command object; only its CommandText is
                // replaced between the two executions.
                DbCommand command = CreateCommand(connection);
                
                SqlSyntax syntax = _syntax;
                
                // With Sql syntax the type is converted, and a DEFAULT with defaultValue follows
                // it, but only when allowNull is false and defaultValue is not blank. Access
                // syntax adds the column first and sets the default in a second statement below.
                if( syntax == SqlSyntax.Sql )
                {
                    // Only the Sql path maps the type, so with Access syntax the type text is used
                    // exactly as given, with its case unchanged.
                    type = ZallaTraFactory.CreateDataType(_syntax, type);

                    // ALTER TABLE SYSTEM ADD COLUMN MYTEXT TEXT ( 25 )
                    if( String.IsNullOrWhiteSpace( defaultValue ) || ( allowNull == true ) )
                    {
                        // Trace with Sql syntax, table "T", column "C", type "Double", default "0"
                        // and allowNull false: the type becomes "float" and the text is "ALTER
                        // TABLE [T] ADD COLUMN [C] float DEFAULT 0". With allowNull true the
                        // DEFAULT part is dropped.
                        strSQL = string.Format( "ALTER TABLE [{0}] ADD COLUMN [{1}] {2}", table, column, type );
                    }
                    else
                    {
                        strSQL = string.Format( "ALTER TABLE [{0}] ADD COLUMN [{1}] {2} DEFAULT {3}", table, column, type, defaultValue );
                    }
                }
                else
                {
                    // With Access syntax the same input gives "ALTER TABLE [T] ADD COLUMN [C]
                    // Double", and allowNull has no effect on this path.
                    strSQL = string.Format( "ALTER TABLE [{0}] ADD COLUMN [{1}] {2}", table, column, type );
                }

                // The constraint, when one is given, follows the column definition.
                if( !String.IsNullOrWhiteSpace( constraint ) )
                {
                    strSQL = string.Format( "{0} {1}", strSQL, constraint );
                }

                command.CommandText = strSQL;
                try
                {
                    // ExecuteReader is used for DDL and its reader is closed in finally. An open
                    // reader would block further commands on the same connection, including the
                    // second statement below.
                    cur_dataReader = command.ExecuteReader();
                }
                finally
                {
                    if( cur_dataReader != null )
                    {
                        cur_dataReader.Close();
                    }
                }

                // This test reads _syntax again, which equals the local syntax copy unless
                // InitializeSyntax runs in between. If this second statement fails, the method
                // returns false even though the first statement has already added the column.
                if( ( _syntax == SqlSyntax.MsAccess ) && !String.IsNullOrWhiteSpace( defaultValue ) )
                {
                    // ALTER TABLE SYSTEM ALTER COLUMN MyText DEFAULT 'myval'
                    strSQL = string.Format( "ALTER TABLE [{0}] ALTER COLUMN [{1}] DEFAULT {2}", table, column, defaultValue );
                    command.CommandText = strSQL;

                    try
                    {
                        cur_dataReader = command.ExecuteReader();
                    }
                    finally
                    {
                        if( cur_dataReader != null )
                        {
                            cur_dataReader.Close();
                        }
                    }
                }
                returnValue = true;
            }
            catch( Exception ex )
            {
                // The SQL text is added after the message; if the failure comes from the second
                // statement, it is that statement's text that is shown.
                errorMessage = string.Format( "{0} ({1})", ex.Message, strSQL );
                returnValue = false;
            }
            return returnValue;
        }


        /// <summary>
        /// Truncate a given table
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="tableName">Name of table</param>
        /// <returns>Returns true if successful</returns>
        public static bool TruncateTable( DbConnection connection, string tableName, out string errorMessage )
        {
            bool returnValue = false;

            // As in AddPrimaryKeys, the provider entry is stripped while the connection may still
            // be closed, before the command is created.
            bool isSqlEngine = _engine == DbEngine.Sql;
            if( isSqlEngine == true )
            {
                SqlConnection open_connection = connection as SqlConnection;
                StripProviderFromSqlConnection( open_connection );
            }

            // A failure to create the command is outside the try and reaches the caller as an
            // exception rather than as false.
            DbCommand command = CreateCommand(connection);

            // The name is joined in as given, without the brackets the other helpers add, so a
            // name that needs quoting must already carry it. The caller must have the connection
            // open, since the statement goes straight to DbCommand.ExecuteNonQuery.
            command.CommandText = String.Concat("Truncate Table ", tableName);

            errorMessage = String.Empty;
            try
            {
                command.ExecuteNonQuery();
                returnValue = true;
            }
            catch( Exception ex )
            {
                errorMessage = ex.Message;
            }
            return returnValue;
        }

        #endregion Schema Methods


    }
}
