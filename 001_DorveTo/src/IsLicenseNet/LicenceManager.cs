/*
 * Validates license keys for one product and version, tracks evaluation periods, and creates new
 * keys through the license engines. A caller first sets the product with DefineProduct. It then
 * calls ValidateLicense or ValidateLicenseEx, which picks the v5 or the latest engine, has it
 * decode the key with the encryption key, and turns the decoded product, version, type and expiry
 * into bits of the status field. Keys with an expiry date or a duration then go through
 * ProcessDemoLicenseWindows or ProcessDemoLicense, which keep each key's first-run date and the
 * last-run date in the registry or the IsRegistryKey store, encoded by EncodeRegistryValue.
 * IsValid, IsEvaluation, DaysLeft and the feature getters read the state left behind, while trial
 * processing shares one static lock and all instances share one static log stream.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Win32;

using DorveTo;

namespace IsLicenseNet
{
    /// <summary>
    /// Each validation overwrites the instance's status, dates, license type and features, so
    /// whatever is read afterwards belongs to the most recent call on this instance.
    /// </summary>
    [System.Serializable]
    public class LicenceManager
    {
        /// <summary>
        /// Starts in status 8, the same value DefineProduct sets and most failed validations leave,
        /// so IsValid returns false until a key validates. Generic keys are refused and evaluation
        /// data is kept per user unless the caller changes these defaults.
        /// </summary>
        public LicenceManager()
        {
            this.status = 8;
            this.daysLeft = -1;
            this.productID = 0;
            this.majorVersion = 0;
            this.minorVersion = 0;
            this.features = new int[MAX_FEATURE_SETS];
            this.expiryDate = DateTime.MinValue;
            this.installationDate = DateTime.MinValue;
            this.numLicenses = 1;
            this.encryptionKey = string.Empty;
            this.productName = string.Empty;
            this.persistenceKey = string.Empty;
            this.logFile = string.Empty;
            this.engineVersion = LATEST_ENGINE_VERSION;
            this.machineIDCheckSum = string.Empty;
            this.licenseType = ELicenseType.PermanentGeneric;
            this.backwardCompatible = true;
            this.evaluationPerUser = true;
            this.allowGenericKeys = false;
            this.privateKey = string.Empty;
            this.publicKey = string.Empty;
        }

        /// <summary>
        /// Uses IsLevelSet's subset rule, so besides a status carrying the demo bit, a status of 0,
        /// as left by ClearValidationResults, also reads as an evaluation.
        /// </summary>
        public bool IsEvaluation
        {
            get
            {
                if (!this.IsLevelSet(this.status, (int)ELicenseStatus.EKeyDemo))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Trial length in days copied from the last decoded key; the trial checks treat only
        /// values above 0 as a duration.
        /// </summary>
        public int Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// Hands out the live array, not a copy, so writes through it change what IsFeatureEnabled
        /// sees; ValidateLicenseEx replaces it with a fresh zeroed array on every call.
        /// </summary>
        public int[] Features
        {
            get { return this.features; }
            set { this.features = value; }
        }

        public int ProductID
        {
            get { return this.productID; }
        }

        public int MajorVersion
        {
            get { return this.majorVersion; }
        }

        public int MinorVersion
        {
            get { return this.minorVersion; }
        }

        /// <summary>
        /// Stays -1 until a trial check computes it; for a demo key it becomes the smaller of the
        /// days left in the duration and the days left to the expiry date.
        /// </summary>
        public int DaysLeft
        {
            get { return this.daysLeft; }
            set { this.daysLeft = value; }
        }

        public DateTime ExpiryDate
        {
            get { return this.expiryDate; }
            set { this.expiryDate = value; }
        }

        public DateTime InstallationDate
        {
            get { return this.installationDate; }
            set { this.installationDate = value; }
        }

        public string LogFile
        {
            get { return this.logFile; }
            set { this.logFile = value; }
        }

        public string Version
        {
            get { return this.engineVersion; }
            set { this.engineVersion = value; }
        }

        public ELicenseType LicenseType
        {
            get { return this.licenseType; }
            set { this.licenseType = value; }
        }

        public int NumberOfLicenses
        {
            get { return this.numLicenses; }
            set { this.numLicenses = value; }
        }

        /// <summary>
        /// The persistence key given to DefineProduct; the trial code builds its storage path from
        /// it, and when it is empty no trial data is looked up or stored.
        /// </summary>
        public string GUID
        {
            get { return this.persistenceKey; }
        }

        public string EncryptionKey
        {
            get { return this.encryptionKey; }
        }

        public bool BackwardCompatible
        {
            get { return this.backwardCompatible; }
            set { this.backwardCompatible = value; }
        }

        /// <summary>
        /// When false, keys of type EvaluationGeneric or PermanentGeneric are rejected both by
        /// DoValidateLicense and by CreateLicenseKeyEx4.
        /// </summary>
        public bool AllowGenericKeys
        {
            get { return this.allowGenericKeys; }
            set { this.allowGenericKeys = value; }
        }

        /// <summary>
        /// Chooses HKEY_CURRENT_USER over HKEY_LOCAL_MACHINE for Windows trial data; when false,
        /// every write is mirrored to the current user and empty reads fall back to it.
        /// </summary>
        public bool EvaluationPerUser
        {
            get { return this.evaluationPerUser; }
            set { this.evaluationPerUser = value; }
        }

        public string PublicKey
        {
            get { return this.publicKey; }
            set { this.publicKey = value; }
        }

        public string PrivateKey
        {
            get { return this.privateKey; }
            set { this.privateKey = value; }
        }

        /// <summary>
        /// The setter replaces all status bits at once, without the clearing rules SetStatusBit
        /// applies.
        /// </summary>
        public int Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// How many days the recorded last-run date may be ahead of the current clock before a
        /// trial is rejected as tampered; the field defaults to 1.
        /// </summary>
        public int DateTamperingGracePeriod
        {
            get { return this.dateTamperingGracePeriod; }
            set { this.dateTamperingGracePeriod = value; }
        }

        // The names QlmLicense uses for the members above.
        public int LicMajorVersion => this.MajorVersion;

        public int LicMinorVersion => this.MinorVersion;

        public string EngineVersion
        {
            get { return this.Version; }
            set { this.Version = value; }
        }

        public bool BackwardCompatibility
        {
            get { return this.BackwardCompatible; }
            set { this.BackwardCompatible = value; }
        }

        public string DebugLogFilename
        {
            get { return this.LogFile; }
            set { this.LogFile = value; }
        }

        public void SetLicenseStatus(int licenseStatus) => this.status = licenseStatus;

        public DateTime GetExpirationDate() => this.expiryDate;

        public DateTime LicenseExpiryDate() => this.expiryDate;

        public DateTime LicenseInstallationDate() => this.installationDate;

        /// <summary>
        /// The trial length in days of the last validated key; -1 when it has none.
        /// </summary>
        public int GetDaysAvailable(string productName) => this.duration;

        /// <summary>
        /// Whole days since the trial's recorded first run; 0 when none is recorded.
        /// </summary>
        public int GetDaysUsed(string productName)
        {
            // No recorded first run counts as 0 days. The span is taken from DateTimeNow, so a
            // SimulatedDateTime shifts it, and the cast truncates, so 2.9 days gives 2.
            if (this.installationDate == DateTime.MinValue)
            {
                return 0;
            }
            return (int)this.DateTimeNow.Subtract(this.installationDate).TotalDays;
        }

        /// <summary>
        /// Sets the values that every later decode and comparison uses, so it has to run before
        /// validation or key creation. It always returns true and puts the status back to 8, so an
        /// earlier result no longer reads as valid.
        /// </summary>
        public bool DefineProduct(int productID, string productName, int majorVersion, int minorVersion, string encryptionKey, string persistenceKey)
        {
            this.productID = productID;
            this.majorVersion = majorVersion;
            this.minorVersion = minorVersion;
            this.productName = productName;
            this.encryptionKey = encryptionKey;
            this.persistenceKey = persistenceKey;
            this.status = 8;
            return true;
        }

        /// <summary>
        /// Reads the key's type first: only a PermanentComputerName key is checked against
        /// Environment.MachineName; every other type validates with an empty computer ID, with
        /// writes and full trial checks enabled.
        /// </summary>
        public bool ValidateLicense(string licenseKey, out string errMsg)
        {
            bool condWithLock = false;
            string computerID = string.Empty;

            ELicenseType eLicenseType = ELicenseType.PermanentActivation;
            errMsg = string.Empty;

            LicenseEngine.ParseLicenseType(licenseKey, ref eLicenseType, ref condWithLock);
            if (eLicenseType == ELicenseType.PermanentComputerName)
            {
                computerID = Environment.MachineName;
            }

            return this.ValidateLicenseEx(licenseKey, computerID, false, false, out errMsg);
        }

        public bool ValidateLicenseEx(string licenseKey, string computerID, out string errMsg)
        {
            return this.ValidateLicenseEx(licenseKey, computerID, false, false, out errMsg);
        }

        /// <summary>
        /// skipWrites stops the trial code from storing any dates. skipValidation replaces the
        /// trial bookkeeping of a demo key with a check of its expiry date alone.
        /// </summary>
        public bool ValidateLicenseEx(string licenseKey, string computerID, bool skipWrites, bool skipValidation, out string errMsg)
        {
            bool bOk = false;
            errMsg = string.Empty;

            // Cleared before an engine is chosen so that no feature bits survive from an earlier
            // key.
            this.features = new int[MAX_FEATURE_SETS];

            // When Version contains the marker text from the string table, keys that
            // IsV6LicenseKey does not recognize go to the v5 engine. The method then returns that
            // engine's result directly, or false when no v5 instance is available; v6 keys fall
            // through to the latest engine.
            if (this.engineVersion.Contains(StringTable.GetErrorMessage(30988)))
            {
                if (!LicenceManager.IsV6LicenseKey(licenseKey: licenseKey))
                {
                    LicenseEngineV5 licEngine5 = InstanceManager.ValidateLMV5Instance();
                    if (licEngine5 != null)
                    {
                        InstanceManager.PopulateInstanceWithProduct(licEngine5, this);
                        bOk = this.DoValidateLicense(licEngine5, licenseKey, computerID, skipWrites, skipValidation, out errMsg);
                    }
                    return bOk;
                }
            }

            // Without an engine instance the method returns false with errMsg still empty.
            LicenseEngine licEngine = InstanceManager.GetLatestLMInstance();
            if (licEngine != null)
            {
                InstanceManager.PopulateInstanceWithProduct(licEngine, this);
                bOk = this.DoValidateLicense(licEngine, licenseKey, computerID, skipWrites, skipValidation, out errMsg);
                if (bOk)
                {
                    // A success here overwrites any Version the caller set with
                    // LATEST_ENGINE_VERSION.
                    this.engineVersion = LATEST_ENGINE_VERSION;
                }
            }

            return bOk;
        }

        /// <summary>
        /// Only the first character is examined, compared with each v6 type cast to char, so the
        /// enum values double as the key's type letters. A null, empty or whitespace key returns
        /// false.
        /// </summary>
        public static bool IsV6LicenseKey(string licenseKey)
        {
            if (!string.IsNullOrWhiteSpace(licenseKey))
            {
                char ch = licenseKey[0];
                ELicenseType[] prefixes = LicenceManager.v6Prefixes;
                for (int i = 0; i < prefixes.Length; i++)
                {
                    if (ch == (char)prefixes[i])
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets the status and has the engine decode the key. The private ValidateLicense then
        /// sets status bits, and the first matching bit, in the fixed order below, decides bOk and
        /// the message. Demo keys go on into the trial bookkeeping for the current platform.
        /// </summary>
        private bool DoValidateLicense(LicenseEngineBase licEngine, string licenseKey, string computerID, bool skipWrites, bool skipExpiryValidation, out string errMsg)
        {
            bool bOk = true;
            string strMessage;
            errMsg = string.Empty;

            // Key and computer ID are both passed through TrimAndMakeV3IfRequired before logging
            // and decoding, so everything below sees the adjusted form.
            licenseKey = QlmLicense.TrimAndMakeV3IfRequired(license: licenseKey);
            computerID = QlmLicense.TrimAndMakeV3IfRequired(license: computerID);

            strMessage = string.Format(StringTable.GetErrorMessage(30725), licenseKey, computerID);
            this.LogInformation(strMessage);

            // The status goes to 0 and then, without logging, to 8 through SetStatusBit, so any
            // return before the engine sets bits reports 8.
            this.status = 0;
            this.SetStatusBit(8, false);

            // An empty or whitespace key returns false with errMsg left empty and status 8.
            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                return false;
            }

            // Reset so that a DaysLeft from an earlier key is never read for this one.
            this.daysLeft = -1;

            if (licEngine != null)
            {
                strMessage = string.Format(StringTable.GetErrorMessage(32668), licenseKey);
                this.LogInformation(strMessage);

                bool hasExpiryDate = false;
                // The type parsed from the key text is stored straight into licenseType; on a
                // successful decode the engine's own type overwrites it.
                LicenseEngine.ParseLicenseType(licenseKey, ref this.licenseType, ref hasExpiryDate);
                if (!this.allowGenericKeys)
                {
                    if (this.licenseType == ELicenseType.EvaluationGeneric || this.licenseType == ELicenseType.PermanentGeneric)
                    {
                        strMessage = string.Format(QlmStringLanguage.Value_GenericLicenseKeyNotAllowed, licenseKey, this.licenseType.ToString());
                        this.LogError(strMessage);
                        errMsg = strMessage;
                        // Generic keys are refused before any decoding when AllowGenericKeys is
                        // false.
                        this.status = 8;
                        return false;
                    }
                }

                // validate license using encryption key
                licEngine.MachineID = computerID;
                // Decoding uses the encryption key given to DefineProduct. A key that does not
                // decode ends here with status 8 and the unexpected-format message.
                bool bDecrypted = licEngine.Decode(licenseKey, this.encryptionKey);
                this.LogInformation(StringTable.GetErrorMessage(32461));
                if (bDecrypted)
                {
                    // Only a decoded key has its product, version, expiry and machine compared
                    // with this instance's values.
                    bOk = this.ValidateLicense(licEngine, licenseKey, this.productID, this.majorVersion,
                        this.minorVersion, this.encryptionKey, computerID, skipExpiryValidation);
                }
                else
                {
                    this.LogError(StringTable.GetErrorMessage(32404));
                    strMessage = string.Format(QlmStringLanguage.Value_UnexpectedLicenseFormat, licenseKey);
                    this.LogError(strMessage);
                    errMsg = strMessage;
                    this.status = 8;
                    return false;
                }
            }

            // The first matching bit wins, so a product mismatch is reported ahead of a version
            // mismatch, and both ahead of status 8 or a machine mismatch.
            if (this.IsLevelSet(this.status, ELicenseStatus.EKeyProductInvalid))
            {
                strMessage = string.Format(QlmStringLanguage.Value_InvalidProductKeyOrActivationKeyNotFound, licenseKey);
                this.LogError(string.Concat(StringTable.GetErrorMessage(32437), strMessage));
                errMsg = strMessage;
                bOk = false;
            }
            else if (this.IsLevelSet(this.status, ELicenseStatus.EKeyVersionInvalid))
            {
                strMessage = string.Format(QlmStringLanguage.Value_NotValidForCurrentVersion, licenseKey);
                this.LogError(string.Concat(StringTable.GetErrorMessage(32419), strMessage));
                errMsg = strMessage;
                bOk = false;
            }
            else if (this.IsLevelSet(this.status, 8))
            {
                strMessage = string.Format(QlmStringLanguage.Value_UnexpectedLicenseFormat, licenseKey);
                this.LogError(string.Concat(StringTable.GetErrorMessage(32337), strMessage));
                errMsg = strMessage;
                bOk = false;
            }
            else if (this.IsLevelSet(this.status, ELicenseStatus.EKeyMachineInvalid))
            {
                strMessage = string.Format(QlmStringLanguage.Value_ProductKeyIsNotValidForComputerID, licenseKey);
                this.LogError(string.Concat(StringTable.GetErrorMessage(32383), strMessage));
                errMsg = strMessage;
                bOk = false;
            }
            else if (this.IsLevelSet(this.status, ELicenseStatus.EKeyDemo))
            {
                // With skipExpiryValidation the store is not touched and bOk stays true even when
                // the expired bit is set. A duration-only key is never marked expired here,
                // because ComputeExpiryDays then returns its positive duration.
                if (skipExpiryValidation)
                {
                    if (this.ComputeExpiryDays(this.DateTimeNow) <= 0)
                    {
                        errMsg = string.Format(QlmStringLanguage.Value_LicenseExpiredOn, QlmUtils.GetDateTimeString(ref this.expiryDate));
                        this.SetStatusBit((int)ELicenseStatus.EKeyExpired);
                    }
                }
                else if (!OperatingSystem.IsWindows())
                {
                    bOk = this.ProcessDemoLicense(licEngine, licenseKey, skipWrites, out errMsg);
                }
                else
                {
                    bOk = this.ProcessDemoLicenseWindows(licEngine, licenseKey, skipWrites, out errMsg);
                }
            }
            else if (this.IsLevelSet(this.status, ELicenseStatus.EKeyPermanent))
            {
                // A permanent key needs no further checks and returns true with an empty errMsg.
                this.LogInformation(StringTable.GetErrorMessage(32365));
                strMessage = string.Empty;
                errMsg = strMessage;
                bOk = true;
            }
            else
            {
                // A status matching none of the bits above is reported as a format error and reset
                // to 8.
                strMessage = string.Format(QlmStringLanguage.Value_UnexpectedLicenseFormat, licenseKey);
                this.LogError(string.Concat(StringTable.GetErrorMessage(32297), strMessage));
                errMsg = strMessage;
                this.status = 8;
                bOk = false;
            }

            // Runs after the chain and overrides it. A key needing activation returns true with
            // the need-to-activate message even if a branch above set bOk to false, so callers
            // must read IsValid or the status for the real state.
            if (this.IsLevelSet(this.status, ELicenseStatus.EKeyNeedsActivation))
            {
                strMessage = string.Format(QlmStringLanguage.Value_NeedToActivate, licenseKey);
                this.LogInformation(string.Concat(StringTable.GetErrorMessage(29461), strMessage));
                errMsg = strMessage;
                bOk = true;
            }

            this.LogInformation(StringTable.GetErrorMessage(29440));
            return bOk;
        }

        /// <summary>
        /// A MinValue date together with a duration of -1 asks for a permanent key; any other pair
        /// asks for an evaluation key. Both types are generic, so with AllowGenericKeys false this
        /// returns an empty string and sets status 8.
        /// </summary>
        public string CreateLicenseKey(DateTime dtExpiryDate, int nExpiryDuration)
        {
            ELicenseType licenseType = ELicenseType.EvaluationGeneric;
            if (dtExpiryDate == DateTime.MinValue && nExpiryDuration == -1)
            {
                licenseType = ELicenseType.PermanentGeneric;
            }
            return this.CreateLicenseKeyEx2(dtExpiryDate, nExpiryDuration, 1, licenseType, null);
        }

        public string CreateLicenseKeyEx(ELicenseType eLicenseType, string computerID)
        {
            // No expiry date, a duration of -1, one license and all four feature sets zero.
            return this.CreateLicenseKeyEx2(DateTime.MinValue, -1, 1, eLicenseType, computerID);
        }

        public string CreateLicenseKeyEx2(DateTime dtExpiryDate, int nExpiryDuration, int numberOfLicenses, ELicenseType eLicenseType, string computerID)
        {
            return this.CreateLicenseKeyEx3(
                dtExpiryDate, nExpiryDuration, numberOfLicenses, eLicenseType, computerID, 0x00);
        }

        /// <summary>
        /// The single feature value goes into set 0; sets 1 to 3 stay zero.
        /// </summary>
        public string CreateLicenseKeyEx3(DateTime dtExpiryDate, int expiryDuration, int numberOfLicenses, ELicenseType eLicenseType, string computerID, int features)
        {
            int[] featuresArray = new int[MAX_FEATURE_SETS];
            featuresArray[0] = features;

            return this.CreateLicenseKeyEx4(
                dtExpiryDate, expiryDuration, numberOfLicenses, eLicenseType, computerID, featuresArray);
        }

        /// <summary>
        /// Builds one key with the engine selected by Version, the product fields set by
        /// DefineProduct and the given terms. The status becomes EKeyPermanent when a key comes
        /// back, whatever type was requested, or 8 when none does.
        /// </summary>
        public string CreateLicenseKeyEx4(DateTime dtExpiryDate, int expiryDuration, int numberOfLicenses, ELicenseType eLicenseType, string computerID, int[] features)
        {
            string licenseKey = string.Empty;

            // The random number is formatted with string-table text and only the first character
            // of the result is passed to the engine as the seed.
            int seed = new Random().Next(int.MaxValue);
            string keySeed = string.Format(StringTable.GetErrorMessage(30364), seed);
            keySeed = keySeed.Substring(0, 1);

            if (!this.allowGenericKeys)
            {
                if (eLicenseType == ELicenseType.EvaluationGeneric || eLicenseType == ELicenseType.PermanentGeneric)
                {
                    this.status = 8;
                    return string.Empty;
                }
            }

            ArrayList keys;
            // The v5 engine is used when Version contains the marker text from the string table,
            // otherwise the latest engine. Both receive the same arguments and are asked for a
            // list of one key.
            if (this.engineVersion.Contains(StringTable.GetErrorMessage(30222)))
            {
                LicenseEngineV5 licEngine2 = InstanceManager.ValidateLMV5Instance();
                InstanceManager.PopulateInstanceWithProduct(licEngine2, this);
                licEngine2.InitializeLicense(
                    keySeed, 0u, this.productID, this.majorVersion, this.minorVersion,
                    features, this.encryptionKey, dtExpiryDate, expiryDuration, numberOfLicenses,
                    eLicenseType, computerID);

                // The caller's array itself, not a copy, is kept for GetFeaturesToEnable.
                this.featuresToEnable = features;
                keys = licEngine2.BuildKeyList(1);
            }
            else
            {
                LicenseEngine licEngine2 = InstanceManager.GetLatestLMInstance();
                InstanceManager.PopulateInstanceWithProduct(licEngine2, this);
                licEngine2.InitializeWithSeed(
                    keySeed, 0u, this.productID, this.majorVersion, this.minorVersion,
                    features, this.encryptionKey, dtExpiryDate, expiryDuration, numberOfLicenses,
                    eLicenseType, computerID);

                this.featuresToEnable = features;
                keys = licEngine2.GenerateKeys(1);
            }
            if (keys.Count > 0)
            {
                // Only the first key in the list is returned.
                licenseKey = (string)keys[0];
                this.status = (int)ELicenseStatus.EKeyPermanent;
            }
            else
            {
                this.status = 8;
            }

            return licenseKey;
        }

        /// <summary>
        /// Feature text such as "0:3,1:8" becomes [3, 8, 0, 0] through ParseFeaturesToArray before
        /// the key is built.
        /// </summary>
        public string CreateLicenseKeyEx5(DateTime dtExpiryDate, int expiryDuration, int numberOfLicenses, ELicenseType eLicenseType, string computerID, string features)
        {
            int[] featuresArray = this.ParseFeaturesToArray(featureList: features);
            return this.CreateLicenseKeyEx4(dtExpiryDate, expiryDuration, numberOfLicenses, eLicenseType, computerID, featuresArray);
        }

        /// <summary>
        /// A set index of 4 or more, or a null feature array, gives false. The feature is a bit
        /// mask tested against one set.
        /// </summary>
        public bool IsFeatureEnabled(int featureSet, int feature)
        {
            if (featureSet >= MAX_FEATURE_SETS || this.features == null)
            {
                return false;
            }

            // The guard lets through values of 1 or less and even values up to 0x100, so 3 or
            // 0x200 return false without reading the set, and 0 is true for any set.
            if (feature > 0x01 && (feature > 0x100 || feature % 2 != 0))
            {
                return false;
            }
            // A mask with several bits, such as 6, is true only when both bit 2 and bit 4 are on
            // in that set.
            return (this.features[featureSet] & feature) == feature;
        }

        /// <summary>
        /// False whenever the status matches 8, a product, version or machine mismatch, 1024 or 128
        /// under IsLevelSet. After that, a demo status is valid only while the expired bit is off,
        /// and any other status, including permanent, is valid. A status of 0 matches every bit, so
        /// it is invalid.
        /// </summary>
        public bool IsValid()
        {
            bool bConditionMet = false;

            if (IsLevelSet(this.status, 8) ||
                IsLevelSet(this.status, (int)ELicenseStatus.EKeyProductInvalid) ||
                IsLevelSet(this.status, (int)ELicenseStatus.EKeyVersionInvalid) ||
                IsLevelSet(this.status, (int)ELicenseStatus.EKeyMachineInvalid) ||
                IsLevelSet(this.status, 1024) ||
                IsLevelSet(this.status, 128))
            {
                return false;
            }

            if (IsLevelSet(this.status, (int)ELicenseStatus.EKeyDemo))
            {
                if (!IsLevelSet(this.status, (int)ELicenseStatus.EKeyExpired))
                {
                    bConditionMet = true;
                }
            }
            else
            {
                bConditionMet = true;
            }
            return bConditionMet;
        }

        /// <summary>
        /// An index outside the array is swallowed by the catch and gives 0, the same as an empty
        /// set.
        /// </summary>
        public int GetFeatures(int featureSet)
        {
            if (this.features != null)
            {
                try
                {
                    return this.features[featureSet];
                }
                catch { }
            }
            return 0;
        }

        /// <summary>
        /// Reads the array kept by the last key creation; gives 0 when no key was created on this
        /// instance or the index is outside the array.
        /// </summary>
        public int GetFeaturesToEnable(int featureSet)
        {
            if (this.featuresToEnable != null)
            {
                try
                {
                    return this.featuresToEnable[featureSet];
                }
                catch { }
            }
            return 0;
        }

        /// <summary>
        /// Set indexes of 4 or more are ignored; a null array is first recreated with zeros, so the
        /// other sets read 0.
        /// </summary>
        public void SetFeature(long featureSet, int featureVal)
        {
            if (featureSet >= MAX_FEATURE_SETS)
            {
                return;
            }

            if (this.features == null)
            {
                this.features = new int[MAX_FEATURE_SETS];
            }

            this.features[featureSet] = featureVal;
        }

        public uint ValidateFile(string file, string password)
        {
            return 0;
        }

        public int GetStatus()
        {
            return this.status;
        }

        /// <summary>
        /// Leaves status 0, which IsValid treats as invalid and IsEvaluation as an evaluation.
        /// Features, install date and license type keep their values.
        /// </summary>
        public void ClearValidationResults()
        {
            this.status = 0;
            this.duration = -1;
            this.daysLeft = -1;
            this.numLicenses = 1;
            this.expiryDate = DateTime.MinValue;
        }

        /// <summary>
        /// Any value other than MinValue stands in for the clock in every trial and expiry
        /// calculation done through DateTimeNow.
        /// </summary>
        public DateTime SimulatedDateTime
        {
            get { return this.simulatedDateTime; }
            set { this.simulatedDateTime = value; }
        }

        /// <summary>
        /// The real clock is read in UTC, so stored first-run and last-run dates are UTC too unless
        /// a simulated time is set.
        /// </summary>
        public DateTime DateTimeNow
        {
            get
            {
                if (this.simulatedDateTime == DateTime.MinValue)
                {
                    return DateTime.UtcNow;
                }
                else
                {
                    return this.simulatedDateTime;
                }
            }
        }

        /// <summary>
        /// When true, ComputeExpiryDays counts a leftover part of a day as a whole day; the default
        /// is true.
        /// </summary>
        public bool ExpiryDateRoundHoursUp
        {
            get { return this.expiryDateRoundHoursUp; }
            set { this.expiryDateRoundHoursUp = value; }
        }

        /// <summary>
        /// Compares the decoded key with the product and sets status bits. It returns false only
        /// for a key the engine rejects or a product or version mismatch, and true even when the
        /// machine check fails, so DoValidateLicense goes by the bits rather than by this result.
        /// </summary>
        private bool ValidateLicense(LicenseEngineBase licEngine, string licenseKey,
            int productID, int majorVer, int minorVer,
            string encryptionKey, string computerID, bool skipExpiryValidation)
        {
            if (!licEngine.IsValid())
            {
                // SetStatusBit returns false for 8, so the caller gets false here.
                return this.SetStatusBit(8);
            }
            int claimedProductID = licEngine.ProductID;
            int majorVersionDes = licEngine.MajorVersion;
            int minorVersionDES = licEngine.MinorVersion;
            // Copied before any comparison, so even a key for another product updates
            // NumberOfLicenses.
            this.numLicenses = licEngine.NumberOfLicenses;

            if (claimedProductID != productID)
            {
                return this.SetStatusBit((int)ELicenseStatus.EKeyProductInvalid);
            }

            // check versions compatibility
            if (majorVersionDes != majorVer || minorVersionDES != minorVer)
            {
                // Both version parts must match exactly, so a key for 2.1 fails on a product
                // defined as 2.0, and a key for 2.0 fails on 2.1.
                return this.SetStatusBit((int)ELicenseStatus.EKeyVersionInvalid);
            }

            bool hasExpiryDateOrDuration = false;

            // MinValue means the key has no expiry date, and a duration of 0 or less means it has
            // no duration. Either limit alone makes it a demo key.
            this.expiryDate = licEngine.ExpirationDate;
            if (this.expiryDate != DateTime.MinValue)
            {
                hasExpiryDateOrDuration = true;
            }

            this.duration = licEngine.ExpirationDuration;
            if (this.duration > 0)
            {
                hasExpiryDateOrDuration = true;
            }

            this.licenseType = licEngine.LicenseType;

            if (hasExpiryDateOrDuration)
            {
                this.SetStatusBit((int)ELicenseStatus.EKeyDemo);
            }
            else
            {
                // EKeyPermanent replaces the whole status, which clears the 8 set in
                // DoValidateLicense. The demo bit instead clears 8 and the mismatch bits and is
                // ORed in.
                this.SetStatusBit((int)ELicenseStatus.EKeyPermanent);
            }

            // Every activation type adds the needs-activation bit on top of the demo or permanent
            // bit.
            if (this.licenseType == ELicenseType.PermanentActivation ||
                this.licenseType == ELicenseType.PermanentFloatingActivation ||
                this.licenseType == ELicenseType.TrialFloatingActivation ||
                this.licenseType == ELicenseType.PermanentCloudActivation ||
                this.licenseType == ELicenseType.SubscriptionActivation ||
                this.licenseType == ELicenseType.TrialActivation ||
                this.licenseType == ELicenseType.SubscriptionCloudActivation ||
                this.licenseType == ELicenseType.TrialCloudActivation ||
                this.licenseType == ELicenseType.SubscriptionFloatingActivation)
            {
                this.SetStatusBit((int)ELicenseStatus.EKeyNeedsActivation);
            }

            // Only these two types are tied to a machine. The ID stored in the key must equal
            // computerID, ignoring case, or the machine-invalid bit is added, while this method
            // still returns true.
            if (this.licenseType == ELicenseType.PermanentComputerName || this.licenseType == ELicenseType.PermanentComputerKey)
            {
                string computerIDKey = licEngine.MachineID;
                if (string.Compare(computerIDKey, computerID, true, CultureInfo.InvariantCulture) != 0)
                {
                    this.SetStatusBit((int)ELicenseStatus.EKeyMachineInvalid);
                }
            }

            return true;
        }

        private bool SetStatusBit(int stat)
        {
            return SetStatusBit(stat, true);
        }

        /// <summary>
        /// Adds one status value, clears the values it conflicts with, and logs unless logMessage
        /// is false. Only EKeyPermanent and EKeyDemo return true. EKeyPermanent, and any value
        /// without its own case, replace the whole status instead of being ORed in.
        /// </summary>
        private bool SetStatusBit(int stat, bool logMessage)
        {
            bool bResult = false;

            switch (stat)
            {
                case (int)ELicenseStatus.EKeyPermanent:
                    {
                        this.status = stat;
                        bResult = true;
                        break;
                    }
                case (int)ELicenseStatus.EKeyDemo:
                    {
                        this.status &= ~(int)ELicenseStatus.EKeyProductInvalid;
                        this.status &= ~(int)ELicenseStatus.EKeyVersionInvalid;
                        this.status &= ~8;
                        this.status |= stat;
                        bResult = true;
                        if (logMessage)
                        {
                            this.LogInformation(StringTable.GetErrorMessage(30004));
                        }
                        break;
                    }
                case 8:
                    {
                        // Setting 8 drops the permanent, demo and expired bits, so that a rejected
                        // key never also reads as permanent, demo or expired.
                        this.status &= ~(int)ELicenseStatus.EKeyPermanent;
                        this.status &= ~(int)ELicenseStatus.EKeyDemo;
                        this.status &= ~(int)ELicenseStatus.EKeyExpired;
                        this.status |= stat;
                        if (logMessage)
                        {
                            this.LogError(StringTable.GetErrorMessage(30034));
                        }
                        break;
                    }
                case (int)ELicenseStatus.EKeyProductInvalid:
                case (int)ELicenseStatus.EKeyVersionInvalid:
                    {
                        // A product or version mismatch also drops 8, permanent and demo, leaving
                        // the mismatch bit for DoValidateLicense to report.
                        this.status &= ~8;
                        this.status &= ~(int)ELicenseStatus.EKeyPermanent;
                        this.status &= ~(int)ELicenseStatus.EKeyDemo;
                        this.status |= stat;
                        if (logMessage)
                        {
                            this.LogError(StringTable.GetErrorMessage(30103));
                        }
                        break;
                    }
                case (int)ELicenseStatus.EKeyExpired:
                    {
                        // Expired, machine-invalid and needs-activation only clear 8 before being
                        // ORed in, so any demo or permanent bit stays set beside them.
                        this.status &= ~8;
                        this.status |= stat;
                        if (logMessage)
                        {
                            this.LogError(StringTable.GetErrorMessage(30062));
                        }
                        break;
                    }
                case (int)ELicenseStatus.EKeyMachineInvalid:
                    {
                        this.status &= ~8;
                        this.status |= stat;
                        if (logMessage)
                        {
                            this.LogError(StringTable.GetErrorMessage(30247));
                        }
                        break;
                    }
                case (int)ELicenseStatus.EKeyNeedsActivation:
                    {
                        this.status &= ~8;
                        this.status |= stat;
                        if (logMessage)
                        {
                            this.LogInformation(StringTable.GetErrorMessage(29898));
                        }
                        break;
                    }
                default:
                    {
                        this.status = stat;
                        if (logMessage)
                        {
                            this.LogInformation(StringTable.GetErrorMessage(26232));
                        }
                        break;
                    }
            }
            return bResult;
        }

        /// <summary>
        /// Empty or whitespace text gives MinValue and true, which the trial code treats as no
        /// date. Text in DATE_TIME_FMT, the format GetDateString writes, parses directly; anything
        /// else is logged and passed to TryParseDateRandomFormat.
        /// </summary>
        private bool GetDateFromString(string strDate, out DateTime date)
        {
            date = DateTime.MinValue;
            if (!string.IsNullOrWhiteSpace(strDate))
            {
                try
                {
                    date = DateTime.ParseExact(s: strDate, format: DATE_TIME_FMT, provider: CultureInfo.InvariantCulture);
                }
                catch
                {
                    this.LogError(string.Format(StringTable.GetErrorMessage(25900), strDate));
                    return this.TryParseDateRandomFormat(strDate, out date);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads fixed character positions: day at 0-1, month at 3-4 and year at 6-9. When the text
        /// is longer than 10, it also reads hours at 11-12, minutes at 14-15 and seconds at 17-18,
        /// and never checks the characters in between. Day must be 1-31, month 1-12 and year
        /// 1900-2100, or it returns false.
        /// </summary>
        private bool TryParseDateRandomFormat(string strDate, out DateTime date)
        {
            int n, n1, n2, hh, mm, ss;

            date = DateTime.MinValue;

            // Text that is too short or not numeric makes Substring or int.Parse throw here.
            // Because this runs inside GetDateFromString's catch block, the exception leaves that
            // method too.
            n = int.Parse(strDate.Substring(0, 2));
            if (n < 1 || n > 31)
            {
                return false;
            }

            n1 = int.Parse(strDate.Substring(3, 2));
            if (n1 < 1 || n1 > 12)
            {
                return false;
            }

            n2 = int.Parse(strDate.Substring(6, 4));
            if (n2 < 1900 || n2 > 2100)
            {
                return false;
            }

            // A time part that fails to parse is logged, and the date is then built without it, at
            // midnight.
            if (strDate.Length > 10)
            {
                try
                {
                    hh = int.Parse(strDate.Substring(11, 2));
                    mm = int.Parse(strDate.Substring(14, 2));
                    ss = int.Parse(strDate.Substring(17, 2));

                    date = new DateTime(n2, n1, n, hh, mm, ss);
                    return true;
                }
                catch (Exception ex)
                {
                    this.LogError(string.Format(StringTable.GetErrorMessage(25829), ex.Message));
                }
            }

            // A day the month does not have, such as 31 with month 4, passes the range checks but
            // makes the DateTime constructor throw.
            date = new DateTime(n2, n1, n);
            return true;
        }

        /// <summary>
        /// The REG_KEY_INSTALLED_DATE1 value under magicKey\REG_KEY_INSTALLED_DATE holds an encoded
        /// list of key,date records separated by semicolons. Once decoded, it looks like
        /// "KEYA,d1;KEYB,d2". The method returns true with the date of the record whose key equals
        /// licenseKey, ignoring case, and returns keyDates decoded so the caller can append to it.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool FindRegisteredKey(RegistryKey reg, string magicKey, string licenseKey, out string strInstalledDate, out string keyDates, out string errorMessage)
        {
            bool bOk = false;
            errorMessage = string.Empty;

            strInstalledDate = string.Empty;
            keyDates = string.Empty;

            string magicKeyKeyDates = Path.Combine(magicKey, REG_KEY_INSTALLED_DATE);
            keyDates = IsRegistryKey.GetStringValue(rkey: reg, regKey: magicKeyKeyDates, valueName: REG_KEY_INSTALLED_DATE1);
            // A list of MAX_TRIAL_KEYS_REGISTRY_SIZE characters or more is not decoded. keyDates
            // then keeps the raw text, whose length ProcessDemoLicenseWindows compares with the
            // same limit.
            if (!string.IsNullOrEmpty(keyDates) && keyDates.Length < MAX_TRIAL_KEYS_REGISTRY_SIZE)
            {
                this.WriteLogLine(string.Format("FindRegisteredKey:73 - Looking for key: {0}", licenseKey));
                this.WriteLogLine(string.Format("FindRegisteredKey:74 - Found data: {0}", keyDates));
                keyDates = this.DecodeRegistryValue(keyDates);
                this.WriteLogLine(string.Format("FindRegisteredKey:75 - Decoded data: {0}", keyDates));
                string[] arr1 = keyDates.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // The loop does not stop at a match, so with duplicate keys the last record's date
                // wins. A record with a key but no date is passed over.
                foreach (var arr1v1 in arr1)
                {
                    string[] arr2 = arr1v1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr2.Length != 0)
                    {
                        string key = arr2[0];
                        if (string.Compare(key, licenseKey, true) == 0)
                        {
                            if (arr2.Length > 1)
                            {
                                strInstalledDate = arr2[1];
                                this.WriteLogLine(string.Format("FindRegisteredKey:78 - Found date: {0}", strInstalledDate));
                                bOk = true;
                            }
                        }
                        else
                        {
                            this.WriteLogLine(string.Format("FindRegisteredKey:79 - Keys do not match: {0} <> {1}", key, licenseKey));
                        }
                    }
                }
            }
            else
            {
                this.WriteLogLine("FindRegisteredKey:80 - No installed date found.");
            }
            return bOk;
        }

        /// <summary>
        /// Looks for the key's record in reg, then for a single date in the default value of the
        /// installed-date key. Only when trial data is machine-wide does it repeat both lookups
        /// under regUser. bOk is never set, so the answer travels only in installedDate and
        /// keyDates.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool FindRegisteredKeyEx(string licenseKey,
            RegistryKey reg, RegistryKey regUser, string magicKey, string licenseKey1,
            out string installedDate, out string keyDates, out string errorMessage)
        {
            bool bOk = false;
            installedDate = string.Empty;
            keyDates = string.Empty;

            if (!FindRegisteredKey(reg: reg, magicKey: magicKey, licenseKey: licenseKey, strInstalledDate: out installedDate, keyDates: out keyDates, errorMessage: out errorMessage))
            {
                // for a new registered key REG_KEY_INSTALLED_DATE1 will not be present
                string magicKeyKeyDates = Path.Combine(magicKey, REG_KEY_INSTALLED_DATE);
                // A non-empty default value ends the search and is returned decoded, before any
                // lookup in regUser.
                installedDate = IsRegistryKey.GetStringValue(rkey: reg, regKey: magicKeyKeyDates, valueName: string.Empty);
                if (!string.IsNullOrEmpty(installedDate))
                {
                    installedDate = this.DecodeRegistryValue(installedDate);
                    this.WriteLogLine(string.Format("FindRegisteredKeyEx:85 - Found default key and installed date: {0}.", installedDate));
                    return bOk;
                }

                if (!this.evaluationPerUser)
                {
                    // When this lookup fails as well, installedDate becomes the decoded regUser
                    // default value, or stays empty.
                    if (!FindRegisteredKey(regUser, magicKey, licenseKey, out installedDate, out keyDates, out errorMessage))
                    {
                        installedDate = IsRegistryKey.GetStringValue(rkey: regUser, regKey: magicKeyKeyDates, valueName: string.Empty);
                        if (!string.IsNullOrEmpty(installedDate))
                        {
                            installedDate = this.DecodeRegistryValue(installedDate);
                        }
                        this.WriteLogLine(string.Format("FindRegisteredKeyEx:86 - Found default key and installed date: {0}.", installedDate));
                    }
                }
            }
            return bOk;
        }

        /// <summary>
        /// Writes the encoded date into the default value of the last-ran key under topKey, and
        /// also under the current user when trial data is machine-wide. With persistData false it
        /// only logs.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private void StoreLastRanDate(string magicKey, string strDateNow, bool persistData, RegistryKey topKey)
        {
            string magicKeyHasLastDateRan = Path.Combine(magicKey, REG_KEY_LAST_DATE_RAN);
            string data = this.EncodeRegistryValue(strDateNow);
            if (persistData)
            {
                IsRegistryKey.SetValue(topKey, magicKeyHasLastDateRan, string.Empty, data);
                if (!this.evaluationPerUser)
                {
                    IsRegistryKey.SetValue(Registry.CurrentUser, magicKeyHasLastDateRan, string.Empty, data);
                }
            }
            string strMessage = string.Format("ProcessDemoLicense (Windows) - Set Last Ran Date to: {0}.", strDateNow);
            this.WriteLogLine(strMessage);
        }

        /// <summary>
        /// Runs the trial bookkeeping for a demo key. It finds or creates the key's first-run date,
        /// reads the last-run date, rejects a clock set back beyond the grace period, and works out
        /// DaysLeft from the duration and the expiry date. A corrupt date, a clock set back or a
        /// used-up duration set a status and return false; a passed expiry date sets the expired
        /// bit but still returns true.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool ProcessDemoLicenseWindows(LicenseEngineBase licEngine, string licenseKey, bool skipWrites, out string errMsg)
        {
            string strMessage = string.Empty;
            this.WriteLogLine(StringTable.GetErrorMessage(24143));

            object lockObj = lockProcessDemo;
            bool lockTaken = false;

            try
            {
                // The lock object is static, so trial checks from every instance in the process
                // run one at a time.
                Monitor.Enter(lockObj, ref lockTaken);

                bool bNewKey = false;
                string message = string.Empty;
                int nDaysUsed = 0;
                DateTime dateNow = this.DateTimeNow;
                string magicKeyStr = StringTable.GetErrorMessage(24104);
                bool bOk = true;

                // Without a persistence key, or with skipWrites, bOk is false and nothing is
                // looked up or written. Every such run therefore counts as a first run with the
                // full duration left.
                if (string.IsNullOrWhiteSpace(this.persistenceKey) || skipWrites)
                {
                    DateTime simulatedDate = this.SimulatedDateTime;
                    this.WriteLogLine(
                        string.Format(
                            StringTable.GetErrorMessage(24014),
                            this.persistenceKey?.Length ?? 0, skipWrites, QlmUtils.GetDateTimeString(ref simulatedDate)));
                    bOk = false;
                }
                else
                {
                    this.WriteLogLine(string.Format(StringTable.GetErrorMessage(23872)));
                }

                magicKeyStr = string.Concat(magicKeyStr, this.persistenceKey);
                string productName = this.productName;
                // Per-user data lives under HKEY_CURRENT_USER. Machine-wide data lives under
                // HKEY_LOCAL_MACHINE and is mirrored to the current user.
                RegistryKey reg = Registry.LocalMachine;
                if (this.evaluationPerUser)
                {
                    reg = Registry.CurrentUser;
                }
                string strInstalledDate = string.Empty;
                string keyDates = string.Empty;

                if (bOk)
                {
                    this.FindRegisteredKeyEx(
                        licenseKey, reg, Registry.CurrentUser, magicKeyStr, licenseKey,
                        out strInstalledDate, out keyDates, out errMsg);
                }

                DateTime dateInstalled;
                DateTime dateLastRan;
                string strDateNow = this.GetDateString(dateNow);
                string magicKeyHasLastDateRan = Path.Combine(magicKeyStr, REG_KEY_LAST_DATE_RAN);
                // The last-ran value is read even when bOk is false, falls back to the current
                // user for machine-wide data, and is still encoded at this point.
                string strLastRanDate = IsRegistryKey.GetStringValue(reg, magicKeyHasLastDateRan, string.Empty);
                if (string.IsNullOrWhiteSpace(strLastRanDate))
                {
                    if (!this.evaluationPerUser)
                    {
                        strLastRanDate = IsRegistryKey.GetStringValue(Registry.CurrentUser, magicKeyHasLastDateRan, string.Empty);
                    }
                }

                if (bOk)
                {
                    // Writes a path under the system directory as the default value of the
                    // REG_KEY_INPROC_SERVER32 subkey, in both hives when the data is machine-wide.
                    string serverPath = Path.Combine(Environment.SystemDirectory, StringTable.GetErrorMessage(23856));
                    string regKey = Path.Combine(magicKeyStr, REG_KEY_INPROC_SERVER32);
                    IsRegistryKey.SetValue(reg, regKey, string.Empty, serverPath);
                    if (!this.evaluationPerUser)
                    {
                        IsRegistryKey.SetValue(Registry.CurrentUser, regKey, string.Empty, serverPath);
                    }
                }

                // No date found means a first run for this key. The current date becomes the
                // install date and is stored in one of three ways: as a new list, appended to the
                // existing list, or, once the list exceeds MAX_TRIAL_KEYS_REGISTRY_SIZE, as a bare
                // date in the default value that FindRegisteredKeyEx reads as its fallback.
                if (string.IsNullOrWhiteSpace(strInstalledDate))
                {
                    bNewKey = true;
                    strInstalledDate = this.GetDateString(dateNow);
                    string valueName = REG_KEY_INSTALLED_DATE1;
                    string strKeyDateHasInstalledDate;
                    if (string.IsNullOrWhiteSpace(keyDates))
                    {
                        strKeyDateHasInstalledDate = string.Format(StringTable.GetErrorMessage(20797), licenseKey, strInstalledDate);
                    }
                    else if (keyDates.Length > MAX_TRIAL_KEYS_REGISTRY_SIZE)
                    {
                        valueName = string.Empty;
                        strKeyDateHasInstalledDate = strInstalledDate;
                    }
                    else
                    {
                        strKeyDateHasInstalledDate = string.Format(StringTable.GetErrorMessage(20786), keyDates, licenseKey, strInstalledDate);
                    }
                    string data = this.EncodeRegistryValue(strKeyDateHasInstalledDate);
                    this.WriteLogLine(string.Format(StringTable.GetErrorMessage(20774), licenseKey, strKeyDateHasInstalledDate, data));
                    string magicKeyHasInstalledDate = Path.Combine(magicKeyStr, REG_KEY_INSTALLED_DATE);
                    if (bOk)
                    {
                        IsRegistryKey.SetValue(reg, magicKeyHasInstalledDate, valueName, data);
                        if (!this.evaluationPerUser)
                        {
                            IsRegistryKey.SetValue(Registry.CurrentUser, magicKeyHasInstalledDate, valueName, data);
                        }
                    }
                    strMessage = string.Format(StringTable.GetErrorMessage(20621), licenseKey, strInstalledDate);
                    this.WriteLogLine(strMessage);
                    // A first run starts with the full duration. Its last-run date is the install
                    // date, so the parse below gets a valid date.
                    this.daysLeft = this.duration;
                    strLastRanDate = strInstalledDate;
                }
                else
                {
                    // An empty last-ran value is not replaced by the install date here. It decodes
                    // to empty, parses as MinValue and so passes the clock check below.
                    strLastRanDate = this.DecodeRegistryValue(strLastRanDate);
                    strMessage = string.Format(StringTable.GetErrorMessage(20493), strInstalledDate);
                    this.WriteLogLine(strMessage);
                    strMessage = string.Format(StringTable.GetErrorMessage(22407), strLastRanDate);
                    this.WriteLogLine(strMessage);
                }

                this.WriteLogLine(string.Format(StringTable.GetErrorMessage(22357), strInstalledDate));
                // An install date that cannot be parsed sets status 128, which IsValid rejects,
                // and returns false.
                if (!this.GetDateFromString(strInstalledDate, out dateInstalled))
                {
                    errMsg = string.Format(QlmStringLanguage.Value_InstalledDateIsCorrupt, strInstalledDate);
                    this.WriteLogLine(errMsg);
                    this.SetStatusBit(128);
                    return false;
                }
                this.installationDate = dateInstalled;

                this.WriteLogLine(string.Format(StringTable.GetErrorMessage(22300), strLastRanDate));
                if (!this.GetDateFromString(strLastRanDate, out dateLastRan))
                {
                    errMsg = string.Format(QlmStringLanguage.Value_InstalledDateIsCorrupt, strLastRanDate);
                    this.WriteLogLine(errMsg);
                    this.SetStatusBit(128);
                    return false;
                }

                // With a grace period of 1, a last-run date 3 days ahead of now fails. One 12
                // hours ahead passes, but then the last-run date is not updated and keeps the
                // later value.
                if (!bNewKey && dateLastRan > dateNow)
                {
                    TimeSpan tsAdvancedDate = dateLastRan.Subtract(dateNow);
                    if (tsAdvancedDate.TotalDays > this.dateTamperingGracePeriod)
                    {
                        message = string.Format(QlmStringLanguage.Value_HaveDetectedThatTheSystemClockHasBeenAdvanced, productName, productName);
                        this.WriteLogLine(message);
                        errMsg = message;
                        this.SetStatusBit(128);
                        return false;
                    }
                }
                else
                {
                    // Runs for first runs and whenever the clock moved forward or stayed put,
                    // moving the stored last-run date up to now.
                    this.StoreLastRanDate(magicKeyStr, strDateNow, bOk, reg);
                }

                if (dateInstalled != DateTime.MinValue)
                {
                    // Only whole days count, so 10.7 days since install is 10. With a duration of
                    // 30 that leaves 20 days; after 30 full days the trial is expired and the
                    // method returns false.
                    TimeSpan tsDaysUsed = dateNow.Subtract(dateInstalled);
                    nDaysUsed = (int)tsDaysUsed.TotalDays;
                }

                bool evaluating = false;
                if (this.duration > 0)
                {
                    evaluating = true;
                    this.daysLeft = this.duration - nDaysUsed;
                    if (nDaysUsed >= this.duration)
                    {
                        message = string.Format(QlmStringLanguage.Value_EvaluationPeriod, this.duration, productName, nDaysUsed);
                        this.WriteLogLine(string.Concat(StringTable.GetErrorMessage(22308), message));
                        errMsg = message;
                        this.SetStatusBit((int)ELicenseStatus.EKeyExpired);
                        return false;
                    }
                }

                if (licEngine != null)
                {
                    // An expiry date nearer than the rest of the duration takes over DaysLeft and
                    // turns evaluating off, so the expiry message below is built. For example, 20
                    // days of duration left with expiry in 5 days gives DaysLeft 5. With no
                    // duration, DaysLeft is simply the days to the expiry date.
                    if (this.expiryDate != DateTime.MinValue)
                    {
                        int expiryDateDurationDays = this.ComputeExpiryDays(dateNow);
                        if (this.duration > 0)
                        {
                            if (expiryDateDurationDays < this.daysLeft)
                            {
                                this.daysLeft = expiryDateDurationDays;
                                evaluating = false;
                            }
                        }
                        else
                        {
                            this.daysLeft = expiryDateDurationDays;
                        }
                    }
                }

                // message is still empty on this path, so errMsg comes back empty while a trial is
                // running normally.
                if (evaluating)
                {
                    this.WriteLogLine(string.Concat(StringTable.GetErrorMessage(22196), message));
                    errMsg = message;
                }
                else
                {
                    if (licEngine != null)
                    {
                        DateTime engineExpiryDate = licEngine.ExpirationDate;
                        if (engineExpiryDate != DateTime.MinValue)
                        {
                            string strExpDate = engineExpiryDate.ToString(StringTable.GetErrorMessage(22176));
                            // Reaching 0 days sets the expired bit, yet the method still returns
                            // true, and IsValid then reports the expiry.
                            if (this.daysLeft <= 0)
                            {
                                message = string.Format(QlmStringLanguage.Value_LicenseExpiredOn, QlmUtils.GetDateTimeString(ref this.expiryDate));
                                this.SetStatusBit((int)ELicenseStatus.EKeyExpired);
                            }
                            else
                            {
                                message = string.Format(QlmStringLanguage.Value_SoftwareExpires, productName, strExpDate);
                            }
                            this.WriteLogLine(message);
                        }
                    }
                    else
                    {
                        message = string.Format(QlmStringLanguage.Value_EvaluateControl, productName);
                        this.WriteLogLine(message);
                    }
                    errMsg = message;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObj);
                }
            }

            this.WriteLogLine(StringTable.GetErrorMessage(22109));
            return true;
        }

        /// <summary>
        /// Whole days from dateNow to the expiry date, truncated toward zero, plus one when
        /// ExpiryDateRoundHoursUp is on and some hours or minutes remain. For example, 2 days 5
        /// hours left gives 3, or 2 without rounding, and 30 minutes left gives 1 or 0. A date
        /// already passed by a few hours gives 0, since negative hours are not rounded, and
        /// leftover seconds alone never round up. Without an expiry date it returns the duration.
        /// </summary>
        private int ComputeExpiryDays(DateTime dateNow)
        {
            int nDays;
            if (this.expiryDate != DateTime.MinValue)
            {
                TimeSpan tsExpiryDate = this.expiryDate.Subtract(dateNow);

                nDays = (int)tsExpiryDate.TotalDays;
                int totalHours = tsExpiryDate.Hours;
                int totalMinutes = tsExpiryDate.Minutes;

                if (totalHours > 0)
                {
                    if (this.expiryDateRoundHoursUp)
                    {
                        nDays++;
                    }
                }
                else if (totalHours == 0 && totalMinutes > 0)
                {
                    if (this.expiryDateRoundHoursUp)
                    {
                        nDays++;
                    }
                }

                return nDays;
            }
            else
            {
                return this.duration;
            }
        }

        /// <summary>
        /// The same record lookup as the Windows overload, done against IsRegistryKey's path-based
        /// store, where magicKey is the persistence key alone and there is no second location.
        /// </summary>
        private bool FindRegisteredKey(string magicKey, string licenseKey, out string strInstalledDate, out string keyDates, out string errorMessage)
        {
            bool bOk = false;
            errorMessage = string.Empty;

            strInstalledDate = string.Empty;
            keyDates = string.Empty;

            keyDates = IsRegistryKey.GetStringValue(magicKey, REG_KEY_INSTALLED_DATE1);
            if (!string.IsNullOrWhiteSpace(keyDates) && keyDates.Length < MAX_TRIAL_KEYS_REGISTRY_SIZE)
            {
                this.LogInformation(string.Format(StringTable.GetErrorMessage(20239), licenseKey));
                this.LogInformation(string.Format(StringTable.GetErrorMessage(20214), keyDates));
                keyDates = this.DecodeRegistryValue(keyDates);
                this.LogInformation(string.Format(StringTable.GetErrorMessage(20256), keyDates));
                string[] arr1 = keyDates.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string arr1v1 in arr1)
                {
                    string[] arr2 = arr1v1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr2.Length == 0)
                    {
                        continue;
                    }

                    string key = arr2[0];
                    if (string.Compare(key, licenseKey, true) == 0)
                    {
                        if (arr2.Length > 1)
                        {
                            strInstalledDate = arr2[1];
                            this.LogInformation(string.Format(StringTable.GetErrorMessage(20061), strInstalledDate));
                            bOk = true;
                        }
                    }
                    else
                    {
                        this.LogInformation(string.Format(StringTable.GetErrorMessage(19972), key, licenseKey));
                    }
                }
            }
            else
            {
                this.LogInformation(StringTable.GetErrorMessage(19918));
            }

            return bOk;
        }

        /// <summary>
        /// Falls back to the REG_KEY_INSTALLED_DATE value, where ProcessDemoLicense writes a bare
        /// date once the list is too long. bOk is never set here either, so only the outputs carry
        /// the answer.
        /// </summary>
        private bool FindRegisteredKeyEx(string licenseKey, string magicKey, string licenseKey1, out string installedDate, out string keyDates, out string errorMessage)
        {
            bool bOk = false;
            installedDate = string.Empty;
            keyDates = string.Empty;

            if (!FindRegisteredKey(magicKey: magicKey, licenseKey: licenseKey, strInstalledDate: out installedDate, keyDates: out keyDates, errorMessage: out errorMessage))
            {
                installedDate = IsRegistryKey.GetStringValue(magicKey, REG_KEY_INSTALLED_DATE);
                if (!string.IsNullOrWhiteSpace(installedDate))
                {
                    installedDate = this.DecodeRegistryValue(installedDate);
                    this.LogInformation(string.Format(StringTable.GetErrorMessage(19472), installedDate));
                    return bOk;
                }
            }
            return bOk;
        }

        /// <summary>
        /// Stores the encoded date as the REG_KEY_LAST_DATE_RAN value under magicKey. Any error
        /// text from StoreData is only logged.
        /// </summary>
        private void StoreLastRanDate(string magicKey, string strDateNow, bool persistData)
        {
            string data = this.EncodeRegistryValue(strDateNow);
            string errorMessage = string.Empty;
            if (persistData)
            {
                IsRegistryKey.StoreData(magicKey, REG_KEY_LAST_DATE_RAN, data, ref errorMessage);
            }
            else
            {
                this.LogInformation(StringTable.GetErrorMessage(17293));
            }
            string strMessage = string.Format(StringTable.GetErrorMessage(17235), strDateNow, errorMessage);
            this.LogInformation(strMessage);
        }

        /// <summary>
        /// The same trial bookkeeping as ProcessDemoLicenseWindows, with the same outcomes and
        /// status values, but stored through IsRegistryKey under the persistence key alone, with no
        /// per-user or machine-wide split.
        /// </summary>
        private bool ProcessDemoLicense(LicenseEngineBase licEngine, string licenseKey, bool skipWrites, out string errMsg)
        {
            string strMessage = string.Empty;

            object lockObj = lockProcessDemo;
            bool lockTaken = false;

            try
            {
                // The same static lock as the Windows path, so trial checks from all instances run
                // one at a time.
                Monitor.Enter(lockObj, ref lockTaken);

                this.LogInformation(StringTable.GetErrorMessage(15095));

                bool bNewKey = false;
                string message = string.Empty;
                int nDaysUsed = 0;
                DateTime dateNow = this.DateTimeNow;
                string magicKeyStr = string.Empty;
                bool bOk = true;

                // Without a persistence key, or with skipWrites, nothing is looked up or stored
                // and every run counts as a first run.
                if (string.IsNullOrWhiteSpace(this.persistenceKey) || skipWrites)
                {
                    DateTime simulatedDate = this.SimulatedDateTime;
                    this.LogInformation(
                        string.Format(
                            StringTable.GetErrorMessage(15033),
                            this.persistenceKey?.Length ?? 0, skipWrites, QlmUtils.GetDateTimeString(ref simulatedDate)));
                    bOk = false;
                }
                else
                {
                    this.LogInformation(string.Format(StringTable.GetErrorMessage(14841)));
                }

                // magicKeyStr starts empty, so the storage path is just the persistence key.
                magicKeyStr = string.Concat(magicKeyStr, this.persistenceKey);
                string productName = this.productName;
                string strInstalledDate = string.Empty;
                string keyDates = string.Empty;

                if (bOk)
                {
                    this.FindRegisteredKeyEx(
                        licenseKey, magicKeyStr, licenseKey,
                        out strInstalledDate, out keyDates, out errMsg);
                }

                DateTime dateInstalled;
                DateTime dateLastRan;
                string strDateNow = this.GetDateString(dateNow);
                // Read even when bOk is false; empty when nothing has been stored yet.
                string strLastRanDate = IsRegistryKey.GetStringValue(magicKeyStr, REG_KEY_LAST_DATE_RAN);

                if (string.IsNullOrWhiteSpace(strInstalledDate))
                {
                    bNewKey = true;
                    strInstalledDate = this.GetDateString(dateNow);
                    string valueName = REG_KEY_INSTALLED_DATE1;
                    string strKeyDateHasInstalledDate;
                    if (string.IsNullOrWhiteSpace(keyDates))
                    {
                        strKeyDateHasInstalledDate = string.Format(StringTable.GetErrorMessage(14732), licenseKey, strInstalledDate);
                    }
                    else if (keyDates.Length > MAX_TRIAL_KEYS_REGISTRY_SIZE)
                    {
                        // Past the size limit the bare date goes into the REG_KEY_INSTALLED_DATE
                        // value, which FindRegisteredKeyEx reads as its fallback.
                        valueName = REG_KEY_INSTALLED_DATE;
                        strKeyDateHasInstalledDate = strInstalledDate;
                    }
                    else
                    {
                        strKeyDateHasInstalledDate = string.Format(StringTable.GetErrorMessage(14725), keyDates, licenseKey, strInstalledDate);
                    }
                    string data = this.EncodeRegistryValue(strKeyDateHasInstalledDate);
                    this.LogInformation(string.Format(StringTable.GetErrorMessage(14672), licenseKey, strKeyDateHasInstalledDate, data));

                    if (bOk)
                    {
                        string storeError = string.Empty;
                        IsRegistryKey.StoreData(magicKeyStr, valueName, data, ref storeError);
                    }

                    strMessage = string.Format(StringTable.GetErrorMessage(15914), licenseKey, strInstalledDate);
                    this.LogInformation(strMessage);
                    this.daysLeft = this.duration;
                    strLastRanDate = strInstalledDate;
                }
                else
                {
                    strLastRanDate = this.DecodeRegistryValue(strLastRanDate);
                    strMessage = string.Format(StringTable.GetErrorMessage(13961), strInstalledDate);
                    this.LogInformation(strMessage);

                    // A key that has a record but no stored last-run date uses its install date
                    // instead, so the clock check compares against that.
                    if (string.IsNullOrWhiteSpace(strLastRanDate))
                    {
                        strLastRanDate = strInstalledDate;
                    }
                    strMessage = string.Format(StringTable.GetErrorMessage(13904), strLastRanDate);
                    this.LogInformation(strMessage);
                }

                this.LogInformation(string.Format(StringTable.GetErrorMessage(13850), strInstalledDate));
                if (!this.GetDateFromString(strInstalledDate, out dateInstalled))
                {
                    errMsg = string.Format(QlmStringLanguage.Value_InstalledDateIsCorrupt, strInstalledDate);
                    this.LogError(errMsg);
                    this.SetStatusBit(128);
                    return false;
                }
                this.installationDate = dateInstalled;

                this.LogInformation(string.Format(StringTable.GetErrorMessage(13863), strLastRanDate));
                if (!this.GetDateFromString(strLastRanDate, out dateLastRan))
                {
                    errMsg = string.Format(QlmStringLanguage.Value_InstalledDateIsCorrupt, strLastRanDate);
                    this.LogError(errMsg);
                    this.SetStatusBit(128);
                    return false;
                }

                // Same grace-period rule as on Windows: a last-run date ahead by less than the
                // grace period passes but is not overwritten.
                if (!bNewKey && dateLastRan > dateNow)
                {
                    this.LogInformation(string.Format(StringTable.GetErrorMessage(13811), QlmUtils.GetDateTimeString(ref dateLastRan), QlmUtils.GetDateTimeString(ref dateNow)));
                    TimeSpan tsAdvancedDate = dateLastRan.Subtract(dateNow);
                    if (tsAdvancedDate.TotalDays > this.dateTamperingGracePeriod)
                    {
                        message = string.Format(QlmStringLanguage.Value_HaveDetectedThatTheSystemClockHasBeenAdvanced, productName, productName);
                        this.LogError(message);
                        errMsg = message;
                        this.SetStatusBit(128);
                        return false;
                    }
                }
                else
                {
                    this.StoreLastRanDate(magicKeyStr, strDateNow, bOk);
                }

                if (dateInstalled != DateTime.MinValue)
                {
                    TimeSpan tsDaysUsed = dateNow.Subtract(dateInstalled);
                    // Truncated to whole days, as on Windows.
                    nDaysUsed = (int)tsDaysUsed.TotalDays;
                }

                bool evaluating = false;
                if (this.duration > 0)
                {
                    evaluating = true;
                    this.daysLeft = this.duration - nDaysUsed;
                    // After the full duration in whole days the trial is expired: the expired bit
                    // is ORed in and false is returned.
                    if (nDaysUsed >= this.duration)
                    {
                        message = string.Format(QlmStringLanguage.Value_EvaluationPeriod, this.duration, productName, nDaysUsed);
                        this.LogInformation(string.Concat(StringTable.GetErrorMessage(13699), message));
                        errMsg = message;
                        this.SetStatusBit((int)ELicenseStatus.EKeyExpired);
                        return false;
                    }
                }

                if (licEngine != null)
                {
                    if (this.expiryDate != DateTime.MinValue)
                    {
                        // An expiry date nearer than the rest of the duration takes over DaysLeft
                        // and switches to the expiry message below.
                        int expiryDateDurationDays = this.ComputeExpiryDays(dateNow);
                        if (this.duration > 0)
                        {
                            if (expiryDateDurationDays < this.daysLeft)
                            {
                                this.daysLeft = expiryDateDurationDays;
                                evaluating = false;
                            }
                        }
                        else
                        {
                            this.daysLeft = expiryDateDurationDays;
                        }
                    }
                }

                if (evaluating)
                {
                    this.LogInformation(string.Concat(StringTable.GetErrorMessage(13737), message));
                    errMsg = message;
                }
                else
                {
                    if (licEngine != null)
                    {
                        DateTime engineExpiryDate = licEngine.ExpirationDate;
                        if (engineExpiryDate != DateTime.MinValue)
                        {
                            string strExpDate = engineExpiryDate.ToString(StringTable.GetErrorMessage(13637));
                            // Reaching 0 days sets the expired bit while the method still returns
                            // true; this message is written at error level.
                            if (this.daysLeft <= 0)
                            {
                                message = string.Format(QlmStringLanguage.Value_LicenseExpiredOn, QlmUtils.GetDateTimeString(ref this.expiryDate));
                                this.SetStatusBit((int)ELicenseStatus.EKeyExpired);
                            }
                            else
                            {
                                message = string.Format(QlmStringLanguage.Value_SoftwareExpires, productName, strExpDate);
                            }
                            this.LogError(message);
                        }
                    }
                    else
                    {
                        message = string.Format(QlmStringLanguage.Value_EvaluateControl, productName);
                        this.LogInformation(message);
                    }
                    errMsg = message;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObj);
                }
            }

            this.LogError(StringTable.GetErrorMessage(13366));
            return true;
        }

        /// <summary>
        /// Writes with DATE_TIME_FMT and the invariant culture, matching GetDateFromString's exact
        /// parse, so stored dates read back without the positional fallback.
        /// </summary>
        private string GetDateString(DateTime dt)
        {
            return dt.ToString(DATE_TIME_FMT, CultureInfo.InvariantCulture);
        }

        private bool CloseLicenseFile()
        {
            if (fsLogFile != null)
            {
                fsLogFile.Close();
                fsLogFile = null;
            }
            return true;
        }

        private bool CheckList()
        {
            string strFile = QlmProductInfo.GetAppExtractionFile();

            if (strFile.IndexOf(StringTable.GetErrorMessage(6064)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(6029)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(6128)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(6143)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(9848)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(7580)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(5964)) != -1)
            {
                return true;
            }

            if (strFile.IndexOf(StringTable.GetErrorMessage(7911)) != -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens or creates the file for appending and keeps it in the static fsLogFile, so all
        /// instances write to the first file opened. Failures only go to the console and return
        /// false.
        /// </summary>
        internal bool OpenLogFile(string filename)
        {
            bool opened = false;
            try
            {
                fsLogFile = File.Open(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                if (fsLogFile != null)
                {
                    opened = true;
                    // Moves to the end so that new lines are appended rather than overwriting
                    // earlier ones.
                    fsLogFile.Seek(0, SeekOrigin.End);
                    this.LogInformation(StringTable.GetErrorMessage(5874));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return opened;
        }

        /// <summary>
        /// The three levels test bits 4, 2 and 1 of logLevel through IsLevelSet; with the default
        /// 7, all three write.
        /// </summary>
        internal void LogWarning(string strMsg)
        {
            if (this.IsLevelSet(this.logLevel, 4))
            {
                this.WriteLogLine(strMsg);
            }
        }

        internal void LogInformation(string strMsg)
        {
            if (this.IsLevelSet(this.logLevel, 2))
            {
                this.WriteLogLine(strMsg);
            }
        }

        internal void LogError(string strMsg)
        {
            if (this.IsLevelSet(this.logLevel, 1))
            {
                this.WriteLogLine(strMsg);
            }
        }

        /// <summary>
        /// Does nothing when no log file name is set. On first use it opens the file, and if that
        /// fails it tries once more with a name built from the file's name, a UTC timestamp and its
        /// extension in the same directory, adopting that name on success.
        /// </summary>
        internal void WriteLogLine(string strMsg)
        {
            if (string.IsNullOrWhiteSpace(this.logFile))
            {
                return;
            }

            if (fsLogFile == null)
            {
                string strLogFile = this.logFile;
                if (!this.OpenLogFile(strLogFile))
                {
                    string strPath = Path.GetDirectoryName(strLogFile);
                    string strExt = Path.GetExtension(strLogFile);
                    string strName = Path.GetFileNameWithoutExtension(strLogFile);

                    string strLogFileName2 = string.Format(StringTable.GetErrorMessage(5743), strName, DateTime.UtcNow.ToString(FILENAME_DATE_FMT, CultureInfo.InvariantCulture), strExt);

                    string strLogFileName3 = Path.Combine(strPath, strLogFileName2);
                    if (this.OpenLogFile(strLogFileName3))
                    {
                        this.logFile = strLogFileName3;
                    }
                }
            }

            if (fsLogFile != null)
            {
                // Each line is the UTC time, a separator, the message and a terminator, the
                // separator and terminator both taken from the string table, flushed at once so
                // nothing waits in the buffer.
                DateTime now = DateTime.UtcNow;
                string line = now.ToString();
                line = string.Concat(line, StringTable.GetErrorMessage(5661));
                line = string.Concat(line, strMsg);
                line = string.Concat(line, StringTable.GetErrorMessage(5656));
                // ASCII encoding turns any non-ASCII character in the message into '?'.
                byte[] data = Encoding.ASCII.GetBytes(line);
                fsLogFile.Write(data, 0, data.Length);
                fsLogFile.Flush();
            }
        }

        private string NormalizeDate(string date)
        {
            return date;
        }

        /// <summary>
        /// Entries are separated by commas or semicolons and have the form set:value, and values
        /// for the same set are ORed together. For example, "0:1;0:2,3:8" gives [3, 0, 0, 8].
        /// Entries with a missing value, non-numeric parts or a set index outside 0-3 are skipped
        /// by the empty catch.
        /// </summary>
        private int[] ParseFeaturesToArray(string featureList)
        {
            int[] featuresArray = new int[MAX_FEATURE_SETS];
            char[] setSeparators = new char[] { ',', ';' };
            char[] valueSeparators = new char[] { ':' };
            string[] featureSets = featureList.Split(setSeparators, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < featureSets.Length; i++)
            {
                string featureSet = featureSets[i];
                try
                {
                    string[] parts = featureSet.Split(valueSeparators, StringSplitOptions.RemoveEmptyEntries);
                    int setIndex = int.Parse(parts[0]);
                    int value = int.Parse(parts[1]);
                    featuresArray[setIndex] |= value;
                }
                catch
                {
                }
            }
            return featuresArray;
        }

        /// <summary>
        /// Keeps the first character and shifts each later character by ComputeKeyValue of the text
        /// before it. That function looks at two characters at most, so from the third character on
        /// every shift is the same. Empty or whitespace input gives an empty string.
        /// </summary>
        private string EncodeRegistryValue(string val)
        {
            if (string.IsNullOrWhiteSpace(val))
            {
                return string.Empty;
            }

            int length = val.Length;
            string result = string.Empty;
            StringBuilder sb = new StringBuilder(2 * length + 1);
            int pos = 0;
            sb.Insert(pos, val[pos]);
            pos++;

            for (int i = 1; i < length; i++)
            {
                // In "7a9", 'a' is shifted by 7, the digit value of '7', to 'h', and '9' is
                // shifted by 7 + 97 = 104 to char 161.
                int offset = this.ComputeKeyValue(val.Substring(0, i));
                int encoded = offset + val[i];
                sb.Insert(pos, (char)encoded);
                pos++;
            }

            result = sb.ToString();
            // The result is decoded again before returning, and an exception is thrown when it
            // does not reproduce the input exactly.
            if (string.Compare(this.DecodeRegistryValue(result), val, false) != 0)
            {
                throw new Exception(StringTable.GetErrorMessage(5551));
            }
            return result;
        }

        /// <summary>
        /// Reverses EncodeRegistryValue from left to right: each shift is computed from the
        /// characters already decoded. "7h" followed by char 161 gives back "7a9". Empty or
        /// whitespace input gives an empty string.
        /// </summary>
        private string DecodeRegistryValue(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return string.Empty;
            }

            int length = str.Length;
            StringBuilder sb = new StringBuilder(length + 1);
            int pos = 0;
            sb.Insert(pos, str[pos]);
            pos++;

            for (int i = 1; i < length; i++)
            {
                int encoded = str[i];
                string decoded = sb.ToString();
                int offset = this.ComputeKeyValue(decoded.Substring(0, i));
                sb.Insert(pos, (char)(encoded - offset));
                pos++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sums at most the first two characters, counting a digit as its numeric value and any
        /// other character as its char code: "7a" gives 7 + 97 = 104 and "ab" gives 97 + 98 = 195.
        /// </summary>
        private int ComputeKeyValue(string key)
        {
            int total = 0;
            int count = key.Length;
            if (count > 2)
            {
                count = 2;
            }

            for (int i = 0; i < count; i++)
            {
                char ch = key[i];
                if (char.IsDigit(ch))
                {
                    total += int.Parse(ch.ToString());
                }
                else
                {
                    total += ch;
                }
            }
            return total;
        }

        private bool IsLevelSet(int nVal1, ELicenseStatus licenseStatus)
        {
            int nVal2 = (int)licenseStatus;
            return this.IsLevelSet(nVal1, nVal2);
        }

        /// <summary>
        /// True when the bits of one value are all contained in the other, not merely when they
        /// share a bit. So (12, 4) and (4, 12) are both true, (3, 4) is false, and 0 on either side
        /// is always true.
        /// </summary>
        private bool IsLevelSet(int nVal1, int nVal2)
        {
            if ((nVal1 & nVal2) == nVal1 || (nVal1 & nVal2) == nVal2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// -1 marks DaysLeft and duration as unset, and MinValue marks the expiry and install dates
        /// as absent; the checks above test for these exact values.
        /// </summary>
        private int daysLeft = -1;
        private int duration = -1;
        private DateTime expiryDate = DateTime.MinValue;
        private DateTime installationDate = DateTime.MinValue;
        private int numLicenses = 1;
        /// <summary>
        /// In days; compared with how far the recorded last-run date is ahead of the current clock.
        /// </summary>
        private int dateTamperingGracePeriod = 1;
        private string engineVersion = LATEST_ENGINE_VERSION;
        /// <summary>
        /// Bit 1 enables error lines, bit 2 information lines and bit 4 warning lines.
        /// </summary>
        private int logLevel = 7;
        private bool backwardCompatible = true;
        private bool evaluationPerUser = true;
        private string privateKey = string.Empty;
        private string publicKey = string.Empty;
        private DateTime simulatedDateTime = DateTime.MinValue;
        /// <summary>
        /// Makes ComputeExpiryDays round leftover hours or minutes up to a whole day.
        /// </summary>
        private bool expiryDateRoundHoursUp = true;

        private const int MACHINE_CHECKSUM_LENGTH = 8;
        /// <summary>
        /// Size of the feature arrays; valid set indexes are 0 to 3.
        /// </summary>
        private const int MAX_FEATURE_SETS = 4;
        private static readonly string REG_KEY_INSTALLED_DATE = QlmStringLanguage.Value_InstalledDate;
        private static readonly string REG_KEY_INSTALLED_DATE1 = QlmStringLanguage.Value_InstalledDate1;
        private static readonly string REG_KEY_LAST_DATE_RAN = QlmStringLanguage.Value_LastDateRan;
        private static readonly string REG_KEY_INPROC_SERVER32 = QlmStringLanguage.Value_InprocServer32;
        /// <summary>
        /// Character limit for the stored key,date list; beyond it, new first-run dates go into a
        /// single value instead.
        /// </summary>
        private const int MAX_TRIAL_KEYS_REGISTRY_SIZE = 4 * 1024;

        private static readonly string DATE_FMT = QlmStringLanguage.Value_DateFMT;
        private static readonly string DATE_TIME_FMT = QlmStringLanguage.Value_DateTimeFMT;
        private static readonly string FILENAME_DATE_FMT = QlmStringLanguage.Value_FilenameDateFMT;

        private static readonly string LATEST_ENGINE_VERSION = QlmStringLanguage.Value_LATESTENGINEVERSION;
        /// <summary>
        /// Static, so the trial bookkeeping of every instance runs one at a time.
        /// </summary>
        private static object lockProcessDemo = new Object();
        /// <summary>
        /// Bit field built by SetStatusBit and read through IsLevelSet.
        /// </summary>
        private int status;
        private int productID;
        private int majorVersion;
        private int minorVersion;
        private int[] features;
        /// <summary>
        /// The array most recently passed to CreateLicenseKeyEx4, read back by GetFeaturesToEnable.
        /// </summary>
        private int[] featuresToEnable;
        private string encryptionKey;
        private string productName;
        private string persistenceKey;
        private string logFile;
        private string machineIDCheckSum;
        private ELicenseType licenseType;
        private bool allowGenericKeys;

        /// <summary>
        /// Static, so once any instance opens a log file, every instance writes to it regardless of
        /// its own LogFile.
        /// </summary>
        private static FileStream fsLogFile;
        // The key types that only the latest engine writes: every type letter that the v5
        // engine's prefixes do not know.
        private static ELicenseType[] v6Prefixes =
        {
            ELicenseType.SubscriptionActivation, ELicenseType.SubscriptionComputerKey,
            ELicenseType.PermanentFloatingActivation, ELicenseType.TrialFloatingActivation, ELicenseType.SubscriptionFloatingActivation,
            ELicenseType.PermanentFloatingComputerKey, ELicenseType.TrialFloatingComputerKey, ELicenseType.SubscriptionFloatingComputerKey,
            ELicenseType.PermanentCloudActivation, ELicenseType.TrialCloudActivation, ELicenseType.SubscriptionCloudActivation,
            ELicenseType.PermanentCloudComputerKey, ELicenseType.TrialCloudComputerKey, ELicenseType.SubscriptionCloudComputerKey,
        };

        private enum LicenseOptionFlags
        {
            None = 0,
            Primary = 1,
            Secondary = 2,
            Extended = 4
        }
    }
}
