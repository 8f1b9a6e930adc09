/*
 * Adds runtime properties to LicenseCheck over its shared state. SimulatedDateTime reads and
 * writes LastCheckTime, ServerErrorCode wraps lastServerError, and NoLicenseKeyFound reads and
 * writes isUpdating. LaunchProcess forwards to the license object. ApplySimulatedDate copies the
 * simulated date onto a given QlmLicense only when one has been set.
 */
using System;
using DorveTo;

namespace QLM.Internal
{
  public partial class LicenseCheck
  {
        private static string cachedComputerId = string.Empty;
        private static string cachedRegistryValue = string.Empty;

        public int LaunchProcess(string exeFilename, string args, bool bWait, bool elevatedPrivileges)
        {
            return license.LaunchProcess(exeFilename, args, bWait, elevatedPrivileges);
        }

        public DateTime SimulatedDateTime
        {
            get
            {
                // LastCheckTime is shared with the check time, so setting a simulated date also
                // changes it.
                return LastCheckTime; 
            }
            set
            {
                LastCheckTime = value;
            }
        }

        private void ApplySimulatedDate(QlmLicense license)
        {
            // DateTime.MinValue counts as unset, so the license keeps its own date unless a value
            // was assigned.
            if(SimulatedDateTime != DateTime.MinValue)
            {
                license.SimulatedDateTime = SimulatedDateTime;
            }
      }
      private static string ComposeStringPair(string first, string second)
      {
          // Joins first and second with no separator, and a null argument adds nothing: ("ab",
          // null) gives "ab".
          return string.Format("{0}{1}", first, second);
      }

        public static int QlmMajorVersion
        {
            get
            {
                int majorVersion = QLM_HUBSPOT_MAJOR_VERSION;
                return majorVersion;
            }
        }
        public static int QlmMinorVersion
        {
            get
            {
                int minorVersion = 0;
                return minorVersion;
            }
        }
      public string QlmCustomerSiteUrl
      {
      get
      {
        string url = @"https://www.qdms.io";
        return url;
      }
    }

        public EServerErrorCode ServerErrorCode
        {
            get
            {
                return lastServerError;
            }
            set
            {
                lastServerError = value;
            }
        }

        public bool NoLicenseKeyFound
        {
            get { return isUpdating; }
            set { isUpdating = value; }
        }
  }
}
