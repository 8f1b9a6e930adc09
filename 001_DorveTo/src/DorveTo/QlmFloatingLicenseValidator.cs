using System;

namespace DorveTo
{
	/// <summary>
	/// Class to validate a license object
	/// </summary>
	public class QlmFloatingLicenseValidator
	{
		// Version handling enumeration
		public enum VersionHandling
		{
			Standard = 0,
			AllowAnyVersion = 1,
			AllowOlderVersion = 2
		};

		/*
		 * @brief Constructs an instance of floating license validator
		 * @param QlmLicense QLM License object
		 */
		public QlmFloatingLicenseValidator(QlmLicense license) => m_license = license;

		/*
		 * @brief Constructs an instance of floating license validator
		 * @param QlmLicense QLM License object
		 * @param allowDifferentVersions Whether any version is allowed
		 */
		public QlmFloatingLicenseValidator(QlmLicense license, bool allowDifferentVersions)
		{
			m_license = license;
			AllowDifferentVersions = allowDifferentVersions;
		}

		/*
		 * @brief Constructs an instance of floating license validator
		 * @param QlmLicense QLM License object
		 * @param versionHandling Version handling used
		 * @param majorVersion Major version that is validated
		 * @param minorVersion Minor version that is validated (if used)
		 */
		public QlmFloatingLicenseValidator(QlmLicense license, VersionHandling versionHandling,
			int majorVersion, int minorVersion)
		{
			m_license = license;
			m_versionHandling = versionHandling;
			m_majorVersion = majorVersion;
			m_minorVersion = minorVersion;
		}

		/*
		* @brief  Validate the license which will be authorized initially
		* @Return True if licensed, false if not
		* @param computerID - The computer id to be used for the license
		* @param needsActivation - Returns whether this license needs activation
		* @param returnMsg - If the license is not valid, it returns the message
		*/
		public bool ValidateLicenseAtStartup(string computerID, ref bool needsActivation, ref string returnMsg)
		{
			bool valid = false;
			needsActivation = false;
			returnMsg = string.Empty;
			string activationKey = string.Empty;
			string computerKey = string.Empty;

			// Read the activation key from license
			m_license.ReadKeys(ref activationKey, ref computerKey);

			// A key is only overwritten when the license returns a non-blank one, so keys from an
			// earlier call are kept otherwise.
			bool found = !string.IsNullOrWhiteSpace(activationKey);
			if (found)
				this.m_activationKey = activationKey;

			found = !string.IsNullOrWhiteSpace(computerKey);
			if (found)
				this.m_computerKey = computerKey;

			// Then call the normal ValidateLicense to do the actual work from known keys
			valid = ValidateLicense(this.m_activationKey, this.m_computerKey, computerID,
				ref needsActivation, ref returnMsg);
			return valid;
		}

