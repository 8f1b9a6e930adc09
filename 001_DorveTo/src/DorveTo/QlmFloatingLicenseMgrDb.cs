/*
 * Keeps a floating license pool in an OLE DB database. A DbInfo table holds the license record:
 * activation key, computer key, computer ID, version numbers, the stored database path and user
 * data. An ActivationLog table holds one row per activated node. The constructors build the
 * validator `lv`, and some of them call InitializeDb, which records the path and password, picks a
 * provider, loads the license record into the base fields and can add missing columns. Activation
 * checks the stored path, validates the license and counts active nodes, purging expired ones when
 * the pool is full. Every table adapter gets its connection from CreateDbConnection, so
 * DbProvider, dbPath and _dbPassword must be set before any table access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using DorveTo.qlmFloatingDataSetTableAdapters;
using ZallaTra;

namespace DorveTo
{
    /// <summary>
    /// The class is exposed to COM under a fixed ProgId and Guid. COM clients that create it by
    /// either identifier depend on these values staying the same.
    /// </summary>
    [ProgId("Bratelor.QlmFloatingLicenseMgrDb")]
    [Guid("41EF0AA7-C05A-4CCB-9C38-FBC2430755B5")]
    [ComVisible(true)]
    [ToolboxItem(false)]
    public class QlmFloatingLicenseMgrDb : QlmFloatingBase
    {
        /// <summary>
        /// TestDbProvider compares an exception's HRESULT with this value, which is the HRESULT of
        /// InvalidOperationException. Only this code rejects a provider; every other exception from
        /// the test query leaves the provider accepted.
        /// </summary>
        private const int InvalidOperationErrorCode = -2146233079;
        /// <summary>
        /// This password goes into every connection string. It starts empty, so a connection can be
        /// built before any password is given. InitializeDb and the settings-file constructor
        /// replace it with a read-only copy.
        /// </summary>
        private SecureString _dbPassword = new SecureString();

        /// <summary>
        /// The OLE DB provider of the connection; the constructors and DetectDbProvider set it.
        /// </summary>
        private string DbProvider { get; set; } = string.Empty;

        /// <summary>
        /// A public parameterless constructor lets COM clients create the object. It builds a fresh
        /// license that accepts older versions against the base majorVersion and minorVersion. No
        /// database path is set, so InitializeDb must run before any table operation.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb()
        {
            computerName = Environment.MachineName;
            _nodeName = Environment.MachineName;
            lv = new QlmFloatingLicenseValidator(new QlmLicense(true, false),
                QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            InitializeSettings();
        }

        /// <summary>
        ///     Creates an instance of the QlmFloatingLicenseMgr class.
        /// </summary>
        public QlmFloatingLicenseMgrDb(QlmLicense license, string nodeName)
        {
            // Wraps a license supplied by the caller and uses a custom node name. No database path
            // is set here.
            lv = new QlmFloatingLicenseValidator(license, false);
            computerName = Environment.MachineName;
            _nodeName = nodeName;
            InitializeSettings();
        }

        /// <summary>
        ///     Creates an instance of the QlmFloatingLicenseMgr class.
        /// </summary>
        /// <param name="nodeName"> a string representing a node name which could possibly be used when activating. </param>
        /// <param name="license">the license to be validated.</param>
        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string nodeName, QlmLicense license)
        {
            // Same as the constructor above, but the validator accepts older versions against the
            // base major and minor version fields.
            lv = new QlmFloatingLicenseValidator(license,
                QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            computerName = Environment.MachineName;
            _nodeName = nodeName;
            InitializeSettings();
        }

        /// <summary>
        ///     Creates an instance of the QlmFloatingLicenseMgr class.
        /// </summary>
        /// <param name="settingsFile"> a string that represents a settings file </param>
        /// <param name="nodeName"> a string representing a node name which could possibly be used when activating. </param>
        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string settingsFile, string nodeName)
        {
            // Environment variables in the settings path are expanded before loading, so a path
            // built on a variable such as %ProgramData% resolves.
            var license = new QlmLicense(true);
            license.LoadSettings(Environment.ExpandEnvironmentVariables(settingsFile));

            // A database password found in the settings becomes _dbPassword. If the conversion
            // throws, the empty default is kept. This constructor sets no database path, so
            // InitializeDb must follow before the database is used.
            var hasPasswordInLicense = !string.IsNullOrWhiteSpace(license.FloatingDbPassword);
            if (hasPasswordInLicense)
            {
                try
                {
                    _dbPassword = PasswordToSecureString(license.FloatingDbPassword);
                }
                catch
                {
                }
            }

            lv = new QlmFloatingLicenseValidator(license, false);
            _nodeName = nodeName;
            InitializeSettings();
        }

        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string dbPath, string dbPassword, string dbProvider, string settingsFile,
            string nodeName)
        {
            var license = new QlmLicense(true);
            license.LoadSettings(Environment.ExpandEnvironmentVariables(settingsFile));

            var hasPasswordInLicense = !string.IsNullOrWhiteSpace(license.FloatingDbPassword);
            // A password stored in the settings takes precedence over the dbPassword argument.
            if (hasPasswordInLicense) dbPassword = license.FloatingDbPassword;

            lv = new QlmFloatingLicenseValidator(license, false);
            DbProvider = dbProvider;
            _nodeName = nodeName;
            // The database is opened only on Windows. On other platforms the instance keeps no
            // database path.
            if (QlmProductInfo.IsWindows())
                InitializeDb(dbPath, dbPassword, false, out _, out _);
            InitializeSettings();
        }

        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string dbPath, string dbPassword, string dbProvider, QlmLicense license,
            string nodeName)
        {
            lv = new QlmFloatingLicenseValidator(license, false);
            _nodeName = nodeName;
            DbProvider = dbProvider;
            // The registration flag and error message are discarded. A failure leaves the instance
            // without loaded license data, and later calls report it.
            InitializeDb(dbPath, dbPassword, false, out _, out _);
            InitializeSettings();
        }

        /// <summary>
        /// Restores computerName to this machine and clears the license's computer identifier.
        /// InitializeDb calls it after loading the stored keys.
        /// </summary>
        private void ResetComputerName()
        {
            computerName = Environment.MachineName;
            lv.QlmLicense.ComputerIdentifier = string.Empty;
        }

        /// <summary>
        /// Copies the password one character at a time into a new SecureString and then seals it. A
        /// null password throws. The settings-file constructor swallows that exception. In
        /// InitializeDb it is caught after dbPath has already been replaced, so the call returns
        /// false with the exception text as its message.
        /// </summary>
        private SecureString PasswordToSecureString(string password)
        {
            if (password == null) throw new ArgumentNullException(StringResolver.hof(15405));

            var secure = new SecureString();
            var text = password;
            for (var index = 0; index < text.Length; index++)
            {
                var x = text[index];
                secure.AppendChar(x);
            }

            secure.MakeReadOnly();

            return secure;
        }

        /// <summary>
        ///     Returns the node name of this license.
        /// </summary>
        public override string NodeName
        {
            get => _nodeName;
            set => _nodeName = value;
        }

        /// <summary>
        ///     Returns the node name of this license.
        /// </summary>
        public override string GetFloatingNodeName()
        {
            return _nodeName;
        }

        public override void SetFloatingNodeName(string nn)
        {
            _nodeName = nn;
        }

        /// <summary>
        /// This property can only be set. The cast requires the value to be a QlmLicense; any other
        /// IQlmLicense implementation throws InvalidCastException.
        /// </summary>
        public override IQlmLicense QlmLicenseObject
        {
            set => lv.QlmLicense = (QlmLicense) value;
        }

        public override string SettingsFile
        {
            // Replaces the validator with one built from the expanded settings file. Unlike the
            // settings-file constructors, it does not read a database password from the settings.
            set
            {
                var license = new QlmLicense(true);
                license.LoadSettings(Environment.ExpandEnvironmentVariables(value));
                lv = new QlmFloatingLicenseValidator(license);
            }
        }

        /// <summary>
        ///     float type of db: MS Access or SQL Server
        /// </summary>
        public override FloatingDbType DbType
        {
            get
            {
                var isAccess = DbProvider.ToLower().Contains(StringResolver.hof(12987));
                if (isAccess) return FloatingDbType.DbMsAccess;
                return FloatingDbType.DbSql;
            }
        }

        /// <summary>
        ///     Gets activation Key stored in the floating db.
        /// </summary>
        /// <returns>A string containing current activation key. Empty String if not available.</returns>
        public override string GetActivationKey()
        {
            // On non-Windows platforms, and whenever the DbInfo read fails or finds no row, the
            // result is empty.
            if (!QlmProductInfo.IsWindows()) return string.Empty;

            return GetDbData(out _, out _, out var activationKeyInDb, out _, out _, out _)
                ? activationKeyInDb
                : string.Empty;
        }

        /// <summary>
        ///     reads product database.
        /// </summary>
        /// <returns>true i/f database is created (i.e. initialized).</returns>
        [SupportedOSPlatform("windows")]
        public override bool InitializeDb(string dbPath, string dbPassword, bool registerDb,
            out bool licenseRegistered, out string errorMessage)
        {
            var result = false;
            errorMessage = string.Empty;
            licenseRegistered = false;

            // A blank path returns false with an empty errorMessage. The current path, password
            // and provider are left unchanged.
            if (string.IsNullOrWhiteSpace(dbPath)) return false;

            try
            {
                // The expanded path is the one stored in this.dbPath and written to DbInfo.
                // IsStoredDbPathValid later compares the two in this expanded form.
                var fixedPath = Environment.ExpandEnvironmentVariables(dbPath);

                // IsDbFileUsable is true when the current provider name contains its marker, or
                // when the path is an existing file with a recognized extension. In the first case
                // the file may still be missing, and the not-found error is raised here.
                if (IsDbFileUsable(fixedPath))
                {
                    if (!File.Exists(fixedPath))
                        throw new QLMException(string.Format(FLIC_DB_NOT_FOUND, fixedPath));
                    // A read-only file is rejected because registration, activation and the schema
                    // upgrade all write to it.
                    var isReadOnly = (File.GetAttributes(fixedPath) & FileAttributes.ReadOnly) ==
                                     FileAttributes.ReadOnly;
                    if (isReadOnly)
                        throw new QLMException(string.Format(FLIC_DB_READ_ONLY, fixedPath));
                }

                // Path and password are assigned before any read, because GetDbDataEx1 connects
                // through CreateDbConnection, which reads these fields. They stay assigned even if
                // a later step fails.
                this.dbPath = fixedPath;
                _dbPassword = PasswordToSecureString(dbPassword);
                // May overwrite the provider that a constructor supplied. Its result is ignored; a
                // provider that does not work shows up as a failed read on the next line.
                DetectDbProvider(fixedPath);

                // The read fails when DbInfo has no row or the query throws. Without registerDb
                // that failure aborts initialization with a corruption message. With registerDb,
                // the code below may insert the missing row.
                if (!GetDbDataEx1(out _, out _, out var inDbActivationKey, out var inDbComputerKey,
                    out var inDbComputerId, out var inDbMajorVersion, out var inDbMinorVersion, out _))
                {
                    if (!registerDb)
                        throw new QLMException(string.Format(FLIC_DB_CORRUPTION, dbPath, DbProvider));
                }
                else
                {
                    // Stored values replace the in-memory key, computer ID and versions only when
                    // the stored activation key is non-blank. An empty record leaves the current
                    // values as they were, and the validator receives the stored versions.
                    licenseRegistered = !string.IsNullOrWhiteSpace(inDbActivationKey);
                    if (licenseRegistered)
                    {
                        activationKey = inDbActivationKey;
                        computerKey = inDbComputerKey;
                        computerID = inDbComputerId;
                        majorVersion = inDbMajorVersion;
                        minorVersion = inDbMinorVersion;
                        lv.MajorVersion = majorVersion;
                        lv.MinorVersion = minorVersion;
                    }
                }

                ResetComputerName();
                if (registerDb)
                {
                    var tableAdapter = new DbInfoTableAdapter();
                    tableAdapter.Connection = CreateDbConnection();
                    var recordCount = tableAdapter.ScalarQueryCount();
                    // The non-short-circuit & needs both a count of 0 and a non-null count. A null
                    // count falls through to the update branch.
                    var isEmpty = recordCount.GetValueOrDefault() == 0 & recordCount.HasValue;

                    if (isEmpty)
                    {
                        // A new database gets a row with no license keys that records the expanded
                        // path and the current version numbers. This is what IsStoredDbPathValid
                        // later compares against.
                        var newRows = tableAdapter.Insert(0, StringResolver.hof(12750), DateTime.Now,
                            string.Empty, string.Empty, string.Empty, fixedPath, majorVersion, minorVersion);
                        result = newRows > 0;
                    }
                    else
                    {
                        // An existing row keeps its license and only has its stored path changed.
                        // An update that touches no rows makes the call return false.
                        var numUpdated = tableAdapter.UpdateDbPath(fixedPath);
                        result = numUpdated > 0;
                    }
                }
                else
                {
                    result = true;
                }

                // The schema upgrade runs only after success, and its own result does not affect
                // the return value.
                if (result) UpgradeDbSchema();
            }
            catch (Exception exp)
            {
                // Errors are logged and returned through errorMessage. An exception before the
                // final assignments leaves result false.
                QlmLicense.LogEvent(1, 5, StringResolver.hof(12776), exp.Message);
                errorMessage = exp.Message;
            }

            return result;
        }

        #region IQlmFloatingLicenseManager Members

        [SupportedOSPlatform("windows")]
        [SupportedOSPlatform("windows")]
        public override bool RegisterLicense(string activationKey, string computerKey, string computerID)
        {
            // Has no exception handling, so database errors reach the caller. The insert branch
            // trims dbPath, so InitializeDb must have set it first.
            var tableAdapter = new DbInfoTableAdapter();
            tableAdapter.Connection = CreateDbConnection();
            var dbInfo = tableAdapter.GetData();
            var rowsAffected = 0;
            var isEmpty = dbInfo.Rows.Count == 0;

            if (isEmpty)
            {
                // All three license values are trimmed before storage, matching the Trim applied
                // when GetDbDataEx1 and IsStoredDbPathValid read them back.
                rowsAffected = tableAdapter.Insert(0, StringResolver.hof(11114), DateTime.Now,
                    activationKey.Trim(), computerKey.Trim(), computerID.Trim(), dbPath.Trim(), majorVersion, minorVersion);
            }
            else
            {
                // Replaces the license in the existing record and stamps it with the current major
                // and minor version.
                rowsAffected = tableAdapter.UpdateLicense(activationKey.Trim(), computerKey.Trim(),
                    computerID.Trim(), majorVersion, minorVersion);
            }

            return rowsAffected > 0;
        }

        [SupportedOSPlatform("windows")]
        public override bool UnregisterLicense()
        {
            var tableAdapter = new DbInfoTableAdapter();
            tableAdapter.Connection = CreateDbConnection();
            var dbInfo = tableAdapter.GetData();
            var rowsAffected = 0;
            var isEmpty = dbInfo.Rows.Count == 0;

            if (isEmpty)
            {
                // An empty table gets a blank row with versions -1, the same value GetDbDataEx1
                // returns for unset versions.
                rowsAffected = tableAdapter.Insert(0, StringResolver.hof(10636), DateTime.Now, string.Empty,
                    string.Empty, string.Empty, string.Empty, -1, -1);
            }
            else
            {
                // The stored path is cleared only after the license update touched a row. From
                // then on IsStoredDbPathValid fails, and activation returns DbNotFound until
                // InitializeDb with registerDb records the path again.
                rowsAffected = tableAdapter.UpdateLicense(string.Empty, string.Empty, string.Empty, -1, -1);
                if (rowsAffected > 0) tableAdapter.UpdateDbPath(string.Empty);
            }

            return rowsAffected > 0;
        }

        /// <summary>
        ///     Activates a floating license for the given node name.
        /// </summary>
        /// <returns>the activation status.</returns>
        public override QlmActivationStatus ActivateFloatingLicense(string nodeName, out string message)
        {
            // A single timestamp is used for the inserted row's dates and for refreshes, so both
            // dates of a new row are equal.
            var now = DateTime.Now;
            message = string.Empty;
            var result = QlmActivationStatus.NoMoreLicenses;

            if (!QlmProductInfo.IsWindows()) return QlmActivationStatus.DbNotFound;

            // This check must come before ValidateLicense. Besides comparing the stored path with
            // dbPath, it reloads activationKey, computerKey and computerID from DbInfo, and the
            // validation uses those fields.
            if (!IsStoredDbPathValid(out message)) return QlmActivationStatus.DbNotFound;

            if (!ValidateLicense(out var totalNumLicenses, out var numActiveLicenses, out message))
                return QlmActivationStatus.InvalidLicense;

            var tableAdapter = GetActivationLogTableAdapter();
            // Re-activating a known node does not use another seat. It refreshes ActivationDate,
            // which ReleaseExpiredNodes treats as the last validation time.
            var alreadyActivatedData = tableAdapter.GetDataByNodeName(nodeName);

            if (alreadyActivatedData.Count > 0)
            {
                var data = (qlmFloatingDataSet.ActivationLogRow) alreadyActivatedData.Rows[0];
                if (data != null)
                {
                    var nodeInfo = CreateNodeInfo(data);
                    var failedToDoOfflineMsg = string.Empty;

                    // An offline node is switched back online only when UpdateNodeLicense succeeds
                    // for its stored offline start and duration. Otherwise the row stays offline
                    // and is not refreshed, yet AlreadyActivated is still returned.
                    if (nodeInfo.Offline)
                    {
                        var status = UpdateNodeLicense(nodeInfo.OfflineStartDate, nodeInfo.OfflineDuration,
                            out _, out _);
                        if (status)
                        {
                            // The local offline status is cleared before the row is updated. The
                            // message from this call is not passed back to the caller.
                            UpdateOfflineStatus(false, -1, out failedToDoOfflineMsg);
                            tableAdapter.UpdateActivation(now, false, DateTime.MinValue, -1, nodeName);
                        }
                    }
                    else
                    {
                        tableAdapter.UpdateActivation(now, false, DateTime.MinValue, -1, nodeName);
                    }
                }

                result = QlmActivationStatus.AlreadyActivated;
                // The message is built from computerName, not from the node name being activated.
                message = string.Format(AlreadyActivatedMessage, computerName);
            }
            else
            {
                var numReleased = 0;

                // Expired nodes are purged only when the pool looks full. Example: 5 licenses with
                // 5 active rows, and 2 of those expired; 2 are released, 5 - 2 = 3 < 5, and the
                // new node is inserted.
                if (numActiveLicenses >= totalNumLicenses) numReleased = ReleaseExpiredNodes();

                if (numActiveLicenses - numReleased < totalNumLicenses)
                {
                    // The new row records the computer and node names, uses the same timestamp for
                    // both dates, and starts online with DateTime.MinValue as its offline date.
                    var rowsAffected = tableAdapter.Insert(computerName, nodeName, now, now, 1, string.Empty,
                        false, DateTime.MinValue);

                    if (rowsAffected > 0)
                    {
                        message = string.Format(ActivatedMessage, computerName);
                        result = QlmActivationStatus.Activated;
                    }
                    else
                    {
                        // An insert that affects no rows reports FailedToActivate. Database
                        // exceptions are not caught in this method and reach the caller.
                        result = QlmActivationStatus.FailedToActivate;
                    }
                }
                else
                {
                    message = string.Format(NoMoreLicensesMessage, totalNumLicenses);
                    result = QlmActivationStatus.NoMoreLicenses;
                }
            }

            return result;
        }

        /// <summary>
        ///     Releases a currently activated floating license
        /// </summary>
        /// <returns> true if successful and false if failed </returns>
        public override bool ReleaseFloatingLicense(string nodeName, out string message)
        {
            var result = false;
            message = string.Empty;

            if (!QlmProductInfo.IsWindows()) return false;

            var connected = false;
            string dateTimeUtc = null;
            // The base network check fills connected and dateTimeUtc, but only its return value is
            // used. When it reports the network as unavailable, nothing is deleted.
            if (IsNetworkUnavailable(ref connected, ref dateTimeUtc))
            {
                message = NoInternetMessage;
                return false;
            }

            try
            {
                var tableAdapter = GetActivationLogTableAdapter();

                // Deletes every row with this node name. Zero deleted rows yields the not-found
                // message, and an exception becomes the failure message with result false.
                var rowsDeleted = tableAdapter.DeleteByNodeName(nodeName);
                result = rowsDeleted > 0;
                if (result)
                    message = string.Format(ReleasedMessage, computerName);
                else
                    message = string.Format(NodeNotFoundMessage, computerName);
            }
            catch (Exception exp)
            {
                message = string.Format(ReleaseFailedMessage, computerName, exp.Message);
            }

            return result;
        }

        /// <summary>
        ///     Returns whether the given node name is already activated.
        /// </summary>
        /// <param name="nodeName">the node name to check.</param>
        /// <param name="message">an error message if any problem occured</param>
        /// <returns>returns the activation status</returns>
        public override QlmActivationStatus IsFloatingLicenseActivated(string nodeName, out string message)
        {
            var result = QlmActivationStatus.NotActivated;
            message = string.Empty;

            if (!QlmProductInfo.IsWindows()) return QlmActivationStatus.DbNotFound;

            // This check also reloads the license fields from DbInfo, just as it does during
            // activation.
            if (!IsStoredDbPathValid(out message)) return QlmActivationStatus.DbNotFound;

            var tableAdapter = GetActivationLogTableAdapter();
            // Only the presence of a row counts. Offline state and expiry are not checked, so a
            // node that ReleaseExpiredNodes would remove still reports AlreadyActivated until a
            // full pool triggers the purge.
            var alreadyActivatedData = tableAdapter.GetDataByNodeName(nodeName);

            if (alreadyActivatedData.Count > 0)
            {
                result = QlmActivationStatus.AlreadyActivated;
                message = string.Format(AlreadyActivatedMessage, nodeName);
            }
            else
            {
                message = string.Format(NotActivatedMessage, nodeName);
            }

            return result;
        }

        /// <summary>
        ///     Returns the activated node ids and their date of activation.
        /// </summary>
        /// <param name="message">an error message if any problem occured</param>
        /// <returns>an xml with information about activated nodeids</returns>
        public override string GetActivatedLicenses(out string message)
        {
            var xmlResult = string.Empty;
            message = string.Empty;

            if (!QlmProductInfo.IsWindows()) return string.Empty;

            try
            {
                var tableAdapter = GetActivationLogTableAdapter();
                if (tableAdapter != null)
                {
                    var alreadyActivatedData = tableAdapter.GetData();

                    // An empty activation log returns an empty string with no message, not an
                    // empty root element.
                    if (alreadyActivatedData != null &&
                        alreadyActivatedData.Rows.Count > 0)
                    {
                        // One wrapping element holds one element per row. Each row element carries
                        // the node name, activation date, offline flag, offline date and offline
                        // duration. Dates use a single invariant-culture format, and null columns
                        // get fixed fallback text.
                        var xmlManager = new IsXmlArgument();
                        xmlManager.AddFullElement(StringResolver.hof(10256));

                        var enumerator = alreadyActivatedData.Rows.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                var alRow = (qlmFloatingDataSet.ActivationLogRow) enumerator.Current;

                                xmlManager.AddFullElement(StringResolver.hof(12173));
                                xmlManager.AddElement(StringResolver.hof(12267),
                                    alRow[StringResolver.hof(12180)].ToString().Trim());

                                var activationDate = (DateTime) alRow[StringResolver.hof(10292)];
                                xmlManager.AddElement(StringResolver.hof(10292),
                                    activationDate.ToString(StringResolver.hof(12228),
                                    CultureInfo.InvariantCulture));

                                // The Is…Null checks keep the typed row from throwing on null
                                // columns. A null offline date is written as DateTime.MinValue in
                                // the same format as real dates.
                                if (!alRow.IsOfflineNull())
                                    xmlManager.AddElement(StringResolver.hof(12166),
                                        alRow[StringResolver.hof(12166)].ToString());
                                else
                                    xmlManager.AddElement(StringResolver.hof(12166), StringResolver.hof(12209));

                                if (!alRow.IsOfflineDateNull())
                                {
                                    var offlineDate = (DateTime) alRow[StringResolver.hof(12116)];
                                    xmlManager.AddElement(StringResolver.hof(12116),
                                        offlineDate.ToString(StringResolver.hof(12228),
                                        CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    var minValue = DateTime.MinValue;
                                    xmlManager.AddElement(StringResolver.hof(12116),
                                        minValue.ToString(StringResolver.hof(12228),
                                        CultureInfo.InvariantCulture));
                                }

                                if (!alRow.IsOfflineDurationNull())
                                {
                                    var validatedNumberValue =
                                        (int) alRow[StringResolver.hof(11858)];
                                    xmlManager.AddElement(StringResolver.hof(11858), validatedNumberValue.ToString());
                                }
                                else
                                {
                                    xmlManager.AddElement(StringResolver.hof(11858), StringResolver.hof(11901));
                                }

                                // Closes the per-row element. The outer EndFullElement after the
                                // loop closes the wrapper, so these calls must stay paired with
                                // the AddFullElement calls.
                                xmlManager.EndFullElement();
                            }
                        }
                        finally
                        {
                            // The row enumerator is disposed even when a cast or a read throws
                            // mid-loop.
                            var disposable = enumerator as IDisposable;

                            if (disposable != null) disposable.Dispose();
                        }

                        xmlManager.EndFullElement();

                        xmlResult = xmlManager.GetStringFragment();
                    }
                }
                else
                {
                    message = string.Format(FLIC_DB_CORRUPTION, dbPath, DbProvider);
                }
            }
            catch (Exception exp)
            {
                message = exp.Message;
                // xmlResult is assigned only after the whole document is built, so an error
                // returns an empty string along with the logged message.
                QlmLicense.LogEvent(4, 40, StringResolver.hof(11896), exp.Message);
            }

            return xmlResult;
        }

        #endregion //IQlmFloatingLicenseManager Members

        public override bool IsDbFileValid(string dbFile)
        {
            var result = false;
            // The extension is compared case-insensitively against two accepted values. Existence
            // is not checked, and a null path yields false.
            if (string.Compare(Path.GetExtension(dbFile), StringResolver.hof(9010), true) == 0 ||
                string.Compare(Path.GetExtension(dbFile), StringResolver.hof(8940), true) == 0)
            {
                result = true;
            }

            return result;
        }

        public override bool IsOffline(out bool wasOffline, out string errorMessage)
        {
            var result = false;
            errorMessage = string.Empty;
            wasOffline = false;
            try
            {
                // A true result from the local backup file check counts as offline, and the
                // database is not consulted.
                if (GetLicenseStatusFromLocalBackupFile(out wasOffline, out errorMessage))
                {
                    result = true;
                }
                else
                {
                    var nodeInfo = GetCurrentNodeInfo();
                    // A node marked offline in the database counts as offline only while
                    // UpdateNodeLicense fails for its start date and duration. A node that is
                    // missing or online in the database reports false.
                    if (nodeInfo != null && nodeInfo.Offline)
                        result = !UpdateNodeLicense(nodeInfo.OfflineStartDate, nodeInfo.OfflineDuration,
                            out _, out errorMessage);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        ///     Sets this node name offline and use the license for a specified period of time. In minutes.
        /// </summary>
        /// <returns>true if operation succeded and false if it failed.</returns>
        public override bool SetOfflineMode(bool offline, out string errorMessage)
        {
            // Uses the license's configured maximum offline duration as the requested duration.
            return SetOfflineModeEx(offline, lv.QlmLicense.FloatingLicenseMaxOfflineDuration, out errorMessage);
        }

        /// <summary>
        ///     Sets this node name offline and use the license for a specified period of time. In minutes.
        /// </summary>
        /// <returns>true if operation succeded and false if it failed.</returns>
        public override bool SetOfflineModeEx(bool offline, int offlineDuration, out string errorMessage)
        {
            var result = false;
            errorMessage = string.Empty;

            if (!QlmProductInfo.IsWindows()) return false;

            try
            {
                // The duration, in minutes, is capped at the license maximum. Example: a maximum
                // of 1440 and a request of 2000 store 1440. Smaller values pass unchanged.
                if (offlineDuration > lv.QlmLicense.FloatingLicenseMaxOfflineDuration)
                    offlineDuration = lv.QlmLicense.FloatingLicenseMaxOfflineDuration;

                // The local offline status is updated first, and the database row changes only if
                // that succeeds. If the row update then fails, the local status stays changed.
                if (UpdateOfflineStatus(offline, offlineDuration, out errorMessage))
                {
                    var tableAdapter = GetActivationLogTableAdapter();
                    // Updates the row for _nodeName. DateTime.Now becomes the offline start, which
                    // ReleaseExpiredNodes and UpdateNodeLicense measure the duration from.
                    var rowsAffected = tableAdapter.UpdateOffline(offline, DateTime.Now, offlineDuration, _nodeName);
                    result = rowsAffected > 0;
                }
            }
            catch (Exception exp)
            {
                // Appends the exception text to any message already set by UpdateOfflineStatus.
                errorMessage = string.Concat(errorMessage, exp.Message);
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        public override bool GetUserData1(out string userData1, out string errorMsg)
        {
            userData1 = string.Empty;
            errorMsg = string.Empty;
            var result = false;

            try
            {
                var tableAdapter = new DbInfoTableAdapter();
                tableAdapter.Connection = CreateDbConnection();

                var userData = tableAdapter.GetData();

                // Reads only the first DbInfo row. An empty table sets an error message, while a
                // null UserData1 column returns false with an empty message.
                if (userData != null &&
                    userData.Rows.Count > 0) // the table will have a single default line item.
                {
                    var userDataRow = (qlmFloatingDataSet.DbInfoRow) userData.Rows[0];

                    if (!userDataRow.IsUserData1Null())
                    {
                        // The stored value is encrypted; SetUserData1 writes it through
                        // EncryptValue and it is read back here through DecryptValue.
                        userData1 = DecryptValue(userDataRow.UserData1);
                        result = true;
                    }
                }
                else
                {
                    errorMsg = StringResolver.hof(9727);
                }
            }
            catch (Exception exp)
            {
                errorMsg = exp.Message;
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        public override bool SetUserData1(string userData1, out string errorMsg)
        {
            errorMsg = string.Empty;
            var result = false;

            try
            {
                var tableAdapter = new DbInfoTableAdapter();
                tableAdapter.Connection = CreateDbConnection();

                // Encrypts the value and stores it with the current time. No DbInfo row is
                // inserted, so on an uninitialized database no rows are affected and the error
                // message is set.
                var rowsAffected = tableAdapter.UpdateUserData1(EncryptValue(userData1), DateTime.Now);
                if (rowsAffected > 0)
                    result = true;
                else
                    errorMsg = StringResolver.hof(9532);
            }
            catch (Exception exp)
            {
                errorMsg = exp.Message;
            }

            return result;
        }

        /// <summary>
        ///     Returns UserData1 value for a specific node. The node must have been activated first for this to
        ///     succeed.
        /// </summary>
        /// <param name="nodeName">The node name for which UserData1 value should be retrieved..</param>
        /// <param name="userData1">Output.</param>
        /// <param name="errorMsg">Output in case of error.</param>
        /// <returns>True if operation was successful; False otherwise.</returns>
        public override bool GetUserData1PerNode(string nodeName, out string userData1, out string errorMsg)
        {
            userData1 = string.Empty;
            errorMsg = string.Empty;
            var result = false;

            try
            {
                var tableAdapter = new ActivationLogTableAdapter();
                tableAdapter.Connection = CreateDbConnection();

                // Reads the first row for the node. An unactivated node sets an error message,
                // while a null UserData1 column returns false with an empty message.
                var alreadyActivatedData = tableAdapter.GetDataByNodeName(nodeName);

                if (alreadyActivatedData != null &&
                    alreadyActivatedData.Rows.Count > 0)
                {
                    var alRow = (qlmFloatingDataSet.ActivationLogRow) alreadyActivatedData.Rows[0];
                    if (!alRow.IsUserData1Null())
                    {
                        userData1 = DecryptValue(alRow.UserData1);
                        result = true;
                    }
                }
                else
                {
                    errorMsg = StringResolver.hof(9360);
                }
            }
            catch (Exception exp)
            {
                errorMsg = exp.Message;
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        public override bool SetUserData1PerNode(string nodeName, string userData1, out string errorMsg)
        {
            errorMsg = string.Empty;
            var result = false;

            try
            {
                var tableAdapter = new ActivationLogTableAdapter();
                tableAdapter.Connection = CreateDbConnection();

                // Only updates existing activation rows, so the node must be activated first or
                // the error message is returned.
                var rowsAffected =
                    tableAdapter.UpdateUserData1(EncryptValue(userData1), nodeName);
                if (rowsAffected > 0)
                    result = true;
                else
                    errorMsg = StringResolver.hof(7421);
            }
            catch (Exception exp)
            {
                errorMsg = exp.Message;
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        private OleDbConnection CreateDbConnection()
        {
            // The connection is returned unopened; the table adapters open it when they run a
            // query. A lower-cased substring of the provider name selects one of two connection
            // string formats.
            var qlmConn = new OleDbConnection();

            var useFirstFormat = DbProvider.ToLower().Contains(StringResolver.hof(7211));
            if (useFirstFormat)
            {
                // The SecureString is turned back into plain text to build the connection string.
                // The log entry is formatted from the provider and path only.
                qlmConn.ConnectionString = string.Format(StringResolver.hof(5034), DbProvider, dbPath,
                    IsLangResource.SecureStringToString(_dbPassword));
                QlmLicense.LogEvent(4, 30, StringResolver.hof(5069), string.Format(StringResolver.hof(5109),
                    DbProvider, dbPath));
            }
            else
            {
                qlmConn.ConnectionString = string.Format(StringResolver.hof(4978), DbProvider, dbPath,
                    IsLangResource.SecureStringToString(_dbPassword));
                QlmLicense.LogEvent(4, 35, StringResolver.hof(5069), string.Format(StringResolver.hof(5109),
                    DbProvider, dbPath));
            }

            return qlmConn;
        }

        [SupportedOSPlatform("windows")]
        public override bool GetDbData(out string _dbPathInDb, out string _dbDecryptedPathInDb,
            out string _activationKey, out string _computerKey,
            out string _computerID, out string _errorMessage)
        {
            // Same as GetDbDataEx1 with the version outputs dropped.
            return GetDbDataEx1(out _dbPathInDb, out _dbDecryptedPathInDb, out _activationKey,
                out _computerKey, out _computerID, out _, out _, out _errorMessage);
        }

        /// <summary>
        ///     Get data stored in DB
        /// </summary>
        [SupportedOSPlatform("windows")]
        public override bool GetDbDataEx1(out string _dbPathInDb, out string _dbDecryptedPathInDb,
            out string _activationKey, out string _computerKey,
            out string _computerID, out int _majorVersion, out int _minorVersion, out string _errorMessage)
        {
            // Outputs default to empty strings and to -1 for the versions, so a missing row or a
            // null version column shows as -1.
            var result = false;
            _dbPathInDb = string.Empty;
            _dbDecryptedPathInDb = string.Empty;
            _activationKey = string.Empty;
            _computerKey = string.Empty;
            _computerID = string.Empty;
            _errorMessage = string.Empty;
            _majorVersion = -1;
            _minorVersion = -1;

            try
            {
                var tableAdapter = new DbInfoTableAdapter();
                tableAdapter.Connection = CreateDbConnection();

                var debugData = tableAdapter.GetData();

                // True when DbInfo has at least one row; only the first row is read. An empty
                // table returns false with an empty error message.
                if (debugData.Count > 0) // the table will have a single default line item.
                {
                    var debugRow = (qlmFloatingDataSet.DbInfoRow) debugData.Rows[0];
                    if (debugRow != null)
                    {
                        _activationKey = debugRow[StringResolver.hof(2842)].ToString().Trim();

                        _computerKey = debugRow[StringResolver.hof(3148)].ToString().Trim();

                        _computerID = debugRow[StringResolver.hof(2878)].ToString().Trim();

                        if (!debugRow.IsMajorVersionNull())
                            _majorVersion = (int) debugRow[StringResolver.hof(3183)];

                        if (!debugRow.IsMinorVersionNull())
                            _minorVersion = (int) debugRow[StringResolver.hof(3122)];

                        // Both path outputs receive the same trimmed stored value.
                        var dbPathValue = _dbPathInDb =
                            debugRow[StringResolver.hof(3111)].ToString().Trim();
                        _dbDecryptedPathInDb = dbPathValue;
                    }

                    result = true;
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and returned in _errorMessage, and result stays false.
                QlmLicense.LogEvent(1, 10, StringResolver.hof(990), exp.Message);
                _errorMessage = exp.Message;
            }

            return result;
        }

        /// <summary>
        /// The branch taken depends on IsDbFileUsable, which reads the current DbProvider. For a
        /// file with one particular extension a first provider is tried before falling back to a
        /// second. Other files go straight to the second, and a non-file target gets a third
        /// provider without testing. The return value reflects only the last provider tested.
        /// </summary>
        private bool DetectDbProvider(string dbPath)
        {
            var result = false;

            if (!QlmProductInfo.IsWindows()) return false;

            if (IsDbFileUsable(dbPath))
            {
                var extension = Path.GetExtension(dbPath).ToLower();
                if (string.Equals(extension, StringResolver.hof(635)))
                {
                    DbProvider = StringResolver.hof(64328);
                    if (TestDbProvider(DbProvider)) return true;
                }

                DbProvider = StringResolver.hof(64318);
                if (TestDbProvider(DbProvider)) result = true;
            }
            else
            {
                DbProvider = StringResolver.hof(63975);
            }

            return result;
        }

        /// <summary>
        /// The connection is built from DbProvider, which the caller sets to the candidate
        /// beforehand. Running the DbInfo query fails the test only on the
        /// InvalidOperationException HRESULT. Errors such as a missing table or a wrong password
        /// still count as a working provider.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool TestDbProvider(string testProvider)
        {
            var result = true;
            try
            {
                var tableAdapter = new DbInfoTableAdapter();
                try
                {
                    tableAdapter.Connection = CreateDbConnection();
                    tableAdapter.GetData();
                }
                finally
                {
                    if (tableAdapter != null) tableAdapter.Dispose();
                }
            }
            catch (Exception exp)
            {
                var errorNumber = Marshal.GetHRForException(exp);
                if (errorNumber == InvalidOperationErrorCode) result = false;
            }

            return result;
        }

        /// <summary>
        /// As a side effect, loads activationKey, computerKey and computerID from the first DbInfo
        /// row, even when the path check then fails.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool IsStoredDbPathValid(out string message)
        {
            var result = false;
            message = string.Empty;
            try
            {
                var tableAdapter = new DbInfoTableAdapter();
                tableAdapter.Connection = CreateDbConnection();

                var dbInfoDataTable = tableAdapter.GetData();

                var hasRows = dbInfoDataTable.Count > 0;
                if (hasRows)
                {
                    var dbInfoRow = (qlmFloatingDataSet.DbInfoRow) dbInfoDataTable.Rows[0];
                    if (dbInfoRow != null)
                    {
                        activationKey = dbInfoRow[StringResolver.hof(63751)].ToString().Trim();
                        computerKey = dbInfoRow[StringResolver.hof(63870)].ToString().Trim();
                        computerID = dbInfoRow[StringResolver.hof(63775)].ToString().Trim();
                        var storedDbPath = dbInfoRow[StringResolver.hof(63851)].ToString().Trim();

                        // A blank stored path, for example after UnregisterLicense, fails with its
                        // own message. Otherwise the stored and configured paths are compared
                        // case-insensitively.
                        if (string.IsNullOrWhiteSpace(storedDbPath))
                        {
                            message = StringResolver.hof(63786);
                        }
                        else if (string.Compare(storedDbPath, dbPath, true) == 0)
                        {
                            result = true;
                        }
                        else
                        {
                            message = string.Concat(StringResolver.hof(63721), storedDbPath);
                        }
                    }
                    else
                    {
                        message = StringResolver.hof(63596);
                    }
                }
                else
                {
                    message = StringResolver.hof(63510);
                }
            }
            catch (Exception exp)
            {
                message = exp.Message;
            }

            return result;
        }

        /// <summary>
        /// Null columns leave the NodeInfo defaults in place. If copying throws part-way, the
        /// partly filled object is returned instead of null.
        /// </summary>
        private NodeInfo CreateNodeInfo(qlmFloatingDataSet.ActivationLogRow alCurrent)
        {
            NodeInfo result = null;
            if (alCurrent != null)
            {
                try
                {
                    result = new NodeInfo();

                    result.NodeName = alCurrent.NodeName;

                    if (!alCurrent.IsActivationDateNull())
                        result.ActivationDate = alCurrent.ActivationDate;

                    if (!alCurrent.IsComputerNameNull())
                        result.ComputerName = alCurrent.ComputerName;

                    if (!alCurrent.IsOfflineNull())
                        result.Offline = alCurrent.Offline;

                    if (!alCurrent.IsOfflineDateNull())
                        result.OfflineStartDate = alCurrent.OfflineDate;

                    if (!alCurrent.IsOfflineDurationNull())
                        result.OfflineDuration = alCurrent.OfflineDuration;
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up the row for _nodeName. Returns null on non-Windows platforms, when no row
        /// exists, or on any error.
        /// </summary>
        private NodeInfo GetCurrentNodeInfo()
        {
            NodeInfo result = null;
            if (!QlmProductInfo.IsWindows()) return null;

            try
            {
                var tableAdapter = GetActivationLogTableAdapter();
                var data = tableAdapter.GetDataByNodeName(_nodeName);

                if (data.Count > 0)
                {
                    var alRow = (qlmFloatingDataSet.ActivationLogRow) data.Rows[0];

                    result = CreateNodeInfo(alRow);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Validates the key fields held in memory, which InitializeDb or IsStoredDbPathValid fill.
        /// Non-Windows platforms and a blank activation key fail with the same message.
        /// </summary>
        public override bool ValidateLicense(out int totalNumLicenses, out int numActiveLicenses, out string errorMsg)
        {
            var result = false;
            errorMsg = string.Empty;
            numActiveLicenses = 0;
            totalNumLicenses = 0;

            if (!QlmProductInfo.IsWindows())
            {
                errorMsg = QLMLIC_SRV_NO_ACT_COMP_KEY;
                return false;
            }

            if (string.IsNullOrWhiteSpace(activationKey))
            {
                errorMsg = QLMLIC_SRV_NO_ACT_COMP_KEY;
                return false;
            }

            var needsActivation = false;
            if (lv.ValidateLicense(activationKey, computerKey, computerID, ref needsActivation, ref errorMsg))
            {
                // The total comes from the license and the active count from the activation log
                // scalar query. ActivateFloatingLicense compares the two to decide whether a seat
                // is free.
                totalNumLicenses = lv.QlmLicense.NumberOfLicenses;
                var tableAdapter = GetActivationLogTableAdapter();
                numActiveLicenses = (int) tableAdapter.ScalarQuery();
                result = true;
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        private ActivationLogTableAdapter GetActivationLogTableAdapter()
        {
            // Each call creates a new adapter with its own connection, and callers do not dispose
            // these adapters.
            var tableAdapter = new ActivationLogTableAdapter();
            tableAdapter.Connection = CreateDbConnection();

            return tableAdapter;
        }

        private bool IsDbFileUsable(string dbPath)
        {
            // Returns true first when the provider name contains a marker. Otherwise the path must
            // be an existing file whose lower-cased extension contains one of two markers.
            // UpgradeDbSchema passes an empty path, so there only the provider name decides.
            var result = DbProvider.ToLower().Contains(StringResolver.hof(65400));

            var checkFile = !result && !string.IsNullOrWhiteSpace(dbPath) && File.Exists(dbPath);
            if (checkFile)
            {
                var extension = Path.GetExtension(dbPath).ToLower();

                if (extension.Contains(StringResolver.hof(65236)) ||
                    extension.Contains(StringResolver.hof(65227)))
                    result = true;
            }

            return result;
        }

        private bool IsProviderOptionSet()
        {
            var result = DbProvider.ToLower().Contains(StringResolver.hof(65034));

            return result;
        }

        /// <summary>
        ///     Adds the fields that newer versions of the database require.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool UpgradeDbSchema()
        {
            // Opens a separate DbConnection built from the same connection string and selects the
            // SQL syntax by the provider test. It then adds up to five nullable columns across two
            // tables. Each &= evaluates its call, so every column is attempted even after a
            // failure, and any failure makes the result false.
            var result = true;
            DbConnection qlmConn = null;

            try
            {
                var oleDbConn = CreateDbConnection();
                qlmConn = ZallaTraFactory.CreateConnection(oleDbConn.ConnectionString);

                if (qlmConn != null) qlmConn.Open();

                if (IsDbFileUsable(string.Empty))
                    ZallaTraFactory.InitializeSyntax(StringResolver.hof(64994));
                else
                    ZallaTraFactory.InitializeSyntax(StringResolver.hof(64836));

                // The message variable is overwritten by each call and never read.
                var message = string.Empty;
                result &= AddFieldIfMissing(StringResolver.hof(64885), StringResolver.hof(63053),
                    StringResolver.hof(63079), StringResolver.hof(62988), true, qlmConn, out message);
                result &= AddFieldIfMissing(StringResolver.hof(64885), StringResolver.hof(56176),
                    StringResolver.hof(56161), "", true, qlmConn, out message);
                result &= AddFieldIfMissing(StringResolver.hof(64885), StringResolver.hof(56152),
                    StringResolver.hof(56183), "", true, qlmConn, out message);
                result &= AddFieldIfMissing(StringResolver.hof(62978), StringResolver.hof(63037),
                    StringResolver.hof(58534), "", true, qlmConn, out message);
                result &= AddFieldIfMissing(StringResolver.hof(62978), StringResolver.hof(58375),
                    StringResolver.hof(58534), "", true, qlmConn, out message);
            }
            catch (Exception exp)
            {
                QlmLicense.LogEvent(1, 10, StringResolver.hof(56086), exp.Message);
                result = false;
            }
            finally
            {
                // The upgrade connection is closed whether or not the column additions succeed.
                if (qlmConn != null) qlmConn.Close();
            }

            return result;
        }

        private bool AddFieldIfMissing(string table, string fieldName, string dataType, string defaultValue,
            bool allowNull, DbConnection qlmConn, out string message)
        {
            var result = false;
            message = string.Empty;

            // An existing column counts as success without any change. Otherwise the column is
            // added and the outcome of the add is returned.
            var fieldMissing = !IsDbUtils.ColumnExists(qlmConn, table, fieldName, ref message);
            if (fieldMissing)
            {
                result = ZallaTraFactory.AddColumn(qlmConn, table, fieldName, dataType, defaultValue,
                    string.Empty, allowNull, out message);
                if (result) message = string.Format(StringResolver.hof(56001), table, fieldName);
            }
            else
            {
                message = string.Format(StringResolver.hof(56036), table, fieldName);
                result = true;
            }

            return result;
        }

        private int ReleaseExpiredNodes()
        {
            var result = -1;

            if (!QlmProductInfo.IsWindows()) return 0;

            // Notifications are turned off during the purge, and the finally block restores the
            // previous setting even when an exception is rethrown.
            var previousState = EnableNotifications;
            EnableNotifications = false;
            try
            {
                try
                {
                    var nodesToRelease = new List<string>();

                    var tableAdapter = GetActivationLogTableAdapter();
                    var activationData = tableAdapter.GetData();

                    if (activationData.Count > 0)
                    {
                        var enumerator = activationData.Rows.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                var alRow = (qlmFloatingDataSet.ActivationLogRow) enumerator.Current;

                                // ActivationDate serves as the last validation time, since
                                // re-activation refreshes it.
                                var lastValidatedOn = alRow.ActivationDate;
                                var sinceValidation = DateTime.Now - lastValidatedOn;
                                var released = false;

                                // A limit of -1 turns off the ping check. Example: with a limit of
                                // 24 hours and a last activation 30 hours ago, 30 > 24 and the
                                // node is released.
                                var validationExpired = ActiveNodeMaxTimeWithOutPing != -1 &&
                                                        sinceValidation.TotalHours >
                                                        ActiveNodeMaxTimeWithOutPing;
                                if (validationExpired)
                                {
                                    nodesToRelease.Add(alRow.NodeName);
                                    released = true;
                                }

                                // Skipping nodes already released keeps names unique in the list.
                                // An offline node is released once the minutes elapsed reach its
                                // duration. Example: 90 minutes after going offline with a
                                // 60-minute duration, the node is released.
                                if (!released && alRow.Offline)
                                {
                                    var sinceOffline = DateTime.Now - alRow.OfflineDate;
                                    if (sinceOffline.TotalMinutes >= alRow.OfflineDuration)
                                        nodesToRelease.Add(alRow.NodeName);
                                }
                            }
                        }
                        finally
                        {
                            var disposable = enumerator as IDisposable;

                            if (disposable != null) disposable.Dispose();
                        }
                    }

                    if (nodesToRelease.Count > 0)
                    {
                        // Returns the number of nodes queued for deletion. Errors are logged and
                        // rethrown to ActivateFloatingLicense.
                        result = nodesToRelease.Count;
                        UnregisterNodes(nodesToRelease);
                    }
                }
                catch (Exception exp)
                {
                    QlmLicense.LogEvent(1, 20, StringResolver.hof(55869), exp.Message);
                    throw;
                }
            }
            finally
            {
                EnableNotifications = previousState;
            }

            return result;
        }

        private bool UnregisterNodes(List<string> nodesToUnregister)
        {
            var result = false;

            if (!QlmProductInfo.IsWindows()) return false;

            try
            {
                // Deletes rows one node name at a time through a single adapter. An error part-way
                // is logged and rethrown, and earlier deletions stay in place.
                var tableAdapter = GetActivationLogTableAdapter();

                var enumerator = nodesToUnregister.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var nodeName = enumerator.Current;
                        tableAdapter.DeleteByNodeName(nodeName);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            catch (Exception exp)
            {
                QlmLicense.LogEvent(1, 25, StringResolver.hof(55391), exp.Message);
                throw;
            }

            return result;
        }
    }
}
