/*
 * Shows floating license records in a DevExpress grid on a ribbon form and lets the user release
 * the selected ones. The constructor copies command-line options into Properties.Settings.Default.
 * The Load handler applies skin, title and icon, then calls OpenLicenseDatabase, which builds a
 * license manager for _floatingDbType. When the database opens, ReloadLicenseTableData binds the
 * manager's XML license list to the grid. The release button walks the selected rows, compares
 * each row's timeout with its last access time, resets and kills each eligible license, and
 * reloads the grid. _floatingLicenseMgr, _databaseOpened and _updateSeq carry state between these
 * paths.
 */
#region Using directives

using DevExpress.Data;
using DevExpress.LookAndFeel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using DorveTo;

#endregion

namespace MelreRen
{
    /// <summary>
    /// The column lookups in the cell helpers take field names from StringTable, so a changed table
    /// entry changes which grid column is read.
    /// </summary>
    public class LicenseViewer : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        // UI & display formatting constants
        protected const string DATE_FORMAT = @"yyyy/MM/dd hh:mm:ss.fff tt";

        /// <summary>
        /// Standard .NET "G" format: short date plus long time in the current culture.
        /// </summary>
        protected const string DISPLAY_DATE_FORMAT = @"G";

        // Command line
        private string[] commandLineArgs;

        // Floating License management
        IQlmFloatingLicenseMgr _floatingLicenseMgr;

        /// <summary>
        /// Set in OnLoadRequest from a default DateTime, so it holds the DateTime type.
        /// </summary>
        Type _selectedAssemblyType;

        string _databaseConnectionString = string.Empty;

        /// <summary>
        /// Set by each OpenLicenseDatabase attempt that reaches the helper's open call;
        /// ReloadLicenseTableData does nothing while this is false.
        /// </summary>
        bool _databaseOpened;

        /// <summary>
        /// Picks the manager class in OpenLicenseDatabase: DbXml builds QlmFLicMgrCLWrapper and any
        /// other value builds QlmFLicMgrDBWrapper. ReloadLicenseTableData also runs its per-row
        /// column pass only for DbXml. The constructor replaces this default with the setting, and
        /// OnShowOptions replaces it with the dialog's choice.
        /// </summary>
        FloatingDbType _floatingDbType = FloatingDbType.DbXml;

        /// <summary>
        /// Holds -1 until GetUpdateSequence fills it; the value is appended to the second column's
        /// footer text.
        /// </summary>
        int _updateSeq = -1;

        #region Ctor

