using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using DorveTo.qlmFloatingDataSetTableAdapters;

namespace DorveTo
{
    [ProgId("Bratelor.QlmFloatingLicenseMgrDb")]
    [Guid("41EF0AA7-C05A-4CCB-9C38-FBC2430755B5")]
    [ComVisible(true)]
    [ToolboxItem(false)]
    public class QlmFloatingLicenseMgrDb : QlmFloatingBase
    {
        private const int InvalidOperationErrorCode = -2146233079;
        private SecureString _dbPassword = SelfHolder566.jxj();

        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb()
        {
            computerName = DefaultComputerIdProvider.hyk();
            _nodeName = DefaultComputerIdProvider.hyk();
            lv = InstanceHolder374.mwh(InstanceHolder371.mwb(true, false),
                QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, InstanceHolder372.mwd(this),
                InstanceHolder373.mwf(this));
            InstanceHolder499.nfz(this);
        }

        /// <summary>
        ///     Creates an instance of the QlmFloatingLicenseMgr class.
        /// </summary>
        public QlmFloatingLicenseMgrDb(QlmLicense license, string nodeName)
        {
            lv = InstanceHolder500.ngb(license, false);
            computerName = DefaultComputerIdProvider.hyk();
            _nodeName = nodeName;
            InstanceHolder499.nfz(this);
        }

        /// <summary>
        ///     Creates an instance of the QlmFloatingLicenseMgr class.
        /// </summary>
        /// <param name="nodeName"> a string representing a node name which could possibly be used when activating. </param>
        /// <param name="license">the license to be validated.</param>
        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string nodeName, QlmLicense license)
        {
            lv = InstanceHolder374.mwh(license,
                QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, InstanceHolder372.mwd(this),
                InstanceHolder373.mwf(this));
            computerName = DefaultComputerIdProvider.hyk();
            _nodeName = nodeName;
            InstanceHolder499.nfz(this);
        }

