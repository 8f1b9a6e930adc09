/*
 * Reads stored license keys, checks that settings XML belongs to this product, and pings the
 * license web service. ReadKeysEx and ReadKeysV3 take a single ';'-separated, URL-escaped string
 * from the configured store, decrypting it first where the store and algorithm call for it, and
 * split it into keys. The settings validators load the XML into a separate QlmLicense and compare
 * its GUID with this instance's GUID. PingEx either calls Ping directly or, when a web service
 * timeout is set, runs it through PingAsync on a BackgroundWorker and blocks until the worker
 * hands back a PingData.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace DorveTo
{
    public partial class QlmLicense
    {
        /// <summary>
        /// Returns true when either an activation key or a computer key was read. The stored value
        /// is split on ';' into activation key, computer key and email, each passed through
        /// Uri.UnescapeDataString. Only the source selected by storeKeysTo is read; any other store value leaves
        /// both keys empty and returns false.
        /// </summary>
        public virtual bool ReadKeysEx(ref string activationKey, ref string computerKey, ref string email)
        {
            // Both keys are cleared first so that an early return, an unknown store or an empty
            // value never reports stale keys; email is not cleared and changes only when a third
            // field is present.
            activationKey = string.Empty;
            computerKey = string.Empty;
            string result = string.Empty;
            bool readFromFile = true;

            // The file store read passes the machine-level preference and the previous-version
            // flag through to IsStore.
            if (storeKeysTo == EStoreKeysTo.EFile)
            {
                LogEvent(4, 70, "QlmLicense.cs", string.Format("Reading License for: {0}", guid));
                result = IsStore.ReadData(guid, favorMachineLevelLicenseKey, readPreviousVersionKeys);
            }
            else if (storeKeysTo == EStoreKeysTo.ERegistry && readFromFile)
            {
                // Outside QlmEntApps mode the registry is not consulted at all, and the method
                // returns false with both keys empty.
                if (!QlmProductInfo.IsQlmEntAppsMode())
                {
                    return false;
                }

                LogEvent(4, 75, "QlmLicense.cs", string.Format("Reading License for: {0}", guid));
                result = LicenseRegistryStore.FindLicenseKey(guid, favorMachineLevelLicenseKey, overrideKeyStoreRegistry);
                // The registry value is put through Decrypt2 when the algorithm is SimpleXor or
                // ReadKeysTryDecryptFirst is set. If decryption fails, the raw value is kept
                // unless the algorithm is Aes, in which case it is dropped so unreadable data is
                // never parsed as keys.
                if (encryptionAlgorithm == QlmEncryptionAlgorigthm.SimpleXor || readKeysTryDecryptFirst)
                {
                    LogEvent(4, 80, "QlmLicense.cs", "Possible encrypted settings...Decrypting...");
                    string decryptedResult = string.Empty;
                    string decryptError = string.Empty;
                    // Decryption is keyed on the company GUID and encryptionEncoding; on success
                    // the plain text replaces the stored value before it is split.
                    bool success = wsUtils.DecryptArguments(result, wsUtils.CompanyGuid, encryptionEncoding, out decryptedResult, out decryptError);
                    if (success)
                    {
                        result = decryptedResult;
                        LogEvent(4, 85, "QlmLicense.cs", string.Format("[Decrypted]{0}", "***"));
                    }
                    else if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        LogEvent(1, 90, "QlmLicense.cs", string.Format("[Unencrypted]{0}", "***"));
                        result = string.Empty;
                    }
                }
            }
            else if (storeKeysTo == EStoreKeysTo.EFileCommonData)
            {
                LogEvent(4, 405, "QlmLicense.cs", "Reading Common App Data - Encrypted.");
                string appPath = StoreKeysCommonDataFolder;
                string fileName = guid;
                result = IsCommonStore.ReadData(appPath, fileName);

                // For the common application data store, only the Aes algorithm triggers
                // decryption, and a failed decryption always empties the value.
                bool encrypt = encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes;

                if (encrypt)
                {
                    LogEvent(4, 410, "QlmLicense.cs", "Possible encrypted settings...Decrypting...");
                    string decryptedResult = string.Empty;
                    string decryptError = string.Empty;
                    bool success = wsUtils.DecryptArguments(result, wsUtils.CompanyGuid, encryptionEncoding, out decryptedResult, out decryptError);
                    if (success)
                    {
                        result = decryptedResult;
                        LogEvent(4, 415, "QlmLicense.cs", string.Format("[Decrypted]{0}", "***"));
                    }
                    else
                    {
                        LogEvent(1, 420, "QlmLicense.cs", string.Format("[Unencrypted]{0}", "***"));
                        result = string.Empty;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(result))
            {
                string[] keys = result.Split(';');

                if (keys.Length > 0)
                {
                    activationKey = Uri.UnescapeDataString(keys[0]);
                    if (keys.Length > 1 && keys.Length > 1)
                    {
                        computerKey = Uri.UnescapeDataString(keys[1]);
                    }
                    if (keys.Length > 1 && keys.Length > 2)
                    {
                        email = Uri.UnescapeDataString(keys[2]);
                    }
                }
            }

            // A value holding only a computer key, such as ";CK2", still counts as found.
            bool result2 = activationKey != null && activationKey.Length > 0 || computerKey != null && computerKey.Length > 0;

            return result2;
        }

        public virtual bool ValidateSettingsFile(string settingsFile, out string errorMessage)
        {
            bool valid = false;
            errorMessage = string.Empty;

            try
            {
                string content;
                LogEvent(4, 301, "QlmLicense.cs", $"Validate File: {settingsFile}, Validation Hash: {this.GUID}");

                // Expansion lets callers pass paths such as "%ProgramData%\settings.xml".
                settingsFile = Environment.ExpandEnvironmentVariables(settingsFile);
                content = File.ReadAllText(settingsFile, Encoding.UTF8);

                // This path calls the GUID-checking overload directly, so it does not go through
                // the BOM stripping of the single-content overload.
                valid = ValidateSettingsContent(content, this.GUID, out errorMessage);

                if (!valid)
                {
                    LogEvent(1, 300, "QlmLicense.cs", $"Failed Validate File: {settingsFile}, Validation Hash: {this.GUID}. Reason: {errorMessage}");
                }
            }
            catch (System.Exception e)
            {
                // A missing file, unreadable text or bad XML ends here: errorMessage becomes the
                // full exception text and the method returns false.
                LogEvent(1, 305, "QlmLicense.cs", $"Setting File Validation Exception: setting:{settingsFile} validation hash: {this.GUID} exception:{e.ToString()} error:{errorMessage}");
                errorMessage = e.ToString();
            }
            return valid;
        }

        public virtual bool ValidateSettingsContent(string settingsContent, out string errorMessage)
        {
            System.Text.Encoding enc = null;
            string preamble = null;
            bool valid = false;
            errorMessage = string.Empty;

            try
            {
                //Strip the byte order mark of a detected encoding
                if (QlmXmlUtils.HasBOM(settingsContent, out enc))
                {
                    // The preamble bytes are decoded as UTF-8, and that many characters are
                    // removed from the front; for a UTF-8 BOM the three bytes decode to the single
                    // character U+FEFF, so one character is removed.
                    preamble = Encoding.UTF8.GetString(enc.GetPreamble());
                    settingsContent = settingsContent.Remove(0, preamble.Length);
                    // Only the first 100 characters at most are logged, which also keeps shorter
                    // content from overrunning Substring.
                    LogEvent(4, 310, "QlmLicense.cs", "Encoding: " + settingsContent.Substring(0, Math.Min(100, settingsContent.Length)));
                }

                //Validate Settings Content Matches Validation Hash
                valid = ValidateSettingsContent(settingsContent, this.GUID, out errorMessage);
                if (!valid)
                {
                    LogEvent(1, 290, "QlmLicense.cs", $"Failed Validate Settings Content with Validation Hash: {this.GUID}. Reason: {errorMessage}");
                }
            }
            catch (System.Exception e)
            {
                LogEvent(1, 295, "QlmLicense.cs", $"Setting File Validation Exception: validation hash: {this.GUID} exception:{e.ToString()} error:{errorMessage}");
                errorMessage = e.ToString();
            }
            return valid;
        }

        /// <summary>
        /// True when the settings define the product with the given GUID.
        /// </summary>
        public virtual bool ValidateSettingsContent(string settingsContent, string guid, out string errorMessage)
        {
            // A separate instance is built so that loading the XML leaves this license object's
            // own settings untouched.
            QlmLicense settings = new QlmLicense(false);
            settings.LoadSettingsXml(settingsContent);
            // The comparison ignores case, so "abc-1" matches "ABC-1"; on a mismatch the message
            // names both GUIDs.
            bool valid = string.Equals(settings.GUID, guid, StringComparison.OrdinalIgnoreCase);
            errorMessage = valid ? string.Empty : string.Format("The settings are for {0}, not {1}.", settings.GUID, guid);
            return valid;
        }

        public bool ReadKeysV3(ref string activationKey, ref string computerKey)
        {
            activationKey = string.Empty;
            computerKey = string.Empty;

            // Unlike ReadKeysEx, this always reads the file store with the one-argument ReadData,
            // takes only the first two fields and never decrypts.
            string settings = IsStore.ReadData(guid);
            if (!String.IsNullOrWhiteSpace(settings))
            {
                string[] keys = settings.Split(';');

                if (keys.Length > 0)
                {
                    activationKey = Uri.UnescapeDataString(keys[0]);
                    if (keys.Length > 1)
                    {
                        computerKey = Uri.UnescapeDataString(keys[1]);
                    }
                }
            }
            // Returns true when either key is non-empty; both are non-null because they were
            // cleared above.
            return (activationKey.Length > 0 || computerKey.Length > 0);
        }

        public int Timeout
        {
            get
            {
                // A value of -1 makes PingEx call Ping directly instead of using the background
                // worker.
                return wsUtils.WebServiceTimeout;
            }

            set
            {
                wsUtils.WebServiceTimeout = value;
            }
        }

        public bool PingEx(string webServiceUrl, out string response, out DateTime serverDate)
        {
            bool rVal = false;

            LogEvent(4, 45, "QlmLicense.cs", "Start");
            PingData pd = null;
            response = string.Empty;
            serverDate = DateTime.MinValue;

            // A null or empty URL falls back to the configured URL; if that is also empty, no
            // request is made and false is returned.
            if (String.IsNullOrEmpty(webServiceUrl))
            {
                LogEvent(4, 50, "QlmLicense.cs", "Using Default Received WebServiceUrl");
                webServiceUrl = wsUtils.WebServiceUrl;
            }

            if (!String.IsNullOrEmpty(webServiceUrl))
            {
                if (wsUtils.WebServiceTimeout == -1)
                {
                    LogEvent(4, 50, "QlmLicense.cs", "Direct ping");

                    rVal = Ping(webServiceUrl, out response, out serverDate);
                }
                else
                {
                    LogEvent(4, 50, "QlmLicense.cs", "Indirect ping");

                    System.Threading.Tasks.Task<PingData> t = PingAsync(webServiceUrl, wsUtils.WebServiceTimeout);

                    // GetResult blocks the calling thread until the worker's completion handler
                    // sets the task's result.
                    pd = t.ConfigureAwait(false).GetAwaiter().GetResult();

                    if (pd != null)
                    {
                        response = pd.response;
                        serverDate = pd.serverDate;

                        // On the worker path, success means a server date was received; a PingData
                        // still at DateTime.MinValue counts as failure.
                        rVal = serverDate != DateTime.MinValue;
                    }

                }
            }

            LogEvent(4, 90, "QlmLicense.cs", "End");

            return rVal;
        }

        private void OnPingDoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread; the out arguments write directly into the fields of
            // the same PingData object, which then becomes the worker's result.
            PingData pd = (PingData)e.Argument;

            Ping(pd.webServiceUrl, out pd.response, out pd.serverDate);

            e.Result = pd;
        }

        private void OnPingCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled runs return at once; for other runs this handler takes no action on the
            // result.
            if (e.Cancelled)
            {
                return;
            }

            if (e.Result != null)
            {
            }
        }

        public async Task<PingData> PingAsync(string webServiceUrl, int timeout)
        {
            var tcs = new TaskCompletionSource<PingData>();
            // The worker runs OnPingDoWork off the caller's thread, and the TaskCompletionSource
            // turns its completion event into an awaitable task.
            var worker = new BackgroundWorker();
            worker.DoWork += OnPingDoWork;
            // The completion lambda passes the PingData that OnPingDoWork filled in on to the
            // awaiting caller.
            worker.RunWorkerCompleted += (o, e) => tcs.SetResult((PingData)e.Result);
            worker.RunWorkerAsync(new PingData {webServiceUrl = webServiceUrl, timeout = timeout, qlmLicense = this});
            return await tcs.Task;
        }
    }
}
