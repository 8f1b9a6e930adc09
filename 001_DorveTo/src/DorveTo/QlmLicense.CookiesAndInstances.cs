/*
 * Keeps small per-product values ("cookies") for the license in a file store, the registry or a
 * common-data folder, chosen by storeKeysTo, and AES-encrypts them when that algorithm is set. It
 * also checks offline duration, creates offline deactivation codes and counts running copies of
 * the entry executable. A cookie holds several values joined by "|". StoreCookie reads the whole
 * cookie back through ReadCookie, replaces or appends one slot, and writes the joined string
 * again, so both must use the same store, key names and encryption settings. Store keys are built
 * from GUID and the cookie name in the same way on the read, write and delete paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using Microsoft.Win32;
using System.Reflection;
using System.ComponentModel;
using System.ServiceModel;

namespace DorveTo
{
	/// <summary>
	/// The implementation of IQlmLicense interface
	/// </summary>
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
        /// <summary>
        /// Same as ExceededOffLineDuration but returns additional information in the returnMsg.
        /// </summary>
        public bool ExceededOfflineDurationEx(string activationKey, string computerKey, ref string returnMsg)
        {
            int result = GetActivationDaysRemaining(activationKey, computerKey);

            // A result of -1 counts as not exceeded and 0 as already exceeded; in both cases the
            // days offline are not checked.
            if (result == -1)
            {
                return false;
            }

            if (result == 0)
            {
                return true;
            }

            // Otherwise the limit is exceeded only when days offline are strictly greater than
            // days remaining: 5 offline against 5 remaining still passes, 6 does not.
            int offlineDuration = GetDaysOffline();

            if (offlineDuration > result)
            {
                bool bExceeded = true;

                // returnMsg is written only on this path; on every other return the caller keeps
                // the value it passed in.
                returnMsg = string.Format(Resources.LicenseHasBeenOfflineForTooLong,
                    productName);

                return bExceeded;
            }

            return false;
        }

        /// <summary>
        /// Separates the values stored in one cookie.
        /// </summary>
        const string MULTIINFODELIMETER = "|";

        /// <summary>
        /// Name part of a cookie's entry in the file store, between the product GUID and the
        /// cookie name (its own name, as a token).
        /// </summary>
        const string ALLCOOKIESFILENAME = nameof(ALLCOOKIESFILENAME);

        /// <summary>
        /// Stores cookie data at a specific index. Adds items if needed up to the specified index.
        /// </summary>
        public bool StoreCookie(string data, string cookieName, int index, out bool userLevelResult, out bool machineLevelResult, out string errorMessage)
        {
            bool result = true;
            userLevelResult = machineLevelResult = false;
            errorMessage = string.Empty;
            string currentData = string.Empty;
            string storedData = string.Empty;
            List<string> lastValues = null;

            // With index -1 the stored cookie is not read and data replaces the whole value; any
            // other index merges data into that slot of the existing values.
            if (index != -1)
            {
                // Reads the full string (index -1), already decrypted, so slots are split from
                // plain text.
                ReadCookie(cookieName, -1, out storedData);

                if (!string.IsNullOrEmpty(storedData))
                {
                    char[] delimeter = new char[] { '|' };
                    string[] allCurrentData = storedData.Split(delimeter, StringSplitOptions.None);

                    lastValues = new List<string>(allCurrentData);
                }
                else
                {
                    lastValues = new List<string>();
                }

                // Pads with empty slots to index+1 entries, only when there are fewer values than
                // index: stored "a" with index 3 becomes a, "", "", "" so the loop below can fill
                // slot 3. When the count equals index, nothing is padded and the append branch
                // below adds the new slot instead.
                if (lastValues.Count < index)
                {
                    for (int i = 0; i <= index; i++)
                    {
                        if (lastValues.Count < i + 1)
                        {
                            lastValues.Insert(i, "");
                        }
                    }
                }
            }

            LogEvent(4, 160, "StoreCookie", string.Format("Cookie data before encryption '{0}'", lastValues));

            if (lastValues != null)
            {
                // Rebuilds the joined string and swaps in data at index: stored "a|b|c" with index
                // 1 and data "x" gives "a|x|c".
                for (int i = 0; i < lastValues.Count; i++)
                {
                    if (i == index)
                    {
                        // if this is the index we want, overwrite the data..
                        currentData += data;
                    }
                    else
                    {
                        // ...otherwise just append to the return value from the last cookie
                        currentData += lastValues[i];
                    }

                    // add a separator if needed
                    if (i != (lastValues.Count - 1))
                    {
                        currentData += MULTIINFODELIMETER;
                    }
                }

                // append the data when the index is past the existing values
                if (index >= lastValues.Count)
                {
                    if (!(string.IsNullOrEmpty(storedData)))
                    {
                        currentData = storedData + MULTIINFODELIMETER;
                    }

                    currentData += data;
                }
            }
            else
            {
                currentData = data;
            }

            // The whole joined string is encrypted, not each slot, so ReadCookie has to decrypt
            // before it splits.
            if (this.encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
            {
                data = wsUtils.EncryptArguments(currentData, this.encryptionKey, encryptionEncoding);
            }
            else
            {
                data = currentData;
            }

            bool writeAccess = true;

            // The registry branch below runs only when the current AppDomain's permission set is
            // unrestricted; when no branch runs, result keeps its initial true.
            writeAccess = AppDomain.CurrentDomain.PermissionSet.IsUnrestricted();

			if (storeKeysTo == EStoreKeysTo.EFile)
			{
                LogEvent(4, 150, "StoreCookie", string.Format("Storing cookie data '{0}' to file", data));

                // The file-store key is GUID, then the constant's token, then the cookie name;
                // ReadCookie and DeleteCookie build the same string and must stay in step with it.
                string cookieFileWithPath = string.Concat(GUID, ALLCOOKIESFILENAME, cookieName);

                result = IsStore.WriteData(cookieFileWithPath, data, storeKeysOption, out userLevelResult, out machineLevelResult, out errorMessage);
			}
			else if (storeKeysTo == EStoreKeysTo.ERegistry && writeAccess)
			{
                LogEvent(4, 155, "StoreCookie", string.Format("Storing cookie data '{0}' in registry", data));

                // Registry and common-data names join GUID and cookie name directly, with no token
                // between them.
                string storeName = string.Concat(GUID, "", cookieName);

                result = LicenseRegistryStore.SaveLicenseKey(storeName, data, storeKeysOption, write32bitRegistryEntries, overrideKeyStoreRegistry, out userLevelResult, out machineLevelResult, out errorMessage);
			}
            else if (storeKeysTo == EStoreKeysTo.EFileCommonData)
			{
                string keyPath = StoreKeysCommonDataFolder;
                string cookieFile = string.Concat(GUID, cookieName);

                // The common-data store gives one outcome, which is copied to the user-level,
                // machine-level and overall results alike.
                machineLevelResult = userLevelResult = result = IsCommonStore.WriteData(keyPath, cookieFile, data, out errorMessage);
            } 

            return result;
        }

        /// <summary>
        /// Reads cookie data from a protected place.
        /// </summary>
        public bool ReadCookie(string cookieName, int index, out string data)
        {
            // Starts empty so that a storeKeysTo value matching no branch leads to a false return.
            data = string.Empty;

			if (storeKeysTo == EStoreKeysTo.EFile)
			{
                string cookieFileWithPath = string.Concat(GUID, ALLCOOKIESFILENAME, cookieName);

                LogEvent(4, 125, "ReadCookie", string.Format("Reading cookie from file '{0}'", cookieFileWithPath));

                data = IsStore.ReadData(cookieFileWithPath);
			}
            else if (this.storeKeysTo == EStoreKeysTo.ERegistry)
            {
                // Registry reads need an administrator; otherwise the method returns false with
                // data empty, before any decryption or slot selection.
                if (IsUserAdministrator() == false)
                {
                    return false;
                }

                string cookieStore = string.Concat(GUID, "", cookieName);
                LogEvent(4, 130, "ReadCookie", string.Format("Reading cookie from registry path '{0}'", cookieStore));

                data = LicenseRegistryStore.ReadLicenseKeyValue(cookieStore, overrideKeyStoreRegistry);
            }
            else if (storeKeysTo == EStoreKeysTo.EFileCommonData)
            {
                string keyPath = StoreKeysCommonDataFolder;
                string cookieFile = string.Concat(GUID, cookieName);

                data = IsCommonStore.ReadData(keyPath, cookieFile);
            }

			// The whole stored string is decrypted; on failure data becomes empty, so the cookie
			// reads as absent instead of handing back ciphertext.
			if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
			{
                LogEvent(4, 135, "ReadCookie", string.Format("Data of cookie '{0}' before decryption: '{1}'", cookieName, data));

				string decryptedData = string.Empty;
                string decryptionError = string.Empty;

                bool bRes = wsUtils.DecryptArguments(data, this.encryptionKey, encryptionEncoding, out decryptedData, out decryptionError);
                if (bRes == true)
				{
                    data = decryptedData;

                    LogEvent(4, 140, "ReadCookie", string.Format("Decrypted data of cookie '{0}': '{1}'", cookieName, data));
				}
				else
				{
                    LogEvent(1, 145, "ReadCookie", string.Format("Failed to read encrypted cookie '{0}'", cookieName));

                    data = string.Empty;
				}
			}

            // Index -1 returns the whole joined string; otherwise one slot is picked. For "a||c",
            // index 2 gives "c", while index 1 and index 5 both give "", and an empty slot makes
            // the method return false.
            if (!string.IsNullOrWhiteSpace(data))
            {
                if (index != -1)
                {
                    char[] delimeter = new char[] { '|' };
                    string[] data4MultiInfo = data.Split(delimeter, StringSplitOptions.None);

                    if (index < data4MultiInfo.Length)
                    {
                        data = data4MultiInfo[index];
                    }
                    else
                    {
                        data = string.Empty;
                    }
                }
            }

            // If we don't have any data then it means this cookie has never been mapped
            return (data.Length > 0);
        }
 
        /// <summary>
        /// Deletes the cookie specified by the cookieName.
        /// </summary>
        public virtual void DeleteCookie(string cookieName)
        {
            // Errors are collected in errorMessage but not passed back, so callers cannot tell
            // whether the removal succeeded.
            string errorMessage = string.Empty;

			if (storeKeysTo == EStoreKeysTo.EFile)
			{
				string masterCookieFile = string.Concat(GUID, ALLCOOKIESFILENAME, cookieName);

                IsStore.ClearData(masterCookieFile, storeKeysOption, out errorMessage);
			}
            else if (storeKeysTo == EStoreKeysTo.ERegistry)
			{
                // As in ReadCookie, a non-administrator leaves the registry entry in place and the
                // method returns silently.
                if (IsUserAdministrator() == false)
                {
                    return;
                }
                string cookieStore = string.Concat(GUID, "", cookieName);
                LicenseRegistryStore.TryDeleteLicenseKey(cookieStore, string.Empty, storeKeysOption, overrideKeyStoreRegistry, out _, out _, out errorMessage);
			}
            else if (storeKeysTo == EStoreKeysTo.EFileCommonData)
            {
                string keyPath = StoreKeysCommonDataFolder;
                string cookieFile = string.Concat(GUID, cookieName);

                IsCommonStore.ClearData(keyPath, cookieFile, out errorMessage);
            }
        }

        /// <summary>
        /// Creates the offline deactivation code.
        /// </summary>
        /// <returns>The deactivation code.</returns>
        /// <param name="activationKey">Activation key aka product key.</param>
        /// <param name="computerID">Computer ID.</param>
        /// <param name="licenseBinding">License binding.</param>
        public virtual string CreateDeactivationCode(string activationKey, string computerID,
            ELicenseBinding licenseBinding)
        {
            // A blank computerID is replaced by the ID GetComputerID computes for the given
            // binding.
            if (string.IsNullOrWhiteSpace(computerID))
            {
                computerID = GetComputerID(licenseBinding);
            }

            // The code is built from the activation key, the computer ID, this instance's
            // encryption key and the current local time.
            string code = QlmOfflineActivation.CreateDeactivationCode(activationKey, computerID, this.encryptionKey, DateTime.Now);

            return code;
        }

		/// <summary>
		/// This function returns the number of running instances of the current application, called from the current appliction instance.
		/// </summary>
		public virtual int GetNumberOfRunningInstances()
		{
			int instances = 0;

            // Counts across all sessions; GetNumberOfRunningInstancesEx1(true) counts only the
            // caller's session.
            instances = GetNumberOfRunningInstancesEx1(false);

			return instances;
		}

		/// <summary>
		/// This function returns the number of running instances of the current application, called from the current appliction instance.
		/// </summary>
		public virtual int GetNumberOfRunningInstancesEx1(bool perSessionOnly)
		{
			int instances = 0;

			try
			{
				// Get the name of the main exe file in the application
				string exeFile = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);

                int nCurrentSessionID = -1;
                // The session ID is read only when filtering per session; otherwise -1 stays and
                // is never compared.
                if (perSessionOnly == true)
                {
                    nCurrentSessionID = Process.GetCurrentProcess().SessionId;
                }

				Process[] runningProcess = Process.GetProcesses();
				foreach (Process processItem in runningProcess)
				{
					// Matches by process name alone, ignoring case, against the entry assembly's
					// file name without its extension, so the calling process itself is counted
					// too.
					bool bNameMatch = string.Compare(processItem.ProcessName, exeFile, true) == 0;
					if (bNameMatch == true)
					{
						if (perSessionOnly == true)
						{
							if (nCurrentSessionID == processItem.SessionId)
							{
								instances++;
							}
						}
						else
						{
							instances++;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                // On any exception the count reached so far is returned, which is 0 if the failure
                // happens before the loop.
                LogEvent(1, 680, "GetNubmerOfRunningInstances", string.Format("Exception '{0}'", ex.Message));
			}

			return instances;
		}

		/// <summary>
		/// This function returns the array of running instances of the current application, called from the current appliction instance.
		/// </summary>
		public virtual Process[] GetRunningInstances()
		{
			// Starts as a one-element array holding null, which is what the caller gets if an
			// exception occurs before a result is assigned.
			Process[] retProc = new Process[1];

			try
			{
				// Get the name of the main exe file in the application
				string exeFile = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);

                List<Process> allRunningInstances = new List<Process>();

				Process[] runningProcess = Process.GetProcesses();

				foreach (Process processItem in runningProcess)
				{
					// Uses the same case-insensitive name rule as GetNumberOfRunningInstancesEx1,
					// with no session filter.
					bool bNameMatch = string.Compare(processItem.ProcessName, exeFile, true) == 0;

					if (bNameMatch == true)
					{
						allRunningInstances.Add(processItem);
					}
				}

				// No match returns null rather than an empty array, so callers must check for null
				// before using the result.
				if (allRunningInstances.Count > 0)
				{
					Array.Resize(ref retProc, allRunningInstances.Count);
					retProc = allRunningInstances.ToArray();
				}
				else
				{
					retProc = null;
				}
			}
			catch (System.Exception ex)
			{
                LogEvent(1, 681, "GetRunningInstances", string.Format("Exception '{0}'", ex.Message));
			}

            return retProc;
		}
	}
}
