/*
 * Exposes licence settings that pass through to netLicenseMgr or wsUtils, along with helpers for
 * feature data. Features are held as an array of four bitmasks, one per feature set, or as text
 * items of the form set:value separated by ',' or ';'. The helpers convert between these two
 * forms, compare arrays, group licence-key characters with '-', and check whether the current
 * Windows user is in the Administrators role.
 */
namespace DorveTo {
    public partial class QlmLicense : IQlmLicense, System.IDisposable {
        public int DateTamperingGracePeriod {
            [System.Security.SecuritySafeCriticalAttribute()]
            get {
                // When EnsureLicenseInfo returns false, the getter returns 1 and the setter
                // discards the value.
                if (EnsureLicenseInfo()) {
                    return this.netLicenseMgr.DateTamperingGracePeriod;
                } else {
                    return 1;
                }
            }
            [System.Security.SecuritySafeCriticalAttribute()]
            set {
                if (EnsureLicenseInfo()) {
                    this.netLicenseMgr.DateTamperingGracePeriod = value;
                }
            }
        }
        public WebServiceCredentials WSCredentials {
            get {
                // With no wsUtils, the getter returns null and the setter does nothing.
                if ((this.wsUtils != null)) {
                    return this.wsUtils.Credentials;
                }
                else {
                    return default(WebServiceCredentials);
                }
            }
            set {
                if ((this.wsUtils != null)) {
                    this.wsUtils.Credentials = value;
                }
            }
        }
        public bool CompareFeatures(int[] features1, int[] features2) {
            int i = default(int);
            bool differenceFound = default(bool);
            // Returns false when exactly one argument is null, when the lengths differ, or at the
            // first index where the values differ.
            if (features1 == null && features2 != null) {
                return false;
            }
            if (features1 != null && features2 == null) {
                return false;
            }
            if ((features1.Length != features2.Length)) {
                return false;
            }
            for (i = 0; (i < features1.Length); i = (i + 1)) {
                differenceFound = (features1[i] != features2[i]);
                if (differenceFound) {
                    return false;
                }
            }
            return true;
        }
        public string ConvertFeaturesToString(int[] features) {
            string returnValue = default(string);
            bool noFeatures = default(bool);
            returnValue = string.Empty;
            noFeatures = (features == null);
            if (noFeatures) {
                return string.Empty;
            }
            try {
                // Only sets 0 to 3 are read, so an array longer than four has its extra entries
                // ignored. For a shorter array, indexing past the end throws, and the empty catch
                // returns the items built before that point.
                for (int index = 0; (index < 4); index = (index + 1)) {
                    int featureValue = 0;
                    for (int x = 0; (x < 8); x = (x + 1)) {
                        // Keeps only the bits of this set that match one of the eight FEATURES
                        // entries, so a set holding only other bits produces no item.
                        if (((features[index] & FEATURES[x]) 
                                    == FEATURES[x])) {
                            featureValue = (featureValue + FEATURES[x]);
                        }
                    }
                    if ((featureValue > 0)) {
                        returnValue = string.Concat(returnValue, BuildFeatureString(index.ToString(), featureValue.ToString()));
                    }
                }
            }
            catch {
            }
            return returnValue;
        }
        public bool ConvertFeatureStringToIDs(string featureString, out int featureSet, out int featureID) {
            char[] semiColons = new char[] { 
                    ',', 
                    ';'};
            char[] backSlash = new char[] { 
                    ':'};
            bool returnResult = default(bool);
            string[] items = default(string[]);
            int x = default(int);
            string part = default(string);
            featureSet = -1;
            featureID = -1;
            if (!string.IsNullOrWhiteSpace(featureString)) {
                items = featureString.Split(semiColons, System.StringSplitOptions.RemoveEmptyEntries);
                // Items are tried in order, and the first one that parses as two integers wins.
                // For "x;2:4", "x" fails and the method returns set 2 with ID 4.
                for (x = 0; (x < items.Length); x = (x + 1)) {
                    part = items[x];
                    try {
                        string[] values = part.Split(backSlash, System.StringSplitOptions.RemoveEmptyEntries);
                        // If an item parses here but has no second part, featureSet keeps that
                        // number, even when the method ends up returning false.
                        featureSet = int.Parse(values[0]);
                        featureID = int.Parse(values[1]);
                        returnResult = true;
                        return returnResult;
                    }
                    catch {
                    }
                }
            }
            returnResult = false;
            return returnResult;
        }
        public int[] ConvertFeaturesToArray(string featureList) {
            int[] returnResult = default(int[]);
            char[] semiColons = new char[] { 
                    ',', 
                    ';'};
            char[] backSlash = new char[] { 
                    ':'};
            bool features = default(bool);
            string[] items = default(string[]);
            int x = default(int);
            string part = default(string);
            int featureParsed = default(int);
            int setParsed = default(int);
            // Always returns four entries, all zero when the list is null or blank.
            returnResult = new int[4];
            features = !string.IsNullOrWhiteSpace(featureList);
            if (features) {
                items = featureList.Split(semiColons, System.StringSplitOptions.RemoveEmptyEntries);
                for (x = 0; (x < items.Length); x = (x + 1)) {
                    part = items[x];
                    try {
                        string[] values = part.Split(backSlash, System.StringSplitOptions.RemoveEmptyEntries);
                        setParsed = int.Parse(values[0]);
                        featureParsed = int.Parse(values[1]);
                        // Values are OR-ed, so repeated sets merge: "0:1;0:4,2:8" gives {5, 0, 8,
                        // 0}. A set outside 0 to 3, or an item that fails to parse, throws and is
                        // skipped.
                        returnResult[setParsed] |= featureParsed;
                    }
                    catch {
                    }
                }
            }
            return returnResult;
        }
        public static string FormatLicenseKey(string licenseKey, int groupSize, int maxGroupSize) {
            // Groups of groupSize characters joined by '-'; the rest stays one last group once it
            // is no longer than maxGroupSize.
            string key = licenseKey.Replace("-", string.Empty);
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
            // Because the bound is at least groupSize, Substring always has enough characters. A
            // groupSize of zero or less skips grouping and returns the key with its dashes
            // removed.
            while (groupSize > 0 && key.Length > System.Math.Max(groupSize, maxGroupSize)) {
                returnValue.Append(key, 0, groupSize).Append('-');
                key = key.Substring(groupSize);
            }
            return returnValue.Append(key).ToString();
        }
        public string FormatLicenseKeyEx(string licenseKey, int groupSize, int maxGroupSize) {
            string returnValue = default(string);
            // Instance wrapper around the static formatter, with the same result.
            returnValue = FormatLicenseKey(licenseKey, groupSize, maxGroupSize);
            return returnValue;
        }
        public bool IsUserAdministrator() {
            bool returnValue = default(bool);
            System.Security.Principal.WindowsPrincipal principal = default(System.Security.Principal.WindowsPrincipal);
            // On a platform other than Windows, the method returns false without looking up an
            // identity.
            if (!QlmProductInfo.IsWindows()) {
                return false;
            }
            try {
                System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                principal = new System.Security.Principal.WindowsPrincipal(identity);
                returnValue = principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
            catch (System.UnauthorizedAccessException) {
                returnValue = false;
            }
            catch {
                returnValue = false;
            }
            return returnValue;
        }
        public string OverrideEncryptionKey {
            // Stored and returned as given, with no check here.
            get {
                return this.overrideEncryptionKey;
            }
            set {
                this.overrideEncryptionKey = value;
            }
        }
        public int FloatingLicenseMaxOfflineDuration {
            // Stored as given, with no range check in this class.
            get {
                return this.floatingLicenseMaxOfflineDuration;
            }
            set {
                this.floatingLicenseMaxOfflineDuration = value;
            }
        }
    }
}
