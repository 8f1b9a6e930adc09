/*
 * Reads the first character of a license, computer or activation key as an ELicenseType and uses
 * that type to pick an engine version string for a license model. It also compares version strings
 * and checks whether a license type fits a model. The two engine-version methods each resolve a
 * default and a matched string from StringResolver by numeric id. They return an empty string for
 * a blank key. They return the matched string only when the key's type is the key kind of that
 * model. The file ends with plain property wrappers over backing fields of the partial class;
 * CommunicationProtocolType also pushes its value on to wsUtils.
 */
using System;

namespace DorveTo
{
	public partial class QlmLicense
	{
		/// <summary>
		/// Reads the license type from the first character of a license key.
		/// </summary>
		public static ELicenseType GetLicenseTypeFromKey(string licenseKey)
		{
			// A null, empty or whitespace key leaves this as Undefined.
			ELicenseType licenseType = ELicenseType.Undefined;

			if (!string.IsNullOrWhiteSpace(licenseKey))
			{
				// The char converts to its numeric code, so a key starting with 'A' yields the
				// enum value 65. That value is a named member if one has it; otherwise it is an
				// unnamed enum value, never Undefined.
				char typeCode = licenseKey[0];
				try
				{
					licenseType = (ELicenseType)typeCode;
				}
				catch
				{
				}
			}

			return licenseType;
		}

		/// <summary>
		/// Returns the engine version that matches the license model and the type of the computer key.
		/// </summary>
		public static string GetEngineVersionFromComputerKey(ELicenseModel licenseModel, string computerKey)
		{
			// The default is returned for every mismatch and for every model the switch does not
			// list. The matched value is returned only for a listed model whose computer-key type
			// equals the key's type.
			string defaultEngineVersion = StringResolver.GetErrorMessage(89009);
			string matchedEngineVersion = StringResolver.GetErrorMessage(89000);

			if (string.IsNullOrWhiteSpace(computerKey))
			{
				// An empty string, unlike either candidate, shows that no key was given rather
				// than that the key mismatched.
				return string.Empty;
			}

			char typeCode = computerKey[0];
			try
			{
				ELicenseType licenseType = (ELicenseType)typeCode;
				// Example: with subscription_floating, a key whose first character maps to
				// SubscriptionFloatingComputerKey returns the matched string. A key mapping to
				// SubscriptionComputerKey returns the default.
				switch (licenseModel)
				{
					// Permanent and trial models ignore the key's type entirely.
					case ELicenseModel.permanent:
						return defaultEngineVersion;
					case ELicenseModel.trial:
						return defaultEngineVersion;
					case ELicenseModel.subscription:
						return licenseType == ELicenseType.SubscriptionComputerKey ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.permanent_floating:
						return licenseType == ELicenseType.PermanentFloatingComputerKey ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.trial_floating:
						return licenseType == ELicenseType.TrialFloatingComputerKey ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.subscription_floating:
						return licenseType == ELicenseType.SubscriptionFloatingComputerKey ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.permanent_cloud:
						return licenseType == ELicenseType.PermanentCloudComputerKey ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.trial_cloud:
						return licenseType == ELicenseType.TrialCloudComputerKey ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.subscription_cloud:
						return licenseType == ELicenseType.SubscriptionCloudComputerKey ? matchedEngineVersion : defaultEngineVersion;
				}
			}
			catch
			{
			}

			// Reached for ELicenseModel.none and for any model not named in the switch.
			return defaultEngineVersion;
		}

		/// <summary>
		/// Checks whether the given version is at least the minimum engine version.
		/// </summary>
		public static bool IsEngineVersion6OrHigher(string qlmVersion)
		{
			try
			{
				// System.Version.Parse needs two to four numeric parts, so "5.1" parses but "5"
				// throws, and the catch turns that into false.
				System.Version minimumVersion = System.Version.Parse(StringResolver.GetErrorMessage(88995));
				System.Version version = System.Version.Parse(qlmVersion);
				// Comparison is part by part, so "10.0" is at least "9.5" although the string
				// "10.0" sorts before "9.5". A missing part counts as lower than 0, so "5.1" is
				// below "5.1.0".
				return version >= minimumVersion;
			}
			catch
			{
			}

			// A null, malformed or out-of-range qlmVersion, or a malformed resolved minimum, gives
			// false instead of an exception.
			return false;
		}

