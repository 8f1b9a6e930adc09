/*
 * Validates, activates and releases licenses for a portal and its extensions. Each public instance
 * method builds a fresh QlmLicense, applies the shared settings through ApplyLicenseProperties,
 * then sets product identity, public key, storage and web-service options before making a single
 * library call or a short chain of them. Validation first checks the key locally with
 * ValidateLicenseEx2 and reads the status bits through HasAllFlags. Depending on the outcome it
 * may confirm the key on the server and set flags that tell the caller to activate again. Server
 * results land in the lastServerError and lastServerErrorMessage members, so they outlive each
 * call. Static helpers convert between combined "activation|computer" key strings and ILicenseInfo
 * lists.
 */
using System;
using System.Collections.Generic;
using DorveTo;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        /// <summary>
        /// Returns true when the portal key is usable now. requiresActivation tells the caller to
        /// activate again even when the result is true. errorMsg holds the message from the local
        /// check, or the server message if server validation fails.
        /// </summary>
        public bool ValidatePortalLicense(int productID, string publicKey, string productName, string guid, string portalActivationKey, string portalComputerKey, string computerID, out bool requiresActivation, out string errorMsg)
        {
            bool ret = false;
            errorMsg = string.Empty;
            requiresActivation = false;
            bool revalidateOnServer = false;
            try
            {
                // ApplyLicenseProperties runs before the explicit assignments, so any property
                // that both touch keeps the value assigned here.
                QlmLicense license = new QlmLicense(false);
                ApplyLicenseProperties(license);
                license.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                license.Version = DefaultServerKey;
                license.DefineProduct(productID, productName, QLM_HUBSPOT_MAJOR_VERSION, 0, "", guid);
                license.PublicKey = publicKey;
                license.BackwardCompatible = false;
                license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                license.CommunicationEncryptionKey = communicationEncryptionKey;
                license.DefaultWebServiceUrl = DefaultWebServiceUrl;
                license.ReadKeysTryDecryptFirst = true;
                license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                license.PublishAnalytics = false;
                license.ValidateOnServer = true;
                license.ApplicationVersion = GetAssemblyFingerprint();
                ApplySimulatedDate(license);
                // A non-blank computer key is validated in preference to the activation key. The
                // activation key is used only when no computer key has been stored yet.
                bool isComputerKeyEmpty = string.IsNullOrWhiteSpace(portalComputerKey);
                errorMsg = license.ValidateLicenseEx2(isComputerKeyEmpty ? portalActivationKey : portalComputerKey, computerID,
                                          true, true);
                // The status enum is cast to int so that HasAllFlags can test individual bits. The
                // branches below test these bits in a fixed order, and the first match decides the
                // result.
                var status = (int) license.GetStatus();

                // If any one of bits 8, 16, 256 or 128 is set, the key fails at once. No server
                // call is made and requiresActivation stays false.
                if (HasAllFlags(status, 8) ||
                    HasAllFlags(status, 16) ||
                    HasAllFlags(status, 256) ||
                    HasAllFlags(status, 128))
                {
                    ret = false;
                }
                else if (HasAllFlags(status, 4))
                {
                    // Bits 4 and 64 together give a 24-hour grace window measured from ExpiryDate.
                    // For example, an expiry at 10:00 UTC checked at 09:00 UTC the next day gives
                    // 23 hours, so the key is accepted. A future expiry gives a negative span,
                    // which is also accepted. Either way the caller is told to activate again.
                    if (HasAllFlags(status, 64))
                    {
                        if ((DateTime.UtcNow - license.ExpiryDate).TotalHours < 24)
                        {
                            ret = true;
                        }
                        else
                            ret = false;
                        requiresActivation = true;
                    }
                    else
                    {
                        // Bit 4 without bit 64 is accepted locally but is still confirmed on the
                        // server. Bit 512 additionally asks for reactivation.
                        ret = true;
                        revalidateOnServer = true;
                        if (HasAllFlags(status, 512))
                        {
                            requiresActivation = true;
                        }
                    }
                }
                else if (HasAllFlags(status, 32))
                {
                    // Bit 32 rejects the key and asks for activation, without contacting the
                    // server.
                    ret = false;
                    requiresActivation = true;
                }
                else
                {
                    // When none of the earlier bits matched, bit 512 accepts the key but asks for
                    // activation, and bit 2 accepts it pending server confirmation. If neither bit
                    // is set, ret stays false.
                    if (HasAllFlags(status, 512))
                    {
                        ret = true;
                        requiresActivation = true;
                    }
                    else
                    {
                        if (HasAllFlags(status, 2))
                        {
                            ret = true;
                            revalidateOnServer = true;
                        }
                    }
                }

                // The server check can only lower ret to false or set requiresActivation. It never
                // turns a local rejection into success.
                if (revalidateOnServer)
                {
                    ILicenseInfo info = new LicenseInfo();
                    license.ValidateOnServer = true;
                    // The activation key and computer key are both sent as given, whichever one
                    // was used locally. The error code and message are written to class members,
                    // so later calls and other methods can read them.
                    if (license.ValidateLicenseOnServerEx2(string.Empty, portalActivationKey, portalComputerKey,
                        computerID, Environment.MachineName, false,
                        ref info, out lastServerError, out lastServerErrorMessage) == false)
                    {
                        // A computer key mismatch, or a key that is not activated on the server,
                        // is treated as needing activation rather than as a plain failure.
                        if (lastServerError == EServerErrorCode.License_ComputerKeyMismatch ||
                            lastServerError == EServerErrorCode.License_NotActivatedOnServer)
                        {
                            requiresActivation = true;
                        }
                        errorMsg = lastServerErrorMessage;
                        ret = false;
                    }

                    // On a clean server reply, a new expiry date, new features, or a floating seat
                    // count other than -1 marks the license as changed on the server. The caller
                    // must then reactivate to pick up the change.
                    if (lastServerError == EServerErrorCode.NoError && !requiresActivation)
                    {
                        requiresActivation = info.NewExpiryDate != DateTime.MinValue || !string.IsNullOrWhiteSpace(info.NewFeatures) ||
                                             info.NewFloatingSeats != -1;
                    }
                }
            }
            catch 
            {
                
            }
            // The empty catch swallows every exception, so a failure at any step returns ret as it
            // stood at that point.
            return ret;
        }

        /// <summary>
        /// Activates the portal license for this computer and fills licenseInfo from the server
        /// reply. It returns true only when ParseResults accepts that reply, and any exception
        /// yields false.
        /// </summary>
        public bool ActivatePortalLicense(string portalLicenseKey, string computerID, string computerName, 
            ref ILicenseInfo licenseInfo)
        {
            bool ret = false;
            try
            {
                QlmLicense license = new QlmLicense(false);
                ApplyLicenseProperties(license);
                license.Version = DefaultServerKey;
                // Logs the proxy settings that ApplyLicenseProperties left on the license, so
                // connection problems can be traced. The log call runs before the product is
                // defined.
                QlmLicense.LogEvent((int)System.Diagnostics.EventLogEntryType.Information, 45, "LicenseCheck",
                    $"ActivatePortalLicense: Connection Parameters. UseProxy: {license.UseProxyServer}, UseProxyHost: {license.UseProxyHost}, ProxyHost: {license.ProxyHost}");
                license.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                // The product ID, name, GUID and public key are fixed here. ReleasePortalLicense
                // uses the same values, so a key activated here can be released there.
                license.DefineProduct(11, "Quick License Manager Portal", QLM_HUBSPOT_MAJOR_VERSION, 0, "", "{3550514e-4d4e-4c49-8c75-000b8387ee3d}");
                license.PublicKey = "jRznsKU1id8pvQ==";
                license.BackwardCompatible = false;
                license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                license.CommunicationEncryptionKey = communicationEncryptionKey;
                license.DefaultWebServiceUrl = "https://license-server.example/QlmLicenseServerNetCore/api/v1/QlmApi";
                license.ReadKeysTryDecryptFirst = true;
                license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                license.PublishAnalytics = false;
                license.ApplicationVersion = GetAssemblyFingerprint();
                ApplySimulatedDate(license);
                string licInfo = string.Empty;
                // The activation request reports whether the machine is a virtual or a physical
                // computer, as detected by QlmHardware.
                var eComputerType = new QlmHardware().RunningOnVM() ? EComputerType.Virtual : EComputerType.Physical;
                license.ActivateLicenseForUserEx3(string.Empty, portalLicenseKey,
                 string.Empty, computerID, computerName, license.Version,
                  string.Empty, string.Empty, eComputerType, true, false, out licInfo);

                string errorMsg = string.Empty;
                // ParseResults reads the reply string into the caller's licenseInfo through ref.
                // The error text it produces is kept in a local and is not returned to the caller.
                if (license.ParseResults(licInfo, ref licenseInfo, ref errorMsg))
                {
                    ret = true;
                }
            }
            catch 
            {
                
            }

            return ret;
        }

        /// <summary>
        /// Activates an extension product whose ID, version, and public key come from the caller.
        /// On success it returns the computer key issued by the server. errorMsg receives whatever
        /// ParseResults reports.
        /// </summary>
        public bool ActivateExtensionLicense(string licenseKey, int productID, int majorVersion, int minorVersion, string publicKey, string computerID, string computerName, out string computerKey, out string errorMsg)
        {
            bool ret = false;

            errorMsg = string.Empty;
            computerKey = string.Empty;
            try
            {
                QlmLicense license = new QlmLicense(false);
                ApplyLicenseProperties(license);
                license.Version = DefaultServerKey;
                QlmLicense.LogEvent((int)System.Diagnostics.EventLogEntryType.Information, 45, ClassName,
                    $"ActivateExtensionLicense: Connection Parameters. UseProxy: {license.UseProxyServer}, UseProxyHost: {license.UseProxyHost}, ProxyHost: {license.ProxyHost}");
                license.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                // Only the ID and version numbers identify the extension here. The name is a fixed
                // placeholder and the GUID is left empty.
                license.DefineProduct(productID, "Not Null", majorVersion, minorVersion, "", "");
                license.PublicKey = publicKey;
                license.BackwardCompatible = false;
                license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                license.CommunicationEncryptionKey = communicationEncryptionKey;
                license.DefaultWebServiceUrl = DefaultWebServiceUrl;
                license.ReadKeysTryDecryptFirst = true;
                license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                license.PublishAnalytics = false;
                ApplySimulatedDate(license);

                string licString = string.Empty;

                QlmHardware hardware = new QlmHardware();
                var eComputerType = hardware.RunningOnVM() ? EComputerType.Virtual : EComputerType.Physical;
                license.ActivateLicenseForUserEx3(string.Empty, licenseKey, string.Empty, computerID, computerName,
                    license.Version,
                    string.Empty, string.Empty, eComputerType, true, false, out licString);

                ILicenseInfo licenseInfo1 = new LicenseInfo();
                // The computer key is copied out only when the reply parses successfully.
                // Otherwise computerKey stays empty.
                if (license.ParseResults(licString, ref licenseInfo1, ref errorMsg))
                {
                    computerKey = licenseInfo1.ComputerKey;
                    ret = true;
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Validates an extension key and, when needed, reactivates it in the same call. It returns
        /// the outcome in licenseInfo and hands back the configured QlmLicense through _license so
        /// the caller can inspect it further. _license stays null only if the early empty-key
        /// return is taken.
        /// </summary>
        public bool ValidateExtensionLicense(string activationKey, string computerKey, string computerID, int productID, int majorVersion, int minorVersion, string publicKey,
            out ILicenseInfo licenseInfo, out QlmLicense _license)
        {
            // Unlike the portal methods, ret starts as true. A status with none of the tested bits
            // set therefore counts as valid without any server call.
            bool ret = true;
            string errMessage = string.Empty;
            licenseInfo = new LicenseInfo();
            _license = null;
            bool requiresActivation = false;
            bool requiresServerValidation = false;
            // When both keys are missing, the method stops with an error message and never
            // contacts the license library.
            if (string.IsNullOrEmpty(activationKey) == true && string.IsNullOrEmpty(computerKey) == true)
            {
                licenseInfo.ErrorMessage = $"No license key was specified for the QLM Extension ({productID}:{majorVersion}{minorVersion})";
                return false;
            }
            else
            {
                licenseInfo.ActivationKey = activationKey;
                licenseInfo.ComputerKey = computerKey;
            }
            requiresActivation = false;
            requiresServerValidation = false;
            try
            {
                _license = new QlmLicense(false);
                _license.Version = DefaultServerKey;
                ApplyLicenseProperties(_license);
                QlmLicense.LogEvent((int)System.Diagnostics.EventLogEntryType.Information, 85, "LicenseCheck",
                    $"ValidateExtensionLicense: Connection Parameters. UseProxy: {_license.UseProxyServer}, UseProxyHost: {_license.UseProxyHost}, ProxyHost: {_license.ProxyHost}");
                _license.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                _license.DefineProduct(productID, "QLM Extension", majorVersion, minorVersion, "", "");
                _license.PublicKey = publicKey;
                _license.BackwardCompatible = false;
                _license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                _license.CommunicationEncryptionKey = communicationEncryptionKey;
                _license.DefaultWebServiceUrl = "https://license-server.example/QlmLicenseServerNetCore/api/v1/QlmApi";
                _license.ReadKeysTryDecryptFirst = true;
                _license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                _license.PublishAnalytics = false;
                _license.ValidateOnServer = true;
                _license.MaxServerSideValidationFrequency = 720;

                string licenseString = string.Empty;
                QlmHardware hardware = new QlmHardware();
                var eComputerType = hardware.RunningOnVM() ? EComputerType.Virtual : EComputerType.Physical;

                string licenseKey = computerKey;
                //the computerkey could be empty for the first time upgrader users that install a new product with an existing activationkey
                if (string.IsNullOrEmpty(licenseKey))
                    licenseKey = activationKey;
                errMessage = _license.ValidateLicenseEx2(licenseKey, computerID, true, true);
                // The status, expiry date, duration, and local error message are copied into
                // licenseInfo before any decision is made. The caller can then see the local
                // result even if later steps change ret.
                var status = (int)_license.GetStatus();
                licenseInfo.LicenseStatus = status;
                licenseInfo.ExpiryDate = _license.ExpiryDate;
                licenseInfo.Duration = _license.Duration;
                licenseInfo.ErrorMessage = errMessage;

                // Bit 512 is tested once here and reused in two branches below.
                bool isRoamingReached = HasAllFlags(status, 512);

                // Any one of these four bits fails the key. No server validation or reactivation
                // follows.
                if (HasAllFlags(status, 8) ||
                    HasAllFlags(status, 16) ||
                    HasAllFlags(status, 256) ||
                    HasAllFlags(status, 128))
                {
                    ret = false;
                }
                else
                {
                    if (HasAllFlags(status, 4))
                    {
                        if (HasAllFlags(status, 64))
                        {
                            // This applies the same 24-hour grace check as the portal path, using
                            // the local ExpiryDate. For example, an expiry 30 hours ago gives 30,
                            // which is not under 24, so ret becomes false, but reactivation is
                            // still attempted.
                            if ((DateTime.UtcNow - _license.ExpiryDate).TotalHours < 24)
                            {
                                ret = true;
                            }
                            else
                                ret = false;

                            requiresActivation = true;
                        }
                        else
                        {
                            // ret stays true on this branch. Only the follow-up step, reactivation
                            // or server validation, can change it.
                            if (isRoamingReached == true)
                                requiresActivation = true;
                            else
                                requiresServerValidation = true;
                        }
                    }
                    else
                    {
                        // Bit 32 fails the key but schedules both a server check and a
                        // reactivation. The reactivation result can then turn ret back to true.
                        if (HasAllFlags(status, 32))
                        {
                            ret = false;
                            requiresServerValidation = true;
                            requiresActivation = true;
                        }
                        else
                        {
                            if (isRoamingReached == true)
                            {
                                ret = false;
                                requiresActivation = true;
                            }
                            else
                            {
                                // Bit 2 schedules a server check. If neither bit 512 nor bit 2 is
                                // set, nothing else happens and ret remains true.
                                if (HasAllFlags(status, 2))
                                {
                                    requiresServerValidation = true;
                                }
                            }
                        }
                    }
                }

                if (requiresServerValidation == true)
                {
                    ILicenseInfo info = new LicenseInfo();
                    if (_license.ValidateLicenseOnServerEx2(string.Empty, activationKey,
                        computerKey, computerID, Environment.MachineName, false,
                        ref info, out lastServerError, out lastServerErrorMessage) == false)
                    {
                        // Only a computer key mismatch leads to reactivation here. A failure to be
                        // activated on the server just fails the validation.
                        if (lastServerError == EServerErrorCode.License_ComputerKeyMismatch)
                        {
                            requiresActivation = true;
                        }

                        licenseInfo.ServerErrorCode = lastServerError;
                        licenseInfo.ErrorMessage = lastServerErrorMessage;
                        errMessage = lastServerErrorMessage;
                        ret = false;
                    }

                    if (lastServerError == EServerErrorCode.NoError)
                    {
                        // The |= keeps any activation request already set by the local checks.
                        // Newer server-side data then adds to it rather than replacing it.
                        requiresActivation |= info.NewExpiryDate != DateTime.MinValue || !string.IsNullOrEmpty(info.NewFeatures) ||
                                            info.NewFloatingSeats != -1;
                    }
                }

                // Reactivation always uses the activation key, not the computer key. Its parsed
                // reply overwrites licenseInfo fields and replaces ret with the parse result, so
                // an earlier server failure can still end as success.
                if (requiresActivation == true)
                {
                    _license.ReactivateLicense(string.Empty, activationKey, computerID,  out licenseString);
                    ret = _license.ParseResults(licenseString, ref licenseInfo, ref lastServerErrorMessage);
                    // An expired reply gets the same 24-hour grace, this time measured from the
                    // expiry date returned by the server.
                    if (licenseInfo.ServerErrorCode == EServerErrorCode.License_Expired)
                    {
                        if ((DateTime.UtcNow - licenseInfo.ExpiryDate).TotalHours < 24)
                        {
                            ret = true;
                        }
                        else
                            ret = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, exceptions here are logged with the message. The
                // method then returns ret as it stood when the exception was thrown.
                QlmLicense.LogEvent((int)System.Diagnostics.EventLogEntryType.Error, 90, "LicenseCheck",
                    $"ValidateExtensionLicense failed. Error: {ex.Message}");
            }

            return ret;
        }
        
        /// <summary>
        /// Releases the portal license held by computerID on the server so it can be activated
        /// elsewhere. It returns true when ParseResults accepts the reply, and errorMsg carries the
        /// message from ParseResults.
        /// </summary>
        public bool ReleasePortalLicense(string portalLicenseKey, string computerID, out string errorMsg, out ILicenseInfo licenseInfo)
        {
            bool ret = false;
            errorMsg = string.Empty;
            computerKey = string.Empty;
            licenseInfo = null;
            try
            {
                QlmLicense license = new QlmLicense(false);
                ApplyLicenseProperties(license);
                license.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                license.Version = DefaultServerKey;
                // The product identity and public key must match those used in
                // ActivatePortalLicense for the release to refer to the same license.
                license.DefineProduct(11, "Quick License Manager Portal", QLM_HUBSPOT_MAJOR_VERSION, 0, "", "{3550514e-4d4e-4c49-8c75-000b8387ee3d}");
                license.PublicKey = "jRznsKU1id8pvQ==";
                license.BackwardCompatible = false;
                license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                license.CommunicationEncryptionKey = communicationEncryptionKey;
                license.DefaultWebServiceUrl = "https://license-server.example/QlmLicenseServerNetCore/api/v1/QlmApi";
                license.ReadKeysTryDecryptFirst = true;
                license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                license.PublishAnalytics = false;
                license.ApplicationVersion = GetAssemblyFingerprint();
                string licInfo = string.Empty;
                license.ReleaseLicense(string.Empty, portalLicenseKey,
                computerID, out licInfo);

                // licenseInfo stays null if an exception occurs before this line. Callers must
                // check for null as well as the return value.
                licenseInfo = new LicenseInfo();
                if (license.ParseResults(licInfo, ref licenseInfo, ref errorMsg))
                {
                    ret = true;
                }
            }
            catch 
            {
                
            }
            return ret;
        }

        /// <summary>
        /// Works like ReleasePortalLicense but targets product 12, which has its own GUID and
        /// public key. A key from the other product will not match here.
        /// </summary>
        public bool ReleasePortalCAL(string portalCAL, string computerID, out string errorMsg, out ILicenseInfo licenseInfo)
        {
            bool ret = false;
            errorMsg = string.Empty;
            computerKey = string.Empty;
            licenseInfo = null;
            try
            {
                QlmLicense license = new QlmLicense(false);
                ApplyLicenseProperties(license);
                license.LicenseEngineLibrary = ELicenseEngineLibrary.DotNet;
                license.Version = DefaultServerKey;
                license.DefineProduct(12, "Quick License Manager Portal CALs", QLM_HUBSPOT_MAJOR_VERSION, 0, "", "{a7b13813-d223-48e8-8985-02b6516180ab}");
                license.PublicKey = "N1GqsVILoVNCBA==";
                license.BackwardCompatible = false;
                license.StoreKeysLocation = EStoreKeysTo.EFileCommonData;
                license.CommunicationEncryptionKey = communicationEncryptionKey;
                license.DefaultWebServiceUrl = "https://license-server.example/QlmLicenseServerNetCore/api/v1/QlmApi";
                license.ReadKeysTryDecryptFirst = true;
                license.EncryptionAlgorithm = QlmEncryptionAlgorigthm.None;
                license.PublishAnalytics = false;
                license.ApplicationVersion = GetAssemblyFingerprint();
                string licInfo = string.Empty;
                license.ReleaseLicense(string.Empty, portalCAL,
                computerID, out licInfo);
                licenseInfo = new LicenseInfo();
                if (license.ParseResults(licInfo, ref licenseInfo, ref errorMsg))
                {
                    ret = true;
                }
            }
            catch 
            {
                
            }

            return ret;
        }

        /// <summary>
        /// Splits a stored portal key into its activation key and computer key. With no combined
        /// marker, the trimmed input is returned as both keys.
        /// </summary>
        public static void ExtractPortalLicenses(string portalLicenseKey, out string activationKey, out string computerKey)
        {
            activationKey = string.Empty;
            // Throws if portalLicenseKey is null, because Contains is called on it before
            // any check.
            computerKey = QlmLicense.TrimAndMakeV3IfRequired(portalLicenseKey);

            char[] splitter = new char[] { '|' };
            // Only keys that contain this fixed marker are treated as combined. Any other key
            // containing '|' is still handled as a single key.
            bool isCombinedKey = portalLicenseKey.Contains("QR*LZ");

            if (isCombinedKey)
            {
                // For example, "A|B" gives activation key A and computer key B. If a combined key
                // has only one part, the activation key stays empty and the computer key keeps the
                // trimmed whole input.
                string[] activationInfo = portalLicenseKey.Split(splitter);
                if (activationInfo != null && activationInfo.Length > 1)
                {
                    activationKey = QlmLicense.TrimAndMakeV3IfRequired(activationInfo[0]);
                    computerKey = QlmLicense.TrimAndMakeV3IfRequired(activationInfo[1]);
                    if (activationInfo.Length > 2)
                    {
                        // A third part is used only when the second part is blank. For example,
                        // "A||C" gives computer key C, while in "A|B|C" the C is ignored.
                        if (string.IsNullOrWhiteSpace(computerKey))
                        {
                            computerKey = QlmLicense.TrimAndMakeV3IfRequired(activationInfo[2]);
                        }
                    }
                }
            }
            else
            {
                activationKey = computerKey;
            }
        }

        /// <summary>
        /// COnverts a CSV string of portal user licenses to their activationKey and computerKey pairs
        /// </summary>
        /// <param name="portalLicenseKeys"></param>
        /// <returns></returns>
        public static List<ILicenseInfo> ConvertPortalUserLicensesFromCsvToList(string portalLicenseKeys)
        {
            // A null input throws from Split. An empty string, or one made only of separators,
            // returns an empty list.
            List<ILicenseInfo> portalLicensesList = new List<ILicenseInfo>();

            char[] arraySplitter = new char[2] { ',', ';' };
            // Both ',' and ';' separate entries, and empty entries are dropped. For example,
            // "A1|C1;A2|C2;" yields two entries and no blank third one.
            string[] portalLicenses = portalLicenseKeys.Split(arraySplitter, StringSplitOptions.RemoveEmptyEntries);
            foreach (string portalLicenseString in portalLicenses)
            {
                ExtractPortalLicenses(portalLicenseString, out string activationKey, out string computerKey);
                ILicenseInfo licInfo = new LicenseInfo();
                licInfo.ActivationKey = activationKey;
                licInfo.ComputerKey = computerKey;
                portalLicensesList.Add(licInfo);
            }
            return portalLicensesList;
        }

        /// <summary>
        /// COnverts a list of portal user license info (activation keys and computer keys) to a CSV string
        /// </summary>
        /// <param name="licenseInfoList"></param>
        /// <param name="skipInvalidLicenses"></param>
        /// <returns></returns>
        public static string ConvertPortalUserLicensesFromListToCsv(List<ILicenseInfo> licenseInfoList, bool skipInvalidLicenses)
        {
            // This is the reverse of ConvertPortalUserLicensesFromCsvToList. An empty list gives
            // an empty string, and entries whose Status is Error are dropped only when
            // skipInvalidLicenses is true.
            string portalLicense = string.Empty;
            foreach (ILicenseInfo licenseInfo in licenseInfoList)
            {
                if (skipInvalidLicenses && licenseInfo.Status == ReturnStatus.Error)
                {
                    continue;
                }

                // Each entry is written as "activation|computer;", so the result always ends with
                // ';'. For example, two entries give "A1|C1;A2|C2;", which the CSV parser reads
                // back without a blank entry.
                portalLicense += $"{licenseInfo.ActivationKey}|{licenseInfo.ComputerKey};";
            }
            return portalLicense;
        }
    }
}
