using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;


namespace DorveTo
{
    /// <summary>
    ///     Implements functionality of the QLM license engine
    /// </summary>
    [ToolboxItem(false)]
    [ComVisible(true)]
    [Guid("767AB2C7-C527-42C4-9874-8FCABD40B755")]
    [ProgId("Bratelor.QlmLicense")]
    [Serializable]
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        ///     get the date in local time format: yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public const string DATE_ONLY_FORMAT = "yyyy-MM-dd";
        public const string TIME_ONLY_FORMAT = "HH:mm:ss";
        /// <summary>
        /// The format omits seconds, so two times within the same minute format identically.
        /// </summary>
        public const string RETURN_DATE_FORMAT = "yyyy-MM-dd HH:mm"; //no seconds
        /// <summary>
        /// Bit 3, which gives the value 8.
        /// </summary>
        public const uint DEF_BOXEDAPPSDK_OPTION__INHERIT_OPTIONS = (1U << 3);
        public const string QLM_ENGINE_VERSION = "6.0.00";
        string[] qlmVersions = { QLM_ENGINE_VERSION };

        #region Declarations

        const string THIS_MODULE = "DorveTo";
        bool disposed;

        IntPtr licenseMgr;
        IsLicenseNet.LicenceManager netLicenseMgr;
        IntPtr islicensedll = IntPtr.Zero;
        bool readKeysTryDecryptFirst = true;
        bool debugMode;
        bool productDefinedWithDotNetLib;
        ELicenseEngineLibrary licenseEngineLibrary = ELicenseEngineLibrary.IS;
        protected QlmWebServiceUtils wsUtils;
        protected EComputerType myComputerType = EComputerType.ENoTerminalServerDetected;
        bool validateIntegrity = true;
        bool write32bitRegistryEntries;

        string guid, encryptionKey, defaultWebServiceUrl, engineVersion, overrideEncryptionKey;
        private string productName;
        private DateTime dtMin = new DateTime(1900, 1, 1);
        private bool verifyTrust = true, backwardCompatible, limitTerminalServerInstances = true,
            favorMachineLevelLicenseKey = true;

        bool readPreviousVersionKeys = true;
        bool readIsLicensePathFromRegistry = true;
        EStoreKeysTo storeKeysTo = EStoreKeysTo.EStoreKeysToDefault;
        EStoreKeysOptions storeKeysOption = EStoreKeysOptions.EDoNotSave;
        string storeKeysCommonDataFolder = QlmFilePaths.COMMON_DATA_FOLDER;
        string storeKeysCommonDataFilename = QlmFilePaths.COMMON_DATA_LICENSE_FILE;

        static string qlmLogFile;
        static StreamWriter qlmLogWriter;
        bool serverLicenseValid;
        bool throwExceptionOnMissingDll = true;
        bool enableMultibyte = true;
        /// <summary>
        /// Counted in days. Trial products use maxDaysOfflineDuringTrial instead.
        /// </summary>
        int maxDaysOffline = 28; //For offline support.
        int maxDaysOfflineDuringTrial = 14; //for offline support when product is in trial.
        bool maxDaysOfflineTimerEnabled = true;
        /// <summary>
        /// Counted in minutes, so 1440 means at most once every 24 hours.
        /// </summary>
        int maxServerSideValidationFrequency = 1440; //min - once a day.
        bool enforceServerSideValidationFrequency = true;
        DateTime lastSuccessfulServerSideValidation;
        EOfflinePeriodExceededAction offlinePeriodExceededAction =
            EOfflinePeriodExceededAction.EDeactivateProduct;

        private bool validateOnServer = true;
        bool publishAnalytics = true;
        string rsaPublicKey, previousRsaPublicKeys, previousPublicKeys;
        string applicationVersion;
        private bool downloadLicenseFile, downloadProductProperties;
        private string pingDateFormat = QlmLicense.DATE_FORMAT;
        string overrideKeyStoreRegistry;
        string licenseFilePath;
        string productPropertiesFilePath;
        private int[] FEATURES = { 1, 2, 4, 8, 16, 32, 64, 128 };
        System.Security.SecureString ssLanguageEncoding;
        private QlmEncryptionAlgorigthm encryptionAlgorithm = QlmEncryptionAlgorigthm.EQLMEncryptionLibraryV5;
        int exeWrapperShowWizardBeforeExpiry;
        bool loadDllFromMemory = true;
        bool registrationFreeAssembly = true;
        protected bool enableSoapExtension;
        bool favorLoadDllFromMemory = true;
        bool disableExtractDllToDisk;
        private bool enableFastPing;
        int floatingLicenseMaxOfflineDuration;
        string floatingLicenseDbPath;
        private bool simulateNoConnectivity;
        private string sdkLicense;
        QlmHardware qlmHardware = new QlmHardware();
        private string computerID;
        private string licenseBindingPerFeature;

