/*
 * Reads licensing settings from an XML string or a file and copies them onto this QlmLicense
 * instance. Both public entry points build an XmlDocument with external resolution turned off and
 * hand it to LoadSettings(XmlDocument), which finds each element through SoSettingsHelper under an
 * "so" prefix bound to the root element's namespace. Product identity (ProductID, version,
 * encryption key, GUID) is read first and passed to DefineProduct, and the remaining elements then
 * fill the properties and fields, mostly with a default when absent. Several values are stored
 * encrypted and pass through QlmCrypto.DecryptString with QlmProductInfo.Key() and the instance's
 * encryptionEncoding.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Security.Principal;
using System.Text;

namespace DorveTo
{
	public partial class QlmLicense : IQlmLicense, IDisposable
	{
		#region Properties

		/// <summary>
		/// Backed by a field; LoadSettings assigns it and derives FloatingLicenseSkipDateValidation
		/// from whether it is non-empty.
		/// </summary>
		public string FloatingLicenseDbPath
		{
			get { return floatingLicenseDbPath; }
			set { floatingLicenseDbPath = value; }
		}

		// Settings that LoadSettings reads and keeps for the caller.
		public string AppId { get; set; }
		/// <summary>
		/// Filled through ReadEncryptedXmlValue with no plain-text fallback, so it is empty when
		/// the ExportKey element is missing or decrypts to nothing.
		/// </summary>
		public string ExportKey { get; set; }
		public string FloatingLicenseServerHostName { get; set; }
		public string FloatingLicenseServerPortNumber { get; set; }
		public string FloatingLicenseServerCommunicationPassword { get; set; }
		/// <summary>
		/// Not read from an element of its own: LoadSettings sets it to true exactly when a
		/// non-empty FloatingLicenseDbPath was loaded.
		/// </summary>
		public bool FloatingLicenseSkipDateValidation { get; set; }
		/// <summary>
		/// Keeps its previous value when the element is missing or empty; non-numeric text makes
		/// Convert.ToInt32 throw, which ends the whole load.
		/// </summary>
		public int FloatingLicenseOptions { get; set; }
		public string FloatingLicenseCacheTimeout { get; set; }
		public bool CheckIfLicenseIsRevoked { get; set; }
		public bool CheckIfComputerIsRegistered { get; set; }
		public bool DetectVirtualMachine { get; set; }
		public bool UseSystemProxy { get; set; }
		public string SettingsVersion { get; set; }
		public string ApplicationName { get; set; }
		public bool EnableTrace { get; set; }
		public int LogLevel { get; set; }
		public string TraceFile { get; set; }
		public string PublisherName { get; set; }
		public bool UseHttps { get; set; }
		public bool ProxyUseDefaultCredentials { get; set; }
		public bool IgnoreDateTampering { get; set; }
		public bool CollectStatistics { get; set; }
		public string CustomData { get; set; }
		/// <summary>
		/// Assigned only when the EvaluationPeriodExtensionPowerHours element has text; that text
		/// is decrypted, and a result that does not parse as an integer yields 24.
		/// </summary>
		public int MaxEvaluationPeriodExtensionPowerHours { get; set; }
		public string SigningStoreLocation { get; set; }
		public string SigningStoreThumbPrint { get; set; }
		public string TicketTimeout { get; set; }
		#endregion

		#region LoadSettings
		/// <summary>
		/// Load Qlicense SDK Settings from an XML string
		/// </summary>
		/// <exception cref="Exception">Thrown if the settings XML is empty.</exception>
		public void LoadSettingsXml(string settingsXml)
		{
			// A null or empty argument is rejected before anything is logged or parsed.
			if (string.IsNullOrEmpty(settingsXml) == true)
			{
				throw QlmProductInfo.CreateInitOnlyException("LoadSettingsXml[" + settingsXml + "]");
			}

			// Only the first 100 characters go to the log: a 40-character string is logged whole,
			// a 5000-character one is cut to 100.
			string msg = string.Format("Begin LoadSettingsXml [{0}] ...", settingsXml.Substring(0, Math.Min(100, settingsXml.Length)));
			LogEvent(4, 0, THIS_MODULE, msg);

			Encoding xe = null;
			string newstr = string.Empty;

			// When the string starts with a byte-order mark, the preamble is decoded as UTF-8 to
			// learn how many characters it occupies, and that many are removed so the text handed
			// to LoadXml starts at the markup.
			if (QlmXmlUtils.HasBOM(settingsXml, out xe) == true)
			{
				newstr = Encoding.UTF8.GetString(xe.GetPreamble());
				settingsXml = settingsXml.Remove(0, newstr.Length);
				LogEvent(4, 0, THIS_MODULE, string.Format("... End LoadSettingsXml [{0}] ...", settingsXml.Substring(0, Math.Min(100, settingsXml.Length))));
			}

			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the settings XML are not
			// fetched.
			doc.XmlResolver = null;
			doc.LoadXml(settingsXml);
			LogEvent(4, 0, THIS_MODULE, "Settings XML loaded.");
			// LoadSettings(XmlDocument) catches and logs its own exceptions, so after LoadXml
			// succeeds this call returns normally even if individual settings fail.
			LoadSettings(doc);
			LogEvent(4, 0, THIS_MODULE, "End LoadSettingsXml");
		}
		#endregion

		#region  LoadSettings

		/// <summary>
		/// Load Qlicense SDK Settings
		/// </summary>
		public void LoadSettings(string settingsXmlFile)
		{
			// Environment variables are expanded first, so a path like %ProgramData%\x.xml is
			// checked for existence in its expanded form.
			settingsXmlFile = Environment.ExpandEnvironmentVariables(settingsXmlFile);

			if ((string.IsNullOrEmpty(settingsXmlFile) == true) || (File.Exists(settingsXmlFile) == false))
			{
				string msg = "Missing Settings file " + settingsXmlFile;
				LogEvent(1, 0, THIS_MODULE, msg);
				throw QlmProductInfo.CreateInitOnlyException(msg);
			}

			XmlDocument doc = new XmlDocument();
			// The reader is closed in the finally block whether Load or LoadSettings succeeds or
			// throws.
			XmlTextReader xml = new XmlTextReader(settingsXmlFile);
			try
			{
				xml.XmlResolver = null;
				doc.Load(xml);
				LogEvent(4, 0, THIS_MODULE, string.Format("Settings file {0} loaded.", settingsXmlFile));
				LoadSettings(doc);
			}
			finally
			{
				if (xml != null)
				{
					xml.Close();
				}
			}
		}
		#endregion

		#region LoadSettings

		/// <summary>
		/// Reads xmlEPropName and decrypts it when non-empty; if that produces nothing and
		/// xmlPropName is given, the plain element is read instead without decryption. For AppId,
		/// an empty EAppId falls back to the AppId element's text.
		/// </summary>
		private string ReadEncryptedXmlValue(XmlNamespaceManager nsmgr, XmlNode topNode, string xmlEPropName, string xmlPropName)
		{
			string sval = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, topNode, xmlEPropName, string.Empty);
			string newstr = string.Empty;

			if (string.IsNullOrEmpty(sval) == false)
			{
				newstr = QlmCrypto.DecryptString(sval, QlmProductInfo.Key(), encryptionEncoding);
			}

			if ((string.IsNullOrEmpty(newstr) == true) && (string.IsNullOrEmpty(xmlPropName) == false))
			{
				newstr = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, topNode, xmlPropName, string.Empty);
			}

			return (newstr);
		}

		/// <summary>
		/// Load Qlicense SDK Settings
		/// </summary>
		public void LoadSettings(XmlDocument doc)
		{
			XmlNode docel = null;
			string productName = null;
			XmlNamespaceManager nsmgr = null;
			XmlNode node = null;
			string xinner = null;
			int productId = 0;
			XmlNode majorVersionNode = null;
			string majorVersion = null;
			int majorVersionValue = 0;
			XmlNode minorVersionNode = null;
			string minorVersion = null;
			int minorVersionValue = 0;
			string encryptionKey = null;
			string guid = null;
			string publicKey = null;

			// Any exception in the block below is logged at level 1 and not rethrown; members
			// assigned before the failing step keep their new values, and later ones keep their
			// previous values.
			try
			{
				LogEvent(4, 0, THIS_MODULE, "Begin LoadSettings ...");
				docel = doc.DocumentElement;
				// The root must carry a ProductName attribute; without it Attributes returns null
				// and the load ends in the catch.
				productName = docel.Attributes["ProductName"].Value;
				nsmgr = new XmlNamespaceManager(doc.NameTable);
				// Binding "so" to the root's own namespace URI lets the lookups match elements
				// that live in a default namespace.
				nsmgr.AddNamespace("so", docel.NamespaceURI);

				node = SoSettingsHelper.SelectSingleNode(docel, "ProductID", nsmgr);
				// ProductID is always stored encrypted; decryption or int.Parse failure ends the
				// load before DefineProduct is reached.
				xinner = QlmCrypto.DecryptString(SoSettingsHelper.NodeValueOf(node), QlmProductInfo.Key(), encryptionEncoding);
				productId = int.Parse(xinner);
				LogEvent(4, 0, THIS_MODULE, string.Format("ProductID = {0}", productId));

				majorVersionNode = SoSettingsHelper.SelectSingleNode(docel, "MajorVersion", nsmgr);
				majorVersion = SoSettingsHelper.NodeValueOf(majorVersionNode);
				// MajorVersion and MinorVersion are plain text and must parse as integers.
				majorVersionValue = int.Parse(majorVersion);

				minorVersionNode = SoSettingsHelper.SelectSingleNode(docel, "MinorVersion", nsmgr);
				minorVersion = SoSettingsHelper.NodeValueOf(minorVersionNode);
				minorVersionValue = int.Parse(minorVersion);
				LogEvent(4, 0, THIS_MODULE, string.Format("Version = {0}.{1}", majorVersionValue, minorVersionValue));

				encryptionKey = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "EncryptionKey", string.Empty);
				// EncryptionKey is optional; an absent or empty value is passed to DefineProduct
				// as empty rather than decrypted.
				if (string.IsNullOrEmpty(encryptionKey) == false)
				{
					encryptionKey = QlmCrypto.DecryptString(encryptionKey, QlmProductInfo.Key(), encryptionEncoding);
				}
				LogEvent(4, 0, THIS_MODULE, "EncryptionKey = ********");

				guid = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "GUID", string.Empty);
				// Unlike EncryptionKey, GUID is decrypted even when empty.
				guid = QlmCrypto.DecryptString(guid, QlmProductInfo.Key(), encryptionEncoding);
				LogEvent(4, 0, THIS_MODULE, string.Format("GUID = {0}", guid));

				// Product identity is registered before any other setting is assigned.
				DefineProduct(productId, productName, majorVersionValue, minorVersionValue, encryptionKey, guid);

				AppId = ReadEncryptedXmlValue(nsmgr, docel, "EAppId", "AppId");
				ExportKey = ReadEncryptedXmlValue(nsmgr, docel, "ExportKey", string.Empty);

				publicKey = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "PublicKey", string.Empty);
				// PublicKey is replaced only when the element has text; otherwise its previous
				// value stays.
				if (string.IsNullOrEmpty(publicKey) == false)
				{
					PublicKey = QlmCrypto.DecryptString(publicKey, QlmProductInfo.Key(), encryptionEncoding);
				}
				LogEvent(4, 0, THIS_MODULE, string.Format("PublicKey = {0}", publicKey));

				node = SoSettingsHelper.SelectSingleNode(docel, "StoreKeysOptions", nsmgr);
				if (node != null)
				{
					xinner = SoSettingsHelper.NodeValueOf(node);
					if (string.IsNullOrEmpty(xinner) == false)
					{
						try
						{
							// Enum.Parse accepts member names or numeric text; an unrecognised
							// value falls back to per-user storage, while a missing or empty
							// element leaves StoreKeysOptions unchanged.
							StoreKeysOptions = (EStoreKeysOptions)Enum.Parse(typeof(EStoreKeysOptions), xinner);
							LogEvent(4, 0, THIS_MODULE, string.Format("StoreKeysOptions = {0}", StoreKeysOptions.ToString()));
						}
						catch (Exception)
						{
							StoreKeysOptions = EStoreKeysOptions.EStoreKeysPerUser;
						}
					}
				}

				node = SoSettingsHelper.SelectSingleNode(docel, "StoreKeysLocation", nsmgr);
				if (node != null)
				{
					xinner = SoSettingsHelper.NodeValueOf(node);
					if (string.IsNullOrEmpty(xinner) == false)
					{
						try
						{
							// Same pattern as StoreKeysOptions, with EFileCommonData as the
							// fallback for an unrecognised value.
							StoreKeysLocation = (EStoreKeysTo)Enum.Parse(typeof(EStoreKeysTo), xinner);
							LogEvent(4, 0, THIS_MODULE, string.Format("StoreKeysLocation = {0}", StoreKeysLocation.ToString()));
						}
						catch
						{
							StoreKeysLocation = EStoreKeysTo.EFileCommonData;
						}
					}
				}

				XmlNode protocolTypeNode = SoSettingsHelper.SelectSingleNode(docel, "CommunicationProtocolType", nsmgr);
				if (protocolTypeNode != null)
				{
					string protocolTypeValue = SoSettingsHelper.NodeValueOf(protocolTypeNode);
					if (string.IsNullOrEmpty(protocolTypeValue) == false)
					{
						try
						{
							// Non-numeric text is ignored by the empty catch, and zero is skipped,
							// so in both cases communicationProtocolType keeps its previous value.
							int value = Convert.ToInt32(protocolTypeValue);
							if (value != 0)
							{
								communicationProtocolType = value;
							}
						}
						catch
						{
						}
					}
				}

				// Host name and port are stored as strings exactly as found, without validation,
				// whenever the element exists.
				XmlNode xnode = SoSettingsHelper.SelectSingleNode(docel, "ConfigurationServerHostName", nsmgr);
				if (xnode != null)
				{
					FloatingLicenseServerHostName = SoSettingsHelper.NodeValueOf(xnode);
				}

				xnode = SoSettingsHelper.SelectSingleNode(docel, "ConfigurationServerPortNumber", nsmgr);
				if (xnode != null)
				{
					FloatingLicenseServerPortNumber = SoSettingsHelper.NodeValueOf(xnode);
				}

				// The ConfigurationServerPassword element is consulted only when this element is
				// absent entirely, not when it exists but decrypts to empty; an empty decryption
				// leaves the password unchanged.
				xnode = SoSettingsHelper.SelectSingleNode(docel, "FloatingLicenseServerCommunicationPassword", nsmgr);
				if (xnode != null)
				{
					string xvalue = QlmCrypto.DecryptString(SoSettingsHelper.NodeValueOf(xnode), QlmProductInfo.Key(), encryptionEncoding);
					if (string.IsNullOrEmpty(xvalue) == false)
					{
						FloatingLicenseServerCommunicationPassword = xvalue;
					}
				}
				else
				{
					xnode = SoSettingsHelper.SelectSingleNode(docel, "ConfigurationServerPassword", nsmgr);
					if (xnode != null)
					{
						string xvalue = QlmCrypto.DecryptString(SoSettingsHelper.NodeValueOf(xnode), QlmProductInfo.Key(), encryptionEncoding);
						if (string.IsNullOrEmpty(xvalue) == false)
						{
							FloatingLicenseServerCommunicationPassword = xvalue;
						}
					}
				}

				// When the DefaultWebServiceUrl lookup yields nothing, the WebServiceUrl element
				// is tried.
				DefaultWebServiceUrl = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "DefaultWebServiceUrl", string.Empty);
				if (string.IsNullOrEmpty(defaultWebServiceUrl) == true)
				{
					DefaultWebServiceUrl = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "WebServiceUrl", string.Empty);
				}

				FloatingLicenseDbPath = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "FloatingLicenseDbPath", string.Empty);
				FloatingLicenseSkipDateValidation = (string.IsNullOrEmpty(FloatingLicenseDbPath) == false);

				xnode = SoSettingsHelper.SelectSingleNode(docel, "FloatingLicenseOptions", nsmgr);
				if (xnode != null)
				{
					xinner = SoSettingsHelper.NodeValueOf(xnode);
					if (string.IsNullOrEmpty(xinner) == false)
					{
						FloatingLicenseOptions = Convert.ToInt32(xinner);
					}
				}

				FloatingLicenseCacheTimeout = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "FloatingLicenseCacheTimeout", "");

				// The last argument is the setting's default value and its type fixes the result
				// type; revocation, registration and virtual-machine checks, and the
				// validateIntegrity field, default to true.
				CheckIfLicenseIsRevoked = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "CheckIfLicenseIsRevoked", true);
				validateIntegrity = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "ValidateIntegrity", true);
				CheckIfComputerIsRegistered = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "CheckIfComputerIsRegistered", true);
				EnableMultibyte = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "EnableMultibyte", false);
				EnableClientLanguageDetection = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "EnableClientLanguageDetection", false);
				DetectVirtualMachine = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "DetectVirtualMachine", true);
				UseSystemProxy = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "UseSystemProxy", false);
				SettingsVersion = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "SettingsVersion", "1.0");
				ApplicationName = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "ApplicationName", "");
				EnableTrace = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "EnableTrace", false);
				LogLevel = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "LogLevel", -1);
				TraceFile = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "TraceFile", "");
				PublisherName = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "PublisherName", "");
				UseHttps = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "UseHttps", false);
				UseProxyServer = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "UseProxy", false);
				ProxyUseDefaultCredentials = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "ProxyUseDefaultCredentials", false);
				ProxyHost = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "ProxyAddress", "");
				ProxyPort = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "ProxyPort", -1);
				IgnoreDateTampering = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "IgnoreDateTampering", false);
				MaxDaysOffline = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "MaxDaysOffline", -1);
				Timeout = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "RequestTimeout", -1);
				CollectStatistics = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "CollectStatistics", false);
				CustomData = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "CustomData", "");

				// A missing element yields "ExitApp" and an unrecognised name also ends at ExitApp
				// through the catch.
				string data = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "OfflinePeriodExceededAction", "ExitApp");
				try
				{
					OfflinePeriodExceededAction = (EOfflinePeriodExceededAction)Enum.Parse(typeof(EOfflinePeriodExceededAction), data);
				}
				catch (Exception)
				{
					OfflinePeriodExceededAction = EOfflinePeriodExceededAction.ExitApp;
				}

				// Same pattern: missing or unrecognised values give QlmUniqueSystemIdentifier1.
				data = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "LicenseBinding", "QlmUniqueSystemIdentifier1");
				try
				{
					LicenseBinding = (ELicenseBinding)Enum.Parse(typeof(ELicenseBinding), data);
				}
				catch (Exception)
				{
					LicenseBinding = ELicenseBinding.QlmUniqueSystemIdentifier1;
				}

				bool useDefaultEncryption = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "UseDefaultEncryption", true);
				// Absent or true selects the Default algorithm; only an explicit false selects
				// Legacy.
				EncryptionAlgorithm = (useDefaultEncryption == true) ? QlmEncryptionAlgorigthm.Default : QlmEncryptionAlgorigthm.Legacy;

				data = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "EvaluationPeriodExtensionPowerHours", "");
				if (string.IsNullOrEmpty(data) == false)
				{
					string sval = QlmCrypto.DecryptString(data, QlmProductInfo.Key(), encryptionEncoding);
					// Starting value used when the decrypted text does not parse: "48" gives 48,
					// "abc" gives 24.
					int ival = 24;
					try
					{
						ival = Convert.ToInt32(sval);
					}
					catch
					{
					}
					MaxEvaluationPeriodExtensionPowerHours = ival;
				}

				SigningStoreLocation = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "SigningStoreLocation", string.Empty);
				SigningStoreThumbPrint = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "SigningStoreThumbPrint", string.Empty);
				// These three strings are stored as read, without decryption or parsing.
				TicketTimeout = SoSettingsHelper.ValueOfEncrypted(this, nsmgr, docel, "TicketTimeout", string.Empty);

				LogEvent(4, 0, THIS_MODULE, "... End LoadSettings");
			}
			catch (Exception ex)
			{
				// Callers get no exception or return value signalling failure; the stack trace
				// appears only in the log.
				LogEvent(1, 0, THIS_MODULE, ex.ToString());
			}
		}
		#endregion

		protected bool IsAspNet(string webServiceUrl)
		{
			bool ok = true;

			return (ok);
		}
	}
}
