/*
 * Checks and activates portal client-access licenses and reports install analytics for the shared
 * QLM license held by this partial class. ValidatePortalCALs and ActivatePortalCALs each build
 * their own QlmLicense with the same product setup. The validate method produces a
 * semicolon-terminated key list that the activate method's ',' and ';' split can read back.
 * AddLicense, AnalyticsUpdateLastAccessedDate and ReadRegisteredKey share the installToken field
 * and skip reporting while lastServerError holds an error. QlmTimerEvent runs the analytics calls
 * first and then revalidates the main license.
 */
using Microsoft.Win32;
using DorveTo;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        /// <summary>
        /// Returns false at once for a null or empty list. Otherwise the result starts true once
        /// the license is configured, and any key landing in a failing branch turns it false for
        /// good. numLicenses adds up the seats of keys that pass. keysToReactivate collects
        /// activation keys as "A;B;". errorMsg is overwritten per key, so only the last message
        /// survives. An exception ends the loop and returns the result as it stands at that point.
        /// </summary>
        public bool ValidatePortalCALs(List<ILicenseInfo> portalLicenseKeys,
            string computerID, out int numLicenses, out bool requiresActivation, out string keysToReactivate, out string errorMsg)
        {
            bool retVal = false;
            requiresActivation = false;
            errorMsg = string.Empty;
            keysToReactivate = string.Empty;
            numLicenses = 0;

            bool validated = false;


            if (portalLicenseKeys == null || portalLicenseKeys.Count == 0)
                return false;

            try
            {
                QlmLicense portalLicense = new QlmLicense(false);
                // Shared settings come first, so the product-specific values below override
                // anything ApplyLicenseProperties sets for the same properties.
                ApplyLicenseProperties(portalLicense);

                portalLicense.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                portalLicense.Version = DefaultServerKey;
                portalLicense.DefineProduct(12, "Quick License Manager Portal CALs",
                    QLM_HUBSPOT_MAJOR_VERSION, 0, "", "{00000000-0000-0000-0000-000000000000}");
                portalLicense.PublicKey = "YOUR_PUBLIC_KEY";

                portalLicense.BackwardCompatible = false;
                portalLicense.StoreKeysLocation = EStoreKeysTo.EFileCommonData;

                portalLicense.CommunicationEncryptionKey = communicationEncryptionKey;
                portalLicense.DefaultWebServiceUrl = "https://licensing.example/QlmLicenseServerNetCore/api/v1/QlmApi";
                portalLicense.ReadKeysTryDecryptFirst = true;

                portalLicense.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                portalLicense.PublishAnalytics = false;

                portalLicense.ValidateOnServer = true;
                // Only this validating instance turns on server-side validation;
                // ActivatePortalCALs leaves these two settings alone.
                portalLicense.MaxServerSideValidationFrequency = 720; //12hrs

                portalLicense.ApplicationVersion = GetAssemblyFingerprint();
                ApplySimulatedDate(portalLicense);

                retVal = true;

                // Each key keeps its own seats and flags, so one failing key does not stop the
                // later keys from adding their seats.
                foreach (var Lic in portalLicenseKeys)
                {
                    string licKey;
                    // A computer key is used when present, because it carries this machine's
                    // activation; a key that was never activated falls back to its activation key.
                    if (string.IsNullOrEmpty(Lic.ComputerKey))
                        licKey = Lic.ActivationKey;
                    else
                        licKey = Lic.ComputerKey;

                    validated = false;
                   // The status read next reflects only this call, so it must stay right after
                   // ValidateLicenseEx2 and before any other call on portalLicense.
                   errorMsg = portalLicense.ValidateLicenseEx2(licKey, computerID, true, true);
                    int iStatus = (int)portalLicense.GetStatus();
                    bool isFloating = HasAllFlags(iStatus, 512);

                    // Any one of these four status bits fails the whole set, whatever other bits
                    // are also set.
                    if (HasAllFlags(iStatus, 8) || HasAllFlags(iStatus, 16)
                        || HasAllFlags(iStatus, 256) || HasAllFlags(iStatus, 128))
                    {
                        retVal = false;
                    }
                    else if (HasAllFlags(iStatus, 4)) //expired
                    {
                        if (HasAllFlags(iStatus, 64)) //product version mismatch
                        {
                            // This gives a grace window. If the expiry was 10 hours ago,
                            // TotalHours is 10 (below 24), so the seats still count. If it was 30
                            // hours ago, the result turns false. In both cases the key is listed
                            // for reactivation.
                            var differenceInHours = DateTime.UtcNow - portalLicense.ExpiryDate;
                            if(differenceInHours.TotalHours < 24)
                            {
                                retVal = retVal;
                                numLicenses += portalLicense.NumberOfLicenses;
                            }
                            else
                            {
                                retVal = false;
                            }
                            requiresActivation = true;
                            keysToReactivate += Lic.ActivationKey + ';';
                        }
                        else
                        {
                            retVal = retVal;
                            // An expired key without the version-mismatch bit does not change the
                            // result. Its seats count and it goes on to the server check, unless
                            // it is floating, in which case it is listed for reactivation instead.
                            if(isFloating) //floating are not renewed
                            {
                                requiresActivation = true;
                                keysToReactivate += Lic.ActivationKey + ';';
                            }
                            else
                            {
                                numLicenses += portalLicense.NumberOfLicenses;
                                validated = true;
                            }
                        }
                    }
                    else if (HasAllFlags(iStatus, 32)) //floating seats
                    {
                        retVal = false;
                        requiresActivation = true;
                        keysToReactivate += Lic.ActivationKey + ';';
                    }
                    else if (isFloating) //floating seats
                    {
                        retVal = false;
                        requiresActivation = true;
                        keysToReactivate += Lic.ActivationKey + ';';
                    }
                    else if (HasAllFlags(iStatus, 2)) //valid
                    {
                        retVal = retVal;
                        validated = true;
                        numLicenses += portalLicense.NumberOfLicenses;
                    }

                    // Only keys that counted seats locally are confirmed with the server. The
                    // server call uses both the activation and computer keys, unlike the local
                    // check, which used one.
                    if (validated)
                    {
                        ILicenseInfo licenseInfo = new LicenseInfo();

                        if (!portalLicense.ValidateLicenseOnServerEx2(string.Empty, Lic.ActivationKey, Lic.ComputerKey,
                           computerID, System.Environment.MachineName, false, ref licenseInfo,
                           out lastServerError, out lastServerErrorMessage))
                        {
                            // Only these two server errors queue the key for reactivation. Any
                            // server failure still fails the result and replaces errorMsg with the
                            // server's message.
                            if (lastServerError == EServerErrorCode.License_ComputerKeyMismatch
                                || lastServerError == EServerErrorCode.License_NotActivatedOnServer)
                            {
                                requiresActivation = true;
                                keysToReactivate += Lic.ActivationKey + ';';
                            }

                            errorMsg = lastServerErrorMessage;
                            retVal = false;
                        }

                        if (lastServerError == EServerErrorCode.NoError)
                        {
                            // With no server error, the server can ask for reactivation by
                            // reporting a new expiry date, new features, or a floating-seat count
                            // other than -1. requiresActivation carries over from earlier keys, so
                            // once it is set, each later key reaching this point is also listed.
                            requiresActivation = requiresActivation || (licenseInfo.NewExpiryDate != DateTime.MinValue || !string.IsNullOrEmpty(licenseInfo.NewFeatures) ||
                                licenseInfo.NewFloatingSeats != -1);
                            if (requiresActivation)
                            {
                                keysToReactivate += Lic.ActivationKey + ';';
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return retVal;
        }

        /// <summary>
        /// Joins every non-empty ErrorMessage with no separator between them, so "a" and "b" become
        /// "ab". A null list gives an empty string.
        /// </summary>
        public static string GetErrorsFromLicenseInfoList(List<ILicenseInfo> licenseInfoList)
        {
            if (licenseInfoList == null)
                return string.Empty;

            var sb = new StringBuilder();

            foreach(var item in licenseInfoList)
            {
                if(!string.IsNullOrEmpty(item.ErrorMessage))
                {
                    sb.Append(item.ErrorMessage);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true for a null or empty input, since there is nothing to activate. Otherwise it
        /// returns true if at least one key's server reply parses, even when others fail. One entry
        /// is added to licenseInfoList per key, failed ones included. An exception ends the loop
        /// and returns the result reached so far.
        /// </summary>
        public bool ActivatePortalCALs(string portalCALs, string computerID, string computerName, ref List<ILicenseInfo> licenseInfoList)
        {
            bool retVal = false;

            char[] delimiterChars = { ',', ';' };


            if (string.IsNullOrEmpty(portalCALs))
                return true;

            try
            {
                QlmLicense portalLicense = new QlmLicense(false);
                ApplyLicenseProperties(portalLicense);

                portalLicense.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                portalLicense.Version = DefaultServerKey;
                portalLicense.DefineProduct(12, "Quick License Manager Portal CALs",
                    QLM_HUBSPOT_MAJOR_VERSION, 0, "", "{00000000-0000-0000-0000-000000000000}");
                portalLicense.PublicKey = "YOUR_PUBLIC_KEY";

                portalLicense.BackwardCompatible = false;
                portalLicense.StoreKeysLocation = EStoreKeysTo.EFileCommonData;

                portalLicense.CommunicationEncryptionKey = communicationEncryptionKey;
                portalLicense.DefaultWebServiceUrl = "https://licensing.example/QlmLicenseServerNetCore/api/v1/QlmApi";
                portalLicense.ReadKeysTryDecryptFirst = true;

                portalLicense.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                portalLicense.PublishAnalytics = false;
                portalLicense.ApplicationVersion = GetAssemblyFingerprint();
                ApplySimulatedDate(portalLicense);

                // RemoveEmptyEntries drops the empty piece after a trailing ';', so "A;B;" yields
                // two keys.
                var licKeys = portalCALs.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                retVal = false;

                foreach (var key in licKeys)
                {
                    ExtractPortalLicenses(key, out string activationKey, out string computerKey);

                    // A token that yields only a computer key is sent as the activation key.
                    if (string.IsNullOrEmpty(activationKey))
                    {
                        activationKey = computerKey;
                    }

                    var hw = new QlmHardware();

                    // The server is told whether this machine is virtual or physical, and this is
                    // re-detected for every key.
                    EComputerType computerType = hw.RunningOnVM() ? EComputerType.Virtual : EComputerType.Physical;

                    string output = string.Empty;
                    portalLicense.ActivateLicenseForUserEx3(
                                          string.Empty,
                                        activationKey,
                                        string.Empty,
                                        computerID,
                                        computerName,
                                        DefaultServerKey,
                                        string.Empty,
                                        string.Empty, computerType, true, false, out output);


                    ILicenseInfo licenseInfo = new LicenseInfo();
                    var serverActivationCode = "";
                    // licenseInfo is added to the list whether or not parsing succeeds, so callers
                    // should check each entry's ErrorMessage, for example with
                    // GetErrorsFromLicenseInfoList.
                    if (portalLicense.ParseResults(output, ref licenseInfo, ref serverActivationCode))
                    {
                        retVal = true;
                    }

                    licenseInfoList.Add(licenseInfo);
                }

            }
            catch
            {
            }

            return retVal;
        }



        /// <summary>
        /// The defaults hold unless the OS is 64-bit. Only then are the four values read from the
        /// per-user registry key, each falling back to the same default when absent. A registry
        /// exception is swallowed, keeping whatever values were read before it.
        /// </summary>
        public static void GetLoggingOptions(out bool enableBADebug, out bool loadFromDll, out bool enableVirtualRegistry, out bool enableVirtualFileSystem)
        {
            enableBADebug = false;
            loadFromDll = false;
            enableVirtualRegistry = false;
            enableVirtualFileSystem = true;

            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    enableBADebug = IsRegistryKey.GetBoolValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Bratelor\\Quick License Manager", "LogToFile", false);
                    loadFromDll = IsRegistryKey.GetBoolValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Bratelor\\Quick License Manager", "LoadFromDll", false);

                    enableVirtualFileSystem = IsRegistryKey.GetBoolValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Bratelor\\Quick License Manager", "VFS", true);
                    enableVirtualRegistry = IsRegistryKey.GetBoolValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Bratelor\\Quick License Manager", "VR", false);

                }
            }
            catch { }
        }
 
        /// <summary>
        /// Returns true without reporting while lastServerError holds an error. On the first run,
        /// no token is found in memory or storage, so a new install is registered; that call fills
        /// installToken by ref, and the token is then persisted. Later runs update the existing
        /// install instead.
        /// </summary>
        public bool AddLicense(string customData1, string customData2, string customData3)
        {
            bool retVal = false;

            if (lastServerError != EServerErrorCode.NoError)
                return true;

            QlmAnalytics usage = new QlmAnalytics(license);
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version assemblyVersion = assembly.GetName().Version;

            if (string.IsNullOrWhiteSpace(installToken))
            {
                string readError = string.Empty;
                installToken = ReadRegisteredKey(usage, out readError);
            }

            if (string.IsNullOrWhiteSpace(installToken))
            {
                // The machine name is passed for both the computer and host name arguments. The
                // edition is fixed as "Standard".
                retVal = usage.AddInstallEx(assemblyVersion.ToString(), usage.GetOperatingSystem(), Environment.MachineName, Environment.MachineName,
                    activationKey, computerKey, evaluationMode, "Standard", license.MajorVersion, license.MinorVersion,
                    customData1, customData2, customData3, ref installToken);

                // Only a successful registration is persisted, so a failed one leaves installToken
                // to be re-read or re-registered on the next call.
                if (retVal)
                {
                    string reportError = string.Empty;
                    retVal = ReportAnalytics(usage, out reportError);
                }
            }
            else
            {
                retVal = usage.UpdateInstallEx(installToken, assemblyVersion.ToString(), usage.GetOperatingSystem(), Environment.MachineName, Environment.MachineName,
                    activationKey, computerKey, evaluationMode, "Standard", license.MajorVersion, license.MinorVersion,
                    customData1, customData2, customData3);
            }


            return retVal;
        } 

        /// <summary>
        /// Follows the same skip rule and token lookup as AddLicense, but never registers an
        /// install. It returns false when no token can be found.
        /// </summary>
        public bool AnalyticsUpdateLastAccessedDate()
        {
            bool retVal = false;

            if (lastServerError != EServerErrorCode.NoError)
                return true;

            var portalLicense = new QlmAnalytics(license);

            if (string.IsNullOrWhiteSpace(installToken))
            {
                string readError = string.Empty;
                installToken = ReadRegisteredKey(portalLicense, out readError);
            }

            if (!string.IsNullOrWhiteSpace(installToken))
            {
                retVal = portalLicense.UpdateLastAccessedDate(installToken);
            }


            return retVal;
        }

        /// <summary>
        /// Saves the current installToken field, not a passed-in value, so it must run after
        /// installToken has been set.
        /// </summary>
        private bool ReportAnalytics(QlmAnalytics analytics, out string errorMsg)
        {
            errorMsg = string.Empty;

            return analytics.WriteInstallID(installToken, out errorMsg);
        }

        /// <summary>
        /// Tries the analytics store first. A value longer than 64 characters is treated as
        /// encrypted and decrypted with the license GUID, and the decrypted text replaces it only
        /// when non-blank. A decryption exception keeps the raw value. Only on a 64-bit OS does it
        /// fall back to the registry, checking HKEY_CURRENT_USER before HKEY_LOCAL_MACHINE.
        /// </summary>
        private string ReadRegisteredKey(QlmAnalytics analytics, out string errorMsg)
        {
            errorMsg = string.Empty;

            string installID = analytics.ReadInstallID(out errorMsg);

            if (!string.IsNullOrWhiteSpace(installID) && installID.Length > 64)
            {
                try
                {
                    string decrypted = QlmCrypto.DecryptString(installID, license.GUID, Encoding.UTF8);
                    string decryptedWithMachineKey = QlmCrypto.DecryptString(installID, Environment.MachineName.ToUpper(), Encoding.UTF8);

                    if (!string.IsNullOrWhiteSpace(decrypted))
                    {
                        installID = decrypted;
                    }
                }
                catch
                {
                }
            }

            if (string.IsNullOrWhiteSpace(installID))
            {
                // On a 32-bit OS the registry fallback is skipped and an empty token is returned.
                if (!Environment.Is64BitOperatingSystem)
                    return string.Empty;

                string reg = "Software\\Bratelor\\QlmAnalytics";

                try
                {
                    RegistryKey hive = Registry.CurrentUser;
                    RegistryKey key = hive.OpenSubKey(reg);

                    if (key != null)
                    {
                        object value = key.GetValue("InstallID");
                        if (value != null)
                        {
                            installID = value.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from both hives are appended, so one message can report both
                    // failures.
                    errorMsg += string.Format("Error reading the install ID from HKEY_CURRENT_USER. Exception = {0}", ex.Message);
                }

                if (string.IsNullOrWhiteSpace(installID))
                {
                    if (!Environment.Is64BitOperatingSystem)
                        return string.Empty;

                    try
                    {
                        RegistryKey hive = Registry.LocalMachine;
                        RegistryKey key = hive.OpenSubKey(reg);

                        if (key != null)
                        {
                            object value = key.GetValue("InstallID");
                            if (value != null)
                            {
                                installID = value.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        errorMsg += string.Format("Error reading the install ID from HKEY_LOCAL_MACHINE. Exception = {0}", ex.Message);
                    }
                }

                if (!string.IsNullOrWhiteSpace(installID))
                {
                    // A value found in the registry is written back through the analytics store so
                    // that the next read finds it there. This write replaces errorMsg, so any
                    // registry error text collected above is lost.
                    analytics.WriteInstallID(installID, out errorMsg);
                }
            }

            return installID;
        }

        /// <summary>
        /// Deletes stored keys from the plain file, the registry and the common-data file in that
        /// order. An exception in one delete skips the ones after it. The finally block always
        /// restores the caller's storage location, even after a failure.
        /// </summary>
        internal void MigrateKeyStorage()
        {
            EStoreKeysTo storeKeysLocation = license.StoreKeysLocation;

            try
            {
                try
                {
                    license.StoreKeysLocation = EStoreKeysTo.EFile;
                    license.DeleteKeys();

                    license.StoreKeysLocation = EStoreKeysTo.ERegistry;
                    license.DeleteKeys();

                    license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                    license.DeleteKeys();
                }
                catch
                {
                }
            }
            finally
            {
                license.StoreKeysLocation = storeKeysLocation;
            }
        }

        /// <summary>
        /// The signature fits a System.Threading.TimerCallback. Each tick reports the install,
        /// refreshes the last-accessed date and revalidates the main license bound to the machine
        /// name. The activation flag and error message are discarded, so a tick changes only state
        /// kept by those calls.
        /// </summary>
        public void QlmTimerEvent(object stateInfo)
        {
            AddLicense(string.Empty, string.Empty, string.Empty);
            AnalyticsUpdateLastAccessedDate();

            bool needsActivation = false;
            string errorMsg = string.Empty;

            ValidateLicenseAtStartup(Environment.MachineName, ELicenseBinding.UserDefined, ref needsActivation, ref errorMsg);
        }
    }
}