        private OfflinePeriodExceeded_EventHandler offlinePeriodExceededHandler;

        /// <summary>
        ///     occurs when the maximum number of offline days has been exceeded, and the engine tried to ping the server. It
        ///     doesn't mean that the user is offline.
        /// </summary>
        public event OfflinePeriodExceeded_EventHandler OfflinePeriodExceeded_Event
        {
            add
            {
                // Lock-free add: read the current delegate list, build a new one, then store it
                // only if no other thread changed the field meanwhile. If CompareExchange returns
                // a different list, another subscriber won the race and the loop retries against
                // that newer list, so neither subscription is lost.
                OfflinePeriodExceeded_EventHandler current = offlinePeriodExceededHandler;
                OfflinePeriodExceeded_EventHandler previous;
                do
                {
                    previous = current;
                    OfflinePeriodExceeded_EventHandler combined =
                        (OfflinePeriodExceeded_EventHandler) Delegate.Combine(previous, value);
                    // CompareExchange hands back the value the field held before the call.
                    // Equality with the snapshot means the swap took effect and the loop ends.
                    current = Interlocked.CompareExchange(ref offlinePeriodExceededHandler, combined, previous);
                } while (current != previous);
            }
            remove
            {
                // Mirrors the add accessor. Delegate.Remove returns null when the last handler
                // goes, so the field can become null and callers raising the event must check for
                // that.
                OfflinePeriodExceeded_EventHandler current = offlinePeriodExceededHandler;
                OfflinePeriodExceeded_EventHandler previous;
                do
                {
                    previous = current;
                    OfflinePeriodExceeded_EventHandler reduced =
                        (OfflinePeriodExceeded_EventHandler) Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref offlinePeriodExceededHandler, reduced, previous);
                } while (current != previous);
            }
        }

        //time that stores the regular interval to connect to the server for offline support
        System.Threading.Timer qlmTimer;
        /// <summary>
        /// Static, so the flag is shared across all instances rather than kept per engine.
        /// </summary>
        static bool inTimerCallback;
        /// <summary>
        /// Both values are in milliseconds. The first tick comes 60 s after start, and ticks follow
        /// every 60 s after that.
        /// </summary>
        int qlmTimerFrequency = 60000; //assume 60 seconds. can be modified by user.
        int qlmTimerDelayStart = 60000; //delay start of the timer.
        int minTimerFrequencyHostedServers;
        int maxServerSideValidationFrequencyHostedServers;
        int communicationProtocolType;
        private ELicenseBinding licenseBinding = ELicenseBinding.ELicenseBindingDefault;

        private string evaluationLicenseKey;
        private int maxCompressedDataChunk;
        private ulong[] fileSignatures;
        private string[] IDE_ENVIRONMENTS;
        private string[] ALLLOWED_IDE_ENVIRONMENTS;
        private static ELicenseModel[] v6LicenseModels;
        private static string[] hostedServers = new string[0];

        protected bool unicodeEncryptionEncoding = true;
        protected Encoding encryptionEncoding;

        #endregion

        #region Native methods

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        internal static extern bool IsDebuggerPresent();

        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern bool CheckRemoteDebuggerPresent(IntPtr hProcess, ref bool isDebuggerPresent);

        #endregion

        #region IDisposable implementation

        #region Disposing of resources for Timer

        /// <summary>
        ///     Implement IDisposable. Do not make this method virtual.
        ///     A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released everything, so the finalizer is suppressed to
            // avoid a second pass.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Dispose(bool disposing) executes in two distinct scenarios.
        ///     If disposing equals true, the method has been called directly
        ///     or indirectly by a user's code. Managed and unmanaged resources
        ///     can be disposed.
        ///     If disposing equals false, the method has been called by the
        ///     runtime from inside the finalizer and you should not reference
        ///     other objects. Only unmanaged resources can be disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                // The timer is disposed on both the Dispose and the finalizer path. The finalizer
                // path still touches managed objects here, so this runs even when disposing is
                // false.
                if (qlmTimer != null)
                {
                    qlmTimer.Dispose();

                }

                // qlmLogWriter is static, so disposing any one instance closes the log writer
                // shared by every instance. Close failures are swallowed so disposal always
                // finishes and the disposed flag is always set.
                if (qlmLogWriter != null)
                {
                    try
                    {
                        qlmLogWriter.Close();
                    }
                    catch
                    {
                    }

                    // Clearing the static field stops other instances from writing to a closed
                    // stream through this reference.
                    qlmLogWriter = null;
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called. The disposed flag keeps cleanup from happening
        /// twice either way.
        /// </summary>
        ~QlmLicense()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion

        #endregion

        #region Product definition

        /// <summary>
        ///     Defines the product with the .NET license engine.
        /// </summary>
        [SecuritySafeCritical]
        public bool DefineProduct(int productID, string productName, int majorVersion, int minorVersion,
            string encryptionKey, string persistenceKey)
        {
            // The persistence key is kept in guid, and the fields are set before the .NET engine
            // call. This means they keep the new values even if DefineProduct returns false.
            guid = persistenceKey;
            this.encryptionKey = encryptionKey;
            this.productName = productName;
            // Records that the product was defined through the .NET library, not through the
            // native engine.
            productDefinedWithDotNetLib = true;
            bool retval = netLicenseMgr.DefineProduct(productID, productName, majorVersion, minorVersion,
                encryptionKey, persistenceKey);
            return retval;
        }

        #endregion

        #region License Info

        /// <summary>
        ///     Builds the stored path, inserting the configured suffix between the file name and its extension.
        /// </summary>
        private static string ResolveStoredPath()
        {
            // The stored path is made of two table strings joined together. When the result is
            // empty, it is returned as is without suffix handling.
            string storedPath = string.Concat(StringTable.GetErrorMessage(49797), StringTable.GetErrorMessage(49842));
            if (!string.IsNullOrEmpty(storedPath))
            {
                // Path.GetDirectoryName returns null for a bare root and empty for a bare file
                // name. Path.Combine accepts an empty first part, so a plain file name stays
                // relative.
                string basePath = Path.Combine(Path.GetDirectoryName(storedPath),
                    Path.GetFileNameWithoutExtension(storedPath));
                string extension = Path.GetExtension(storedPath);
                storedPath = string.Concat(basePath, StringTable.GetErrorMessage(49830), extension);
            }

            return storedPath;
        }

        /// <summary>
        ///     Determines the debug log file from the registry (current user first, then local machine).
        /// </summary>
        internal static void InitializeLogFile()
        {
            // Any failure while reading the registry or building the path is swallowed. The log
            // file stays as it was and the cleanup below still runs.
            try
            {
                // On non-Windows systems there is no registry, so the path comes from getLogFile
                // and the registry lookups are skipped.
                if (!QlmProductInfo.IsWindows())
                {
                    qlmLogFile = QlmLogging.QlmLogEvent.QlmLogFile;
                    return;
                }

                string configuredPath = IsRegistryKey.GetStringValue(Registry.CurrentUser, StringTable.GetErrorMessage(49691),
                    StringTable.GetErrorMessage(49723));
                // A current-user value takes precedence. Local machine is consulted only when the
                // user key is missing or empty.
                if (string.IsNullOrEmpty(configuredPath))
                {
                    configuredPath = IsRegistryKey.GetStringValue(Registry.LocalMachine, StringTable.GetErrorMessage(49691),
                        StringTable.GetErrorMessage(49723));
                }

                // When neither hive gives a path, qlmLogFile is left unchanged, and it may already
                // be set from an earlier call.
                if (!string.IsNullOrEmpty(configuredPath))
                {
                    string extension = Path.GetExtension(configuredPath);
                    string basePath = Path.Combine(Path.GetDirectoryName(configuredPath),
                        Path.GetFileNameWithoutExtension(configuredPath));
                    qlmLogFile = string.Concat(basePath, StringTable.GetErrorMessage(49631), extension);
                }
            }
            catch
            {
            }
            finally
            {
                // Cleanup runs only when a log path is known, including after an exception in the
                // try block.
                if (!string.IsNullOrEmpty(qlmLogFile))
                {
                    QlmFilePaths.doCleanupLogFile(qlmLogFile);
                }
            }
        }

        #endregion

        #region QLM callbacks

        /// <summary>
        ///     Native callback invoked when the offline period has been exceeded
        /// </summary>
        private QlmOfflinePeriodExceededCallback offlinePeriodExceededCallack;

        /// <summary>
        ///     Register a native function with the com interop.
        /// </summary>
        /// <param name="function_pointer"></param>
        public void SetOfflinePeriodExceededCallback(IntPtr function_pointer)
        {
            const string THIS_METHOD = "SetOfflinePeriodExceededCallback";
            LogEvent(4, 0, THIS_MODULE, THIS_METHOD + ": Registering QLM offline period exceeded callback");

            //need to wrap it in a delegate. Does not work if cast directly to QlmOfflinePeriodExceededCallback
            offlinePeriodExceededCallack =
                (QlmOfflinePeriodExceededCallback) Marshal.GetDelegateForFunctionPointer(function_pointer,
                    typeof(QlmOfflinePeriodExceededCallback));
        }

        #endregion

        #region Not in interface

        public IQlmLicense GetInterface()
        {
            return this;
        }

        /// <summary>
        ///     Copies the properties of another License instance into this one
        /// </summary>
        /// <param name="copyTimerSettings">
        ///     Whether the timer settings for hosted servers (minTimerFrequencyHostedServers,
        ///     maxServerSideValidationFrequencyHostedServers) should be copied as well.
        /// </param>
        /// <param name="a"></param>
        void CopySettingsFrom(QlmLicense a, bool copyTimerSettings)
        {
            // Copies settings only. Timer, handlers, callbacks, keys and native handles are not
            // copied, so the target keeps its own runtime state.
            productName = a.productName;
            licenseBindingPerFeature = a.licenseBindingPerFeature;
            offlinePeriodExceededAction = a.offlinePeriodExceededAction;

            // Carrying over the last successful validation time lets the target measure the
            // validation frequency and offline period from the same moment as the source.
            lastSuccessfulServerSideValidation = a.lastSuccessfulServerSideValidation;
            applicationVersion = a.applicationVersion;

            downloadLicenseFile = a.downloadLicenseFile;
            downloadProductProperties = a.downloadProductProperties;
            engineVersion = a.engineVersion;
            guid = a.guid;

            validateOnServer = a.validateOnServer;
            publishAnalytics = a.publishAnalytics;
            verifyTrust = a.verifyTrust;
            enforceServerSideValidationFrequency = a.enforceServerSideValidationFrequency;
            throwExceptionOnMissingDll = a.throwExceptionOnMissingDll;
            licenseBinding = a.licenseBinding;
            // The SecureString reference is shared, not duplicated. Disposing it through either
            // instance affects both.
            ssLanguageEncoding = a.ssLanguageEncoding;
            backwardCompatible = a.backwardCompatible;
            limitTerminalServerInstances = a.limitTerminalServerInstances;
            favorMachineLevelLicenseKey = a.favorMachineLevelLicenseKey;
            debugMode = a.debugMode;

            enableMultibyte = a.enableMultibyte;
            maxDaysOffline = a.maxDaysOffline;
            maxDaysOfflineDuringTrial = a.maxDaysOfflineDuringTrial;

            maxDaysOfflineTimerEnabled = a.maxDaysOfflineTimerEnabled;
            maxServerSideValidationFrequency = a.maxServerSideValidationFrequency;
            enableFastPing = a.enableFastPing;
            disableExtractDllToDisk = a.disableExtractDllToDisk;
            floatingLicenseMaxOfflineDuration = a.floatingLicenseMaxOfflineDuration;
            floatingLicenseDbPath = a.floatingLicenseDbPath;
            simulateNoConnectivity = a.simulateNoConnectivity;

            // Hosted-server timer limits are copied only on request. Otherwise the target keeps
            // its own values.
            if (copyTimerSettings)
            {
                minTimerFrequencyHostedServers = a.minTimerFrequencyHostedServers;
                maxServerSideValidationFrequencyHostedServers = a.maxServerSideValidationFrequencyHostedServers;
            }
        }

        #endregion
    }
}
