/*
 * Handles license and product-properties data held as signed XML, either in files or in strings.
 * Every read path first verifies the XML's RSA signature against RsaPublicKey through
 * ValidateSignature, and only then loads or deserializes the content. ValidateLicenseFileContent
 * checks the signature, falls back to a server download, and compares activation keys. It then
 * runs the local status check in ValidateActivationStatus and, when ValidateOnServer is set,
 * confirms with the server. ActivateWithServer re-fetches and re-validates a license and stores
 * its keys when the server reports changes or reactivation is needed.
 */
using System;
using System.IO;
using System.Text;

using IsLicenseNet;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        #region IQlmLicense Members

        public void CreateActivationKeyWithExpiryDate(string webServiceUrl, string email, int features, int numSeats, bool useMultipleActivationsKey, string qlmVersion,
            string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, out string response)
        {
            // Packs the single feature value into the first of four feature slots and zeroes the
            // rest, so the array-based Ex overload receives the same data.
            int[] featureCodes;

            response = String.Empty;

            featureCodes = new int[4];
            featureCodes[0] = features;
            featureCodes[1] = 0;
            featureCodes[2] = 0;
            featureCodes[3] = 0;

            // The out response comes straight from the Ex overload; the empty assignment above
            // only covers the definite-assignment rule.
            CreateActivationKeyWithExpiryDateEx( webServiceUrl, email, featureCodes, numSeats, useMultipleActivationsKey, 
                qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, out response);
        }

        public void CreateOrder(string webServiceUrl, string email, int features, int numSeats, bool useMultipleActivationsKey,
                                string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration,
                                string orderID, int orderStatus, out string response)
        {
            int[] featureCodes;

            response = String.Empty;

            // Same four-slot packing as CreateActivationKeyWithExpiryDate: the caller's feature
            // value goes in slot 0 and slots 1 to 3 stay zero.
            featureCodes = new int[4];
            featureCodes[0] = features;
            featureCodes[1] = 0;
            featureCodes[2] = 0;
            featureCodes[3] = 0;

            CreateOrderEx(webServiceUrl, email, featureCodes, numSeats, useMultipleActivationsKey,
                                               qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, orderID, 
                                               orderStatus, out response);
        }


        public bool WriteProductPropertiesFile(string activationKey, string licenseFile, out string errorMessage)
        {
            string productPropertiesXml;
            bool retVal = false;

            errorMessage = String.Empty;

            try
            {
                // Downloads the product properties for the activation key; an empty or whitespace
                // reply stops here with a fixed message and nothing is written.
                productPropertiesXml = GetProductProperties(String.Empty, 
                                                                 activationKey, 
                                                                 out string downloadResponse);

                if (string.IsNullOrWhiteSpace(productPropertiesXml))
                {
                    errorMessage = "Could not download product properties file from server.";
                    return false;
                }

                IQlmProductProperties productProperties = new QlmProductProperties();

                // The XML is written as UTF-8 without a byte order mark before the signature
                // check, so the return value reports only whether the signature held, not whether
                // the file was written.
                File.WriteAllText(licenseFile, productPropertiesXml, new UTF8Encoding(false));

                if (productProperties.ValidateSignature(productPropertiesXml,
                                                        RsaPublicKey,
                                                        out errorMessage))
                {
                    retVal = true;
                }

                else
                {
                    // On a failed signature, three events are logged: the public key, the
                    // downloaded XML and the verifier's own message. The caller then gets the
                    // generic invalid-signature text instead.
                    LogEvent(4, 255, StringResolver.GetErrorMessage(50617), String.Format(StringResolver.GetErrorMessage(50510), RsaPublicKey));
                    LogEvent(4, 260, StringResolver.GetErrorMessage(50617), String.Format(StringResolver.GetErrorMessage(50526), productPropertiesXml));
                    LogEvent(1, 265, StringResolver.GetErrorMessage(50617), String.Format(StringResolver.GetErrorMessage(50603), errorMessage));

                    errorMessage = Resources.InvalidSignature;
                }
            }

            catch (Exception ex)
            {
                // Any exception from the download, the write or the verification is reported
                // through errorMessage, and the method returns false.
                errorMessage = ex.Message;
            }

            return retVal;
        }

        public IQlmProductProperties ReadProductPropertiesFile(string productPropertiesFileName, out string errorMessage)
        {
            errorMessage = String.Empty;
            // A missing file or an exception yields this empty properties object rather than null,
            // so callers must check errorMessage to tell failure from an empty result.
            IQlmProductProperties productProperties = new QlmProductProperties();

            try
            {
                if (File.Exists(productPropertiesFileName))
                {
                    // Byte-order-mark detection is on, so files written with or without a BOM both
                    // read correctly.
                    using (StreamReader streamReader = new StreamReader(productPropertiesFileName, System.Text.Encoding.UTF8, true))
                    {
                        string xmlContent = streamReader.ReadToEnd();

                        // ParseProductProperties returns null when the signature fails, so this
                        // method can return null on that path.
                        productProperties = ParseProductProperties(xmlContent, out errorMessage);
                    }
                }

                else
                {
                    errorMessage = String.Format("File does not exist:. {0}", productPropertiesFileName);
                }
            }

            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }

            return productProperties;
        }


        public IQlmProductProperties ParseProductProperties(string productPropertiesXml, out string errorMessage)
        {
            errorMessage = String.Empty;
            IQlmProductProperties productProps = new QlmProductProperties();

            try
            {
                // The signature is checked before deserializing, so unsigned or altered XML is
                // never loaded into the properties object.
                if (   !productProps.ValidateSignature(productPropertiesXml, 
                                                       RsaPublicKey,
                                                       out errorMessage) )
                {
                    return null;
                }

                productProps.Deserialize(productPropertiesXml);
            }

            catch (Exception ex)
            {
                // If Deserialize throws, the partly filled object is still returned, with the
                // exception text in errorMessage.
                errorMessage = ex.Message;
            }

            return productProps;
        }

        public bool ValidateSignature(string xmlValue,
                                      string publicKey,
                                      out string errorMessage)
        {
            bool retVal = false;

            errorMessage = string.Empty;

            // A blank key or blank XML returns false without setting errorMessage, which leaves it
            // empty.
            if ( !string.IsNullOrWhiteSpace(publicKey) && !string.IsNullOrWhiteSpace(xmlValue) )
            {
                try
                {
                    // The RSA key size is derived from the public key string itself, so keys of
                    // different sizes verify through the same code.
                    int keySize = RsaXmlSigner.ResolveKeySize(publicKey);

                    using (RsaXmlSigner rsaKey = new RsaXmlSigner(keySize))
                    {
                        // Only the public modulus is loaded, so this signer can verify signatures
                        // but the code here gives it nothing to sign with.
                        rsaKey.Modulus = publicKey;

                        retVal = rsaKey.VerifyXmlSignature(xmlValue);
                        if (!retVal)
                            errorMessage = Resources.InvalidSignature;
                    }
                }

                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }

            return retVal;
        }

        public virtual bool ValidateLicenseFile(string webServiceUrl, 
                                        string licenseFileName, 
                                        string activationKey, 
                                        string computerID, 
                                        ELicenseBinding licenseBinding, 
                                        out ILicenseInfo licenseInfo)
        {
            licenseInfo = new LicenseInfo();

            // A missing file sets LicenseStatus to 0 and returns false without contacting the
            // server; an existing file is read as UTF-8 and handed to the content validator.
            if ( File.Exists( licenseFileName ) )
            {
                string sData = File.ReadAllText(licenseFileName, System.Text.Encoding.UTF8);

                return ValidateLicenseFileContent(webServiceUrl, sData, activationKey, computerID, licenseBinding, out licenseInfo);
            }

            else
            {
                licenseInfo.ErrorMessage = String.Format(Resources.LicenseFileNotFound, licenseFileName);
                licenseInfo.LicenseStatus = 0;

                return false;
            }
        }

        public virtual bool ValidateLicenseFileContent(string webServiceUrl,
                                               string licenseFileContent,
                                               string activationKey,
                                               string computerID,
                                               ELicenseBinding licenseBinding,
                                               out ILicenseInfo licenseInfo)
        {
            bool retVal = false;
            bool licenseSaveTrialExpirey = false;
            bool serverLicenseChanged = false;
            string errorMessage;

            licenseInfo = new LicenseInfo();

            // activationKey must not be null, because Replace is called on it directly. Dashes are
            // stripped so that "AB-CD" and "ABCD" compare equal with the key stored in the
            // license.
            activationKey = activationKey.Replace("-", "");

            // When no computer ID is given, it is derived from the requested binding.
            if (string.IsNullOrEmpty(computerID))
                computerID = GetComputerID(licenseBinding);

            if (!string.IsNullOrEmpty(licenseFileContent))
            {
                bool isSignatureValid = ValidateSignature(licenseFileContent, RsaPublicKey, out errorMessage);

                if (!isSignatureValid)
                {
                    // If the local content's signature fails and a key is known, a fresh copy is
                    // downloaded from the server and read back, then its signature is checked
                    // again.
                    if (ValidateOnServer && !String.IsNullOrEmpty(activationKey))
                    {
                        if (DownloadLicenseFileFromServer(webServiceUrl, activationKey, computerID, out errorMessage))
                        {
                            licenseFileContent = ReadActivatedLicenseFile();

                            isSignatureValid = ValidateSignature(licenseFileContent, RsaPublicKey, out errorMessage);
                        }
                    }
                }

                if (isSignatureValid)
                {
                    licenseInfo.LoadLicenseXml(licenseFileContent, computerID);

                    // Dashes are stripped from the license's own key as well, so the comparison
                    // below ignores formatting on both sides.
                    string licenseActivationKey = licenseInfo.ActivationKey.Replace("-", "");
                    string licenseComputerKey = licenseInfo.ComputerKey;

                    // An empty caller key skips the mismatch check, and the key found in the
                    // license is used from here on.
                    if (!string.IsNullOrEmpty(activationKey))
                    {
                        if (activationKey != licenseActivationKey)
                        {
                            licenseInfo.ErrorMessage = string.Format(Resources.ActivationKeyMismatch, activationKey, licenseActivationKey);
                            return false;
                        }
                    }

                    int licenseStatus = 1;

                    // serverLicenseChanged is passed as the needsActivation flag, so it becomes
                    // true when the local status carries the key-needs-activation bit. computerID
                    // may also be replaced with a binding-derived value.
                    retVal = ValidateActivationStatus( licenseActivationKey, 
                                                       licenseComputerKey, 
                                                       ref computerID, 
                                                       licenseBinding, 
                                                       ref serverLicenseChanged, 
                                                       ref errorMessage, 
                                                       out bool needsReactivation, 
                                                       out licenseStatus );

                    if (retVal && ValidateOnServer)
                    {
                        ILicenseInfo serverLicenseInfo = new LicenseInfo();

                        // The server check runs only when the local check passed and
                        // ValidateOnServer is set. Its error code and message replace the local
                        // ones if it fails.
                        if (!ValidateLicenseOnServerEx2(string.Empty,
                                                            licenseActivationKey,
                                                            licenseComputerKey,
                                                            computerID,
                                                            Environment.MachineName,
                                                            true,
                                                            ref serverLicenseInfo,
                                                            out EServerErrorCode serverErrorCode,
                                                            out string serverMessage))
                        {
                            if (licenseInfo.ServerErrorCode == EServerErrorCode.License_ComputerKeyMismatch)
                            {
                                // On the computer-key-mismatch path, a successful reactivation
                                // returns true at once, and licenseInfo keeps the values loaded
                                // from the file.
                                if (ActivateWithServer(webServiceUrl, licenseActivationKey, computerID))
                                {
                                    return true;
                                }
                            }

                            licenseInfo.ErrorMessage = serverMessage;
                            licenseInfo.ServerErrorCode = serverErrorCode;

                            return false;
                        }

                        else if (serverErrorCode == EServerErrorCode.NoError)
                        {
                            // A new expiry date, new features, or a floating-seat count other than
                            // -1 from the server marks the license for re-fetching through
                            // ActivateWithServer below.
                            licenseSaveTrialExpirey = (serverLicenseInfo.NewExpiryDate != DateTime.MinValue ||
                                                       !String.IsNullOrEmpty(serverLicenseInfo.NewFeatures) ||
                                                       (serverLicenseInfo.NewFloatingSeats != -1));
                        }
                    }

                    else
                    {
                        // Reached when the local check failed or server validation is off. The
                        // local message and status are copied into licenseInfo.
                        licenseInfo.ErrorMessage = errorMessage;
                        licenseInfo.LicenseStatus = licenseStatus;

                        // A key that still needs activation is reported with status 512 in place
                        // of the local status value.
                        if (serverLicenseChanged)
                            licenseInfo.LicenseStatus = 512;
                    }

                    // Reactivation replaces the result. For example, a status with bit 32 set
                    // gives retVal false and needsReactivation true, and a successful server
                    // activation then turns the result true.
                    if ((needsReactivation || licenseSaveTrialExpirey) && ValidateOnServer)
                        retVal = ActivateWithServer(webServiceUrl, licenseActivationKey, computerID);
                }

                else
                {
                    licenseInfo.ErrorMessage = errorMessage;
                }
            }

            else
            {
                licenseInfo.ErrorMessage = Resources.LicenseFileEmpty;
            }

            // When the key-needs-activation flag was raised and a key was loaded, the license's
            // features, expiry and seat count are copied into the license manager. Any exception
            // here is ignored.
            if (serverLicenseChanged && !string.IsNullOrEmpty(licenseInfo.ActivationKey)) 
            {
                try
                {
                    this.netLicenseMgr.Features = ConvertFeaturesToArray(licenseInfo.Features);
                    this.netLicenseMgr.ExpiryDate = licenseInfo.ExpiryDate;
                    this.netLicenseMgr.NumberOfLicenses = licenseInfo.NumLicenses;
                }

                catch
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Works only when the server answers the ping; otherwise it returns false without
        /// requesting anything.
        /// </summary>
        private bool ActivateWithServer(   string webServiceUrl, 
                                           string activationKey, 
                                           string computerID)
        {
            bool retVal = false;

            if ( !PingEx( webServiceUrl, 
                          out string licenseContent, 
                          out DateTime newExpiryDate ) )
            {
                return retVal;
            }

            licenseContent = string.Empty;

            // Fetches the license for this key and computer. ParseResults then fills licenseInfo
            // and reports whether the reply could be used.
            GetLicenseFile(webServiceUrl, activationKey, string.Empty, computerID, out licenseContent);

            ILicenseInfo licenseInfo = new LicenseInfo();
            string responseText = string.Empty;

            if (ParseResults(licenseContent, ref licenseInfo, ref responseText))
            {
                string computerKey = licenseInfo.ComputerKey;
                bool needsActivation = false;
                string returnMsg = string.Empty;

                // UserDefined binding makes the check use computerID as given rather than
                // re-deriving it. The needsActivation and returnMsg results are not used after
                // this call.
                retVal = ValidateActivationStatus(activationKey,
                                                  computerKey,
                                                  ref computerID,
                                                  ELicenseBinding.UserDefined,
                                                  ref needsActivation,
                                                  ref returnMsg,
                                                  out bool needsReactivation,
                                                  out int status);

                // Keys are stored only when the fetched license passes the status check.
                if (retVal)
                    StoreKeys(activationKey, computerKey);
            }

            return retVal;
        }

        private bool ValidateActivationStatus(string activationKey,
                                              string computerKey,
                                              ref string computerID,
                                              ELicenseBinding binding,
                                              ref bool needsActivation,
                                              ref string returnMsg,
                                              out bool needsReactivation,
                                              out int status)
        {
            bool retVal = false;
            // The computer key is checked first; if it is blank, the activation key is used
            // instead, and if both are blank the result is false with status 1.
            string activationCode = computerKey;

            needsActivation = false;
            needsReactivation = false;
            status = 1;

            if (string.IsNullOrWhiteSpace(activationCode))
            {
                activationCode = activationKey;

                if (string.IsNullOrWhiteSpace(activationCode))
                    return false;
            }

            if (binding == ELicenseBinding.UserDefined)
            {
                // With UserDefined binding the caller's computer ID is used. Other bindings
                // validate by binding and then overwrite the caller's computerID with the derived
                // value.
                returnMsg = ValidateLicenseEx(activationCode, computerID);
            }

            else
            {
                returnMsg = ValidateLicenseEx3(activationCode, binding, false, false);
                computerID = GetComputerID(binding);
            }

            // The status is read from LicenseStatus after the validation call above, so that call
            // must come first.
            status = (int)LicenseStatus;

            // Any of bits 8, 16, 256, 1024 or 128 fails the check outright, before the other bits
            // are examined. For example, status 12 (8|4) fails even though bit 4 is set.
            if ((status & 8) != 0
                || (status & 16) != 0
                || (status & 256) != 0
                || (status & 1024) != 0
                || (status & 128) != 0)
                retVal = false;

            else if ((status & 32) != 0)
            {
                retVal = false;
                needsReactivation = true;
            }

            else if ((status & 4) != 0)
            {
                if ((status & 64) != 0)
                {
                    retVal = false;
                    needsReactivation = true;
                }

                else
                    retVal = true;
            }

            else if ((status & 2) != 0)
            {
                retVal = true;
            }

            if (retVal)
            {
                // A passing status that also carries the key-needs-activation bit is turned into a
                // failure, with needsActivation set so the caller can act on it.
                if ((status & (int)ELicenseStatus.EKeyNeedsActivation) != 0)
                {
                    needsActivation = true;
                    retVal = false;
                }
            }

            return retVal;
        }

        #endregion IQlmLicense Members
    }
}
