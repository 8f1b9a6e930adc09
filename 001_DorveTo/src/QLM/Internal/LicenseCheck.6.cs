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

            // The first non-blank result is cached for later calls, so the registry is read at
            // most once per process after that; a blank cache is read again.
            if (!StringEmptyChecker.IsNullOrWhiteSpace(cachedRegistryValue))
            {
                return cachedRegistryValue;
            }

            string hash = string.Empty;
            string subkey = StringTable.GetErrorMessage(10207);

            // When this check fails, the default is returned without being cached, so later calls
            // try again.
            if (!SelfHolder451.jon())
            {
                return defaultValue;
            }

            try
            {
                RegistryKey regkey = Registry.CurrentUser.OpenSubKey(subkey);

                if (regkey != null)
                {
                    object value = regkey.GetValue(StringTable.GetErrorMessage(10149));

                    if (value != null)
                    {
                        hash = CommandTextBuilder.icm(value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from both hives are appended to errorMsg rather than thrown, so the
                // caller still gets the default plus the messages.
                errorMsg = MessageAppender.iec(errorMsg, MessageFormatter.hyi(StringTable.GetErrorMessage(10071), ExceptionFormatter.ibq(ex)));
            }

            // LocalMachine is read only when CurrentUser gave nothing usable, so a per-user value
            // takes priority over the machine-wide one.
            if (StringEmptyChecker.IsNullOrWhiteSpace(hash))
            {
                try
                {
                    RegistryKey regkey = Registry.LocalMachine.OpenSubKey(subkey);

                    if (regkey != null)
                    {
                        object value = regkey.GetValue(StringTable.GetErrorMessage(10149));

                        if (value != null)
                        {
                            hash = CommandTextBuilder.icm(value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = MessageAppender.iec(errorMsg, MessageFormatter.hyi(StringTable.GetErrorMessage(10071), ExceptionFormatter.ibq(ex)));
                }
            }

            // A blank result caches defaultValue, so every later call returns that default even if
            // the registry value is written later.
            if (StringEmptyChecker.IsNullOrWhiteSpace(hash))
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
                // Both keys are normalised the same way before comparison; the computer key only
                // when present, so a missing one is never matched.
                activationKey = SelfHolder359.jhl(activationKey, StringTable.GetErrorMessage(9500), "");

                if (!StringEmptyChecker.IsNullOrWhiteSpace(computerKey))
                {
                    computerKey = SelfHolder359.jhl(computerKey, StringTable.GetErrorMessage(9500), "");
                }

                foreach (string key in EncodedLookupTable)
                {
                    // Is activation Key OK ?
                    if (!StringEmptyChecker.IsNullOrWhiteSpace(activationKey) && 0 == string.Compare(key, activationKey, true)) // true = ignore case
                    {
                        return true;
                    }

                    // Is computer Key OK ?
                    if (!StringEmptyChecker.IsNullOrWhiteSpace(computerKey) && 0 == string.Compare(key, computerKey, true)) // true = ignore case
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

        private void ApplyLicenseProperties(DorveTo.QlmLicense target)
        {
            // Copies each property read from the license field onto target, one setter per
            // property.
            SingletonHolder018.kbn(target, SingletonHolder109.kio(license));
            SingletonHolder023.kbx(target, SingletonHolder110.kiq(license));
            SingletonHolder020.kbr(target, SingletonHolder111.kis(license));
            SingletonHolder026.kcd(target, SingletonHolder112.kiu(license));
            SingletonHolder016.kbj(target, SingletonHolder113.kiw(license));
            SingletonHolder044.kdn(target, SingletonHolder114.kiy(license));
            SingletonHolder045.kdp(target, SingletonHolder115.kja(license));
        }

        public bool ValidateAffiliatesPortalLicense(string portalLicenseKey, out string errorMsg)
        {
            errorMsg = string.Empty;

            bool ok = false;
            try
            {
                DorveTo.QlmLicense license = SelfHolder577.jyf(false);

                SingletonHolder116.kjc(this, license);

                SelfHolder578.jyh(license, DorveTo.ELicenseEngineLibrary.DotNet);
                SelfHolder580.jyl(license, DefaultServerKey);
                SelfHolder581.jyn(license, 10, StringTable.GetErrorMessage(9391), QLM_HUBSPOT_MAJOR_VERSION, 0, "", StringTable.GetErrorMessage(9334));
                SelfHolder583.jyr(license, StringTable.GetErrorMessage(7154));
                SelfHolder579.jyj(license, false);
                SelfHolder587.jyz(license, DorveTo.EStoreKeysTo.EFileCommonData);
                SelfHolder596.jzr(license, communicationEncryptionKey);
                SingletonHolder010.kax(license, StringTable.GetErrorMessage(7059));
                SelfHolder598.jzv(license, true);
                SelfHolder590.jzf(license, DorveTo.QlmEncryptionAlgorigthm.None);
                SingletonHolder001.kaf(license, false);
                SelfHolder570.jxr(license, SingletonHolder007.kar(this));

                // Validate the affiliate portal license
                errorMsg = SingletonHolder117.kje(license, portalLicenseKey, SelfHolder582.jyp(), true, true);

                int keytype = (int)SelfHolder193.iur(license);

                // Any of flags 8, 16, 32, 256 or 128 rejects the key, whatever else is set, so
                // this check has to come before the accepting branches.
                if (SingletonHolder091.khe(this, keytype, 8)
                    || SingletonHolder091.khe(this, keytype, 16)
                    || SingletonHolder091.khe(this, keytype, 32)
                    || SingletonHolder091.khe(this, keytype, 256)
                    || SingletonHolder091.khe(this, keytype, 128))
                {
                    ok = false;
                }
                else if (SingletonHolder091.khe(this, keytype, 4))
                {
                    // Flag 4 accepts only when flag 64 is not also set.
                    if (SingletonHolder091.khe(this, keytype, 64))
                    {
                        ok = false;
                    }
                    else
                    {
                        ok = true; // Success
                    }
                }
                else if (SingletonHolder091.khe(this, keytype, 512))
                {
                    // Flags 512 and 2 accept on their own; a keytype with none of the listed flags
                    // leaves ok false.
                    ok = true; // Success
                }
                else if (SingletonHolder091.khe(this, keytype, 2))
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
            // Tries the current release (major version 11) first; only when that fails and
            // allowOlderRelease is set is release 10 tried with its own settings.
            if (!SingletonHolder118.kjg(this,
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
                    // Separate locals keep a failed second attempt from overwriting the first
                    // attempt's requiresActivation and errorMsg, which are what the caller sees
                    // when both fail.
                    bool requiresActivation1;
                    string errorMsg1;
                    requiresActivation1 = false;
                    errorMsg1 = string.Empty;

                    if (SingletonHolder118.kjg(this,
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
                        // Only a successful fallback replaces the first attempt's outputs.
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

            // A blank activation key skips the server call and returns null.
            if (!StringEmptyChecker.IsNullOrWhiteSpace(activationKey))
            {
                try
                {
                    DorveTo.QlmLicense license = SelfHolder577.jyf(false);

                    SingletonHolder116.kjc(this, license);

                    SelfHolder578.jyh(license, DorveTo.ELicenseEngineLibrary.DotNet);
                    SelfHolder580.jyl(license, DefaultServerKey);
                    SelfHolder596.jzr(license, communicationEncryptionKey);
                    SingletonHolder010.kax(license, StringTable.GetErrorMessage(7986));

                    string errorMsg;

                    // Only non-blank license data is parsed; blank data or any exception gives
                    // null.
                    string licenseData = SingletonHolder119.kji(license, string.Empty, activationKey, out errorMsg);

                    if (!StringEmptyChecker.IsNullOrWhiteSpace(licenseData))
                    {
                        DorveTo.QlmProductProperties openSectionProductProperties = SingletonHolder120.kjk();

                        SingletonHolder121.kjm(openSectionProductProperties, licenseData);

                        productProperty = SingletonHolder122.kjo(openSectionProductProperties, category, property);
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

            // A null property or a failed conversion both give defaultValue, so callers cannot
            // tell a missing property from a bad one.
            if (productProperty1 != null)
            {
                try
                {
                    // The cast throws when the value is not a boxed int, and that path then
                    // returns defaultValue.
                    count = (int)SingletonHolder124.kjs(productProperty1);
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
