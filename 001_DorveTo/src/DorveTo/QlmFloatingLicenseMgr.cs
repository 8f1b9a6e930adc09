using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace DorveTo
{
    /// <summary>
    /// Floating License Manager
    /// </summary>
    [ProgId("Bratelor.QlmFloatingLicenseMgr")]
    [Guid("2864E28D-FDCA-4B34-AB15-2126E29610C2")]
    [ComVisible(true)]
    [ToolboxItem(false)]
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        /// <summary>
        /// Label string for this manager type: the module name of its log entries.
        /// </summary>
        private const string ManagerLabel = "QlmFloatingLicenseMgr";
        private string DbCredential = string.Empty;
        private SecureString SecurePassword = new SecureString();

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        public QlmFloatingLicenseMgr()
        {
            // The default node name is the local computer name. Two instances on the same machine
            // therefore share a node name unless one is set explicitly.
            _nodeName = Environment.MachineName;
            computerName = Environment.MachineName;
            lv = new QlmFloatingLicenseValidator(new QlmLicense(true, false), QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            InitializeSettings();
        }


        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="nodeName">Name of node.</param>
        public QlmFloatingLicenseMgr(string nodeName)
        {
            _nodeName = nodeName;
            computerName = Environment.MachineName;
            lv = new QlmFloatingLicenseValidator(new QlmLicense(true, false), QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            InitializeSettings();
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="nodeName">Name of node.</param>
        /// <param name="license">The license.</param>
        public QlmFloatingLicenseMgr(string nodeName, QlmLicense license)
        {
            _nodeName = nodeName;
            lv = new QlmFloatingLicenseValidator(license, QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            computerName = Environment.MachineName;
            InitializeSettings();
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="nodeName">Name of node.</param>
        /// <param name="settingsFile">File containing floating license manager settings.</param>
        public QlmFloatingLicenseMgr(string nodeName, string settingsFile)
        {
            _nodeName = nodeName;
            // Unlike the other constructors, this one never sets computerName. It keeps whatever
            // value the base class gives it.
            QlmLicense license = new QlmLicense(true);
            license.LoadSettings(Environment.ExpandEnvironmentVariables(settingsFile));
            lv = new QlmFloatingLicenseValidator(license, QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            InitializeSettings();
        }


        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="nodeName">Name of node.</param>
        /// <param name="dbPath">Path to floating license database file.</param>
        /// <param name="dbPassword">Licenses database password.</param>
        /// <param name="settingsFile">File containing floating license manager settings.</param>
        public QlmFloatingLicenseMgr(string nodeName, string dbPath, string dbPassword, string settingsFile)
        {
            _nodeName = nodeName;
            var license = new QlmLicense(true);
            license.LoadSettings(Environment.ExpandEnvironmentVariables(settingsFile));
            lv = new QlmFloatingLicenseValidator(license, QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            bool licenseRegistered;
            string serr;
            // Database initialization failures are swallowed here. The success flag and error text
            // are discarded, so the instance is still constructed, and callers must call
            // InitializeDb again to learn the outcome.
            InitializeDb(dbPath, dbPassword, false, out licenseRegistered, out serr);
            InitializeSettings();
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="nodeName">Name of node.</param>
        /// <param name="dbPath">Path to floating license database file.</param>
        /// <param name="dbPassword">Licenses database password.</param>
        /// <param name="license">The license.</param>
        public QlmFloatingLicenseMgr(string nodeName, string dbPath, string dbPassword, QlmLicense license)
        {
            _nodeName = nodeName;
            lv = new QlmFloatingLicenseValidator(license, QlmFloatingLicenseValidator.VersionHandling.AllowOlderVersion, majorVersion, minorVersion);
            bool licenseRegistered;
            string serr;
            InitializeDb(dbPath, dbPassword, false, out licenseRegistered, out serr);
            InitializeSettings();
        }

        /// <summary>
        /// Setter only. It swaps the license inside the existing validator instead of building a
        /// new one, so the validator's other state is kept.
        /// </summary>
        public override IQlmLicense QlmLicenseObject
        {
            set
            {
                QlmLicense l = (QlmLicense)value;
                lv.QlmLicense = l;
            }
        }

        public override string SettingsFile
        {
            set
            {
                // Replaces the validator with one built by the single-argument constructor. The
                // version handling, outer and user arguments used in every constructor are not
                // passed here.
                var l = new QlmLicense(true);
                l.LoadSettings(Environment.ExpandEnvironmentVariables(value));
                lv = new QlmFloatingLicenseValidator(l);
            }
        }


        /// <summary>
        /// A unique name for this Floating Node - must be different from any other floating node in the setup.
        /// </summary>
        /// <value>The name of the node.</value>
        /// <remarks>
        /// The InitializeDb function must be called before reading this property.
        /// This member is persisted to the database.
        /// </remarks>
        public override string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        /// <summary>
        /// Retrieves the A unique name for this Floating Node - must be different from any other floating node in the setup.
        /// </summary>
        /// <returns>A unique name for this Floating Node - must be different from any other floating node in the setup.</returns>
        public override string GetFloatingNodeName()
        {
            return _nodeName;
        }

        /// <summary>
        /// Sets the A unique name for this Floating Node - must be different from any other floating node in the setup.
        /// </summary>
        /// <param name="nn">node  name as a string</param>
        /// <returns>void</returns>
        public override void SetFloatingNodeName(string nn)
        {
            _nodeName = nn;
        }

        /// <summary>
        /// The database type to use.
        /// </summary>
        /// <value>The type of the database.</value>
        public override FloatingDbType DbType
        {
            get
            {
                // Always the XML-backed store; no other database type is ever reported.
                var result = FloatingDbType.DbXml;

                return result;
            }
        }

        /// <summary>
        /// RetrievesGets the computer (activation) key.
        /// </summary>
        /// <returns>Computer (activation) key.</returns>
        public override string GetActivationKey()
        {
            // This local computerName hides the field of the same name, so the out value never
            // updates the instance.
            string product, version, activationCode, computerKey, computerId, computerName;

            var result = GetDbData(out product, out version, out activationCode, out computerKey, out computerId, out computerName);
            // An empty string means the license could not be read. Callers cannot tell that apart
            // from a license with an empty activation key.
            if (!result)
                return string.Empty; //Could not read license in floating manager

            return activationCode; //This is "Activation Key" 
        }


        /// <summary>
        /// Initialize the floating database.
        /// </summary>
        /// <param name="dbPath">Path to floating database file.</param>
        /// <param name="dbPassword">Database password.</param>
        /// <param name="registerDb">true to register the database, false otherwise.</param>
        /// <param name="licenseRegistered">true if registered.</param>
        /// <param name="errrorMessage">Any error message.</param>
        /// <remarks>
        /// The NodeName property must be set correctly before calling this method.
        /// <para/> Directory containing the database must have write privileges to allow updates.
        /// </remarks>
        /// <returns>true on success, false on failure</returns>
        public override bool InitializeDb(string dbPath, string dbPassword, bool registerDb, out bool licenseRegistered, out string errrorMessage)
        {
            string key_in = string.Empty;
            string key_out = string.Empty;
            string activation_key = string.Empty;
            string computer_key = string.Empty;
            string computer_id = string.Empty;
            string computer_name = string.Empty;
            int major_ver = 0;
            int minor_ver = 0;


            bool ok = false;
            // The out parameters get defaults first, so they are defined on every path, including
            // when an exception is caught below.
            errrorMessage = string.Empty;
            licenseRegistered = false;
            try
            {
                var db = Environment.ExpandEnvironmentVariables(dbPath);

                // The resolved path is stored before any validation. After a failed call it still
                // holds the rejected path.
                this.dbPath = db;
                // The credential file sits in the same directory as the database, so moving the
                // database means moving it too.
                DbCredential = Path.Combine(Path.GetDirectoryName(db), StringTable.GetErrorMessage(15683));

                if (!File.Exists(db))
                    throw new QLMException(string.Format(FLIC_DB_NOT_FOUND, db));

                // A read-only database is rejected up front because registration and later updates
                // write to it.
                if ((File.GetAttributes(db) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    throw new QLMException(string.Format(FLIC_DB_READ_ONLY, db));

                // This check uses the raw dbPath, while the checks above use the resolved path db.
                // The two can differ when dbPath is relative.
                if (FolderHasWritePrivilege(dbPath) == false)
                    throw new QLMException(string.Format(FLIC_DB_FOLDER_READ_ONLY, db));

                // This reads through this instance, which relies on this.dbPath being assigned
                // above. The order matters.
                bool opened = GetDbDataEx1(out key_in, out key_out, out activation_key, out computer_key, out computer_id, out major_ver, out minor_ver, out computer_name);
                if (!opened)
                    throw new QLMException(string.Format(FLIC_DB_CORRUPTION, dbPath, computer_name));

                // Registration depends only on the activation key. A whitespace-only key counts as
                // unregistered.
                licenseRegistered = !string.IsNullOrWhiteSpace(activation_key);

                // Stored keys and versions are copied only when the license is registered.
                // Otherwise the previous field values stay in place.
                if (licenseRegistered)
                {
                    activationKey = activation_key;
                    computerKey = computer_key;
                    computerID = computer_id;
                    majorVersion = major_ver;
                    minorVersion = minor_ver;
                    lv.MajorVersion = majorVersion;
                    lv.MinorVersion = minorVersion;
                }


                // Without registration, success means the file opened. The node is not added to
                // the database.
                if (registerDb == false)
                    ok = true;
                else
                {
                    // Two configuration entries are registered under one section: the computer
                    // name of the database host and the database path.
                    List<ConfigEntry> fList = new List<ConfigEntry>(2);
                    fList.Add(new ConfigEntry(StringTable.GetErrorMessage(15731), StringTable.GetErrorMessage(15647), computerName));
                    fList.Add(new ConfigEntry(StringTable.GetErrorMessage(15731), StringTable.GetErrorMessage(15638), dbPath));
                    ok = SaveXmlDataValues(_nodeName, fList);
                }

                // The database is loaded (restored from its backup or created when missing) only
                // after a successful open or registration. Any exception from this call is caught
                // below and leaves ok unchanged.
                if (ok)
                    LoadLicenseDocument();
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes to the caller. The same
                // text is also traced.
                errrorMessage = ex.ToString();
                QlmLicense.LogEvent(1, 10, StringTable.GetErrorMessage(15629), ex.ToString());
            }
            return ok;
        }
    }
}
