/*
 * Works out whether a license key is valid and which features it unlocks from the status bits and
 * feature sets of the `license` object, and reads a stored license key from the Windows registry.
 * `ValidateLicense` passes the key and `GetComputerID()` to `license.ValidateLicenseEx`, then
 * tests the resulting status with `HasAllFlags`. The registry readers try HKCU first and HKLM
 * second. As they go they also fill the shared `activationKey` field.
 * `ReadLicenseRegistryFallback` reads a second location and, if that gives nothing, calls
 * `ReadLicenseRegistry`.
 */
using Microsoft.Win32;
using System;

namespace QLM.Internal
{

    public partial class LicenseCheck
    {
        #region License Information

        public bool ValidateLicense(string licenseKey, out bool needsActivation, ref string errorMsg)
        {
            bool isLicenseValid = false;
            needsActivation = false;

            // errorMsg is overwritten with whatever `ValidateLicenseEx` returns, so any text the
            // caller passed in is lost.
            errorMsg = license.ValidateLicenseEx(licenseKey, GetComputerID());
            int status = (int)license.LicenseStatus;

            // The rejecting bits are tested before anything else, so they win over the accepting
            // bits 4 and 2. For example, status 12 (8 and 4) fails here even though bit 4 is set.
            bool isInvalid = HasAllFlags(status, 8)
                || HasAllFlags(status, 16)
                || HasAllFlags(status, 32)
                || HasAllFlags(status, 256)
                || HasAllFlags(status, 128);

            if (isInvalid)
            {
                isLicenseValid = false;
            }
            else if (HasAllFlags(status, 4))
            {
                // Bit 4 counts as valid only when bit 64 is absent. Status 6 gives true; status 68
                // gives false.
                isLicenseValid = !HasAllFlags(status, 64);
            }
            else if (HasAllFlags(status, 512))
            {
                // Bit 512 is reached only if neither a rejecting bit nor bit 4 is set. For
                // example, status 514 returns false and sets needsActivation.
                isLicenseValid = false;
                needsActivation = true;
            }
            else if (HasAllFlags(status, 2))
            {
                isLicenseValid = true;
            }

            // A status that matches none of the branches leaves the initial false.
            return isLicenseValid;
        }

        internal bool IsBasicFeatureEnabled()
        {
            // Feature set 0 holds one bit per tier. The four tier checks below differ only in the
            // bit they test: 1, 2, 4 and 8.
            bool result = license.IsFeatureEnabledEx(0, 1);

            return result;
        }

        internal bool IsExtendedFeatureEnabled()
        {
            bool result = license.IsFeatureEnabledEx(0, 2);

            return result;
        }

        internal bool IsProFeatureEnabled()
        {
            bool result = license.IsFeatureEnabledEx(0, 4);

            return result;
        }

        internal bool IsEnterpriseFeatureEnabled()
        {
            bool result = license.IsFeatureEnabledEx(0, 8);

            return result;
        }

        public int GetMaxProducts()
        {
            int lic_Max_Products;

            // Bits of feature set 1 are tested from lowest to highest, and the first one enabled
            // decides the count. If bits 1 and 4 are both enabled, the result is 1, not 3.
            if (license.IsFeatureEnabledEx(1, 1))
            {
                lic_Max_Products = 1;
            }
            else if (license.IsFeatureEnabledEx(1, 2))
            {
                lic_Max_Products = 2;
            }
            else if (license.IsFeatureEnabledEx(1, 4))
            {
                lic_Max_Products = 3;
            }
            else if (license.IsFeatureEnabledEx(1, 8))
            {
                lic_Max_Products = 4;
            }
            else if (license.IsFeatureEnabledEx(1, 16))
            {
                lic_Max_Products = 5;
            }
            else
            {
                // The result is -1 when no bit from 1 to 16 is enabled in feature set 1.
                lic_Max_Products = -1;
            }
            return lic_Max_Products;
        }

        #endregion
        #region Helper Methods

        /// <summary>
        /// License key
        /// </summary>
        internal string ProductKey
        {
            get { return LicenseText; }
        }

        /// <summary>
        /// Reads and writes the `isGracePeriod` field directly, with no other logic.
        /// </summary>
        public bool WrongProductVersion
        {
            get { return isGracePeriod; }
            set { isGracePeriod = value; }
        }
        #endregion
        #region Product Number Check

        /// <summary>
        /// Returns true when either argument's bits are all contained in the other's. For a
        /// single-bit flag that means the status includes that bit. For example, (12, 8) gives 12
        /// &amp; 8 = 8, which is true; (68, 8) gives 0, which matches neither argument, so it is
        /// false.
        /// </summary>
        private bool HasAllFlags(int nVal1, int nVal2)
        {
            bool _nResult = false; // default to false
            // Check if value matches
            if ((nVal1 & nVal2) == nVal1 || (nVal1 & nVal2) == nVal2)
                _nResult = true;

            return _nResult;
        }


        #endregion


        #region Core HKLM/HKCU Key Methods

