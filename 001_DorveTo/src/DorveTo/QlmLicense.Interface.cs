namespace DorveTo
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using IsLicenseNet;
	using QlmIO;
	using System.Security;

	/// <summary>
	/// Interface to query a software license.
	/// </summary>
	public partial class QlmLicense : IQlmLicense
	{
		///<summary>
		/// Gets all the features in the license.
		/// </summary>
		[SecuritySafeCritical]
		public int[] GetFeatures()
		{
			int[] features = null;

			features = netLicenseMgr.Features;

			return features;
		}

		/// <summary>
		/// True when the .NET licence manager that holds the licence info is there.
		/// </summary>
		private bool EnsureLicenseInfo()
		{
			return netLicenseMgr != null;
		}

		///<summary>
		/// Gets all the features in the license as a string.  Use this to enumerate the features when using scripting or Excel.
		/// Returns string.Empty if no features are found.
		/// </summary>
		[SecuritySafeCritical]
		public string GetFeaturesAsString()
		{
			string strFeatures = string.Empty;

			// Without loaded license info there is nothing to enumerate, so an empty string is
			// returned as the documented no-features result.
			if (!EnsureLicenseInfo())
			{
				return string.Empty;
			}


			// Only feature sets 0 to 3 are read; sets from 4 upward never appear in this string.
			int nFeatureCount = 4;
			for (int i = 0; i < nFeatureCount; i++)
			{
				int nValue = netLicenseMgr.GetFeatures(i);
				// Sets whose value is zero or negative are left out, so an unset set adds nothing.
				if (nValue > 0)
				{
					// Each entry is the set index followed by its value with no separator, e.g.
					// set 1 with value 12 and set 3 with value 5 give "112" + "35" = "11235".
					strFeatures += i.ToString() + nValue.ToString();
				}
			}

			return strFeatures;
		}

		/// <summary>
		/// Returns the product ID from the license.[readonly property]
		/// </summary>
		public int ProductID
		{
			[SecuritySafeCritical]
			get
			{
				int nRet = 0;
				nRet = netLicenseMgr.ProductID;
				return nRet;
			}
		}

		/// <summary>
		/// Gets License Major version or upgradable flag.[readonly property] NOTE: This legacy property is being replaced by product revision control.  See MaxProductRevision.
		/// </summary>
		public int MajorVersion
		{
			[SecuritySafeCritical]
			get
			{
				int nRet = 0;
				nRet = netLicenseMgr.MajorVersion;
				return nRet;
			}
		}

		/// <summary>
		/// Gets License Minor Version.[readonly property] NOTE: This legacy property is being replaced by software maintenance.  See MaxProductReleaseDate.
		/// </summary>
		public int MinorVersion
		{
			[SecuritySafeCritical]
			get
			{
				int nRet = 0;
				nRet = netLicenseMgr.MinorVersion;
				return nRet;
			}
		}

		/// <summary>
		/// Check if a standalone license has access to a feature.  If called on a network, fixed floating lease license, it performs a network validation and requires network access. Upon failure use IsFeatureEnabledEx to retrieve the error.
		/// </summary>
		/// <param name="featureID">Feature ID</param>
		[SecuritySafeCritical]
		public bool IsFeatureEnabled(int featureID)
		{
			// Feature set 0 makes the check use the license's current feature set, as documented
			// for IsFeatureEnabledEx.
			bool bSet = netLicenseMgr.IsFeatureEnabled(0, featureID);
			return bSet;
		}

		/// <summary>
		/// Check if a standalone license has access to a feature.  If called on a network, fixed floating lease license, it performs a network validation and requires network access.
		/// </summary>
		/// <param name="featureSet">Feature Set. If set to 0, it will use the current license featureset.</param>
		/// <param name="featureID">Feature ID.</param>
		[SecuritySafeCritical]
		public bool IsFeatureEnabledEx(int featureSet, int featureID)
		{
			bool bSet = netLicenseMgr.IsFeatureEnabled(featureSet, featureID);
			return bSet;
		}

		/// <summary>
		/// Gets number of days left for an evaluation.[readonly property]
		/// </summary>
		public int DaysLeft
		{
			[SecuritySafeCritical]
			get
			{
				int days = 0;
				days = netLicenseMgr.DaysLeft;
				return days;
			}
		}

		/// <summary>
		/// Rounds up the last hours in the license expiry date.[property]
		/// </summary>		
		public bool ExpiryDateRoundHoursUp
		{
			[SecuritySafeCritical]
			get
			{
				// Defaults to true, so a caller still gets rounding up when license info can't be
				// loaded or the read throws.
				bool expiryDateRoundHoursUp = true;
				try
				{
					if (EnsureLicenseInfo())
					{
						expiryDateRoundHoursUp = netLicenseMgr.ExpiryDateRoundHoursUp;
					}
				}
				catch { }

				return expiryDateRoundHoursUp;
			}
			set
			{
				// Without loaded license info the assignment is dropped with no error, and the
				// getter keeps reporting true.
				if (EnsureLicenseInfo())
				{
					netLicenseMgr.ExpiryDateRoundHoursUp = value;
				}
			}
		}

		/// <summary>
		/// Gets expiry date of license.[readonly property]
		/// </summary>
		public DateTime ExpiryDate
		{
			[SecuritySafeCritical]
			get
			{
				DateTime expiryDate;
				expiryDate = netLicenseMgr.ExpiryDate;
				return expiryDate;
			}
		}

		/// <summary>
		/// Gets installation data.[readonly property]
		/// </summary>
		public DateTime InstallationDate
		{
			[SecuritySafeCritical]
			get
			{
				DateTime expiryDate;
				expiryDate = netLicenseMgr.InstallationDate;
				return expiryDate;
			}
		}

		/// <summary>
		/// Sets the global license QLM log file.
		/// </summary>
		public string LogFile
		{
			[SecuritySafeCritical]
			set
			{
				netLicenseMgr.LogFile = Environment.ExpandEnvironmentVariables(value);

				// The internal log file is derived only once; a path already set, directly or by
				// an earlier LogFile assignment, is kept.
				if (string.IsNullOrWhiteSpace(QlmLicense.QlmLogFile))
				{
					string extension = Path.GetExtension(value);
					// Path.GetDirectoryName returns null for a root path, and Path.Combine then
					// throws; a bare file name gives an empty directory and a relative result.
					string logFileBase = Path.Combine(Path.GetDirectoryName(value), Path.GetFileNameWithoutExtension(value));
					// A resolved suffix goes between the base name and the extension, so
					// "C:\logs\app.log" with suffix S becomes "C:\logs\appS.log".
					QlmLicense.QlmLogFile = logFileBase + StringResolver.GetString(50777) + extension;
				}
			}
		}

		/// <summary>
		/// Gets and sets the internal QLM log file.
		/// </summary>
		public static string QlmLogFile
		{
			get
			{
				try
				{
					return qlmLogFile;
				}
				catch
				{

				}

				return string.Empty;
			}
			set
			{
				qlmLogFile = value;
				// The static field and QlmLogEvent.QlmLogFile are set together so both log to the same
				// file.
				QlmLogging.QlmLogEvent.QlmLogFile = value;
			}
		}

		/// <summary>
		/// Set custom product version.  By default, the license object uses the operating system assembly version of the host product.  Calling this method allows you to set a custom host version.
		/// </summary>
		/// <param name="version">e.g. "3.20.0"</param>
		public void SetVersion(string version)
		{
			ApplicationVersion = version;
		}

	}
}
