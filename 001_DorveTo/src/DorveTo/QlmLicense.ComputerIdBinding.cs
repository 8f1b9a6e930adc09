using System;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ServiceModel;
using IsLicenseNet;
using System.Linq;
using System.Security.Permissions;

namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{

		[SecuritySafeCritical]
		public string ValidateLicenseEx4(string licenseKey, string computerID, ELicenseBinding licenseBinding, bool skipWrites, bool skipExpiryValidation, bool usePreviousEncryptionKeys)
		{
            string ret = string.Empty;

            bool useDefaultComputerID = string.IsNullOrWhiteSpace(computerID);
            if (useDefaultComputerID)
				computerID = GetComputerIDEx1(licenseBinding, licenseKey);
            ret = ValidateLicenseEx2(licenseKey, computerID, skipWrites, skipExpiryValidation);

			// Bits 256 and 8 count as restricted (see HasRestrictedStatus). Both the IP retry and
			// the key retry below read nStatus, so it has to be refreshed after every
			// ValidateLicenseEx call.
			int nStatus = (int)LicenseStatus;
			try
			{
				//
				// if we fail and we are using mac address binding, then examine the ip addresses instead,
				// see if some matches. This can happen if the users have switch over to vpn and now the location of their
				// computer has changed. The logic here allows for the computer to be moved to a new subnet and at the same time,
				// have an updated matching network adapter.
				//
				if (licenseBinding == ELicenseBinding.MacAddress && HasRestrictedStatus(nStatus))
				{
                    // For MAC binding, a failed check is retried once for each local IP address,
                    // taken as a ';'-separated list with empty entries dropped. The loop stops at
                    // the first address that clears the restricted bits.
                    string strIPs = string.Join(";", System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()).Select(a => a.ToString()));

					char[] sep = new char[] { ';' };
					string[] ips = strIPs.Split(sep, StringSplitOptions.RemoveEmptyEntries);

					string ip = string.Empty;
					int index = 0;
					while (HasRestrictedStatus(nStatus) && index < ips.Length)
					{
						ip = ips[index];
                        ret = ValidateLicenseEx2(licenseKey, ip, skipWrites, skipExpiryValidation);
						
						nStatus = (int)LicenseStatus;
						index++;
					}

					//
					// if we succeeded, update the computer ID
					//
					if (!HasRestrictedStatus(nStatus) && !System.Net.IPAddress.TryParse(ComputerIdentifier, out _))
						computerID = ip;
				}
				
			}catch(Exception e){
                // If reading or retrying an address throws, the exception text is returned in
                // place of the validation result. The status from the last completed call stays as
                // it is.
                ret = e.ToString();
			}

            // Runs only when the caller allows older keys and the status still has bit 8 set. The
            // public key property may hold several keys separated by ';', and each one is tried in
            // turn as the encryption key.
            if(usePreviousEncryptionKeys && (nStatus & 8) != 0 && !string.IsNullOrWhiteSpace(PreviousPublicKeys))
            {
                string[] keys = PreviousPublicKeys.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                // The current encryption key is saved here so it can be put back after the loop,
                // even when no older key validates or a call throws.
                var encryptionKey = EncryptionKey;
                try
                {
                    foreach (var k in keys)
                    {
                        EncryptionKey = k;
                        ret = ValidateLicenseEx2(licenseKey, computerID, skipWrites, skipExpiryValidation);
                        nStatus = (int)LicenseStatus;

                        // A key is accepted only when bits 8, 16, 256 and 128 are all clear. The
                        // status is then forced to 32 so that callers see a plain valid result and
                        // not the leftover bits from the older key.
                        if ((nStatus & 8) == 0 && (nStatus & 16) == 0 && (nStatus & 256) == 0 && (nStatus & 128) == 0)
                        {
                            netLicenseMgr.SetLicenseStatus(32);
                            break;
                        }
                    }

                }
                catch (Exception) { }

                // This restores the original key on every path, so later validations do not keep
                // using an older key picked in the loop.
                EncryptionKey = encryptionKey;
            }

			return ret;
		}

		/// <summary>
		/// Returns true when bit 256 or bit 8 is set. For example, a status of 264 (256 + 8) is
		/// restricted, and 32 is not.
		/// </summary>
		private bool HasRestrictedStatus(int nStatus)
		{
			bool ret = ((nStatus & 256) != 0 || (nStatus & 8) != 0);
			return ret;
		}

        /// <summary>
        /// This method is used to acquire the binding being used. For this method to work properly, the 
        /// license manager has to get hold of a license with Binding = PerFeature (and PerFeature should be applied to
        /// each of the Feature Bindings)
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        public ELicenseBinding GetBindingFromFeature(string licenseKey)
        {
            // Stays None if no entry matches, or if the key or the per-feature setting is empty.
            // Callers then get None rather than a computer name.
            ELicenseBinding binding = ELicenseBinding.None;
            // Entries coded -1:-1 set this fallback. It is used only when no product and feature
            // entry validates, and it starts as ComputerName.
            ELicenseBinding lastBinding = ELicenseBinding.ComputerName;
            if (!string.IsNullOrEmpty(licenseKey) && !string.IsNullOrEmpty(licenseBindingPerFeature))
            {
                QlmLicense license = this;

                //
                // we pass a dummy computerID here, so that we don't get into any validation issues - we are just
                // interested in reading the value of the license, but not looking for a license that will validate
                // Similarly, we set skipWrites to true
                //
                license.ValidateLicenseEx2(licenseKey, string.Empty, true, true);

                char[] sep = new char[] { ';' };
                string[] bindings = licenseBindingPerFeature.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                string[] toks;
                string featureID;
                int productCode;
                int featureCode;

                string s;
                int i;
                for(i = 0; i < bindings.Length; i++)
                {
                    s = bindings[i];
                    if (string.IsNullOrWhiteSpace(s))
                        continue;

                    try
                    {
                        // Each entry has the form "product:feature:Binding", for example
                        // "12:3:MacAddress". A malformed entry or unknown binding name throws, and
                        // the catch just skips to the next entry.
                        toks = s.Split(':');
                        featureID = toks[2];
                        productCode = Convert.ToInt32(toks[0]);
                        featureCode = Convert.ToInt32(toks[1]);

                        // Entries coded -1:-1 only record the default binding and never end the
                        // search. A later -1:-1 entry replaces an earlier one.
                        if(productCode == -1 && featureCode == -1)
                        {
                            lastBinding = (ELicenseBinding)Enum.Parse(typeof(ELicenseBinding), featureID, true);
                        }
                        else if (license.ValidateProductAndFeatureCode(productCode, featureCode) == true)
                        {
                            binding = (ELicenseBinding)Enum.Parse(typeof(ELicenseBinding), featureID, true);
                            break;
                        }
                    }
                    catch
                    {
                    }

                }

                //
                // if we didn't find a matching feature, it may be because the license key is an upgraded key, in which
                // case, the product and feature codes will not match, therefore we pick the one that was assigned
                // in the license - for upgraded keys, that will only have been allowed if the pre-upgrade key
                // supported that binding but then we won't specific it in QLM Studio, so the net result is that it will default
                // to the default licensing binding - which has been set in code
                // Keep in mind that once we upgrade the license, we allow only the v3 binding to be used in the case where
                // the v2 license didn't have the right settings.
                //
                if (binding == ELicenseBinding.None)
                    binding = lastBinding;
            }

            return binding;
        }

        public string GetComputerID(ELicenseBinding licenseBinding)
        {
            string computerID = string.Empty;
            return GetComputerIDEx1(licenseBinding, computerID); 
        }

        /// <summary>
        /// This method builds a computer ID that will be used when licensing the product. Much of the 
        /// hardware checks during product activation in QLM revolve around the use of WMI or Windows Management
        /// Instrumentation.
        /// </summary>
        /// <param name="licenseBinding"></param>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        public string GetComputerIDEx1(ELicenseBinding licenseBinding, string licenseKey)
        {
            string computerID = string.Empty;

            // PerFeature is never a real source of an ID. It is resolved to a concrete binding
            // from the key first, and if that gives None the ID returned is empty.
            ELicenseBinding licenseBindingTemp = licenseBinding;
            bool usePerFeatureBinding = (licenseBinding == ELicenseBinding.PerFeature);
            if(usePerFeatureBinding)
            {
                // the binding is set per feature, so we derive it from the features themselves
                licenseBindingTemp = GetBindingFromFeature(licenseKey);
            }

            switch (licenseBindingTemp)
            {
                case ELicenseBinding.UserDefined:
                    // UserDefined returns the stored ID as is, which may be empty.
                    computerID = this.computerID;
                    break;
                case ELicenseBinding.MacAddress:
                    {
                        //
                        // Use Mac address if computer ID is empty, else use computerID.
                        //
                        computerID = (String.IsNullOrWhiteSpace(this.computerID)) ? qlmHardware.GetFirstMACAddress(true) : this.computerID;
                        break;
                    }
                case ELicenseBinding.VolumeSerialNumber:
                    // Always reads the volume serial of drive C, whichever drive the application
                    // runs from.
                    computerID = qlmHardware.GetVolumeSerialNumber("C");
                    break;
                case ELicenseBinding.SystemManagementBiosUuid:
                    computerID = qlmHardware.GetSMBiosUUID();
                    break;
                case ELicenseBinding.MotherBoardSerialNumber:
                    computerID = qlmHardware.GetMotherBoardSerialNumber();
                    break;
                case ELicenseBinding.QlmUniqueSystemIdentifier1:
                    computerID = qlmHardware.GetUniqueSystemIdentifier1();
                    break;
                case ELicenseBinding.QlmUniqueSystemIdentifier2:
                    {
                        string strUsid;
                        computerID = qlmHardware.GetUniqueSystemIdentifierEx2(out strUsid);
                        if(!string.IsNullOrWhiteSpace(strUsid))
                            LogEvent(4, 685, THIS_MODULE, strUsid);
                    }
                    break;
                case ELicenseBinding.ActiveDirectoryComputerDomain:
                    {
                        string computerDomain;
                        computerID = qlmHardware.GetActiveDirectoryComputerDomain(out computerDomain);
                        // Domain, directory, user, USB and container bindings log an entry when
                        // they produce an empty ID, but they still return the empty value.
                        if (string.IsNullOrWhiteSpace(computerID))
                            LogEvent(2, 425, THIS_MODULE, computerDomain);
                    }
					break;
				case ELicenseBinding.ActiveDirectoryAppDomain:
					{
                        string appDomain;
                        computerID = qlmHardware.GetActiveDirectoryAppDomain(out appDomain);
						if (string.IsNullOrWhiteSpace(computerID))
                            LogEvent(2, 430, THIS_MODULE, appDomain);
					}
					break;
				case ELicenseBinding.LoggedInUser:
					{
                        string loggedInuser;
                        computerID = qlmHardware.GetLoggedInUser(out loggedInuser);
						if (string.IsNullOrWhiteSpace(computerID))
                            LogEvent(2, 620, THIS_MODULE, loggedInuser);
					}
					break;		
				case ELicenseBinding.USBKey:
					{
                        computerID = qlmHardware.GetUSBSerialNumber();
						if (string.IsNullOrWhiteSpace(computerID))
                            LogEvent(2, 625, THIS_MODULE, ELicenseBinding.USBKey.ToString());
					}
					break;
                case ELicenseBinding.DockerContainer:
                    {
                        computerID = qlmHardware.GetUniqueSystemIdentifierEx3(ECombinedLicenseBinding.DockerContainer, out _);
                        if (string.IsNullOrWhiteSpace(computerID))
                            LogEvent(2, 675, THIS_MODULE, ELicenseBinding.DockerContainer.ToString());
                    }
                    break;
                case ELicenseBinding.None:
                    {
                        computerID = string.Empty;
                    }
                    break;

                default:
                    {
                        // Any binding not listed above falls back to the machine name.
                        computerID = Environment.MachineName;
                        break;
                    }
            }

            return computerID;
        }
        
        [SecuritySafeCritical]
		public string GetLicenseDetails(string licenseKey, string computerID)
		{
			//
			// NOTE: // We must call this method, skipping validation for it to update the license manager status code
			//
            string licenseDetails = ValidateLicenseEx2(licenseKey, computerID, true, true);

			return licenseDetails;
		}

        [SecuritySafeCritical] 
		public string ValidateLicenseEx2(string licenseKey, string computerID, bool skipWrites, bool skipExpiryValidation)
		{
            DisplayNagDialog();

            string integrityMessage = string.Empty;
            string ret = string.Empty;
            bool ok = false;

            // An integrity failure stops validation before anything else and reports status 8, the
            // same as an empty key.
            if (validateIntegrity && ValidateIntegrity(ref integrityMessage) == false)
            {
                netLicenseMgr.SetLicenseStatus(8);
                return integrityMessage;
            }

            // This is set before the empty-key check, so ComputerID is updated even when
            // validation is refused.
            ComputerIdentifier = computerID;

            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                netLicenseMgr.SetLicenseStatus(8);
                return Resources.QlmMsg_ConfigActivationKeyEmpty;
            }

            if (productDefinedWithDotNetLib)
            {
                ok = netLicenseMgr.ValidateLicenseEx(licenseKey, GetComputerID(computerID), skipWrites, skipExpiryValidation, out ret);

                bool proceed = true;
                // Falls back to validating against a previous product version only when backward
                // compatibility is on and studio dev mode is off. If that fallback fails, the
                // status message is left off.
                if (!ok && backwardCompatible && !debugMode)
                {
                    //
                    // if validation fails, it may be because the product is an older version but
                    // the license was upgraded.
                    //
                    proceed = netLicenseMgr.IsValid();
                }

                if (proceed)
                {
                    string statusMessage;
                    if (CheckInstanceLimit(out statusMessage))
                        ret = ret + statusMessage;
                }
            }

            return ret;
        }

        public int Duration
        {
            [SecuritySafeCritical]
            get
            {
                int nDuration = netLicenseMgr.Duration;
                return nDuration;
            }
        }

        public int Features
        {
            [SecuritySafeCritical]
            get
            {
                // Index 0 is the first feature set, and GetFeatures reads any other set by index.
                int nFeatures = netLicenseMgr.Features[0];
                return nFeatures;
            }
        }

        [SecuritySafeCritical]
        public int GetFeatures(int featureSet)
        {
            int nFeatures = netLicenseMgr.Features[featureSet];
            return nFeatures;
        }
    }
}
