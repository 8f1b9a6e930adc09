using System;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using System.Timers;
using System.Security.Cryptography;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ServiceModel;

namespace DorveTo
{
	/// <summary>
	/// License validation library. Can validate XML licenses in trial, subscription or permanent forms
	/// </summary>
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		/// <summary>
		/// Gets the application version. When no version has been set, the version of the entry assembly is returned.
		/// </summary>
		public string ApplicationVersion
		{
			get
			{
				// A stored value that is null, empty or whitespace falls back to the entry
				// assembly version. When that cannot be read, the stored value is returned as is,
				// which may be null.
				if (string.IsNullOrWhiteSpace(applicationVersion))
				{
					try
					{
						// GetEntryAssembly can return null, for example when called from unmanaged
						// code, so it is checked before use.
						Assembly entryAssembly = Assembly.GetEntryAssembly();
						if (entryAssembly != null)
						{
							// Getting the name of the entry 
							// assembly.
							AssemblyName assemblyName = entryAssembly.GetName();
							if ((assemblyName != null) && (assemblyName.Version != null))
							{
								return assemblyName.Version.ToString();
							}
						}
					}
					catch (Exception exception)
					{
						LogEvent((int)EventLogEntryType.Error, 640, StringTable.GetErrorMessage(152012), string.Format("Could not determine application version.  Detail: {0}", exception.Message));
					}
				}
				return applicationVersion;
			}
			set { applicationVersion = value; }
		}

		public int QlmTimerFrequency
		{
			get { return qlmTimerFrequency; }
			set
			{
				// A hosted license server that is not itself hosting is held to
				// minTimerFrequencyHostedServers, and -1 is not exempt here, so it cannot disable
				// the timer this way. Every other instance that is not hosting is held to at least
				// 60 minutes, unless the value is -1.
				if (IsBratelorHostedServer(DefaultWebServiceUrl) && !hostingLicenseServer)
				{
					if (value < minTimerFrequencyHostedServers)
						value = minTimerFrequencyHostedServers;
				}
				else if ((value < 60 && !hostingLicenseServer) && value != -1)
				{
					value = 60;

				}
				// ValidateNotSealed is only reached when the value actually changes, so assigning
				// the current value again passes even after sealing.
				if (value != qlmTimerFrequency)
				{
					ValidateNotSealed();
					qlmTimerFrequency = value;
				}
			}
		}
		
		public int QlmTimerDelayStart
		{
			get { return qlmTimerDelayStart; }
			set
			{

				if (value != qlmTimerDelayStart)
				{
					ValidateNotSealed();
					qlmTimerDelayStart = value;
				}
			}

		}

		/// <summary>
		/// True when this instance is the licence server itself; the client library never is.
		/// </summary>
		bool hostingLicenseServer;

		/// <summary>
		/// Guards the setters above against changes once the settings are sealed. Nothing in this
		/// library seals them, so every change is allowed.
		/// </summary>
		private void ValidateNotSealed()
		{
		}

