using System;

namespace DorveTo {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class qlmFloatingDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class DbInfoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event DbInfoRowChangeEventHandler DbInfoRowChanging {
                add {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowChangingHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler combined = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Combine(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowChangingHandler, combined, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
                remove {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowChangingHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler reduced = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Remove(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowChangingHandler, reduced, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event DbInfoRowChangeEventHandler DbInfoRowChanged {
                add {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowChangedHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler combined = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Combine(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowChangedHandler, combined, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
                remove {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowChangedHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler reduced = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Remove(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowChangedHandler, reduced, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event DbInfoRowChangeEventHandler DbInfoRowDeleting {
                add {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowDeletingHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler combined = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Combine(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowDeletingHandler, combined, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
                remove {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowDeletingHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler reduced = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Remove(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowDeletingHandler, reduced, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event DbInfoRowChangeEventHandler DbInfoRowDeleted {
                add {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowDeletedHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler combined = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Combine(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowDeletedHandler, combined, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
                remove {
                    DbInfoRowChangeEventHandler current = this.dbInfoRowDeletedHandler;
                    DbInfoRowChangeEventHandler previous;
                    do {
                        previous = current;
                        DbInfoRowChangeEventHandler reduced = ((DbInfoRowChangeEventHandler)(global::System.Delegate.Remove(previous, value)));
                        current = global::System.Threading.Interlocked.CompareExchange(ref this.dbInfoRowDeletedHandler, reduced, previous);
                    } while (((object)(current)) != ((object)(previous)));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddDbInfoRow(DbInfoRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public DbInfoRow AddDbInfoRow(int ID, string DbVersion, System.DateTime LastDbUpdate, string ActivationKey, string ComputerKey, string ComputerID, string DbPath, string UserData1, int MajorVersion, int MinorVersion) {
                DbInfoRow rowDbInfoRow;
                rowDbInfoRow = ((DbInfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ID,
                        DbVersion,
                        LastDbUpdate,
                        ActivationKey,
                        ComputerKey,
                        ComputerID,
                        DbPath,
                        UserData1,
                        MajorVersion,
                        MinorVersion};
                rowDbInfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowDbInfoRow);
                return rowDbInfoRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public DbInfoRow FindByID(int ID) {
                return ((DbInfoRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
        }
    }
}

namespace DorveTo {
    // The data set's other parts, written for QlmFloatingLicenseMgrDb (the generated ones are not in
    // the sources): the DbInfo and ActivationLog tables, their rows and their OLE DB table adapters.
    // Table and column names are hidden strings (see StringResolver): a column that the manager reads
    // by a hidden name carries that token, the others are named after their property.
    public partial class qlmFloatingDataSet {

        public delegate void DbInfoRowChangeEventHandler(object sender, DbInfoRowChangeEvent e);

        public class DbInfoRowChangeEvent : global::System.EventArgs {
            public DbInfoRowChangeEvent(DbInfoRow row, global::System.Data.DataRowAction action) {
                Row = row;
                Action = action;
            }

            public DbInfoRow Row { get; }

            public global::System.Data.DataRowAction Action { get; }
        }

        public partial class DbInfoDataTable {
            private DbInfoRowChangeEventHandler dbInfoRowChangedHandler;
            private DbInfoRowChangeEventHandler dbInfoRowChangingHandler;
            private DbInfoRowChangeEventHandler dbInfoRowDeletedHandler;
            private DbInfoRowChangeEventHandler dbInfoRowDeletingHandler;

            public DbInfoDataTable() : base(StringResolver.hof(64885)) {
                global::System.Data.DataColumn id = Columns.Add("ID", typeof(int));
                Columns.Add("DbVersion", typeof(string));
                Columns.Add("LastDbUpdate", typeof(global::System.DateTime));
                Columns.Add(StringResolver.hof(2842), typeof(string));
                Columns.Add(StringResolver.hof(3148), typeof(string));
                Columns.Add(StringResolver.hof(2878), typeof(string));
                Columns.Add(StringResolver.hof(3111), typeof(string));
                Columns.Add("UserData1", typeof(string));
                Columns.Add(StringResolver.hof(3183), typeof(int));
                Columns.Add(StringResolver.hof(3122), typeof(int));
                PrimaryKey = new[] { id };
            }

            public int Count => Rows.Count;

            protected override global::System.Type GetRowType() => typeof(DbInfoRow);

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new DbInfoRow(builder);
        }

        public class DbInfoRow : global::System.Data.DataRow {
            internal DbInfoRow(global::System.Data.DataRowBuilder builder) : base(builder) {
            }

            public string UserData1 => (string)this[7];

            public bool IsUserData1Null() => IsNull(7);

            public bool IsMajorVersionNull() => IsNull(8);

            public bool IsMinorVersionNull() => IsNull(9);
        }

        public class ActivationLogDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            public ActivationLogDataTable() : base(StringResolver.hof(62978)) {
                global::System.Data.DataColumn id = Columns.Add("ID", typeof(int));
                id.AutoIncrement = true;
                Columns.Add("ComputerName", typeof(string));
                Columns.Add(StringResolver.hof(12180), typeof(string));
                Columns.Add(StringResolver.hof(10292), typeof(global::System.DateTime));
                Columns.Add("LastValidatedDate", typeof(global::System.DateTime));
                Columns.Add("ValidatedNumber", typeof(int));
                Columns.Add("UserData1", typeof(string));
                Columns.Add(StringResolver.hof(12166), typeof(bool));
                Columns.Add(StringResolver.hof(12116), typeof(global::System.DateTime));
                Columns.Add(StringResolver.hof(11858), typeof(int));
                PrimaryKey = new[] { id };
            }

            public int Count => Rows.Count;

            public virtual global::System.Collections.IEnumerator GetEnumerator() => Rows.GetEnumerator();

            protected override global::System.Type GetRowType() => typeof(ActivationLogRow);

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) => new ActivationLogRow(builder);
        }

        public class ActivationLogRow : global::System.Data.DataRow {
            internal ActivationLogRow(global::System.Data.DataRowBuilder builder) : base(builder) {
            }

            public string ComputerName => (string)this[1];
            public string NodeName => (string)this[2];
            public global::System.DateTime ActivationDate => (global::System.DateTime)this[3];
            public string UserData1 => (string)this[6];
            public bool Offline => (bool)this[7];
            public global::System.DateTime OfflineDate => (global::System.DateTime)this[8];
            public int OfflineDuration => (int)this[9];

            public bool IsComputerNameNull() => IsNull(1);
            public bool IsActivationDateNull() => IsNull(3);
            public bool IsUserData1Null() => IsNull(6);
            public bool IsOfflineNull() => IsNull(7);
            public bool IsOfflineDateNull() => IsNull(8);
            public bool IsOfflineDurationNull() => IsNull(9);
        }
    }
}

namespace DorveTo.qlmFloatingDataSetTableAdapters {
    using System.Data;
    using System.Data.OleDb;

    /// <summary>
    /// The commands of the table adapters: SQL over the tables' own names, values as parameters.
    /// </summary>
    public abstract class QlmFloatingTableAdapter : global::System.ComponentModel.Component {
        public OleDbConnection Connection { get; set; }

        protected abstract DataTable Table { get; }

        /// <summary>The table's name and its columns' names, in brackets, for {0}, {1}, {2} ...</summary>
        protected string Sql(string format) {
            var names = new object[Table.Columns.Count + 1];
            names[0] = "[" + Table.TableName + "]";
            for (int i = 0; i < Table.Columns.Count; i++)
                names[i + 1] = "[" + Table.Columns[i].ColumnName + "]";
            return string.Format(format, names);
        }

        private OleDbCommand Command(string format, object[] values) {
            var command = new OleDbCommand(Sql(format), Connection);
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value ?? global::System.DBNull.Value);
            return command;
        }

        private T Run<T>(global::System.Func<OleDbCommand, T> run, string format, object[] values) {
            bool wasOpen = Connection.State == ConnectionState.Open;
            if (!wasOpen)
                Connection.Open();
            try {
                using (OleDbCommand command = Command(format, values))
                    return run(command);
            }
            finally {
                if (!wasOpen)
                    Connection.Close();
            }
        }

        protected int Execute(string format, params object[] values) => Run(c => c.ExecuteNonQuery(), format, values);

        protected object Scalar(string format, params object[] values) => Run(c => c.ExecuteScalar(), format, values);

        protected T Fill<T>(T table, string format, params object[] values) where T : DataTable {
            using (OleDbCommand command = Command(format, values))
            using (var adapter = new OleDbDataAdapter(command))
                adapter.Fill(table);
            return table;
        }
    }

    public class DbInfoTableAdapter : QlmFloatingTableAdapter {
        protected override DataTable Table { get; } = new qlmFloatingDataSet.DbInfoDataTable();

        public qlmFloatingDataSet.DbInfoDataTable GetData() => Fill(new qlmFloatingDataSet.DbInfoDataTable(), "SELECT * FROM {0}");

        public int? ScalarQueryCount() => global::System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM {0}"));

        public int Insert(int ID, string DbVersion, global::System.DateTime LastDbUpdate, string ActivationKey, string ComputerKey, string ComputerID, string DbPath, int MajorVersion, int MinorVersion) =>
            Execute("INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {9}, {10}) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)",
                ID, DbVersion, LastDbUpdate, ActivationKey, ComputerKey, ComputerID, DbPath, MajorVersion, MinorVersion);

        public int UpdateLicense(string ActivationKey, string ComputerKey, string ComputerID, int MajorVersion, int MinorVersion) =>
            Execute("UPDATE {0} SET {4} = ?, {5} = ?, {6} = ?, {9} = ?, {10} = ?", ActivationKey, ComputerKey, ComputerID, MajorVersion, MinorVersion);

        public int UpdateDbPath(string DbPath) => Execute("UPDATE {0} SET {7} = ?", DbPath);

        public int UpdateUserData1(string UserData1, global::System.DateTime LastDbUpdate) => Execute("UPDATE {0} SET {8} = ?, {3} = ?", UserData1, LastDbUpdate);
    }

    public class ActivationLogTableAdapter : QlmFloatingTableAdapter {
        protected override DataTable Table { get; } = new qlmFloatingDataSet.ActivationLogDataTable();

        public qlmFloatingDataSet.ActivationLogDataTable GetData() => Fill(new qlmFloatingDataSet.ActivationLogDataTable(), "SELECT * FROM {0}");

        public qlmFloatingDataSet.ActivationLogDataTable GetDataByNodeName(string NodeName) =>
            Fill(new qlmFloatingDataSet.ActivationLogDataTable(), "SELECT * FROM {0} WHERE {3} = ?", NodeName);

        public object ScalarQuery() => Scalar("SELECT COUNT(*) FROM {0}");

        public int Insert(string ComputerName, string NodeName, global::System.DateTime ActivationDate, global::System.DateTime LastValidatedDate, int ValidatedNumber, string UserData1, bool Offline, global::System.DateTime OfflineDate) =>
            Execute("INSERT INTO {0} ({2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                ComputerName, NodeName, ActivationDate, LastValidatedDate, ValidatedNumber, UserData1, Offline, OfflineDate);

        public int UpdateActivation(global::System.DateTime ActivationDate, bool Offline, global::System.DateTime OfflineDate, int OfflineDuration, string NodeName) =>
            Execute("UPDATE {0} SET {4} = ?, {8} = ?, {9} = ?, {10} = ? WHERE {3} = ?", ActivationDate, Offline, OfflineDate, OfflineDuration, NodeName);

        public int UpdateOffline(bool Offline, global::System.DateTime OfflineDate, int OfflineDuration, string NodeName) =>
            Execute("UPDATE {0} SET {8} = ?, {9} = ?, {10} = ? WHERE {3} = ?", Offline, OfflineDate, OfflineDuration, NodeName);

        public int UpdateUserData1(string UserData1, string NodeName) => Execute("UPDATE {0} SET {7} = ? WHERE {3} = ?", UserData1, NodeName);

        public int DeleteByNodeName(string NodeName) => Execute("DELETE FROM {0} WHERE {3} = ?", NodeName);
    }
}

#pragma warning restore 1591