        /// <summary>
        /// Returns the stored key, or an empty string if nothing is found. Messages about missing
        /// values and caught exceptions are appended to errorMsg and never thrown.
        /// </summary>
        private string ReadLicenseRegistry(out string errorMsg)
        {
            string locMachKey = string.Empty;

            errorMsg = String.Empty;

            string keyPathString = StringTable.GetErrorMessage(12101);

            bool getKey = false;

            // On non-Windows systems the method returns at once with an empty key and empty
            // errorMsg, and `activationKey` is left untouched.
            if (DorveTo.QlmProductInfo.IsWindows() == false)
            {
                return string.Empty;
            }

            RegistryKey regKeyC = null;
            object itmValue;
            RegistryKey regKeyL = null;

            try
            {
                RegistryKey rootKey = Registry.CurrentUser;
                regKeyC = rootKey.OpenSubKey(keyPathString);
                if (regKeyC != null)
                {
                    itmValue = regKeyC.GetValue(StringTable.GetErrorMessage(12045));
                    if (itmValue != null)
                    {
                        locMachKey = itmValue.ToString();
                        // A value made only of whitespace still gets stored, but it does not count
                        // as found, so the HKLM lookup still runs.
                        getKey = !string.IsNullOrWhiteSpace(locMachKey);
                    }
                    else
                    {
                        errorMsg = string.Concat(errorMsg, StringTable.GetErrorMessage(12032));
                    }

                    itmValue = regKeyC.GetValue(StringTable.GetErrorMessage(11989));
                    if (itmValue != null)
                    {
                        // The activation value is read whether or not the key value was present,
                        // so `activationKey` can change even when the key lookup fails.
                        activationKey = itmValue.ToString();
                    }
                }
            }
            catch (System.Exception exp)
            {
                errorMsg = string.Concat(errorMsg, string.Format(StringTable.GetErrorMessage(11975), exp.ToString()));
            }

            // check if HKLM 
            if (getKey == false)
            {
                try
                {
                    RegistryKey rootKeyLM = Registry.LocalMachine;
                    regKeyL = rootKeyLM.OpenSubKey(keyPathString);
                    if (regKeyL != null)
                    {
                        itmValue = regKeyL.GetValue(StringTable.GetErrorMessage(12045));
                        if (itmValue != null)
                        {
                            // Unlike the HKCU branch, this stores a blank value without any
                            // further check.
                            locMachKey = itmValue.ToString();
                        }
                        else
                        {
                            errorMsg = string.Concat(errorMsg, StringTable.GetErrorMessage(11906));
                        }

                        itmValue = regKeyL.GetValue(StringTable.GetErrorMessage(11989));
                        if (itmValue != null)
                        {
                            activationKey = itmValue.ToString();
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    errorMsg = string.Concat(errorMsg, string.Format(StringTable.GetErrorMessage(11975), exp.ToString()));
                }
            }
            return locMachKey;
        }

        /// <summary>
        /// Reads a different registry path and value names than `ReadLicenseRegistry`, in the same
        /// HKCU-then-HKLM order, and falls back to that method when the result is blank.
        /// </summary>
        private string ReadLicenseRegistryFallback(out string errorMsg)
        {
            string locMachKey = string.Empty;

            errorMsg = String.Empty;

            string keyPathString = StringTable.GetErrorMessage(11403);

            bool getKey = false;

            // This early return also skips the final fallback to `ReadLicenseRegistry`.
            if (DorveTo.QlmProductInfo.IsWindows() == false)
            {
                return string.Empty;
            }

            RegistryKey regKeyC = null;
            object itmValue;
            RegistryKey regKeyL = null;

            try
            {
                RegistryKey rootKey = Registry.CurrentUser;
                regKeyC = rootKey.OpenSubKey(keyPathString);
                if (regKeyC != null)
                {
                    itmValue = regKeyC.GetValue(StringTable.GetErrorMessage(11357));
                    if (itmValue != null)
                    {
                        locMachKey = itmValue.ToString();
                        getKey = !string.IsNullOrWhiteSpace(locMachKey);
                    }
                    else
                    {
                        errorMsg = string.Concat(errorMsg, StringTable.GetErrorMessage(11344));
                    }

                    itmValue = regKeyC.GetValue(StringTable.GetErrorMessage(11365));
                    if (itmValue != null)
                    {
                        activationKey = itmValue.ToString();
                    }

                    // Two activation values are read in turn. When both exist, the second
                    // overwrites the first.
                    itmValue = regKeyC.GetValue(StringTable.GetErrorMessage(9189));
                    if (itmValue != null)
                    {
                        activationKey = itmValue.ToString();
                    }
                }
            }
            catch (System.Exception exp)
            {
                errorMsg = string.Concat(errorMsg, string.Format(StringTable.GetErrorMessage(9113), exp.ToString()));
            }

            // check if HKLM 
            if (getKey == false)
            {
                try
                {
                    RegistryKey rootKeyLM = Registry.LocalMachine;
                    regKeyL = rootKeyLM.OpenSubKey(keyPathString);
                    if (regKeyL != null)
                    {
                        itmValue = regKeyL.GetValue(StringTable.GetErrorMessage(11357));
                        if (itmValue != null)
                        {
                            locMachKey = itmValue.ToString();
                        }
                        else
                        {
                            errorMsg = string.Concat(errorMsg, StringTable.GetErrorMessage(9128));
                        }

                        // Only the first of the two activation value names is read from HKLM.
                        itmValue = regKeyL.GetValue(StringTable.GetErrorMessage(11365));
                        if (itmValue != null)
                        {
                            activationKey = itmValue.ToString();
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    errorMsg = string.Concat(errorMsg, string.Format(StringTable.GetErrorMessage(9113), exp.ToString()));
                }
            }

            // found no key in registry
            if (string.IsNullOrWhiteSpace(locMachKey) == true)
            {
                string nothing = string.Empty;
                locMachKey = ReadLicenseRegistry(out nothing);
            }

            return locMachKey;
        }
        #endregion
    }
}