		/// <summary>
		/// Convert the current license model in the xml license to the current 
		/// activation mode to determine what license type to use.
		/// </summary>
		public ELicenseType GetActivationLicenseTypeFromLicenseModel(ELicenseModel licenseModel, string engineVersion)
		{
			ELicenseType licType = ELicenseType.Undefined;

			// The detailed per-model types are used only when engineVersion contains this
			// assembly's product version. A null engineVersion throws here.
			bool useNew = engineVersion.Contains(QlmProductInfo.Version);

			if (useNew)
			{
				switch (licenseModel)
				{
					case ELicenseModel.permanent:
						licType = ELicenseType.Activation;
						break;
					case ELicenseModel.subscription:
						licType = ELicenseType.SubscriptionActivation;
						break;
					case ELicenseModel.trial:
						licType = ELicenseType.TrialActivation;
						break;
					case ELicenseModel.permanent_floating:
						licType = ELicenseType.PermanentFloatingActivation;
						break;
					case ELicenseModel.subscription_floating:
						licType = ELicenseType.SubscriptionFloatingActivation;
						break;
					case ELicenseModel.trial_floating:
						licType = ELicenseType.TrialFloatingActivation;
						break;
					case ELicenseModel.permanent_cloud:
						licType = ELicenseType.PermanentCloudActivation;
						break;
					case ELicenseModel.subscription_cloud:
						licType = ELicenseType.SubscriptionCloudActivation;
						break;
					case ELicenseModel.trial_cloud:
						licType = ELicenseType.TrialCloudActivation;
						break;
					// Unknown models are treated as permanent.
					default:
						licType = ELicenseType.Activation;
						break;
				}
			}
			else
			{
				// For other engine versions, floating and cloud models fall back to the basic
				// types: permanent ones map to Activation, and subscription and trial ones map to
				// TrialActivation.
				switch (licenseModel)
				{
					case ELicenseModel.permanent:
					case ELicenseModel.permanent_floating:
					case ELicenseModel.permanent_cloud:
						licType = ELicenseType.Activation;
						break;
					case ELicenseModel.subscription:
					case ELicenseModel.trial:
					case ELicenseModel.subscription_floating:
					case ELicenseModel.trial_floating:
					case ELicenseModel.subscription_cloud:
					case ELicenseModel.trial_cloud:
						licType = ELicenseType.TrialActivation;
						break;
					default:
						licType = ELicenseType.Activation;
						break;
				}
			}
			return licType;
		}
		/// <summary>
		/// Convert the current license model in the xml license to the current 
		/// computer key mode to determine what license type to use.
		/// </summary>
		public ELicenseType GetComputerKeyLicenseTypeFromLicenseModel(ELicenseModel licenseModel, string engineVersion)
		{
			ELicenseType licType = ELicenseType.Undefined;

			bool useNew = engineVersion.Contains(QlmProductInfo.Version);

			if (useNew)
			{
				switch (licenseModel)
				{
					case ELicenseModel.permanent:
						licType = ELicenseType.PermanentComputerKey;
						break;
					case ELicenseModel.subscription:
						licType = ELicenseType.SubscriptionComputerKey;
						break;
					case ELicenseModel.trial:
						licType = ELicenseType.TrialComputerKey;
						break;
					case ELicenseModel.permanent_floating:
						licType = ELicenseType.PermanentFloatingComputerKey;
						break;
					case ELicenseModel.subscription_floating:
						licType = ELicenseType.SubscriptionFloatingComputerKey;
						break;
					case ELicenseModel.trial_floating:
						licType = ELicenseType.TrialFloatingComputerKey;
						break;
					case ELicenseModel.permanent_cloud:
						licType = ELicenseType.PermanentCloudComputerKey;
						break;
					case ELicenseModel.subscription_cloud:
						licType = ELicenseType.SubscriptionCloudComputerKey;
						break;
					case ELicenseModel.trial_cloud:
						licType = ELicenseType.TrialCloudComputerKey;
						break;
					// In this branch, unknown models map to PermanentComputerKey, unlike the other
					// branch, where they map to TrialComputerKey.
					default:
						licType = ELicenseType.PermanentComputerKey;
						break;
				}
			}
			else
			{
				// For other engine versions, every non-permanent model, including unknown ones,
				// maps to TrialComputerKey.
				switch (licenseModel)
				{
					case ELicenseModel.permanent:
					case ELicenseModel.permanent_floating:
					case ELicenseModel.permanent_cloud:
						licType = ELicenseType.PermanentComputerKey;
						break;
					case ELicenseModel.trial:
					case ELicenseModel.subscription:
					case ELicenseModel.trial_floating:
					case ELicenseModel.subscription_floating:
					case ELicenseModel.trial_cloud:
					case ELicenseModel.subscription_cloud:
						licType = ELicenseType.TrialComputerKey;
						break;
					default:
						licType = ELicenseType.TrialComputerKey;
						break;
				}
			}
			return licType;
		}

		/// <summary>
		/// Check if a license model type is a trial license
		/// </summary>
		public bool IsLicenseModelATrialLicense(ELicenseModel licenseModel)
		{
			bool isTrial = false;
			switch (licenseModel)
			{
				case ELicenseModel.trial:
				case ELicenseModel.trial_floating:
				case ELicenseModel.trial_cloud:
					isTrial = true;
					break;
			}
			return isTrial;
		}

		/// <summary>
		/// Check if a license model type is a trial license
		/// </summary>
		public static bool IsLicenseModelTrialLicense(ELicenseModel licenseModel)
		{
			// Gives the same result as IsLicenseModelATrialLicense, but can be called without an
			// instance.
			bool ret = false;
			if (licenseModel == ELicenseModel.trial ||
				licenseModel == ELicenseModel.trial_floating ||
				licenseModel == ELicenseModel.trial_cloud)
				ret = true;
			else
				ret = false;
			return ret;
		}

		/// <summary>
		/// Check if a license model type is a subscription license
		/// </summary>
		public bool IsLicenseModelASubscriptionLicense(ELicenseModel licenseModel)
		{
			bool isSubscription = false;
			switch (licenseModel)
			{
				case ELicenseModel.subscription:
				case ELicenseModel.subscription_floating:
				case ELicenseModel.subscription_cloud:
					isSubscription = true;
					break;
			}
			return isSubscription;
		}
	}
}