        /// <summary>
        /// Options found here are written into Properties.Settings.Default without Save, and
        /// OpenLicenseDatabase reads them later. The same index variable is passed by ref to every
        /// option lookup.
        /// </summary>
        public LicenseViewer(string[] _args)
        {
            commandLineArgs = _args;

            // Builds the controls before any option handling, so the grid and the Load handler
            // already exist when the constructor returns.
            InitializeComponent();

            int index = 0;

            string optionName = QlmCommandLineOptionHelper.GetCommandLineOption(commandLineArgs, StringTable.GetErrorMessage(31641), ref index);

            if (!string.IsNullOrWhiteSpace(optionName))
            {
                Properties.Settings.Default.NetInstance = optionName;
            }
            else
            {
                // A second option name is tried only when the first gives nothing, so the first
                // name wins when both are present.
                optionName = QlmCommandLineOptionHelper.GetCommandLineOption(commandLineArgs, StringTable.GetErrorMessage(26702), ref index);

                if (!string.IsNullOrWhiteSpace(optionName))
                {
                    Properties.Settings.Default.NetInstance = optionName;
                }
            }

            string dbTypeString = QlmCommandLineOptionHelper.GetCommandLineOption(commandLineArgs, StringTable.GetErrorMessage(26722), ref index);

            if (!string.IsNullOrWhiteSpace(dbTypeString))
            {
                // Enum.Parse accepts a member name or a numeric string and is case-sensitive here.
                // An unknown name throws ArgumentException, and nothing in the constructor catches
                // it.
                Properties.Settings.Default.FloatingDbType = (int)Enum.Parse(typeof(FloatingDbType), dbTypeString);
            }

            // Read back from the settings so a stored type still applies when the option is
            // absent.
            _floatingDbType = (FloatingDbType)Properties.Settings.Default.FloatingDbType;

            string dbName = QlmCommandLineOptionHelper.GetCommandLineOption(commandLineArgs, StringTable.GetErrorMessage(26650), ref index);

            if (!string.IsNullOrWhiteSpace(dbName))
            {
                Properties.Settings.Default.FloatingDbName = dbName;
            }
            else
            {
                // Same fallback as the instance option: the second name is consulted only when the
                // first is blank.
                dbName = QlmCommandLineOptionHelper.GetCommandLineOption(commandLineArgs, StringTable.GetErrorMessage(26666), ref index);

                if (!string.IsNullOrWhiteSpace(dbName))
                {
                    Properties.Settings.Default.FloatingDbName = dbName;
                }
            }

            string connectionString = QlmCommandLineOptionHelper.GetCommandLineOption(commandLineArgs, StringTable.GetErrorMessage(28521), ref index);

            if (!string.IsNullOrWhiteSpace(connectionString))
            {
                Properties.Settings.Default.FloatingDbConnectionString = connectionString;

                // A connection string given on the command line wins, and returning here skips the
                // registry lookup below.
                return;
            }

            // Otherwise a non-blank value from QlmSharedRegistry for the current database type
            // becomes the connection string setting, and a blank value leaves the setting as it
            // was.
            string connectionStringFile = QlmSharedRegistry.GetFloatingDbConnectionStringFileForDbType(_floatingDbType);

            if (!string.IsNullOrWhiteSpace(connectionStringFile))
            {
                Properties.Settings.Default.FloatingDbConnectionString = connectionStringFile;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns true only when a manager exists, the ping succeeds, and the server clock is more
        /// than one second ahead of the local clock. For example, a server time of 10:00:03 against
        /// a local time of 10:00:01 gives 2 seconds and a formatted message. A server clock behind
        /// the local one gives a negative offset and returns false. Any exception also returns
        /// false with an empty message.
        /// </summary>
        bool HasServerTimeOffset(out string errorMessage)
        {
            string serverInfo = string.Empty;
            DateTime serverTime = default(DateTime);

            errorMessage = string.Empty;

            try
            {
                if (_floatingLicenseMgr != null)
                {
                    if (new QLM.Internal.LicenseCheck().Ping(100, out serverInfo, out serverTime))
                    {
                        TimeSpan offset = serverTime - DateTime.Now;

                        if (offset.TotalSeconds > 1d)
                        {
                            errorMessage = string.Format(StringTable.GetErrorMessage(28172), offset.TotalSeconds);

                            return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        #endregion

        #region Event handlers

        private void OnShowLicenseRequest(object sender, ItemClickEventArgs e)
        {
            string errorMessage;

            int[] selectedRows;

            List<DetailRowInfo> selectedDetailsRows;

            // With favorParent true, a selected detail row makes TryGetSelectedRows select its
            // master row instead, so this loop only handles master row indices.
            if (!TryGetSelectedRows(viewFavorisParJour, true, out selectedRows, out selectedDetailsRows))
            {
                MessageBox.Show(this, StringTable.GetErrorMessage(28010), StringTable.GetErrorMessage(27931), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            // One offset check blocks the whole batch, because the elapsed-time check below uses
            // the local UTC clock.
            if (HasServerTimeOffset(out errorMessage))
            {
                MessageBox.Show(this, errorMessage, StringTable.GetErrorMessage(27931), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            string releasedLicensesList = string.Empty;

            for (int licenseViewerIndex = 0; licenseViewerIndex < selectedRows.Length; licenseViewerIndex++)
            {
                try
                {
                    int rowIndex = selectedRows[licenseViewerIndex];

                    int remainingSeconds;

                    // The cast throws when the row is not a DataRowView, and the catch below then
                    // skips that row without a message.
                    _ = (DataRowView)viewFavorisParJour.GetRow(rowIndex);

                    string id = GetCellText(viewFavorisParJour, rowIndex, StringTable.GetErrorMessage(27943));

                    bool canRelease = true;

                    remainingSeconds = 0;

                    // Only rows whose flag cell is true are held back for a timeout check. A
                    // false, missing or unconvertible flag leaves the row releasable.
                    if (GetCellBool(viewFavorisParJour, rowIndex, StringTable.GetErrorMessage(27927), false))
                    {
                        canRelease = false;

                        string lastAccessTime = GetCellText(viewFavorisParJour, rowIndex, StringTable.GetErrorMessage(25470));

                        if (!string.IsNullOrWhiteSpace(lastAccessTime))
                        {
                            // A last access value that does not match the table pattern throws
                            // here, and the row is skipped silently.
                            DateTime lastAccess = DateTime.ParseExact(lastAccessTime, StringTable.GetErrorMessage(25293), CultureInfo.InvariantCulture);

                            int defaultTimeout = _floatingLicenseMgr.QlmLicenseServerInfos.LicenseTimeout;

                            // A -1 cell, a missing cell or a non-numeric cell all fall back to the
                            // server's LicenseTimeout.
                            int timeout = GetCellInt(viewFavorisParJour, rowIndex, StringTable.GetErrorMessage(25328), defaultTimeout);

                            if (timeout == -1)
                            {
                                timeout = defaultTimeout;
                            }

                            // Example: a timeout of 300 with 120 seconds elapsed gives
                            // remainingSeconds 180, so the row is held. Once 300 or more seconds
                            // have passed, the result is 0 or less and the row is released.
                            TimeSpan elapsed = DateTime.UtcNow - lastAccess;

                            remainingSeconds = timeout - (int)elapsed.TotalSeconds;

                            canRelease = remainingSeconds <= 0;
                        }
                    }

                    if (!canRelease)
                    {
                        string message = string.Empty;

                        // A value above 1 selects one message. A value of 1 or less selects the
                        // other, including 0 when the last access cell is blank and the row stays
                        // held.
                        if (remainingSeconds > 1)
                        {
                            message = string.Format(StringTable.GetErrorMessage(23845), id, remainingSeconds);
                        }
                        else
                        {
                            message = string.Format(StringTable.GetErrorMessage(23630), id, remainingSeconds);
                        }

                        MessageBox.Show(this, message, StringTable.GetErrorMessage(27931), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                        continue;
                    }

                    // ResetLicense runs before KillLicense for each id. Only a successful kill
                    // adds the id to the summary, and a failed kill shows the error text the
                    // helper returned.
                    QlmFloatingLicenseMgrHelper.ResetLicense(_floatingLicenseMgr, id);

                    if (QlmFloatingLicenseMgrHelper.KillLicense(_floatingLicenseMgr, id, ref errorMessage))
                    {
                        // Ids are joined with a separator taken from StringTable, and the summary
                        // is built only from ids that were actually released.
                        releasedLicensesList = releasedLicensesList + id + StringTable.GetErrorMessage(23587);
                    }
                    else
                    {
                        MessageBox.Show(this, string.Format(StringTable.GetErrorMessage(21456), id, errorMessage), StringTable.GetErrorMessage(27931), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                catch (Exception)
                {
                }
            }

            // One summary box lists every released id. The grid is reloaded even when nothing was
            // released.
            if (!string.IsNullOrWhiteSpace(releasedLicensesList))
            {
                MessageBox.Show(this, string.Format(StringTable.GetErrorMessage(9430), releasedLicensesList), StringTable.GetErrorMessage(27931), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }

            ReloadLicenseTableData();
        }

        private void OnLoadRequest(object sender, EventArgs e)
        {
            DateTime startStopWatch = default(DateTime);

            try
            {
                // An invalid saved skin name is ignored, and the skin set in InitializeComponent
                // stays.
                defaultLookAndFeel1.LookAndFeel.SkinName = Properties.Settings.Default.SkinName;
            }
            catch {}

            // Turns a plain SecureConnectionString setting into encrypted form once; see
            // EncryptConnectionString.
            EncryptConnectionString();

            _selectedAssemblyType = startStopWatch.GetType();

            Text = Properties.Settings.Default.WindowTitle;

            // A bad icon path is ignored, and the icon loaded from resources stays.
            if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.IconFile))
            {
                try
                {
                    System.Drawing.Icon icon = new System.Drawing.Icon(Properties.Settings.Default.IconFile);

                    Icon = icon;
                }
                catch { }
            }

            // The database is opened last, after the window title, skin and icon are in place.
            OpenLicenseDatabase();
        }

        /// <summary>
        /// Builds a new _floatingLicenseMgr on every call, including calls from OnShowOptions. If
        /// construction throws, the outer catch shows its message, and the earlier manager and
        /// _databaseOpened stay unchanged. Failures after construction go to the inner catch, which
        /// shows a different message.
        /// </summary>
        void OpenLicenseDatabase()
        {
            bool selected = false;

            string updateInfo = null;

            int licenseCount = 0;

            try
            {
                if (_floatingDbType == FloatingDbType.DbXml)
                {
                    _floatingLicenseMgr = new QlmFLicMgrCLWrapper(string.Empty, Properties.Settings.Default.NetInstance);
                }
                else
                {
                    _floatingLicenseMgr = new QlmFLicMgrDBWrapper(Properties.Settings.Default.FloatingDbConnectionString, Handle, Properties.Settings.Default.FloatingDbName, Properties.Settings.Default.NetInstance, Environment.MachineName);
                }

                // The UnicryptMode setting selects one of the two encryption algorithm values
                // before the database is opened.
                _floatingLicenseMgr.QlmLicenseServerInfos.EncryptionAlgorithm = Properties.Settings.Default.UnicryptMode ? QlmEncryptionAlgorigthm.QEA_Unicrypt : QlmEncryptionAlgorigthm.QEA_PublicKey;

                _floatingLicenseMgr.EnableGlobalLicenseLogging(false);

                try
                {
                    string lastAccessToDatabaseErrorMessage = string.Empty;

                    // The helper fills selected and the error text; only the error text is used,
                    // and only in the failure message.
                    _databaseOpened = QlmFloatingLicenseMgrHelper.OpenLicenseDatabase(_floatingLicenseMgr, Properties.Settings.Default.FloatingDbConnectionString, Handle, false, ref selected, ref lastAccessToDatabaseErrorMessage);

                    if (_databaseOpened)
                    {
                        Refresh();

                        updateInfo = string.Empty;

                        // The update sequence is fetched before the reload so the footer built
                        // there shows the new value.
                        QlmFloatingLicenseMgrHelper.GetUpdateSequence(_floatingLicenseMgr, ref _updateSeq, ref licenseCount, ref updateInfo);

                        ReloadLicenseTableData();
                    }
                    else
                    {
                        MessageBox.Show(this, string.Format(StringTable.GetErrorMessage(7031), lastAccessToDatabaseErrorMessage), StringTable.GetErrorMessage(6904), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(this, string.Format(StringTable.GetErrorMessage(7031), exc.Message), StringTable.GetErrorMessage(6904), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(StringTable.GetErrorMessage(6829), ex.Message), StringTable.GetErrorMessage(6904), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Blank XML, a null dataset or a dataset with no tables unbinds the grid. Only the first
        /// table is ever bound.
        /// </summary>
        void ReloadLicenseTableData()
        {
            if (_databaseOpened)
            {
                string errorMessage = string.Empty;

                string licensesXml = QlmFloatingLicenseMgrHelper.LoadLicenses(_floatingLicenseMgr, ref errorMessage);

                DataSet dataSet;

                if (string.IsNullOrWhiteSpace(licensesXml))
                {
                    licenseDataGridView.DataSource = null;
                }
                else
                {
                    dataSet = QlmXmlUtils.LoadDataSetFromXml(licensesXml);

                    if ((dataSet != null) && dataSet.Tables.Count > 0)
                    {
                        if (_floatingDbType == FloatingDbType.DbXml)
                        {
                            // For DbXml, three columns of each row are passed through
                            // QlmCrypto.DecryptString with QlmProductInfo.Key(). Each column has
                            // its own try block, so a missing column or a failed call leaves only
                            // that cell unchanged.
                            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            {
                                try
                                {
                                    dataRow[StringTable.GetErrorMessage(6420)] = QlmCrypto.DecryptString(Convert.ToString(dataRow[StringTable.GetErrorMessage(6420)]), QlmProductInfo.Key(), System.Text.Encoding.UTF8);
                                }
                                catch { }

                                try
                                {
                                    dataRow[StringTable.GetErrorMessage(6458)] = QlmCrypto.DecryptString(Convert.ToString(dataRow[StringTable.GetErrorMessage(6458)]), QlmProductInfo.Key(), System.Text.Encoding.UTF8);
                                }
                                catch { }

                                try
                                {
                                    dataRow[StringTable.GetErrorMessage(6363)] = QlmCrypto.DecryptString(Convert.ToString(dataRow[StringTable.GetErrorMessage(6363)]), QlmProductInfo.Key(), System.Text.Encoding.UTF8);
                                }
                                catch { }
                            }
                        }

                        licenseDataGridView.DataSource = dataSet.Tables[0];
                    }
                    else
                    {
                        licenseDataGridView.DataSource = null;
                    }
                }

                // The view options below are applied again after every rebind, so they hold
                // whatever the new data source brings.
                licenseDataGridView.RefreshDataSource();

                viewFavorisParJour.OptionsView.ShowFooter = true;

                viewFavorisParJour.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

                viewFavorisParJour.OptionsSelection.MultiSelect = true;

                // Returns before the summaries are set when the view has no columns. The view
                // starts with five designer columns.
                if (viewFavorisParJour.Columns.Count <= 0)
                {
                    return;
                }

                // The first column's footer shows a row count. The second column's footer shows a
                // table prefix followed by _updateSeq, for example 42, or -1 if the sequence was
                // never fetched.
                viewFavorisParJour.Columns[0].SummaryItem.SummaryType = SummaryItemType.Count;

                viewFavorisParJour.Columns[0].SummaryItem.DisplayFormat = StringTable.GetErrorMessage(6347);

                viewFavorisParJour.Columns[1].SummaryItem.SummaryType = SummaryItemType.Custom;

                viewFavorisParJour.Columns[1].SummaryItem.DisplayFormat = StringTable.GetErrorMessage(6301) + _updateSeq.ToString();
            }
        }

        /// <summary>
        /// Scans every master row and reads the selection of the first detail view of each expanded
        /// row. The master selection is read only after this pass, so it includes the changes made
        /// here. Returns true when anything is selected. An exception returns false, and
        /// selectedRows may then still be null.
        /// </summary>
        internal static bool TryGetSelectedRows(GridView gridView, bool favorParent, out int[] selectedRows, out List<DetailRowInfo> selectedDetailsRows)
        {
            bool flag = false;
            selectedRows = null;
            selectedDetailsRows = new List<DetailRowInfo>();

            try
            {
                for (int index1 = 0; index1 < gridView.RowCount; ++index1)
                {
                    if (gridView.GetMasterRowExpanded(index1))
                    {
                        if (gridView.GetDetailView(index1, 0) is GridView detailView)
                        {
                            int[] numArray = detailView.GetSelectedRows();
                            for (int index2 = 0; index2 < numArray.Length; ++index2)
                            {
                                int num = numArray[index2];
                                // With favorParent, the first selected detail row is unselected
                                // and its master row is selected, then the inner loop breaks. Any
                                // further selected detail rows of that master stay selected.
                                if (favorParent)
                                {
                                    detailView.UnselectRow(num);
                                    gridView.SelectRow(index1);
                                    break;
                                }

                                // Otherwise the master row is unselected so it is not counted
                                // twice, and each selected detail row is recorded by master and
                                // detail index.
                                if (gridView.IsRowSelected(index1))
                                    gridView.UnselectRow(index1);
                                DetailRowInfo detailRowInfo = new DetailRowInfo();
                                detailRowInfo.MasterRowIndex = index1;
                                detailRowInfo.DetailRowIndex = num;
                                selectedDetailsRows.Add(detailRowInfo);
                            }
                        }
                    }
                }
                selectedRows = gridView.GetSelectedRows();
                if (selectedDetailsRows.Count > 0 || selectedRows.Length != 0)
                {
                    flag = true;
                }
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// Returns an empty string for a null cell or on any exception. DBNull also becomes an
        /// empty string through Convert.ToString.
        /// </summary>
        internal static string GetCellText(GridView gridView, int rowIndex, string field)
        {
            string str = string.Empty;
            try
            {
                object obj = gridView.GetRowCellValue(rowIndex, gridView.Columns[field]);
                if (obj != null)
                    str = Convert.ToString(obj);
            }
            catch
            {
            }
            return str;
        }

        /// <summary>
        /// DBNull or text other than "True" or "False" makes Convert.ToBoolean throw, and the catch
        /// returns defaultValue.
        /// </summary>
        internal static bool GetCellBool(GridView gridView, int rowIndex, string field, bool defaultValue)
        {
            bool flag = defaultValue;
            try
            {
                object obj = gridView.GetRowCellValue(rowIndex, gridView.Columns[field]);
                if (obj != null)
                    flag = Convert.ToBoolean(obj);
            }
            catch
            {
            }
            return flag;
        }

        /// <summary>
        /// A cell holding "300" gives 300. DBNull, non-numeric text or an out-of-range value throws
        /// in Convert.ToInt32 and returns defaultValue.
        /// </summary>
        internal static int GetCellInt(GridView gridView, int rowIndex, string field, int defaultValue)
        {
            int num = defaultValue;
            try
            {
                object obj = gridView.GetRowCellValue(rowIndex, gridView.Columns[field]);
                if (obj != null)
                    num = Convert.ToInt32(obj);
            }
            catch
            {
            }
            return num;
        }

        /// <summary>
        /// Changes only DisplayText and leaves the cell value as it is. A date-like column matches
        /// one table string, or matches a second string but not a third. Its value is parsed with a
        /// table pattern in the invariant culture, converted to local time and reformatted. A parse
        /// failure keeps the default text.
        /// </summary>
        private void licenseDataGridView_RowCellCustomDrawEventArgs_1(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                // Drawing events can still arrive while the form is being torn down; this skips
                // them.
                if (IsDisposed)
                {
                    return;
                }

                if (e.Column.FieldName.Contains(StringTable.GetErrorMessage(8147)))
                {
                    if ((e.CellValue != null) && (e.CellValue != DBNull.Value))
                    {
                        try
                        {
                            DateTime date = DateTime.ParseExact(Convert.ToString(e.CellValue), StringTable.GetErrorMessage(8130), CultureInfo.InvariantCulture);

                            // ToLocalTime converts from UTC unless the parsed value is already
                            // marked as local.
                            date = date.ToLocalTime();

                            e.DisplayText = date.ToString(StringTable.GetErrorMessage(8169));
                        }
                        catch
                        {
                        }
                    }
                }
                else if (!e.Column.FieldName.Contains(StringTable.GetErrorMessage(8167)) && e.Column.FieldName.Contains(StringTable.GetErrorMessage(8095)))
                {
                    if ((e.CellValue != null) && (e.CellValue != DBNull.Value))
                    {
                        try
                        {
                            DateTime dateTime = DateTime.ParseExact(Convert.ToString(e.CellValue), StringTable.GetErrorMessage(8130), CultureInfo.InvariantCulture);

                            dateTime = dateTime.ToLocalTime();

                            e.DisplayText = dateTime.ToString(StringTable.GetErrorMessage(8169));
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cancel keeps the current connection. On OK, only the database type comes from the
        /// dialog, and the other inputs of OpenLicenseDatabase are read from
        /// Properties.Settings.Default.
        /// </summary>
        private void OnShowOptions(object sender, ItemClickEventArgs e)
        {
            OptionsFrm floatingServerViewerOptionsView = new OptionsFrm(defaultLookAndFeel1);

            if (floatingServerViewerOptionsView.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            _floatingDbType = floatingServerViewerOptionsView.FloatingDbType;

            OpenLicenseDatabase();
        }

        /// <summary>
        /// Prefers the manager's non-blank server connection string. Otherwise it returns the
        /// settings value, decrypted when ConnectionStringEncrypted is true.
        /// </summary>
        string GetConnectionString()
        {
            if ((_floatingLicenseMgr != null) && (_floatingLicenseMgr.QlmLicenseServerInfos != null) && !string.IsNullOrWhiteSpace(_floatingLicenseMgr.QlmLicenseServerInfos.ServerConnectionString))
            {
                return _floatingLicenseMgr.QlmLicenseServerInfos.ServerConnectionString;
            }

            if (Properties.Settings.Default.ConnectionStringEncrypted)
            {
                return QlmCrypto.DecryptString(Properties.Settings.Default.SecureConnectionString, QlmProductInfo.Key(), System.Text.Encoding.UTF8);
            }

            return Properties.Settings.Default.SecureConnectionString;
        }

        /// <summary>
        /// Encrypts at most once: the flag is set together with the encrypted text, so later loads
        /// skip this step, and Save persists both. A blank value stays plain and the flag stays
        /// unset, which keeps GetConnectionString from decrypting it.
        /// </summary>
        void EncryptConnectionString()
        {
            if (!Properties.Settings.Default.ConnectionStringEncrypted)
            {
                if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.SecureConnectionString))
                {
                    string encryptedConnectionString = QlmCrypto.EncryptString(Properties.Settings.Default.SecureConnectionString, QlmProductInfo.Key(), System.Text.Encoding.UTF8);

                    Properties.Settings.Default.ConnectionStringEncrypted = true;

                    Properties.Settings.Default.SecureConnectionString = encryptedConnectionString;

                    Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Wired to UnderMaintenanceBarItem; the reload does nothing until a database has been
        /// opened.
        /// </summary>
        private void OnReload(object sender, ItemClickEventArgs e)
        {
            ReloadLicenseTableData();
        }

        private void OnFilter(object sender, ItemClickEventArgs e)
        {
            string licenseContent = null;

            // The machine name selects which log text the helper returns in licenseContent.
            QlmFloatingLicenseMgrHelper.PrintLicenseLog(_floatingLicenseMgr, Environment.MachineName, ref licenseContent);

            MessageBox.Show(licenseContent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region GUI

        #region Windows Form Designer generated code

        /// <summary>
        /// Each ribbon button uses the same image index in both image lists, which share three key
        /// names. ShowLicense calls OnShowLicenseRequest, the options item calls OnShowOptions, and
        /// UnderMaintenanceBarItem calls OnReload. The cell-draw and Load handlers are also
        /// attached here. The view is read-only with multi-row footers, and its five columns are
        /// added in the order that sets their VisibleIndex 0 to 4.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseViewer));

            ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            imageList = new ImageList(components);
            ShowLicense = new BarButtonItem();
            BarItemForFloatingServerViewerOptionsView = new BarButtonItem();
            UnderMaintenanceBarItem = new BarButtonItem();
            viewLicensesList = new System.Windows.Forms.ImageList(components);
            mainRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            licensesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            favoriteLicensesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            licenseDataGridView = new GridControl();
            viewFavorisParJour = new GridView();
            defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(components);
            Statut_1 = new DevExpress.XtraGrid.Columns.GridColumn();
            LF_Date_jour_0 = new DevExpress.XtraGrid.Columns.GridColumn();
            Total_1 = new DevExpress.XtraGrid.Columns.GridColumn();
            Term_1 = new DevExpress.XtraGrid.Columns.GridColumn();
            Expirée = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(licenseDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(viewFavorisParJour)).BeginInit();
            SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonText = null;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Images = this.imageList;
            this.ribbon.Items.AddRange(new BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.ShowLicense,
            this.BarItemForFloatingServerViewerOptionsView,
            this.UnderMaintenanceBarItem,
            this.ribbon.SearchEditItem});
            this.ribbon.LargeImages = this.viewLicensesList;
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 6;
            this.ribbon.Name = StringTable.GetErrorMessage(64140);
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.mainRibbonPage});
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2010;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbon.Size = new System.Drawing.Size(796, 158);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject(StringTable.GetErrorMessage(4610))));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, StringTable.GetErrorMessage(4749));
            this.imageList.Images.SetKeyName(1, StringTable.GetErrorMessage(4809));
            this.imageList.Images.SetKeyName(2, StringTable.GetErrorMessage(4845));
            // 
            // ShowLicense
            // 
            this.ShowLicense.Caption = StringTable.GetErrorMessage(4774);
            this.ShowLicense.Id = 1;
            this.ShowLicense.ImageOptions.ImageIndex = 0;
            this.ShowLicense.ImageOptions.LargeImageIndex = 0;
            this.ShowLicense.Name = StringTable.GetErrorMessage(7327);
            this.ShowLicense.ItemClick += new ItemClickEventHandler(OnShowLicenseRequest);
            // 
            // BarItemForFloatingServerViewerOptionsView
            // 
            this.BarItemForFloatingServerViewerOptionsView.Caption = StringTable.GetErrorMessage(7313);
            this.BarItemForFloatingServerViewerOptionsView.Id = 3;
            this.BarItemForFloatingServerViewerOptionsView.ImageOptions.ImageIndex = 1;
            this.BarItemForFloatingServerViewerOptionsView.ImageOptions.LargeImageIndex = 1;
            this.BarItemForFloatingServerViewerOptionsView.Name = StringTable.GetErrorMessage(2035);
            this.BarItemForFloatingServerViewerOptionsView.ItemClick += new ItemClickEventHandler(OnShowOptions);
            // 
            // UnderMaintenanceBarItem
            // 
            this.UnderMaintenanceBarItem.Caption = StringTable.GetErrorMessage(64241);
            this.UnderMaintenanceBarItem.Id = 4;
            this.UnderMaintenanceBarItem.ImageOptions.ImageIndex = 2;
            this.UnderMaintenanceBarItem.ImageOptions.LargeImageIndex = 2;
            this.UnderMaintenanceBarItem.Name = StringTable.GetErrorMessage(64185);
            this.UnderMaintenanceBarItem.ItemClick += new ItemClickEventHandler(OnReload);
            // 
            // viewLicensesList
            // 
            this.viewLicensesList.ImageStream = ((ImageListStreamer)(resources.GetObject(StringTable.GetErrorMessage(64169))));
            this.viewLicensesList.TransparentColor = Color.Transparent;
            this.viewLicensesList.Images.SetKeyName(0, StringTable.GetErrorMessage(4749));
            this.viewLicensesList.Images.SetKeyName(1, StringTable.GetErrorMessage(4809));
            this.viewLicensesList.Images.SetKeyName(2, StringTable.GetErrorMessage(4845));
            // 
            // mainRibbonPage
            // 
            this.mainRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.licensesRibbonPageGroup,
            this.favoriteLicensesRibbonPageGroup});
            this.mainRibbonPage.Name = StringTable.GetErrorMessage(4833);
            this.mainRibbonPage.Text = StringTable.GetErrorMessage(4752);
            // 
            // licensesRibbonPageGroup
            // 
            this.licensesRibbonPageGroup.AllowTextClipping = false;
            this.licensesRibbonPageGroup.ItemLinks.Add(this.ShowLicense);
            this.licensesRibbonPageGroup.ItemLinks.Add(this.UnderMaintenanceBarItem);
            this.licensesRibbonPageGroup.Name = StringTable.GetErrorMessage(7544);
            this.licensesRibbonPageGroup.Text = StringTable.GetErrorMessage(7391);
            // 
            // favoriteLicensesRibbonPageGroup
            // 
            this.favoriteLicensesRibbonPageGroup.AllowTextClipping = false;
            this.favoriteLicensesRibbonPageGroup.ItemLinks.Add(this.BarItemForFloatingServerViewerOptionsView);
            this.favoriteLicensesRibbonPageGroup.Name = StringTable.GetErrorMessage(3608);
            this.favoriteLicensesRibbonPageGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.favoriteLicensesRibbonPageGroup.Text = StringTable.GetErrorMessage(1989);
            // 
            // licenseDataGridView
            // 
            this.licenseDataGridView.Dock = DockStyle.Fill;
            this.licenseDataGridView.Location = new System.Drawing.Point(0, 158);
            this.licenseDataGridView.MainView = this.viewFavorisParJour;
            this.licenseDataGridView.MenuManager = this.ribbon;
            this.licenseDataGridView.Name = StringTable.GetErrorMessage(7222);
            this.licenseDataGridView.Size = new System.Drawing.Size(796, 365);
            this.licenseDataGridView.TabIndex = 1;
            this.licenseDataGridView.ViewCollection.AddRange(new BaseView[] {
            this.viewFavorisParJour});
            // 
            // viewFavorisParJour
            // 
            this.viewFavorisParJour.Appearance.EvenRow.BackColor = Color.FromArgb(255, 192, 128);
            this.viewFavorisParJour.Appearance.EvenRow.BackColor2 = Color.FromArgb(255, 224, 192);
            this.viewFavorisParJour.Appearance.EvenRow.Options.UseBackColor = true;
            this.viewFavorisParJour.Appearance.OddRow.BackColor = Color.FromArgb(255, 192, 128);
            this.viewFavorisParJour.Appearance.OddRow.BackColor2 = Color.FromArgb(255, 224, 192);
            this.viewFavorisParJour.Appearance.OddRow.Options.UseBackColor = true;
            this.viewFavorisParJour.Columns.AddRange(new GridColumn[] {
            this.Statut_1,
            this.LF_Date_jour_0,
            this.Total_1,
            this.Term_1,
            this.Expirée});
            this.viewFavorisParJour.DetailTabHeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this.viewFavorisParJour.GridControl = this.licenseDataGridView;
            this.viewFavorisParJour.Name = StringTable.GetErrorMessage(4819);
            this.viewFavorisParJour.OptionsBehavior.Editable = false;
            this.viewFavorisParJour.OptionsView.EnableAppearanceEvenRow = true;
            this.viewFavorisParJour.OptionsView.EnableAppearanceOddRow = true;
            this.viewFavorisParJour.OptionsView.ShowFooter = true;
            this.viewFavorisParJour.CustomDrawCell += new RowCellCustomDrawEventHandler(licenseDataGridView_RowCellCustomDrawEventArgs_1);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = StringTable.GetErrorMessage(4641);
            // 
            // Statut_1
            // 
            this.Statut_1.Caption = StringTable.GetErrorMessage(4571);
            this.Statut_1.FieldName = StringTable.GetErrorMessage(4571);
            this.Statut_1.Name = StringTable.GetErrorMessage(4564);
            this.Statut_1.Visible = true;
            this.Statut_1.VisibleIndex = 0;
            // 
            // LF_Date_jour_0
            // 
            this.LF_Date_jour_0.Caption = StringTable.GetErrorMessage(63939);
            this.LF_Date_jour_0.DisplayFormat.FormatString = StringTable.GetErrorMessage(63985);
            this.LF_Date_jour_0.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.LF_Date_jour_0.FieldName = StringTable.GetErrorMessage(63900);
            this.LF_Date_jour_0.Name = StringTable.GetErrorMessage(7282);
            this.LF_Date_jour_0.Visible = true;
            this.LF_Date_jour_0.VisibleIndex = 1;
            // 
            // Total_1
            // 
            this.Total_1.Caption = StringTable.GetErrorMessage(7196);
            this.Total_1.FieldName = StringTable.GetErrorMessage(7196);
            this.Total_1.Name = StringTable.GetErrorMessage(7180);
            this.Total_1.Visible = true;
            this.Total_1.VisibleIndex = 2;
            // 
            // Term_1
            // 
            this.Term_1.Caption = StringTable.GetErrorMessage(5086);
            this.Term_1.FieldName = StringTable.GetErrorMessage(4922);
            this.Term_1.Name = StringTable.GetErrorMessage(4907);
            this.Term_1.Visible = true;
            this.Term_1.VisibleIndex = 3;
            // 
            // Expirée
            // 
            this.Expirée.Caption = StringTable.GetErrorMessage(4549);
            this.Expirée.FieldName = StringTable.GetErrorMessage(4483);
            this.Expirée.Name = StringTable.GetErrorMessage(3046);
            this.Expirée.Visible = true;
            this.Expirée.VisibleIndex = 4;
            // 
            // LicenseViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 523);
            this.Controls.Add(this.licenseDataGridView);
            this.Controls.Add(this.ribbon);
            this.Icon = (System.Drawing.Icon)(resources.GetObject(StringTable.GetErrorMessage(7251)));
            this.Name = StringTable.GetErrorMessage(2961);
            this.Ribbon = this.ribbon;
            this.Text = StringTable.GetErrorMessage(2947);
            this.Load += new EventHandler(OnLoadRequest);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(licenseDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(viewFavorisParJour)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion

    /// <summary>
    /// Owns both image lists and the look-and-feel component, and Dispose releases them through it.
    /// </summary>
    System.ComponentModel.IContainer components;
    ImageList imageList;
    DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
    DevExpress.XtraBars.Ribbon.RibbonPage mainRibbonPage;
    DevExpress.XtraBars.Ribbon.RibbonPageGroup licensesRibbonPageGroup;
    BarButtonItem ShowLicense;
    /// <summary>
    /// Its DataSource is replaced on every ReloadLicenseTableData call.
    /// </summary>
    GridControl licenseDataGridView;
    /// <summary>
    /// The grid's main view; the release handler and the cell helpers all read their rows and
    /// selections from it.
    /// </summary>
    GridView viewFavorisParJour;
    ImageList viewLicensesList;
    BarButtonItem BarItemForFloatingServerViewerOptionsView;
    DevExpress.XtraBars.Ribbon.RibbonPageGroup favoriteLicensesRibbonPageGroup;
    DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
    BarButtonItem UnderMaintenanceBarItem;
    /// <summary>
    /// Added first, so this is Columns[0], which gets the row-count footer.
    /// </summary>
    DevExpress.XtraGrid.Columns.GridColumn Statut_1;
    /// <summary>
    /// Columns[1], whose custom footer text carries the update sequence.
    /// </summary>
    DevExpress.XtraGrid.Columns.GridColumn LF_Date_jour_0;
    DevExpress.XtraGrid.Columns.GridColumn Total_1;
    DevExpress.XtraGrid.Columns.GridColumn Term_1;
    DevExpress.XtraGrid.Columns.GridColumn Expirée;

        /// <summary>
        /// Pairs a master row index with a selected row index in that master's first detail view.
        /// TryGetSelectedRows fills these only when favorParent is false.
        /// </summary>
        internal class DetailRowInfo
        {
            public int MasterRowIndex;
            public int DetailRowIndex;
        }
    }
}
