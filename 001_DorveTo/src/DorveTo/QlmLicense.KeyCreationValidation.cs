using System;
using System.Security;

namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{

        /// <summary>
        /// Validates the specified license key.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        /// <returns></returns>
        [SecuritySafeCritical]
        public string ValidateLicense(string licenseKey)
        {
            // Returns an error description, or whatever description the network manager produced.
            // Callers compare this string, so every path must assign it.
            string returnResult;

            // A null or empty key never reaches the integrity check or the server; error code 8 is
            // recorded on the network manager first.
            if (string.IsNullOrEmpty(licenseKey))
            {
                netLicenseMgr.SetLicenseStatus(8);
                returnResult = Resources.License_NotValid;
            }
            else
            {
                string qlmErrorDecr = string.Empty;
                // The integrity check runs only when validateIntegrity is set. On failure its own
                // description is returned and the server is never contacted.
                if (validateIntegrity && ValidateIntegrity(ref qlmErrorDecr) == false)
                {
                    returnResult = qlmErrorDecr;
                }
                else
                {
                    returnResult = string.Empty;

                    // Without a detected license server the key is reported invalid; a local check
                    // is never tried on this path.
                    bool bFound = productDefinedWithDotNetLib;

                    if (bFound)
                    {
                        string networkErrorDescr = string.Empty;
                        // Stays true unless the local fallback runs and fails. It decides whether
                        // the network description is returned or the empty string set above is
                        // kept.
                        bool bErrorCode = true;
                        if (netLicenseMgr.ValidateLicense(licenseKey, out networkErrorDescr) == false)
                        {
                            // The local fallback is tried only when the network check fails,
                            // backward compatibility is on and the compatibility check returns
                            // false. Otherwise the network result stands.
                            if (backwardCompatible && debugMode == false)
                            {
                                bErrorCode = netLicenseMgr.IsValid();
                            }
                        }

                        if (bErrorCode)
                        {
                            // The network description is returned after a network success and also
                            // after a successful local fallback, so it may describe the failed
                            // network attempt.
                            returnResult = networkErrorDescr;
                        }
                    }
                    else
                    {
                        returnResult = Resources.License_NotValid;
                    }
                }
            }

            return returnResult;
        }

        /// <summary>
        /// Determines the status of the key.
        /// </summary>
        /// <returns></returns>
        [SecuritySafeCritical]
        public ELicenseStatus GetStatus()
        {
            ELicenseStatus result;

            string temp;
            // Only whether the read succeeds matters here; the value read into temp is not used.
            bool fOK = CheckInstanceLimit(out temp);

            if (fOK)            
            {
                // After a successful read this member is returned directly, unless its numeric
                // value is zero. In that case the status comes from the network manager.
                result = ELicenseStatus.EKeyExceededAllowedInstances;
                if (result != 0)
                    return result;
            }

            // The cast maps by numeric value, so the network manager's codes must line up with
            // ELicenseStatus members.
            result = (ELicenseStatus)netLicenseMgr.GetStatus();
            return result;

        }

        /// <summary>
        /// Creates a license key with an embedded expiration date.
        /// <param name="expiryDate">Expiration date</param>
        /// <param name="ExpiryDuration">The ExpiryDuration.</param>
		/// <returns>license key</returns>
        /// </summary>
        [SecuritySafeCritical]
        public string CreateLicenseKey(DateTime expiryDate, int ExpiryDuration)
		{
            return netLicenseMgr.CreateLicenseKey(expiryDate, ExpiryDuration);
		}

        /// <summary>
        /// Creates a license key of the given type bound to a computer.
        /// </summary>
        /// <param name="licenseType"></param>
        /// <param name="computerID"></param>
        /// <returns></returns>
        [SecuritySafeCritical]
        public string CreateLicenseKeyEx(ELicenseType licenseType, string computerID)
        {
            // The computer ID is resolved before key creation, so the network manager receives the
            // resolved value and not the caller's raw input.
            computerID = GetComputerID(computerID);
            // The enum cast is by underlying value; both ELicenseType definitions must keep the
            // same numbering or keys get the wrong type.
            return netLicenseMgr.CreateLicenseKeyEx((IsLicenseNet.ELicenseType)licenseType, computerID);
        }

        /// <summary>
        /// Creates a license key with an embedded expiration date and number of licenses.
        /// <param name="expiryDate">Expiration date</param>
        /// <param name="expiryDuration">expiry duration of an evaluation key.</param>
        /// <param name="numberOfLicenses">number of licenses.</param>
		/// <returns>license key</returns>
        /// </summary>
        [SecuritySafeCritical]
        public string CreateLicenseKeyEx2(DateTime expiryDate, int expiryDuration, int numberOfLicenses, ELicenseType licenseType, string computerID)
		{
            // Resolved as in CreateLicenseKeyEx, so every key-creation overload binds to the same
            // form of computer ID.
            computerID = GetComputerID(computerID);
            return netLicenseMgr.CreateLicenseKeyEx2(expiryDate, expiryDuration, numberOfLicenses, (IsLicenseNet.ELicenseType)licenseType, computerID);
		}

        /// <summary>
        /// Creates a license key with an embedded expiration date, number of licenses and a feature.
        /// <param name="expiryDate">Expiration date</param>
        /// <param name="expiryDuration">expiry duration of an evaluation key.</param>
        /// <param name="numberOfLicenses">number of licenses.</param>
        /// <param name="licenseType">.</param>
        /// <param name="computerID">.</param>
        /// <param name="features">feature.</param>
        /// <returns>license key</returns>
        /// </summary>
        [SecuritySafeCritical]
        public string CreateLicenseKeyEx3(DateTime expiryDate, int expiryDuration, int numberOfLicenses, ELicenseType licenseType, string computerID, int features)
        {
            computerID = GetComputerID(computerID);
            return netLicenseMgr.CreateLicenseKeyEx3(expiryDate, expiryDuration, numberOfLicenses, (IsLicenseNet.ELicenseType)licenseType, computerID, features);
        }

        /// <summary>
        /// Creates a license key with an embedded expiration date, number of licenses and features.
        /// <param name="expiryDate">Expiration date</param>
        /// <param name="expiryDuration">expiry duration of an evaluation key.</param>
        /// <param name="numberOfLicenses">number of licenses.</param>
        /// <param name="licenseType">.</param>
        /// <param name="computerID">.</param>
        /// <param name="features">features.</param>
        /// <returns>license key</returns>
        /// </summary>
        [SecuritySafeCritical]
        public string CreateLicenseKeyEx4(DateTime expiryDate, int expiryDuration, int numberOfLicenses, ELicenseType licenseType, string computerID, int[] features)
        {
            // Features are passed here as an int array, where CreateLicenseKeyEx3 takes a single
            // int and CreateLicenseKeyEx5 takes a string.
            computerID = GetComputerID(computerID);
            return netLicenseMgr.CreateLicenseKeyEx4(expiryDate, expiryDuration, numberOfLicenses, (IsLicenseNet.ELicenseType)licenseType, computerID, features);
        }

        /// <summary>
        /// Creates a license key with an embedded expiration date, number of licenses and features.
        /// <param name="expiryDate">Expiration date</param>
        /// <param name="expiryDuration">expiry duration of an evaluation key.</param>
        /// <param name="numberOfLicenses">number of licenses.</param>
        /// <param name="licenseType">.</param>
        /// <param name="computerID">.</param>
        /// <param name="features">features.</param>
        /// <returns>license key</returns>
        /// </summary>
        [SecuritySafeCritical]
        public string CreateLicenseKeyEx5(DateTime expiryDate, int expiryDuration, int numberOfLicenses, ELicenseType licenseType, string computerID, string features)
        {
            computerID = GetComputerID(computerID);
            return netLicenseMgr.CreateLicenseKeyEx5(expiryDate, expiryDuration, numberOfLicenses, (IsLicenseNet.ELicenseType)licenseType, computerID, features);
        }

        /// <summary>
        /// Determines whether is an evaluation.
        /// </summary>
        /// <returns></returns>
        [SecuritySafeCritical]
        public bool IsEvaluation()
        {
            bool isEval = netLicenseMgr.IsEvaluation;

            return isEval;
        }

        /// <summary>
        /// Validates if the license is valid
        /// </summary>
        /// <returns></returns>
        [SecuritySafeCritical]
        public bool IsValid()
        {
            bool retVal = netLicenseMgr.IsValid();

            return retVal;
        }

        /// <summary>
        /// Validates the specified license key given a computerID.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        /// <param name="computerID">The computerID.</param>
        /// <returns></returns>
        [SecuritySafeCritical]
        public string ValidateLicenseEx(string licenseKey, string computerID)
        {
            // Both flags are false, so this overload always performs writes and expiry validation.
            return ValidateLicenseEx2(licenseKey, computerID, false, false);
        }

        /// <summary>
        /// Validates the specified license key for the given license binding.
        /// </summary>
        [SecuritySafeCritical]
        public string ValidateLicenseEx3(string licenseKey, ELicenseBinding licenseBinding, bool skipWrites, bool skipExpiryValidation)
        {
            // No computer ID is supplied here; the binding alone determines what the key is
            // checked against.
            string computerID = string.Empty;
            return ValidateLicenseEx4(licenseKey, computerID, licenseBinding, skipWrites, skipExpiryValidation, false);
        }
    }
}
