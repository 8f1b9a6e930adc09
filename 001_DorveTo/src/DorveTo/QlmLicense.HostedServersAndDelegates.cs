using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region Public_Fields
        /// <summary>
        /// The evaluation license key.
        /// </summary>
        public string EvaluationLicenseKey
        {
            get
            {
                return evaluationLicenseKey;
            }
            set
            {
                evaluationLicenseKey = value;
            }
        }

        /// <summary>
        /// The exceptions applied when resolving unique system identifiers.
        /// </summary>
        public string UniqueSystemIdentifierExceptions
        {
            get
            {
                // Delegates to the hardware helper, which applies these exceptions when building
                // identifiers.
                return qlmHardware.UniqueSystemIdentifierExceptions;
            }
            set
            {
                qlmHardware.UniqueSystemIdentifierExceptions = value;
            }
        }
        #endregion 

        #region Private_Fields
        /// <summary>
        /// The path to a license file. 
        /// </summary>
        public string LicenseFilePath
        {
            get
            {
                return licenseFilePath;
            }
            set
            {
                licenseFilePath = value;
            }
        }

        /// <summary>
        /// The path to the product properties file.
        /// </summary>
        public string ProductPropertiesFilePath
        {
            get
            {
                return productPropertiesFilePath;
            }
            set
            {
                productPropertiesFilePath = value;
            }
        }
        #endregion Private_Fields
        #region Define_Events

        /// <summary>
        /// Writes an entry to the event log
        /// </summary>
        /// <param name="eventID">An EventLogEntryCode value indicating the event type</param>
        /// <param name="module">The module being logged</param>
        /// <param name="message">The message to log</param>
        public static void LogInfo(int eventID, string module, string message)
        {
            // Always logs with the fixed level 4; only the event ID, module and message vary.
            LogEvent(4, eventID, module, message);
        }

        /// <summary>
        /// Returns a list of hosted servers supported
        /// </summary>
        public static string[] HostedServers
        {
            get
            {
                // Returns the shared array itself, so a caller that modifies an element changes
                // the list every later check uses.
                var urls = hostedServers;
                return urls;
            }
        }

        #endregion

        #region Private_Fields

        /// <summary>
        /// The license binding per feature.
        /// </summary>
        public string LicenseBindingPerFeature
        {
            get
            {
                return licenseBindingPerFeature;
            }
            set
            {
                licenseBindingPerFeature = value;
            }
        }

        /// <summary>
        /// Determines whether to enable the use of license server redirect cache (if available) during web service calls.  
        /// </summary>
        public bool EnableLicenseServerRedirectCaching
        {
            get
            {
                // Stored on the web service helper rather than on this instance, so the setting
                // applies wherever that helper is used.
                return wsUtils.LsHelper.IsLicenseServerHelperEnabled;
            }
            set
            {
                wsUtils.LsHelper.IsLicenseServerHelperEnabled = value;
            }
        }
        /// <summary>
        /// Gets/sets the maximum server side validation freqency in days. If set to 0 it will use the frequency as defined in a feature
        /// </summary>
        public int MaxServerSideValidationFrequency
        {
            get
            {
                return maxServerSideValidationFrequency;
            }
            set
            {
                // 0 means the frequency defined in a feature is used instead; no range is checked
                // here.
                maxServerSideValidationFrequency = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the maximum server side validation freqency is strictly enforced. 
        /// </summary>
        public bool EnforceServerSideValidationFrequency
        {
            get
            {
                return enforceServerSideValidationFrequency;
            }
            set
            {
                enforceServerSideValidationFrequency = value;
            }
        }

        /// <summary>
        /// Indicates whether a serverUrl belongs to the vendor-hosted range of addresses
        /// </summary>
        public static bool IsBratelorHostedServer(string serverUrl)
        {
            // Null, empty or whitespace addresses are never hosted.
            if (string.IsNullOrWhiteSpace(serverUrl))
            {
                return false;
            }

            // Lowercases the address before a substring match, so hosted entries are only matched
            // if they are themselves lowercase; a hosted entry appearing anywhere in the URL,
            // including path or query, counts as a match.
            var location = serverUrl.ToLower();
            var servers = HostedServers;
            for (var i = 0; i < servers.Length; i++)
            {
                var server = servers[i];

                var success = location.Contains(server);
                if (success)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Checks if two license keys are the same
        /// </summary>
        public static bool AreLicenseKeysEqual(string key1, string key2)
        {
            // Two blank keys (null, empty or whitespace) count as equal; exactly one blank key
            // makes them unequal.
            if (string.IsNullOrWhiteSpace(key1) && string.IsNullOrWhiteSpace(key2))
            {
                return true;
            }

            if (string.IsNullOrWhiteSpace(key1) || string.IsNullOrWhiteSpace(key2))
            {
                return false;
            }

            // Dashes are removed before trimming, so "ab-cd " and "ABCD" compare equal; inner
            // spaces are kept and still matter.
            key1 = key1.Replace("-", "").Trim();
            key2 = key2.Replace("-", "").Trim();

            // Case-insensitive comparison using the current culture.
            return string.Compare(key1, key2, true) == 0;
        }
        #endregion


        #region Protected_Fields
        private EComputerType GetComputerType()
        {
            // The result is cached in myComputerType; hardware is queried only while it is still
            // None.
            if (myComputerType == EComputerType.None)
            {
                var hardware = new QlmHardware();
                // Every machine that is not a remote terminal server client is classed as
                // TerminalServer, so the cached value is never None afterwards.
                myComputerType = hardware.RunningOnTerminalServer() ? EComputerType.TerminalServerClient : EComputerType.TerminalServer;
            }
            return myComputerType;
        }
        #endregion

        #region Public_Methods
        /// <summary>
        /// Pings a Qlm license web service to assess whether its online and available for use
        /// </summary>
        /// <returns>The ping response and the server date.</returns>
        public async Task<PingData> PingServerAsync(string webServiceUrl, int timeoutMs)
        {
            // The result starts with an empty response and MinValue date; these stay only if the
            // call completes without setting them.
            var pingData = new PingData()
            {
                webServiceUrl = webServiceUrl,
                response = string.Empty,
                serverDate = DateTime.MinValue
            };

            CancellationTokenSource pingCancellation = new CancellationTokenSource();
            // CancelAfter only cancels the token; once the delegate has started, Task.Run does not
            // stop Ping, so the await can outlast timeoutMs and the cancellation
            // is only observed if the token fires before the task begins.
            pingCancellation.CancelAfter(timeoutMs);

            try
            {
                // Task.Run cannot take out arguments directly, so the lambda captures pingData and
                // passes its fields as out arguments; the response and date written there are what the
                // caller gets back.
                await Task.Run(() =>
                        Ping(webServiceUrl, out pingData.response,
                            out pingData.serverDate), pingCancellation.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Distinguishes cancellation by this method's own timeout token from an
                // OperationCanceledException raised for another reason inside the call.
                if (pingCancellation.Token.IsCancellationRequested)
                {
                    pingData.response = $"[{nameof(PingServerAsync)}] The license ping operation was canceled after {timeoutMs}ms";
                }
                else
                {
                    pingData.response = $"[{nameof(PingServerAsync)}] The license ping operation was canceled";
                }

                // Any failure resets serverDate to DateTime.MinValue, so callers can treat
                // MinValue as "no server date obtained" whatever the response text says.
                pingData.serverDate = DateTime.MinValue;
            }
            catch (Exception e)
            {
                // Returns the error text instead of throwing, so callers always receive PingData
                // and must inspect response to detect failure.
                pingData.response = $"[{nameof(PingServerAsync)}] An error occurred while pinging the Qlm license server." +
                                    "\n\nThere may be a problem with your network connectivity and/or firewall settings." +
                                    "\nThis can occur if the license server is behind a proxy server.  Ensure the proxy details in your settings (Application Config file) are properly configured." +
                                    "\n\n" + e.Message;
                pingData.serverDate = DateTime.MinValue;
            }
            return pingData;
        }
        #endregion Public_Methods
        #region Delegates

        public delegate void OfflinePeriodExceeded_EventHandler(object sender, OfflinePeriodExceeded_EventArgs e);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void QlmOfflinePeriodExceededCallback(ref IOfflinePeriodExceeded_EventArgs e);
        #endregion Delegates

        #region Define_Events
        internal delegate IntPtr NativeIntProvider();
        #endregion
    }
}