		/// <summary>
		/// Returns the engine version that matches the license model and the type of the activation key.
		/// </summary>
		public static string GetEngineVersionFromActivationKey(ELicenseModel licenseModel, string activationKey)
		{
			// Works like GetEngineVersionFromComputerKey but uses other resolver ids and matches
			// the activation types instead of the computer-key types.
			string defaultEngineVersion = StringResolver.GetErrorMessage(88922);
			string matchedEngineVersion = StringResolver.GetErrorMessage(88917);

			if (string.IsNullOrWhiteSpace(activationKey))
			{
				return string.Empty;
			}

			char typeCode = activationKey[0];
			try
			{
				ELicenseType licenseType = (ELicenseType)typeCode;
				switch (licenseModel)
				{
					case ELicenseModel.permanent:
						return defaultEngineVersion;
					case ELicenseModel.trial:
						return defaultEngineVersion;
					case ELicenseModel.subscription:
						return licenseType == ELicenseType.SubscriptionActivation ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.permanent_floating:
						return licenseType == ELicenseType.PermanentFloatingActivation ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.trial_floating:
						return licenseType == ELicenseType.TrialFloatingActivation ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.subscription_floating:
						return licenseType == ELicenseType.SubscriptionFloatingActivation ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.permanent_cloud:
						return licenseType == ELicenseType.PermanentCloudActivation ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.trial_cloud:
						return licenseType == ELicenseType.TrialCloudActivation ? matchedEngineVersion : defaultEngineVersion;
					case ELicenseModel.subscription_cloud:
						return licenseType == ELicenseType.SubscriptionCloudActivation ? matchedEngineVersion : defaultEngineVersion;
				}
			}
			catch
			{
			}

			return defaultEngineVersion;
		}

		/// <summary>
		/// Checks whether a license type belongs to a license model.
		/// </summary>
		public bool LicenseTypeMatchesLicenseModel(ELicenseType lt, ELicenseModel lm)
		{
			// Each listed model accepts its own activation type and its own computer-key type.
			// Trial also accepts plain Trial. ELicenseModel.none and any unlisted model accept
			// every type.
			switch (lm)
			{
				case ELicenseModel.none:
					return true;
				case ELicenseModel.permanent:
					return lt == ELicenseType.Activation || lt == ELicenseType.PermanentComputerKey;
				case ELicenseModel.trial:
					return lt == ELicenseType.TrialActivation || lt == ELicenseType.TrialComputerKey || lt == ELicenseType.Trial;
				case ELicenseModel.subscription:
					return lt == ELicenseType.SubscriptionActivation || lt == ELicenseType.SubscriptionComputerKey;
				case ELicenseModel.permanent_floating:
					return lt == ELicenseType.PermanentFloatingActivation || lt == ELicenseType.PermanentFloatingComputerKey;
				case ELicenseModel.trial_floating:
					return lt == ELicenseType.TrialFloatingActivation || lt == ELicenseType.TrialFloatingComputerKey;
				case ELicenseModel.subscription_floating:
					return lt == ELicenseType.SubscriptionFloatingActivation || lt == ELicenseType.SubscriptionFloatingComputerKey;
				case ELicenseModel.permanent_cloud:
					return lt == ELicenseType.PermanentCloudActivation || lt == ELicenseType.PermanentCloudComputerKey;
				case ELicenseModel.trial_cloud:
					return lt == ELicenseType.TrialCloudActivation || lt == ELicenseType.TrialCloudComputerKey;
				case ELicenseModel.subscription_cloud:
					return lt == ELicenseType.SubscriptionCloudActivation || lt == ELicenseType.SubscriptionCloudComputerKey;
				default:
					return true;
			}
		}

		public bool SimulateNoConnectivity
		{
			get
			{
				return simulateNoConnectivity;
			}
			set
			{
				simulateNoConnectivity = value;
			}
		}

		public ELicenseBinding LicenseBinding
		{
			get
			{
				return licenseBinding;
			}
			set
			{
				licenseBinding = value;
			}
		}

		public string StoreKeysCommonDataFolder
		{
			get
			{
				return storeKeysCommonDataFolder;
			}
			set
			{
				storeKeysCommonDataFolder = value;
			}
		}

		public string StoreKeysCommonDataFilename
		{
			get
			{
				return storeKeysCommonDataFilename;
			}
			set
			{
				storeKeysCommonDataFilename = value;
			}
		}

		internal bool ReadKeysTryDecryptFirst
		{
			get
			{
				return readKeysTryDecryptFirst;
			}
			set
			{
				readKeysTryDecryptFirst = value;
			}
		}

		public int CommunicationProtocolType
		{
			get
			{
				return communicationProtocolType;
			}
			set
			{
				communicationProtocolType = value;

				// The field keeps the value whether or not wsUtils exists. The value is forwarded
				// only when wsUtils is non-null.
				if (wsUtils != null)
				{
					wsUtils.CommunicationProtocolType = value;
					wsUtils.CommunicationProtocolType = communicationProtocolType;
				}
			}
		}
	}
}
