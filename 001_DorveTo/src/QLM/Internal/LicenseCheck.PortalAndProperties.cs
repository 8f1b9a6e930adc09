/*
 * Validates license keys and reads licensed product properties by setting up fresh
 * DorveTo.QlmLicense objects. Each object takes the proxy settings of the instance's own license
 * field and then calls the license server. ReadRegistryValue keeps its result in the static
 * cachedRegistryValue, so only the first call that finds a non-blank value or default reads the
 * registry. ValidatePortalLicense can try a second product definition when the first one fails.
 * GetIntProductProperty is built on GetProductProperty. Failures are swallowed, and callers get
 * false, null or a default instead of an exception.
 */
using System;
using Microsoft.Win32;
using DorveTo;

namespace QLM.Internal
{
    public partial class LicenseCheck
    {
        private static string ReadRegistryValue(string defaultValue, out string errorMsg)
        {
            errorMsg = string.Empty;

            // A cache holding only whitespace counts as empty. So if an earlier call cached a
            // blank default, the registry is read again on the next call.
            if (!string.IsNullOrWhiteSpace(cachedRegistryValue))
            {
                return cachedRegistryValue;
            }

            string hash = string.Empty;
            string subkey = StringTable.GetErrorMessage(10207);

            // Off Windows the default is returned without being cached, and errorMsg stays empty.
            if (!QlmProductInfo.IsWindows())
            {
                return defaultValue;
            }

            try
            {
                // The current-user hive is checked first. The local-machine hive below is read
                // only when this one gives no non-blank value.
                RegistryKey regkey = Registry.CurrentUser.OpenSubKey(subkey);

                if (regkey != null)
                {
                    object value = regkey.GetValue(StringTable.GetErrorMessage(10149));

                    if (value != null)
                    {
                        hash = value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exception text is appended, so a failure in both hives leaves both messages in
                // errorMsg.
                errorMsg = string.Concat(errorMsg, string.Format(StringTable.GetErrorMessage(10071), ex.ToString()));
            }

            if (string.IsNullOrWhiteSpace(hash))
            {
                try
                {
                    RegistryKey regkey = Registry.LocalMachine.OpenSubKey(subkey);

                    if (regkey != null)
                    {
                        object value = regkey.GetValue(StringTable.GetErrorMessage(10149));

                        if (value != null)
                        {
                            hash = value.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = string.Concat(errorMsg, string.Format(StringTable.GetErrorMessage(10071), ex.ToString()));
                }
            }

            // Whatever is cached here, registry value or default, is returned by every later call
            // without touching the registry, as long as it is not blank.
            if (string.IsNullOrWhiteSpace(hash))
            {
                cachedRegistryValue = defaultValue;
            }
            else
            {
                cachedRegistryValue = hash;
            }
            return cachedRegistryValue;
        }

        private bool IsKnownKeyPair(string activationKey, string computerKey)
        {
            try
            {
                // If activationKey is null, Replace throws, the catch below swallows it, and the
                // method returns false.
                activationKey = activationKey.Replace(StringTable.GetErrorMessage(9500), "");

                if (!string.IsNullOrWhiteSpace(computerKey))
                {
                    computerKey = computerKey.Replace(StringTable.GetErrorMessage(9500), "");
                }

                // Comparison ignores case, and a match on either key alone is enough. An empty
                // table or two blank keys give false.
                foreach (string key in EncodedLookupTable)
                {
                    // Is activation Key OK ?
                    if (!string.IsNullOrWhiteSpace(activationKey) && 0 == string.Compare(key, activationKey, true)) // true = ignore case
                    {
                        return true;
                    }

                    // Is computer Key OK ?
                    if (!string.IsNullOrWhiteSpace(computerKey) && 0 == string.Compare(key, computerKey, true)) // true = ignore case
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Reads the instance field license, not the caller's local variable of the same name. This
        /// is how the locally built objects in the methods below get the configured proxy settings.
        /// </summary>
        private void ApplyLicenseProperties(DorveTo.QlmLicense target)
        {
            target.ProxyDomain = license.ProxyDomain;
            target.ProxyHost = license.ProxyHost;
            target.ProxyPassword = license.ProxyPassword;
            target.ProxyPort = license.ProxyPort;
            target.ProxyUser = license.ProxyUser;
            target.UseProxyServer = license.UseProxyServer;
            target.UseProxyHost = license.UseProxyHost;
        }

        public bool ValidateAffiliatesPortalLicense(string portalLicenseKey, out string errorMsg)
        {
            errorMsg = string.Empty;

            bool ok = false;
            try
            {
                // This local shadows the license field inside this method. ApplyLicenseProperties
                // still reads the field.
                DorveTo.QlmLicense license = new DorveTo.QlmLicense(false);

                ApplyLicenseProperties(license);

                license.LicenseEngineLibrary = DorveTo.ELicenseEngineLibrary.DotNet;
                license.Version = DefaultServerKey;
                license.DefineProduct(10, StringTable.GetErrorMessage(9391), QLM_HUBSPOT_MAJOR_VERSION, 0, "", StringTable.GetErrorMessage(9334));
                license.PublicKey = StringTable.GetErrorMessage(7154);
                license.BackwardCompatible = false;
                license.StoreKeysLocation = DorveTo.EStoreKeysTo.EFileCommonData;
                license.CommunicationEncryptionKey = communicationEncryptionKey;
                license.DefaultWebServiceUrl = StringTable.GetErrorMessage(7059);
                license.ReadKeysTryDecryptFirst = true;
                license.EncryptionAlgorithm = DorveTo.QlmEncryptionAlgorigthm.None;
                license.PublishAnalytics = false;
                license.ApplicationVersion = GetAssemblyFingerprint();

                // Validate the affiliate portal license
                errorMsg = license.ValidateLicenseEx2(portalLicenseKey, GetComputerID(), true, true);

                int keytype = (int)license.LicenseStatus;

                // The order of checks sets precedence. If HasAllFlags is true for 8, 16, 32, 128
                // or 256, the result is rejected even when 4, 512 or 2 would also pass. For
                // example, a status with both 2 and 8 gives false.
                if (HasAllFlags(keytype, 8)
                    || HasAllFlags(keytype, 16)
                    || HasAllFlags(keytype, 32)
                    || HasAllFlags(keytype, 256)
                    || HasAllFlags(keytype, 128))
                {
                    ok = false;
                }
                else if (HasAllFlags(keytype, 4))
                {
                    // With 4 present, 64 decides the result: 4 alone gives true, 4 together with
                    // 64 gives false.
                    if (HasAllFlags(keytype, 64))
                    {
                        ok = false;
                    }
                    else
                    {
                        ok = true; // Success
                    }
                }
                else if (HasAllFlags(keytype, 512))
                {
                    ok = true; // Success
                }
                else if (HasAllFlags(keytype, 2))
                {
                    ok = true; // Success
                }
            }
            catch
            {
            }
            return ok;
        }

        public bool ValidatePortalLicense(
            string portalActivationKey,
            string portalComputerKey,
            string computerID,
            bool allowOlderRelease,
            out bool requiresActivation,
            out string errorMsg)
        {
            // The out values of this first attempt stay in place when the fallback is not allowed
            // or also fails. The caller then sees the first attempt's requiresActivation and
            // errorMsg.
            if (!ValidatePortalLicense(
                                11,
                                StringTable.GetErrorMessage(6699),
                                StringTable.GetErrorMessage(6655),
                                StringTable.GetErrorMessage(6557),
                                portalActivationKey,  // Clé d'activation
                                portalComputerKey, // Clé machine
                                computerID,
                                out requiresActivation,
                                out errorMsg))
            {
                if (allowOlderRelease)
                {
                    bool requiresActivation1;
                    string errorMsg1;
                    requiresActivation1 = false;
                    errorMsg1 = string.Empty;

                    // The fallback validates the same keys against product 10. Its results go into
                    // separate locals so that a failed fallback cannot overwrite the first
                    // attempt's outputs.
                    if (ValidatePortalLicense(
                    10,
                    StringTable.GetErrorMessage(6580),
                    StringTable.GetErrorMessage(6565),
                    StringTable.GetErrorMessage(6525),
                    portalActivationKey,  // Clé d'activation
                    portalComputerKey, // Clé machine
                    computerID,
                    out requiresActivation1,
                    out errorMsg1))
                    {
                        // The fallback's outputs replace the first attempt's outputs only when the
                        // fallback succeeds.
                        requiresActivation = requiresActivation1;
                        errorMsg = errorMsg1;
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        public DorveTo.IQlmProductProperty GetProductProperty(
                    string activationKey,
                    string category,
                    string property
        )
        {
            DorveTo.IQlmProductProperty productProperty = null;

            // A null or blank key returns null without building a license object or calling the
            // server.
            if (!string.IsNullOrWhiteSpace(activationKey))
            {
                try
                {
                    DorveTo.QlmLicense license = new DorveTo.QlmLicense(false);

                    ApplyLicenseProperties(license);

                    license.LicenseEngineLibrary = DorveTo.ELicenseEngineLibrary.DotNet;
                    license.Version = DefaultServerKey;
                    license.CommunicationEncryptionKey = communicationEncryptionKey;
                    license.DefaultWebServiceUrl = StringTable.GetErrorMessage(7986);

                    string errorMsg;

                    // The error message from the server is discarded. An empty result and a thrown
                    // exception both end with a null return.
                    string licenseData = license.GetProductProperties(string.Empty, activationKey, out errorMsg);

                    if (!string.IsNullOrWhiteSpace(licenseData))
                    {
                        DorveTo.QlmProductProperties openSectionProductProperties = new DorveTo.QlmProductProperties();

                        openSectionProductProperties.Deserialize(licenseData);

                        // The result is null when the deserialized data has no matching category
                        // and property.
                        productProperty = openSectionProductProperties.GetProperty(category, property);
                    }
                }
                catch
                {
                }
            }
            return productProperty;
        }

        public int GetIntProductProperty(
            string activationKey,
            string category,
            string property,
            int defaultValue
            )
        {
            int count;

            DorveTo.IQlmProductProperty productProperty1 = GetProductProperty(
                        activationKey,
                        category,
                        property
            );

            // If GetProductProperty returns null for any reason, such as a blank key, a server
            // failure or a missing property, the result is defaultValue.
            if (productProperty1 != null)
            {
                try
                {
                    // If the cast to int throws, for example because the stored value is not an
                    // int, the catch returns defaultValue instead of failing.
                    count = (int)productProperty1.Value;
                }
                catch
                {
                    count = defaultValue;
                }
            }
            else
            {
                count = defaultValue;
            }
            return count;
        }

    }
}