        /// <summary>
        ///     Creates an instance of the QlmFloatingLicenseMgr class.
        /// </summary>
        /// <param name="settingsFile"> a string that represents a settings file </param>
        /// <param name="nodeName"> a string representing a node name which could possibly be used when activating. </param>
        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string settingsFile, string nodeName)
        {
            var license = SelfHolder577.jyf(true);
            InstanceHolder376.mwl(license, SelfHolder127.ipp(settingsFile));

            // An empty or missing password in the settings keeps the default empty SecureString.
            var hasPasswordInLicense = !StringChecks.hxe(InstanceHolder501.ngd(license));
            if (hasPasswordInLicense)
            {
                try
                {
                    // A failure converting the password is ignored, leaving the default password
                    // in place.
                    _dbPassword = InstanceHolder502.ngf(this, InstanceHolder501.ngd(license));
                }
                catch
                {
                }
            }

            lv = InstanceHolder500.ngb(license, false);
            _nodeName = nodeName;
            InstanceHolder499.nfz(this);
        }

        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string dbPath, string dbPassword, string dbProvider, string settingsFile,
            string nodeName)
        {
            var license = SelfHolder577.jyf(true);
            InstanceHolder376.mwl(license, SelfHolder127.ipp(settingsFile));

            var hasPasswordInLicense = !StringChecks.hxe(InstanceHolder501.ngd(license));
            // A password present in the settings overrides the dbPassword argument.
            if (hasPasswordInLicense) dbPassword = InstanceHolder501.ngd(license);

            lv = InstanceHolder500.ngb(license, false);
            InstanceHolder503.ngh(this, dbProvider);
            _nodeName = nodeName;
            // The database is opened only when the check at this line holds; otherwise only the
            // provider is set.
            if (SelfHolder451.jon())
                InstanceHolder377.mwn(this, dbPath, dbPassword, false, out _, out _);
            InstanceHolder499.nfz(this);
        }

        [SupportedOSPlatform("windows")]
        public QlmFloatingLicenseMgrDb(string dbPath, string dbPassword, string dbProvider, QlmLicense license,
            string nodeName)
        {
            lv = InstanceHolder500.ngb(license, false);
            _nodeName = nodeName;
            InstanceHolder503.ngh(this, dbProvider);
            InstanceHolder377.mwn(this, dbPath, dbPassword, false, out _, out _);
            InstanceHolder499.nfz(this);
        }

        /// <summary>
        /// Refreshes the machine name and clears the value held for it by the validator's license.
        /// </summary>
        private void ResetComputerName()
        {
            computerName = DefaultComputerIdProvider.hyk();
            InstanceHolder073.lzb(InstanceHolder179.mhg(lv), string.Empty);
        }

        private SecureString PasswordToSecureString(string password)
        {
            // Null is rejected. An empty string yields an empty SecureString.
            if (password == null) throw SelfHolder206.ivr(StringResolver.hof(15405));

            var secure = SelfHolder566.jxj();
            var text = password;
            for (var index = 0; index < StringLengthChecker.iwj(text); index++)
            {
                var x = SelfHolder217.iwn(text, index);
                SelfHolder567.jxl(secure, x);
            }

            // The result is finished by the call at this line before it is returned.
            InstanceHolder504.ngj(secure);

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

        public override IQlmLicense QlmLicenseObject
        {
            set => InstanceHolder216.mkc(lv, (QlmLicense) value);
        }

        public override string SettingsFile
        {
            set
            {
                var license = SelfHolder577.jyf(true);
                InstanceHolder376.mwl(license, SelfHolder127.ipp(value));
                lv = InstanceHolder378.mwp(license);
            }
        }

        /// <summary>
        ///     float type of db: MS Access or SQL Server
        /// </summary>
        public override FloatingDbType DbType
        {
            get
            {
                // Any provider whose name matches this text is treated as Access; every other
                // provider counts as SQL.
                var isAccess = SelfHolder123.Contains2(SelfHolder122.ipf(InstanceHolder387.mxh(this)),
                    StringResolver.hof(12987));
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
            // Returns an empty string rather than throwing when the database is unavailable or the
            // stored data cannot be read.
            if (!SelfHolder451.jon()) return string.Empty;

            return InstanceHolder379.mwr(this, out _, out _, out var activationKeyInDb, out _, out _, out _)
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
            // Returns true only when the database is reachable and, with registerDb set, a DbInfo
            // row was inserted or its path updated. Exceptions are caught, logged and returned
            // through errorMessage.
            var result = false;
            errorMessage = string.Empty;
            licenseRegistered = false;

            // Does nothing when the path is empty.
            if (StringChecks.hxe(dbPath)) return false;

            try
            {
                var fixedPath = SelfHolder127.ipp(dbPath);

                // File-based databases must exist and be writable before they are used. A
                // read-only file is rejected here rather than failing later on the first write.
                if (InstanceHolder505.ngl(this, fixedPath))
                {
                    if (!SelfHolder518.jtr(fixedPath))
                        throw SelfHolder514.jtj(QueryStringBuilder.hyi(InstanceHolder380.mwt(), fixedPath));
                    var isReadOnly = (InstanceHolder381.mwv(fixedPath) & FileAttributes.ReadOnly) ==
                                     FileAttributes.ReadOnly;
                    if (isReadOnly)
                        throw SelfHolder514.jtj(QueryStringBuilder.hyi(InstanceHolder382.mwx(), fixedPath));
                }

                // The path and password are stored before the stored data is read below, since the
                // connection is built from these fields.
                this.dbPath = fixedPath;
                _dbPassword = InstanceHolder506.ngn(dbPassword);
                InstanceHolder507.ngp(this, fixedPath);

                if (!InstanceHolder385.mxd(this, out _, out _, out var inDbActivationKey,
                        out var inDbComputerKey, out var inDbComputerId, out var inDbMajorVersion,
                        out var inDbMinorVersion, out _))
                {
                    // An unreadable or empty database is fatal only when the caller did not ask to
                    // register it.
                    if (!registerDb)
                        throw SelfHolder514.jtj(MessageFormatter2.hzk(InstanceHolder386.mxf(), dbPath,
                            InstanceHolder387.mxh(this)));
                }
                else
                {
                    licenseRegistered = !StringChecks.hxe(inDbActivationKey);
                    // The stored key and version are loaded only when a key is actually present,
                    // so an unregistered database leaves the current values untouched.
                    if (licenseRegistered)
                    {
                        activationKey = inDbActivationKey;
                        computerKey = inDbComputerKey;
                        computerID = inDbComputerId;
                        majorVersion = inDbMajorVersion;
                        minorVersion = inDbMinorVersion;
                        InstanceHolder388.mxj(lv, majorVersion);
                        InstanceHolder389.mxl(lv, minorVersion);
                    }
                }

                InstanceHolder508.ngr(this);
                if (registerDb)
                {
                    var tableAdapter = InstanceHolder509.ngt();
                    InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));
                    var recordCount = InstanceHolder512.ngz(tableAdapter);
                    // Both conditions are evaluated because of the non-short-circuit &, which the
                    // logic here relies on.
                    var isEmpty = InstanceHolder513.nhb(ref recordCount) == 0 & InstanceHolder514.nhd(ref recordCount);

                    if (isEmpty)
                    {
                        // An empty table gets its single DbInfo row; otherwise the existing row's
                        // path is rewritten to the current path.
                        var newRows = InstanceHolder515.nhf(tableAdapter, 0, StringResolver.hof(12750),
                            CurrentTimeProvider.hzi(), string.Empty, string.Empty, string.Empty, fixedPath,
                            InstanceHolder372.mwd(this), InstanceHolder373.mwf(this));
                        result = newRows > 0;
                    }
                    else
                    {
                        var numUpdated = InstanceHolder516.nhh(tableAdapter, fixedPath);
                        result = numUpdated > 0;
                    }
                }
                else
                {
                    result = true;
                }

                // Runs only after a successful initialization.
                if (result) InstanceHolder395.mxx(this);
            }
            catch (Exception exp)
            {
                SelfHolder573.jxx(1, 5, StringResolver.hof(12776), ExceptionResponseBuilder.ibq(exp));
                errorMessage = ExceptionResponseBuilder.ibq(exp);
            }

            return result;
        }

        #region IQlmFloatingLicenseManager Members

        [SupportedOSPlatform("windows")]
        [SupportedOSPlatform("windows")]
        public override bool RegisterLicense(string activationKey, string computerKey, string computerID)
        {
            var tableAdapter = InstanceHolder509.ngt();
            InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));
            var dbInfo = InstanceHolder517.nhj(tableAdapter);
            var rowsAffected = 0;
            // The DbInfo table holds at most one row. Registration inserts it when missing and
            // updates it otherwise.
            var isEmpty = IntConverter.ica(RowAccessor.ice(dbInfo)) == 0;

            if (isEmpty)
            {
                rowsAffected = InstanceHolder515.nhf(tableAdapter, 0, StringResolver.hof(11114),
                    CurrentTimeProvider.hzi(), SelfHolder433.jnd(activationKey), SelfHolder433.jnd(computerKey),
                    SelfHolder433.jnd(computerID), SelfHolder433.jnd(dbPath), InstanceHolder372.mwd(this),
                    InstanceHolder373.mwf(this));
            }
            else
            {
                rowsAffected = InstanceHolder518.nhl(tableAdapter, SelfHolder433.jnd(activationKey),
                    SelfHolder433.jnd(computerKey), SelfHolder433.jnd(computerID), InstanceHolder372.mwd(this),
                    InstanceHolder373.mwf(this));
            }

            return rowsAffected > 0;
        }

        [SupportedOSPlatform("windows")]
        public override bool UnregisterLicense()
        {
            var tableAdapter = InstanceHolder509.ngt();
            InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));
            var dbInfo = InstanceHolder517.nhj(tableAdapter);
            var rowsAffected = 0;
            var isEmpty = IntConverter.ica(RowAccessor.ice(dbInfo)) == 0;

            if (isEmpty)
            {
                // Unregistering an empty database still writes a row with blank keys and -1
                // versions, so later reads find the expected single row.
                rowsAffected = InstanceHolder515.nhf(tableAdapter, 0, StringResolver.hof(10636),
                    CurrentTimeProvider.hzi(), string.Empty, string.Empty, string.Empty, string.Empty, -1, -1);
            }
            else
            {
                rowsAffected = InstanceHolder518.nhl(tableAdapter, string.Empty, string.Empty, string.Empty, -1, -1);
                // The stored path is cleared only when the key fields were actually cleared.
                if (rowsAffected > 0) InstanceHolder516.nhh(tableAdapter, string.Empty);
            }

            return rowsAffected > 0;
        }

        /// <summary>
        ///     Activates a floating license for the given node name.
        /// </summary>
        /// <returns>the activation status.</returns>
        public override QlmActivationStatus ActivateFloatingLicense(string nodeName, out string message)
        {
            var now = CurrentTimeProvider.hzi();
            message = string.Empty;
            var result = QlmActivationStatus.NoMoreLicenses;

            if (!SelfHolder451.jon()) return QlmActivationStatus.DbNotFound;

            // The stored database path must match the one in use; otherwise the seats would be
            // counted against another database.
            if (!InstanceHolder519.nhn(this, out message)) return QlmActivationStatus.DbNotFound;

            // Failing license validation is reported as InvalidLicense, and the message comes from
            // the validator.
            if (!InstanceHolder406.myt(this, out var totalNumLicenses, out var numActiveLicenses, out message))
                return QlmActivationStatus.InvalidLicense;

            var tableAdapter = InstanceHolder520.nhp(this);
            var alreadyActivatedData = InstanceHolder521.nhr(tableAdapter, nodeName);

            // A node that already holds a seat never takes a second one. Its row is refreshed
            // instead, and the result is AlreadyActivated even when the refresh fails.
            if (InstanceHolder522.nht(alreadyActivatedData) > 0)
            {
                var data = (qlmFloatingDataSet.ActivationLogRow) InstanceHolder309.mrg(
                    RowAccessor.ice(alreadyActivatedData), 0);
                if (data != null)
                {
                    var nodeInfo = InstanceHolder523.nhv(this, data);
                    var failedToDoOfflineMsg = string.Empty;

                    // An offline node whose offline period has ended is brought back online before
                    // its timestamps are reset. A node still within its offline period keeps its
                    // offline state.
                    if (InstanceHolder409.myz(nodeInfo))
                    {
                        var status = InstanceHolder205.mjg(this, InstanceHolder410.mzb(nodeInfo),
                            InstanceHolder411.mzd(nodeInfo), out _, out _);
                        if (status)
                        {
                            InstanceHolder428.nal(this, false, -1, out failedToDoOfflineMsg);
                            // The same update as the online branch, with offline cleared,
                            // DateTime.MinValue as the offline date and -1 as the duration.
                            InstanceHolder524.nhx(tableAdapter, now, false, DateTime.MinValue, -1, nodeName);
                        }
                    }
                    else
                    {
                        InstanceHolder524.nhx(tableAdapter, now, false, DateTime.MinValue, -1, nodeName);
                    }
                }

                result = QlmActivationStatus.AlreadyActivated;
                message = QueryStringBuilder.hyi(InstanceHolder408.myx(), computerName);
            }
            else
            {
                var numReleased = 0;

                // Expired seats are released only when the pool looks full. The release count then
                // gives one more chance before NoMoreLicenses. For example, with 5 total and 5
                // active, releasing 2 leaves 3 < 5, so the node activates.
                if (numActiveLicenses >= totalNumLicenses) numReleased = InstanceHolder525.nhz(this);

                // The count is adjusted locally rather than re-read from the database. The new row
                // is inserted within the same call.
                if (numActiveLicenses - numReleased < totalNumLicenses)
                {
                    // A new node starts with a validated count of 1, with activation and
                    // validation time both set to now, and is online.
                    var rowsAffected = InstanceHolder526.nib(tableAdapter, computerName, nodeName, now, now, 1,
                        string.Empty, false, DateTime.MinValue);

                    if (rowsAffected > 0)
                    {
                        message = QueryStringBuilder.hyi(InstanceHolder414.mzj(), computerName);
                        result = QlmActivationStatus.Activated;
                    }
                    else
                    {
                        result = QlmActivationStatus.FailedToActivate;
                    }
                }
                else
                {
                    message = QueryStringBuilder.hyi(InstanceHolder415.mzl(), totalNumLicenses);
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

            if (!SelfHolder451.jon()) return false;

            // Release is refused while the check at this line holds, and its message is returned
            // instead of deleting the row.
            if (InstanceHolder416.mzn(this, out _, out _))
            {
                message = InstanceHolder417.mzp();
                return false;
            }

            try
            {
                var tableAdapter = InstanceHolder520.nhp(this);

                // A release affecting no rows is reported as a failure with its own message, not
                // as an exception.
                var rowsDeleted = InstanceHolder527.nid(tableAdapter, nodeName);
                result = rowsDeleted > 0;
                if (result)
                    message = QueryStringBuilder.hyi(InstanceHolder419.mzt(), computerName);
                else
                    message = QueryStringBuilder.hyi(InstanceHolder420.mzv(), computerName);
            }
            catch (Exception exp)
            {
                message = MessageFormatter2.hzk(InstanceHolder528.nif(), computerName,
                    ExceptionResponseBuilder.ibq(exp));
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

            if (!SelfHolder451.jon()) return QlmActivationStatus.DbNotFound;

            if (!InstanceHolder519.nhn(this, out message)) return QlmActivationStatus.DbNotFound;

            var tableAdapter = InstanceHolder520.nhp(this);
            var alreadyActivatedData = InstanceHolder521.nhr(tableAdapter, nodeName);

            if (InstanceHolder522.nht(alreadyActivatedData) > 0)
            {
                result = QlmActivationStatus.AlreadyActivated;
                message = QueryStringBuilder.hyi(InstanceHolder408.myx(), nodeName);
            }
            else
            {
                message = QueryStringBuilder.hyi(InstanceHolder422.mzz(), nodeName);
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

            if (!SelfHolder451.jon()) return string.Empty;

            try
            {
                var tableAdapter = InstanceHolder520.nhp(this);
                if (tableAdapter != null)
                {
                    var alreadyActivatedData = InstanceHolder529.nih(tableAdapter);

                    if (alreadyActivatedData != null &&
                        IntConverter.ica(RowAccessor.ice(alreadyActivatedData)) > 0)
                    {
                        var xmlManager = InstanceHolder530.nij();
                        InstanceHolder531.nil(xmlManager, StringResolver.hof(10256));

                        // The enumerator is disposed in finally even if writing a row throws.
                        var enumerator = jo.icg(RowAccessor.ice(alreadyActivatedData));
                        try
                        {
                            while (EnumeratorHasNext.icy(enumerator))
                            {
                                var alRow = (qlmFloatingDataSet.ActivationLogRow) EnumeratorCurrentProvider.ici(
                                    enumerator);

                                InstanceHolder531.nil(xmlManager, StringResolver.hof(12173));
                                InstanceHolder532.nin(xmlManager, StringResolver.hof(12267),
                                    SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(alRow,
                                        StringResolver.hof(12180)))));

                                var activationDate = (DateTime) DataValueReader.ick(alRow, StringResolver.hof(10292));
                                InstanceHolder532.nin(xmlManager, StringResolver.hof(10292),
                                    SelfHolder476.jql(ref activationDate, StringResolver.hof(12228),
                                        CultureProvider2.hyy()));

                                // Null columns are written as fixed placeholder values instead of
                                // being omitted, so every node element has the same child
                                // elements.
                                if (!InstanceHolder533.nip(alRow))
                                    InstanceHolder532.nin(xmlManager, StringResolver.hof(12166),
                                        CommandTextBuilder.icm(DataValueReader.ick(alRow, StringResolver.hof(12166))));
                                else
                                    InstanceHolder532.nin(xmlManager, StringResolver.hof(12166),
                                        StringResolver.hof(12209));

                                if (!InstanceHolder534.nir(alRow))
                                {
                                    var offlineDate = (DateTime) DataValueReader.ick(alRow, StringResolver.hof(12116));
                                    InstanceHolder532.nin(xmlManager, StringResolver.hof(12116),
                                        SelfHolder476.jql(ref offlineDate, StringResolver.hof(12228),
                                            CultureProvider2.hyy()));
                                }
                                else
                                {
                                    var minValue = DateTime.MinValue;
                                    InstanceHolder532.nin(xmlManager, StringResolver.hof(12116),
                                        SelfHolder476.jql(ref minValue, StringResolver.hof(12228),
                                            CultureProvider2.hyy()));
                                }

                                if (!InstanceHolder535.nit(alRow))
                                {
                                    var validatedNumberValue =
                                        (int) DataValueReader.ick(alRow, StringResolver.hof(11858));
                                    InstanceHolder532.nin(xmlManager, StringResolver.hof(11858),
                                        IntRefBoxer.iea(ref validatedNumberValue));
                                }
                                else
                                {
                                    InstanceHolder532.nin(xmlManager, StringResolver.hof(11858),
                                        StringResolver.hof(11901));
                                }

                                InstanceHolder536.niv(xmlManager);
                            }
                        }
                        finally
                        {
                            var disposable = enumerator as IDisposable;

                            if (disposable != null) DisposableReleaser.ida(disposable);
                        }

                        // Closes the outer element opened before the loop.
                        InstanceHolder536.niv(xmlManager);

                        xmlResult = InstanceHolder537.nix(xmlManager);
                    }
                }
                else
                {
                    message = MessageFormatter2.hzk(InstanceHolder386.mxf(), dbPath, InstanceHolder387.mxh(this));
                }
            }
            catch (Exception exp)
            {
                message = ExceptionResponseBuilder.ibq(exp);
                SelfHolder573.jxx(4, 40, StringResolver.hof(11896), ExceptionResponseBuilder.ibq(exp));
            }

            return xmlResult;
        }

        #endregion //IQlmFloatingLicenseManager Members

        public override bool IsDbFileValid(string dbFile)
        {
            var result = false;
            // Only two specific file extensions are accepted; the comparison ignores case.
            if (SelfHolder124.ipj(SelfHolder343.jgf(dbFile), StringResolver.hof(9010), true) == 0 ||
                SelfHolder124.ipj(SelfHolder343.jgf(dbFile), StringResolver.hof(8940), true) == 0)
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
                // A locally recorded offline state takes precedence. Only when it is absent is the
                // database row consulted.
                if (InstanceHolder427.naj(this, out wasOffline, out errorMessage))
                {
                    result = true;
                }
                else
                {
                    var nodeInfo = InstanceHolder538.niz(this);
                    // A node marked offline in the database counts as offline only while the check
                    // at this line reports its period as not finished.
                    if (nodeInfo != null && InstanceHolder409.myz(nodeInfo))
                        result = !InstanceHolder205.mjg(this, InstanceHolder410.mzb(nodeInfo),
                            InstanceHolder411.mzd(nodeInfo), out _, out errorMessage);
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
            // Uses the license's maximum offline duration as the requested duration.
            return InstanceHolder171.mgq(this, offline, InstanceHolder199.miu(InstanceHolder179.mhg(lv)),
                out errorMessage);
        }

        /// <summary>
        ///     Sets this node name offline and use the license for a specified period of time. In minutes.
        /// </summary>
        /// <returns>true if operation succeded and false if it failed.</returns>
        public override bool SetOfflineModeEx(bool offline, int offlineDuration, out string errorMessage)
        {
            var result = false;
            errorMessage = string.Empty;

            if (!SelfHolder451.jon()) return false;

            try
            {
                // The requested offline duration is clamped to the maximum the license allows. For
                // example, asking for 600 with a limit of 480 stores 480.
                if (offlineDuration > InstanceHolder199.miu(InstanceHolder179.mhg(lv)))
                    offlineDuration = InstanceHolder199.miu(InstanceHolder179.mhg(lv));

                // The database row is updated only after the local offline state change succeeds,
                // so the two never disagree because of a failed local step.
                if (InstanceHolder428.nal(this, offline, offlineDuration, out errorMessage))
                {
                    var tableAdapter = InstanceHolder520.nhp(this);
                    var rowsAffected = InstanceHolder539.njb(tableAdapter, offline, CurrentTimeProvider.hzi(),
                        offlineDuration, _nodeName);
                    result = rowsAffected > 0;
                }
            }
            catch (Exception exp)
            {
                // The exception text is appended to any message the local step already produced,
                // rather than replacing it.
                errorMessage = StringConcatenator.iec(errorMessage, ExceptionResponseBuilder.ibq(exp));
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
                var tableAdapter = InstanceHolder509.ngt();
                InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));

                var userData = InstanceHolder540.njd(tableAdapter);

                // An empty DbInfo table is an error. A null UserData1 column returns false with no
                // message.
                if (userData != null &&
                    IntConverter.ica(RowAccessor.ice(userData)) > 0) // the table will have a single default line item.
                {
                    var userDataRow = (qlmFloatingDataSet.DbInfoRow) InstanceHolder309.mrg(
                        RowAccessor.ice(userData), 0);

                    if (!InstanceHolder541.njf(userDataRow))
                    {
                        userData1 = InstanceHolder432.nat(this, InstanceHolder542.njh(userDataRow));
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
                errorMsg = ExceptionResponseBuilder.ibq(exp);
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
                var tableAdapter = InstanceHolder509.ngt();
                InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));

                var rowsAffected = InstanceHolder543.njj(tableAdapter, InstanceHolder435.nba(this, userData1),
                    CurrentTimeProvider.hzi());
                if (rowsAffected > 0)
                    result = true;
                else
                    errorMsg = StringResolver.hof(9532);
            }
            catch (Exception exp)
            {
                errorMsg = ExceptionResponseBuilder.ibq(exp);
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
                var tableAdapter = InstanceHolder544.njl();
                InstanceHolder545.njn(tableAdapter, InstanceHolder510.ngv(this));

                var alreadyActivatedData = InstanceHolder521.nhr(tableAdapter, nodeName);

                if (alreadyActivatedData != null &&
                    IntConverter.ica(RowAccessor.ice(alreadyActivatedData)) > 0)
                {
                    var alRow = (qlmFloatingDataSet.ActivationLogRow) InstanceHolder309.mrg(
                        RowAccessor.ice(alreadyActivatedData), 0);
                    // A missing node row gives an error message, while a null value gives false
                    // with no message.
                    if (!InstanceHolder546.njp(alRow))
                    {
                        userData1 = InstanceHolder432.nat(this, InstanceHolder547.njr(alRow));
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
                errorMsg = ExceptionResponseBuilder.ibq(exp);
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
                var tableAdapter = InstanceHolder544.njl();
                InstanceHolder545.njn(tableAdapter, InstanceHolder510.ngv(this));

                var rowsAffected =
                    InstanceHolder548.njt(tableAdapter, InstanceHolder435.nba(this, userData1), nodeName);
                if (rowsAffected > 0)
                    result = true;
                else
                    errorMsg = StringResolver.hof(7421);
            }
            catch (Exception exp)
            {
                errorMsg = ExceptionResponseBuilder.ibq(exp);
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        private OleDbConnection CreateDbConnection()
        {
            var qlmConn = InstanceHolder549.njv();

            // Chooses between two connection string formats based on the provider name. The
            // password goes into the connection string each time a connection is created.
            var useFirstFormat = SelfHolder123.Contains2(SelfHolder122.ipf(InstanceHolder387.mxh(this)),
                StringResolver.hof(7211));
            if (useFirstFormat)
            {
                InstanceHolder550.njx(qlmConn, SelfHolder474.jqh(StringResolver.hof(5034),
                    InstanceHolder387.mxh(this), dbPath, SingletonHolder352.lbg(_dbPassword)));
                SelfHolder573.jxx(4, 30, StringResolver.hof(5069),
                    MessageFormatter2.hzk(StringResolver.hof(5109), InstanceHolder387.mxh(this), dbPath));
            }
            else
            {
                InstanceHolder550.njx(qlmConn, SelfHolder474.jqh(StringResolver.hof(4978),
                    InstanceHolder387.mxh(this), dbPath, SingletonHolder352.lbg(_dbPassword)));
                SelfHolder573.jxx(4, 35, StringResolver.hof(5069),
                    MessageFormatter2.hzk(StringResolver.hof(5109), InstanceHolder387.mxh(this), dbPath));
            }

            return qlmConn;
        }

        [SupportedOSPlatform("windows")]
        public override bool GetDbData(out string _dbPathInDb, out string _dbDecryptedPathInDb,
            out string _activationKey, out string _computerKey,
            out string _computerID, out string _errorMessage)
        {
            return InstanceHolder385.mxd(this, out _dbPathInDb, out _dbDecryptedPathInDb,
                out _activationKey, out _computerKey, out _computerID, out _, out _, out _errorMessage);
        }

        /// <summary>
        ///     Get data stored in DB
        /// </summary>
        [SupportedOSPlatform("windows")]
        public override bool GetDbDataEx1(out string _dbPathInDb, out string _dbDecryptedPathInDb,
            out string _activationKey, out string _computerKey,
            out string _computerID, out int _majorVersion, out int _minorVersion, out string _errorMessage)
        {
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
                var tableAdapter = InstanceHolder509.ngt();
                InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));

                var debugData = InstanceHolder517.nhj(tableAdapter);

                // Every output keeps its empty or -1 default when the table is empty, and the
                // result is then false. A present row with null version columns still returns true
                // with -1 versions.
                if (InstanceHolder551.njz(debugData) > 0) // the table will have a single default line item.
                {
                    var debugRow = (qlmFloatingDataSet.DbInfoRow) InstanceHolder309.mrg(
                        RowAccessor.ice(debugData), 0);
                    if (debugRow != null)
                    {
                        _activationKey = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(debugRow,
                            StringResolver.hof(2842))));

                        _computerKey = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(debugRow,
                            StringResolver.hof(3148))));

                        _computerID = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(debugRow,
                            StringResolver.hof(2878))));

                        if (!InstanceHolder552.nkb(debugRow))
                            _majorVersion = (int) DataValueReader.ick(debugRow, StringResolver.hof(3183));

                        if (!InstanceHolder553.nkd(debugRow))
                            _minorVersion = (int) DataValueReader.ick(debugRow, StringResolver.hof(3122));

                        // Both path outputs receive the same stored value.
                        var dbPathValue = _dbPathInDb =
                            SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(debugRow,
                                StringResolver.hof(3111))));
                        _dbDecryptedPathInDb = dbPathValue;
                    }

                    result = true;
                }
            }
            catch (Exception exp)
            {
                SelfHolder573.jxx(1, 10, StringResolver.hof(990), ExceptionResponseBuilder.ibq(exp));
                _errorMessage = ExceptionResponseBuilder.ibq(exp);
            }

            return result;
        }

        /// <summary>
        /// For a file whose extension matches, the first provider is tried and used if it works.
        /// Otherwise it falls back to the second, and non-file databases get a third provider
        /// without testing.
        /// </summary>
        private bool DetectDbProvider(string dbPath)
        {
            var result = false;

            if (!SelfHolder451.jon()) return false;

            if (InstanceHolder505.ngl(this, dbPath))
            {
                var extension = SelfHolder122.ipf(SelfHolder343.jgf(dbPath));
                if (SingletonHolder431.lhj(extension, StringResolver.hof(635)))
                {
                    InstanceHolder503.ngh(this, StringResolver.hof(64328));
                    if (InstanceHolder554.nkf(this, InstanceHolder387.mxh(this))) return true;
                }

                InstanceHolder503.ngh(this, StringResolver.hof(64318));
                if (InstanceHolder554.nkf(this, InstanceHolder387.mxh(this))) result = true;
            }
            else
            {
                InstanceHolder503.ngh(this, StringResolver.hof(63975));
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        private bool TestDbProvider(string testProvider)
        {
            var result = true;
            try
            {
                var tableAdapter = InstanceHolder509.ngt();
                try
                {
                    InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));
                    InstanceHolder517.nhj(tableAdapter);
                }
                finally
                {
                    if (tableAdapter != null) DisposableReleaser.ida(tableAdapter);
                }
            }
            catch (Exception exp)
            {
                // Only an InvalidOperationException HResult marks the provider as unusable. Any
                // other error still counts as a working provider.
                var errorNumber = SelfHolder507.GetExceptionErrorCode(exp);
                if (errorNumber == InvalidOperationErrorCode) result = false;
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        private bool IsStoredDbPathValid(out string message)
        {
            var result = false;
            message = string.Empty;
            try
            {
                var tableAdapter = InstanceHolder509.ngt();
                InstanceHolder511.ngx(tableAdapter, InstanceHolder510.ngv(this));

                var dbInfoDataTable = InstanceHolder517.nhj(tableAdapter);

                var hasRows = InstanceHolder551.njz(dbInfoDataTable) > 0;
                if (hasRows)
                {
                    var dbInfoRow = (qlmFloatingDataSet.DbInfoRow) InstanceHolder309.mrg(
                        RowAccessor.ice(dbInfoDataTable), 0);
                    if (dbInfoRow != null)
                    {
                        activationKey = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(dbInfoRow,
                            StringResolver.hof(63751))));
                        computerKey = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(dbInfoRow,
                            StringResolver.hof(63870))));
                        computerID = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(dbInfoRow,
                            StringResolver.hof(63775))));
                        var storedDbPath = SelfHolder433.jnd(CommandTextBuilder.icm(DataValueReader.ick(dbInfoRow,
                            StringResolver.hof(63851))));

                        // An empty stored path and a differing path give separate messages. The
                        // path comparison ignores case.
                        if (StringChecks.hxe(storedDbPath))
                        {
                            message = StringResolver.hof(63786);
                        }
                        else if (SelfHolder124.ipj(storedDbPath, dbPath, true) == 0)
                        {
                            result = true;
                        }
                        else
                        {
                            message = StringConcatenator.iec(StringResolver.hof(63721), storedDbPath);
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
                message = ExceptionResponseBuilder.ibq(exp);
            }

            return result;
        }

        /// <summary>
        /// Fields whose columns are null keep their NodeInfo defaults. Any failure while copying
        /// returns the partly filled object instead of throwing.
        /// </summary>
        private NodeInfo CreateNodeInfo(qlmFloatingDataSet.ActivationLogRow alCurrent)
        {
            NodeInfo result = null;
            if (alCurrent != null)
            {
                try
                {
                    result = InstanceHolder480.nem();

                    InstanceHolder481.neo(result, InstanceHolder555.nkh(alCurrent));

                    if (!InstanceHolder556.nkj(alCurrent))
                        InstanceHolder558.nkn(result, InstanceHolder557.nkl(alCurrent));

                    if (!InstanceHolder559.nkp(alCurrent))
                        InstanceHolder561.nkt(result, InstanceHolder560.nkr(alCurrent));

                    if (!InstanceHolder533.nip(alCurrent))
                        InstanceHolder482.neq(result, InstanceHolder562.nkv(alCurrent));

                    if (!InstanceHolder534.nir(alCurrent))
                        InstanceHolder483.nes(result, InstanceHolder563.nkx(alCurrent));

                    if (!InstanceHolder535.nit(alCurrent))
                        InstanceHolder484.neu(result, InstanceHolder564.nkz(alCurrent));
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when the database is unavailable, when this node has no activation row, or
        /// on any error.
        /// </summary>
        private NodeInfo GetCurrentNodeInfo()
        {
            NodeInfo result = null;
            if (!SelfHolder451.jon()) return null;

            try
            {
                var tableAdapter = InstanceHolder520.nhp(this);
                var data = InstanceHolder521.nhr(tableAdapter, _nodeName);

                if (InstanceHolder522.nht(data) > 0)
                {
                    var alRow = (qlmFloatingDataSet.ActivationLogRow) InstanceHolder309.mrg(RowAccessor.ice(data), 0);

                    result = InstanceHolder523.nhv(this, alRow);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Requires a reachable database and a stored activation key. The seat total comes from the
        /// validated license, and the active count comes from the activation log.
        /// </summary>
        public override bool ValidateLicense(out int totalNumLicenses, out int numActiveLicenses, out string errorMsg)
        {
            var result = false;
            errorMsg = string.Empty;
            numActiveLicenses = 0;
            totalNumLicenses = 0;

            if (!SelfHolder451.jon())
            {
                errorMsg = InstanceHolder182.mhm();
                return false;
            }

            // Without an activation key there is nothing to validate, so the same error as the
            // missing database is returned.
            if (StringChecks.hxe(activationKey))
            {
                errorMsg = InstanceHolder182.mhm();
                return false;
            }

            if (InstanceHolder439.nbi(lv, activationKey, computerKey, computerID, out _, out errorMsg))
            {
                totalNumLicenses = SingletonHolder099.khu(InstanceHolder179.mhg(lv));
                var tableAdapter = InstanceHolder520.nhp(this);
                numActiveLicenses = (int) InstanceHolder565.nlb(tableAdapter);
                result = true;
            }

            return result;
        }

        [SupportedOSPlatform("windows")]
        private ActivationLogTableAdapter GetActivationLogTableAdapter()
        {
            var tableAdapter = InstanceHolder544.njl();
            InstanceHolder545.njn(tableAdapter, InstanceHolder510.ngv(this));

            return tableAdapter;
        }

        private bool IsDbFileUsable(string dbPath)
        {
            var result = SelfHolder123.Contains2(SelfHolder122.ipf(InstanceHolder387.mxh(this)),
                StringResolver.hof(65400));

            // A provider matching the check above counts as usable without any file check.
            // Otherwise the file must exist and have one of two extensions.
            var checkFile = !result && !StringChecks.hxe(dbPath) && SelfHolder518.jtr(dbPath);
            if (checkFile)
            {
                var extension = SelfHolder122.ipf(SelfHolder343.jgf(dbPath));

                if (StringContainsChecker.ifo(extension, StringResolver.hof(65236)) ||
                    StringContainsChecker.ifo(extension, StringResolver.hof(65227)))
                    result = true;
            }

            return result;
        }

        private bool IsProviderOptionSet()
        {
            var result = SelfHolder123.Contains2(SelfHolder122.ipf(InstanceHolder387.mxh(this)),
                StringResolver.hof(65034));

            return result;
        }

        /// <summary>
        ///     Adds the fields that newer versions of the database require.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool UpgradeDbSchema()
        {
            // Every field is attempted even after a failure, and the result is the AND of all of
            // them. The connection is closed in finally.
            var result = true;
            DbConnection qlmConn = null;

            try
            {
                var oleDbConn = InstanceHolder510.ngv(this);
                qlmConn = InstanceHolder567.nlf(InstanceHolder566.nld(oleDbConn));

                if (qlmConn != null) InstanceHolder568.nlh(qlmConn);

                // Which of the two calls runs depends on whether the database is file-based.
                if (InstanceHolder505.ngl(this, string.Empty))
                    InstanceHolder569.nlj(StringResolver.hof(64994));
                else
                    InstanceHolder569.nlj(StringResolver.hof(64836));

                var message = string.Empty;
                result &= InstanceHolder570.nll(this, StringResolver.hof(64885), StringResolver.hof(63053),
                    StringResolver.hof(63079), StringResolver.hof(62988), true, qlmConn, out message);
                result &= InstanceHolder570.nll(this, StringResolver.hof(64885), StringResolver.hof(56176),
                    StringResolver.hof(56161), "", true, qlmConn, out message);
                result &= InstanceHolder570.nll(this, StringResolver.hof(64885), StringResolver.hof(56152),
                    StringResolver.hof(56183), "", true, qlmConn, out message);
                result &= InstanceHolder570.nll(this, StringResolver.hof(62978), StringResolver.hof(63037),
                    StringResolver.hof(58534), "", true, qlmConn, out message);
                result &= InstanceHolder570.nll(this, StringResolver.hof(62978), StringResolver.hof(58375),
                    StringResolver.hof(58534), "", true, qlmConn, out message);
            }
            catch (Exception exp)
            {
                SelfHolder573.jxx(1, 10, StringResolver.hof(56086), ExceptionResponseBuilder.ibq(exp));
                result = false;
            }
            finally
            {
                if (qlmConn != null) InstanceHolder571.nln(qlmConn);
            }

            return result;
        }

        /// <summary>
        /// An existing field counts as success, so running the upgrade again is harmless.
        /// </summary>
        private bool AddFieldIfMissing(string table, string fieldName, string dataType, string defaultValue,
            bool allowNull, DbConnection qlmConn, out string message)
        {
            var result = false;
            message = string.Empty;

            var fieldMissing = !ccg.nlp(qlmConn, table, fieldName, out message);
            if (fieldMissing)
            {
                result = cch.nlr(qlmConn, table, fieldName, dataType, defaultValue, string.Empty, allowNull,
                    out message);
                if (result) message = MessageFormatter2.hzk(StringResolver.hof(56001), table, fieldName);
            }
            else
            {
                message = MessageFormatter2.hzk(StringResolver.hof(56036), table, fieldName);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Frees seats whose last validation is older than the allowed interval, or whose offline
        /// period has run out. Returns -1 when nothing was released, 0 when the database is
        /// unavailable, otherwise the number of nodes queued for release.
        /// </summary>
        private int ReleaseExpiredNodes()
        {
            var result = -1;

            if (!SelfHolder451.jon()) return 0;

            // The state read here is switched off for the duration of the sweep and restored in
            // the finally block, so an exception cannot leave it switched off.
            var previousState = InstanceHolder200.miw(this);
            InstanceHolder201.miy(this, false);
            try
            {
                try
                {
                    var nodesToRelease = SingletonHolder482.llh();

                    var tableAdapter = InstanceHolder520.nhp(this);
                    var activationData = InstanceHolder529.nih(tableAdapter);

                    if (InstanceHolder522.nht(activationData) > 0)
                    {
                        var enumerator = jo.icg(RowAccessor.ice(activationData));
                        try
                        {
                            while (EnumeratorHasNext.icy(enumerator))
                            {
                                var alRow = (qlmFloatingDataSet.ActivationLogRow) EnumeratorCurrentProvider.ici(
                                    enumerator);

                                var lastValidatedOn = InstanceHolder557.nkl(alRow);
                                var sinceValidation = DateMath.hye(Clock.hyc(), lastValidatedOn);
                                var released = false;

                                // A value of -1 disables the validation timeout, so with -1 no
                                // node is released for being stale. For example, with a limit of
                                // 60 and 90 since the last validation, the node is released.
                                var validationExpired = InstanceHolder474.nea(this) != -1 &&
                                                        InstanceHolder475.nec(ref sinceValidation) >
                                                        InstanceHolder474.nea(this);
                                if (validationExpired)
                                {
                                    SingletonHolder494.lmf(nodesToRelease, InstanceHolder555.nkh(alRow));
                                    released = true;
                                }

                                // A node already released for a stale validation is not checked
                                // again, so the same name is never added twice from one row.
                                if (!released && InstanceHolder562.nkv(alRow))
                                {
                                    var sinceOffline = DateMath.hye(CurrentTimeProvider.hzi(),
                                        InstanceHolder563.nkx(alRow));
                                    // The offline check uses >=, so a node whose elapsed offline
                                    // time equals its recorded duration is already released. For
                                    // example, a duration of 120 with 120 elapsed releases the
                                    // seat.
                                    if (hk.hyg(ref sinceOffline) >= InstanceHolder564.nkz(alRow))
                                        SingletonHolder494.lmf(nodesToRelease, InstanceHolder555.nkh(alRow));
                                }
                            }
                        }
                        finally
                        {
                            var disposable = enumerator as IDisposable;

                            if (disposable != null) DisposableReleaser.ida(disposable);
                        }
                    }

                    if (InstanceHolder478.nei(nodesToRelease) > 0)
                    {
                        result = InstanceHolder478.nei(nodesToRelease);
                        // Rows are deleted only after the enumeration has finished, so the table
                        // being walked is never changed during the loop.
                        cci.nlt(this, nodesToRelease);
                    }
                }
                catch (Exception exp)
                {
                    SelfHolder573.jxx(1, 20, StringResolver.hof(55869), ExceptionResponseBuilder.ibq(exp));
                    // The error is logged and then rethrown, so callers such as
                    // ActivateFloatingLicense see the failure rather than a count.
                    throw;
                }
            }
            finally
            {
                InstanceHolder201.miy(this, previousState);
            }

            return result;
        }

        /// <summary>
        /// Deletes the activation row of each listed node. Deleting a name that has no row is not
        /// an error. The result stays false on success; failures surface only as a rethrown
        /// exception.
        /// </summary>
        private bool UnregisterNodes(List<string> nodesToUnregister)
        {
            var result = false;

            if (!SelfHolder451.jon()) return false;

            try
            {
                var tableAdapter = InstanceHolder520.nhp(this);

                var enumerator = InstanceHolder467.ndm(nodesToUnregister);
                try
                {
                    while (InstanceHolder470.nds(ref enumerator))
                    {
                        var nodeName = InstanceHolder468.ndo(ref enumerator);
                        InstanceHolder527.nid(tableAdapter, nodeName);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            catch (Exception exp)
            {
                SelfHolder573.jxx(1, 25, StringResolver.hof(55391), ExceptionResponseBuilder.ibq(exp));
                throw;
            }

            return result;
        }
    }
}