		/**
		 * @brief Do the lower level validation for the license
		 * @param activationKey The activation key, used when there is no computer key
		 * @param computerKey The computer key to be validated
		 * @param computerID The computer id to be used for the license
		 * @param needsActivation (out) Returns whether this license needs activation
		 * @param returnMsg (out) The message returned by the license validation
		 * @Return True if licensed, false if not
		 */
		public bool ValidateLicense(string activationKey, string computerKey, string computerID,
			ref bool needsActivation, ref string returnMsg)
		{
			bool valid = false;

			// These are reset on every call so the evaluation properties always describe the
			// latest validation, including early returns.
			this.m_hasExpired = false;
			this.m_isEvaluation = false;
			this.m_daysRemaining = -1;

			needsActivation = false;

			string key = computerKey;
			if (string.IsNullOrWhiteSpace(key))
			{
				// No computer key, use the activation key
				key = activationKey;
				// With both keys blank this returns before returnMsg is set. Callers coming
				// through startup see the empty message set there.
				if (string.IsNullOrWhiteSpace(key))
					return false;
			}

			// Init results
			returnMsg = m_license.ValidateLicenseEx(key, computerID);

			int flags = (int)m_license.GetStatus();

			// Any one of these flags makes the result invalid before the version, evaluation or
			// licensed flags are looked at.
			bool invalid = CheckFlags(flags, 8)
				|| CheckFlags(flags, 16)
				|| CheckFlags(flags, 256)
				|| CheckFlags(flags, 128);

			if (invalid)
			{
				valid = false;
			}
			else
			{
				bool checkVersion = CheckFlags(flags, 32);
				if (checkVersion)
				{
					// Check version (if needed validated)
					bool validateVersion = (m_versionHandling != VersionHandling.AllowAnyVersion);
					if (false == validateVersion)
					{
						valid = true;
					}
					else
					{
						// Under Standard handling this is true, so a set 32 flag leads to the else
						// branch below and the result is false.
						bool anyOlder = (m_versionHandling != VersionHandling.AllowOlderVersion);
						if (false == anyOlder)
						{
							// Check if it is a valid different version passed
							bool noVersion = (m_majorVersion == -1) || (m_minorVersion == -1);
							if (noVersion)
							{
								valid = false;
							}
							else
							{
								// Get license version
								Version licenseVersion = new(m_license.MajorVersion, m_license.MinorVersion);

								// Create version of version to compare against
								Version compareVersion = new(m_majorVersion, m_minorVersion);

								// Do comparison
								valid = (licenseVersion <= compareVersion);
							}
						}
						else
						{
							valid = false;
						}
					}
				}
				else
				{
					// Evaluation
					bool evaluation = CheckFlags(flags, 4);
					if (evaluation)
					{
						m_isEvaluation = true;
						m_hasExpired = CheckFlags(flags, 64);
						if (m_hasExpired)
						{
							valid = false;
						}
						else
						{
							valid = true;
							// Days are only read for an unexpired evaluation. Every other path
							// leaves them at -1.
							m_daysRemaining = m_license.DaysLeft;
						}
					}
					else
					{
						// If neither evaluation nor licensed is set, valid stays false.
						bool licensed = CheckFlags(flags, 2);
						if (licensed)
						{
							valid = true;
						}
					}
				}
			}

			// Need freshly activation?
			if (valid)
			{
				// A temporary license still counts as valid, but the caller is told to activate
				// again.
				bool temporary = m_license.IsActivationLicense(m_license.LicenseType);
				if (temporary)
				{
					needsActivation = true;
					valid = true;
				}
			}

			return valid;
		}

		// Delete the license keys
		public void DeleteKeys() => m_license.DeleteKeys();

		/*
		 * @brief Gets the activation key that is being used
		 */
		public string ActivationKey
		{
			get => m_activationKey;
		}

		/*
		 * @brief Gets the computer key that is being used
		 */
		public string ComputerKey
		{
			get => m_computerKey;
		}

		/*
		 * @brief Key is an evaluation
		 */
		public bool IsEvaluation
		{
			get => m_isEvaluation;
		}

		/*
		 * @brief Key is an evaluation and it has expired
		 */
		public bool EvaluationExpired
		{
			get => m_hasExpired;
		}

		/*
		 * @brief Gets the number of remaining days of an evaluation key
		 */
		public int EvaluationRemainingDays
		{
			get => m_daysRemaining;
		}

		/*
		 * @brief The license object being used
		 */
		public QlmLicense QlmLicense
		{
			get => m_license;
			set => m_license = value;
		}

		/*
		 * @brief See if we use the version check
		 */
		public bool AllowDifferentVersions
		{
			get => (m_versionHandling == VersionHandling.AllowAnyVersion);
			// Setting false always selects Standard, which also drops an AllowOlderVersion choice
			// made in the constructor.
			set => m_versionHandling = (value ? VersionHandling.AllowAnyVersion : VersionHandling.Standard);
		}

		/*
		 * @brief Gets and sets the major version that is validated against (if version handling is used)
		 */
		public int MajorVersion
		{
			get => m_majorVersion;
			set => m_majorVersion = value;
		}

		/*
		 * @brief Gets and sets the minor version that is validated against (if version handling is used)
		 */
		public int MinorVersion
		{
			get => m_minorVersion;
			set => m_minorVersion = value;
		}

		/*
		* @brief Bit test on values
		* @param nVal1 Value 1
		* @param nVal2 Value 2
		*/
		private bool CheckFlags(int nVal1, int nVal2) => (((nVal1 & nVal2) == nVal1) || ((nVal1 & nVal2) == nVal2));

		// Internal properties
		private string m_activationKey;
		private string m_computerKey;
		private QlmLicense m_license = null;
		private bool m_isEvaluation = false;
		private bool m_hasExpired = false;
		private int m_daysRemaining = -1;
		private VersionHandling m_versionHandling = VersionHandling.Standard;
		private int m_majorVersion = -1;
		private int m_minorVersion = -1;
	}
}
