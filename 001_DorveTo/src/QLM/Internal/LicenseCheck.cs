/*
 * Builds and configures a licensing engine object for the host application, then reconciles the
 * stored activation and computer keys. Every constructor goes through InitializeLicense. It
 * creates the license object and applies product, storage, encryption and timer settings. It then
 * records the computer identifier and the entry assembly version, and calls VerifyActivationKeys
 * last. That call reads keys from the common-data file store and, when none are there, moves any
 * keys it finds in the registry back into the file store. Setup failures are swallowed, so
 * SetApplicationVersion and SetupProxyServer depend on the license field having been assigned.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;

using DorveTo;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        private const string ClassName = "LicenseCheck";
        private const string ProductName = "Quick License Manager";

        private string LicenseText;


        private int StatusCode;


        public const int QLM_HUBSPOT_MAJOR_VERSION = 20;
        public const int QLM_HUBSPOT_MINOR_VERSION = 0;

        private const int MinMajorVersion = 20;
        private const int MinMinorVersion = 0;
        private const int MaxMajorVersion = 20;
        private const int MaxMinorVersion = 0;

        private const string LicenseServerUrl = "https://license-server.example/QlmLicenseServerNetCore/api/v1/QlmApi";
        private const string CustomerSiteUrl = "https://license-server.example/QlmCustomerSiteNetCoremetcore";

        private System.Threading.Timer validationTimer;

        private string communicationEncryptionKey;

        /// <summary>
        /// Single-bit values, so flags combine with bitwise OR and are tested with AND; for example
        /// LicenseFlag1 | LicenseFlag4 is 0x05.
        /// </summary>
        internal const int LicenseFlag1 = 0x01;
        internal const int LicenseFlag2 = 0x02;
        internal const int LicenseFlag4 = 0x04;
        internal const int LicenseFlag8 = 0x08;
        internal const int LicenseFlag16 = 0x10;

        /// <summary>
        /// Same bit layout as the license flags, kept as a separate set.
        /// </summary>
        internal const int StoreFlag1 = 0x01;
        internal const int StoreFlag2 = 0x02;
        internal const int StoreFlag4 = 0x04;
        internal const int StoreFlag8 = 0x08;
        internal const int StoreFlag16 = 0x10;

        /// <summary>
        /// Assigned first in InitializeLicense; stays null if creating the license object throws,
        /// and the public methods dereference it without a check.
        /// </summary>
        internal DorveTo.QlmLicense license = null;
        private string configFilePath = string.Empty;
        private string activationKey = string.Empty;
        private string computerKey = string.Empty;
        private string installToken = string.Empty;
        private bool evaluationMode = false;
        private bool isServerChecked = false;
        private bool expired = false;
        private bool isGracePeriod = false;
        /// <summary>
        /// Overwritten from the storeKeys constructor argument during initialization.
        /// </summary>
        private bool requiresSync = true;
        private bool isUpdating = false;
        /// <summary>
        /// Twelve entries resolved from the string table per instance, during field initialization,
        /// before any constructor body runs.
        /// </summary>
        private string[] EncodedLookupTable = new string[] { StringTable.GetErrorMessage(27408), StringTable.GetErrorMessage(27226),
        StringTable.GetErrorMessage(27234), StringTable.GetErrorMessage(27193), StringTable.GetErrorMessage(27084),
        StringTable.GetErrorMessage(27107), StringTable.GetErrorMessage(27064), StringTable.GetErrorMessage(26962),
        StringTable.GetErrorMessage(26985), StringTable.GetErrorMessage(26881), StringTable.GetErrorMessage(26841),
        StringTable.GetErrorMessage(26865) };
        private string DefaultServerKey = StringTable.GetErrorMessage(26715);

        /// <summary>
        /// Repeat period of the validation timer when it is enabled.
        /// </summary>
        private int CheckIntervalMs = 86400000;   //24 * 60 * 60 * 1000 == 86400000;

        private DorveTo.EServerErrorCode lastServerError = DorveTo.EServerErrorCode.NoError;
        private string lastServerErrorMessage = string.Empty;
        private DorveTo.ILicenseInfo serverLicenseInfo = new LicenseInfo();
        /// <summary>
        /// Starts at DateTime.MinValue, earlier than any real check time.
        /// </summary>
        private DateTime LastCheckTime = DateTime.MinValue;

        /// <summary>
        /// Defaults: limit terminal server instances, store keys, no periodic timer.
        /// </summary>
        public LicenseCheck()
        {
            this.InitializeLicense(true, true, false);
        }

        public LicenseCheck(bool limitTerminalServerInstances, bool storeKeys)
        {
            this.InitializeLicense(limitTerminalServerInstances, storeKeys, false);
        }

        public LicenseCheck(bool limitTerminalServerInstances, bool storeKeys, bool enableTimer)
        {
            this.InitializeLicense(limitTerminalServerInstances, storeKeys, enableTimer);
        }

        public void SetApplicationVersion(string val)
        {
            this.license.ApplicationVersion = val;
        }

        /// <summary>
        /// Returns the version of the first assembly found, trying entry, then calling, then
        /// executing. It logs which one was used under event id 95, 100 or 105 and the version
        /// under 110. Any exception yields an empty string, which then becomes the license's
        /// ApplicationVersion.
        /// </summary>
        private string GetAssemblyFingerprint()
        {
            try
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // which is what the fallbacks handle.
                Assembly callingAssembly = Assembly.GetEntryAssembly();
                if (callingAssembly == null)
                {
                    callingAssembly = Assembly.GetCallingAssembly();
                    if (callingAssembly == null)
                    {
                        callingAssembly = Assembly.GetExecutingAssembly();
                        if (callingAssembly != null)
                        {
                            QlmLicense.LogEvent(4, 105, StringTable.GetErrorMessage(24970),
                                string.Format(StringTable.GetErrorMessage(24905), callingAssembly.FullName));
                        }
                    }
                    else
                    {
                        QlmLicense.LogEvent(4, 100, StringTable.GetErrorMessage(24970),
                            string.Format(StringTable.GetErrorMessage(24735), callingAssembly.FullName));
                    }
                }
                else
                {
                    QlmLicense.LogEvent(4, 95, StringTable.GetErrorMessage(24970),
                        string.Format(StringTable.GetErrorMessage(24741), callingAssembly.FullName));
                }

                if (callingAssembly != null)
                {
                    AssemblyName assemblyName = callingAssembly.GetName();
                    QlmLicense.LogEvent(4, 110, StringTable.GetErrorMessage(24970),
                        string.Format(StringTable.GetErrorMessage(24599), assemblyName.Version.ToString()));

                    var assemblyVersion = assemblyName.Version.ToString();
                    return assemblyVersion;
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Computes the identifier once and returns the cached value afterwards; a null, empty or
        /// whitespace cache triggers a recompute.
        /// </summary>
        public static string GetComputerID()
        {
            if (string.IsNullOrWhiteSpace(cachedComputerId))
            {
                DorveTo.QlmHardware qlmHardware = new DorveTo.QlmHardware();
                string machineMessage;
                string computerName = qlmHardware.GetMachineName();
                DorveTo.ECombinedLicenseBinding ecombinedLicenseBinding = (DorveTo.ECombinedLicenseBinding)1021;
                string strErrorMessage;
                // The error text from this call is only logged, so an identifier is still built
                // from whatever value came back.
                string computerID = qlmHardware.GetUniqueSystemIdentifierEx3(ecombinedLicenseBinding, out strErrorMessage);
                QlmLicense.LogEvent(4, 115, StringTable.GetErrorMessage(26268),
                    string.Format(StringTable.GetErrorMessage(26280), strErrorMessage));
                // Identifier, separator and machine name are joined and cut to 254 characters. A
                // 300-character result loses its last 46 characters, which come from the machine
                // name first.
                cachedComputerId = string.Concat(computerID, StringTable.GetErrorMessage(26324), computerName);
                if (cachedComputerId.Length > 254)
                    cachedComputerId = cachedComputerId.Substring(0, 254);
            }
            return cachedComputerId;


        }

        /// <summary>
        /// The license object must exist before any property is set. StoreKeysLocation is set to
        /// the common-data file store before VerifyActivationKeys, which treats that location as
        /// the trigger for its registry fallback. An exception stops the remaining steps silently
        /// and leaves the object partly configured.
        /// </summary>
        private void InitializeLicense(bool limitTerminalServerInstances, bool storeKeys, bool enableTimer)
        {
            try
            {
                this.license = new QlmLicense(true);

                this.license.LicenseEngineLibrary = DorveTo.ELicenseEngineLibrary.DotNet;

                this.license.Version = DefaultServerKey;

                this.license.DefineProduct(3, StringTable.GetErrorMessage(26015), QLM_HUBSPOT_MAJOR_VERSION, 0,
                    StringTable.GetErrorMessage(25974), StringTable.GetErrorMessage(25802));

                DorveTo.QlmHardware qlmHardware = new DorveTo.QlmHardware();

                string machineMessage;
                qlmHardware.GetMachineName();
                cachedComputerId = LicenseCheck.GetComputerID();

                this.license.LimitTerminalServerInstances = limitTerminalServerInstances;

                this.license.StoreKeysLocation = DorveTo.EStoreKeysTo.EFileCommonData;

                this.license.EncryptionAlgorithm = DorveTo.QlmEncryptionAlgorigthm.Aes;

                // The key is decrypted using this assembly's full name, so a change to its name,
                // version, culture or public key token changes the decrypted result.
                this.communicationEncryptionKey = QlmCrypto.DecryptString(StringTable.GetErrorMessage(25772),
                    Assembly.GetExecutingAssembly().FullName, System.Text.Encoding.UTF8);

                string companyMessage;
                this.license.PublisherName = ReadRegistryValue(StringTable.GetErrorMessage(26141), out companyMessage);

                this.license.CommunicationEncryptionKey = this.communicationEncryptionKey;

                this.license.FavorMachineLevelLicenseKey = true;

                // With the timer, QlmTimerEvent receives this instance as state, first after 60000
                // ms and then every CheckIntervalMs; without it, the library timer frequency is
                // set to -1.
                if (enableTimer)
                {
                    this.validationTimer = new System.Threading.Timer(this.QlmTimerEvent, this, 60000, CheckIntervalMs);
                }
                else
                {
                    this.license.QlmTimerFrequency = -1;
                }


                this.license.MaxServerSideValidationFrequency = 720;

                this.license.OfflinePeriodExceededAction = DorveTo.EOfflinePeriodExceededAction.ExitApp;

                this.license.DefaultWebServiceUrl = StringTable.GetErrorMessage(23436);

                // Empty when no assembly version could be read.
                this.license.ApplicationVersion = GetAssemblyFingerprint();

                this.license.CultureName = StringTable.GetErrorMessage(21298);

                this.requiresSync = storeKeys;

                // Runs last so it sees the final store location and encryption settings; the
                // fields passed by ref receive whatever keys were read.
                this.VerifyActivationKeys(ref this.activationKey, ref this.computerKey);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Both keys must be blank in the file store for the registry fallback to run. One
        /// non-blank registry key is then enough to delete the registry copy and store both values
        /// again. Errors are logged at level 1 with event id 80 and not rethrown.
        /// </summary>
        private void VerifyActivationKeys(ref string activationKey, ref string computerKey)
        {
            bool sucMark2, sucMark3, sucMark4;
            string prodKeyMsg;
            // Saved so the finally block can restore it wherever a read, delete or store throws;
            // without that, ERegistry could stay in place.
            DorveTo.EStoreKeysTo stKeys = this.license.StoreKeysLocation;

            try
            {
                try
                {
                    this.license.ReadKeys(ref activationKey, ref computerKey);

                    sucMark2 = string.IsNullOrWhiteSpace(activationKey) && string.IsNullOrWhiteSpace(computerKey);

                    if (sucMark2)
                    {
                        // The fallback applies only when the configured store is the common-data
                        // file; any other store ends the check here.
                        sucMark3 = this.license.StoreKeysLocation == DorveTo.EStoreKeysTo.EFileCommonData;

                        if (sucMark3)
                        {
                            this.license.StoreKeysLocation = DorveTo.EStoreKeysTo.ERegistry;

                            this.license.ReadKeys(ref activationKey, ref computerKey);

                            sucMark4 = !string.IsNullOrWhiteSpace(activationKey) || !string.IsNullOrWhiteSpace(computerKey);

                            if (sucMark4)
                            {
                                this.license.DeleteKeysEx(true, true, false, false, out prodKeyMsg);

                                // The keys are deleted from the registry, and the store target is
                                // restored before they are stored again.
                                this.license.StoreKeysLocation = stKeys;

                                // Stores the values read from the registry, so the ref arguments
                                // hold the migrated keys for the caller.
                                this.license.StoreKeys(activationKey, computerKey);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QlmLicense.LogEvent(1, 80, StringTable.GetErrorMessage(22488),
                        string.Format(StringTable.GetErrorMessage(22477), ex.Message));
                }
            }
            finally
            {
                this.license.StoreKeysLocation = stKeys;
            }

        }


        /// <summary>
        /// Sets proxy credentials and host independently; a null proxyData changes nothing.
        /// Credentials are applied only when authentication is required and a non-empty name is
        /// given. The host is applied only when proxy use is on and the server is not blank.
        /// </summary>
        public void SetupProxyServer(DorveTo.QlmProxyData proxyData, string encKey)
        {
            int portNU = 0;
            bool suc;
            if (proxyData != null)
            {
                bool mark1 = proxyData.AuthRequired && proxyData.Name != null &&
                    proxyData.Name.Length > 0;

                if (mark1)
                {
                    this.license.ProxyUser = proxyData.Name;

                    this.license.ProxyDomain = proxyData.Domain;

                    // The stored password is decrypted with the caller's encKey before being
                    // handed to the license.
                    this.license.ProxyPassword = QlmCrypto.DecryptString(proxyData.Password, encKey, System.Text.Encoding.UTF8);
                }

                if (proxyData.UseProxy && !string.IsNullOrWhiteSpace(proxyData.Server))
                {
                    this.license.ProxyHost = proxyData.Server;

                    portNU = -1;

                    // The port is applied only when it parses. For example, "8080" sets 8080,
                    // while "" or "abc" keeps the previous ProxyPort even though the new host was
                    // already set.
                    suc = int.TryParse(proxyData.Port, out portNU);

                    if (suc)
                    {
                        this.license.ProxyPort = portNU;
                    }
                }
            }
        }
    }
}
