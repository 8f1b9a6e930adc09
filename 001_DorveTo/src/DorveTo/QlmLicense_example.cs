/*
 * Parses license-service XML replies into result messages and product details, reads rows from a
 * data set, checks a machine license against status bit flags, and stores keys.
 * ValidateMachineLicense loads the stored keys through ReadKeys and passes them to
 * ValidateMachineLicenseEx. That method validates the computer key if one exists and the
 * activation key otherwise, then decides the result from the flags returned by GetStatus.
 * StoreKeys and StoreKeysEx both hand their keys to StoreKeysEx2 with an empty third argument.
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml;

namespace DorveTo
{
	public partial class QlmLicense: IQlmLicense, IDisposable
	{
		/// <summary>
		/// Each constant is a separate power of two, so they combine with | and are tested with
		/// &amp; against the integer value of GetStatus().
		/// </summary>
		private const int LicensePropertyActivationInProgress = 2;
		private const int LicensePropertyTimeLimited = 4;
		private const int LicensePropertyConcurrentFloating = 8;
		private const int LicensePropertyNamedUser = 16;
		private const int LicensePropertyFeature = 32;
		private const int LicensePropertyExpired = 64;
		private const int LicensePropertyUnsupported = 128;
		private const int LicensePropertySubLicenseOrUpdate = 256;
		private const int LicensePropertySupportExpired = 512;

		#region methods

		/// <summary>
		/// Parse XML results returned from Web Services and activation server
		/// </summary>
		public static ResultDataMgr ParseAllResults( string results, string prefix, string encKey, bool addActivationMessage, out string keys, ref bool hasErrors )
		{
			// All Info, Warning and Error elements become messages here, and the final hasErrors
			// value is taken from this object in the finally block.
			ResultDataMgr retval = new ResultDataMgr();
			keys = string.Empty;
			System.Xml.XmlNodeList nodeList;
			System.Xml.XmlNode node;
			try
			{
				// A null or empty reply adds one error message and returns early; the finally
				// block still runs and resets hasErrors from retval.
				if ( string.IsNullOrEmpty( results ) )
				{
					retval.AddMessage( string.Format( "Something went wrong. Possibly a License Server that is down?" ), ResultData.EItemType.Error );
					hasErrors = true;
					return retval;
				}
				bool foundLine = true;
				string value, value_key;
				value = value_key = string.Empty;
				string productName = string.Empty;
				string productVersion = string.Empty;
				string registeredVersion = string.Empty;
				string clientMessage = string.Empty;
				string keyInfo = string.Empty;
				string rejectionReportMessage = string.Empty;
				//----------------------------------------------------
				var xmlDoc = new XmlDocument();
				// With no resolver, the document loads without fetching any external DTDs or
				// entities it refers to.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml( results );
				// If the root element is not QlmLicenseResults, node is null and reading
				// ChildNodes throws; the catch below turns that into an error message.
				node = xmlDoc.SelectSingleNode( "QlmLicenseResults" );
				nodeList = node.ChildNodes;

				bool hasLicenseKeyItem = nodeList != null;
				//----------------------------------------------------
				if ( hasLicenseKeyItem )
				{
					foreach ( XmlNode nd in nodeList )
					{
						value = nd.InnerText;
						// The prefix goes only into value, which feeds messages and keys;
						// ProdName, ProdVer, RegKey and RegVer are read from the raw InnerText.
						if ( !string.IsNullOrEmpty( prefix ) )
						{
							value = prefix + value;
						}
						if ( nd.Name == "Info" )
						{
							retval.AddMessage( value, ResultData.EItemType.Information );
						}
						if ( nd.Name == "Warning" )
						{
							retval.AddMessage( value, ResultData.EItemType.Warning );
						}
						if ( nd.Name == "Error" )
						{
							// Any Error element clears foundLine, which blocks the activation
							// message after the loop.
							foundLine = false;
							retval.AddMessage( value, ResultData.EItemType.Error );
						}
						if ( nd.Name == "ProdName" )
						{
							productName = nd.InnerText;
						}
						if ( nd.Name == "ProdVer" )
						{
							productVersion = nd.InnerText;
						}
						if ( nd.Name == "RegKey" )
						{
							value_key = nd.InnerText;
						}
						if ( nd.Name == "RegVer" )
						{
							registeredVersion = nd.InnerText;
						}
						if ( nd.Name == "LicenseKey" )
						{
							// keys is also assigned when a ProdVer element is met, so the last
							// LicenseKey or ProdVer element in document order decides its final
							// value.
							keys = value;
							retval.AddMessage( string.Format( "Contents of key: {0}", value ), ResultData.EItemType.Information );
						}
						if ( nd.Name == "ProdVer" )
						{
							XmlNode ndKeyInfo;
							// These lookups start from the root node, not from nd, so they find
							// KeyInfo, WSClientMessage and WSRejectionReportMessage children of
							// QlmLicenseResults wherever they appear.
							ndKeyInfo = ( node.SelectSingleNode( "KeyInfo" ) );
							bool hasKeyInfo = ndKeyInfo != null;
							if ( hasKeyInfo )
							{
								keyInfo = ndKeyInfo.InnerText;
							}
							ndKeyInfo = ( node.SelectSingleNode( "WSClientMessage" ) );
							hasKeyInfo = ndKeyInfo != null;
							if ( hasKeyInfo )
							{
								clientMessage = ndKeyInfo.InnerText;
							}
							ndKeyInfo = ( node.SelectSingleNode( "WSRejectionReportMessage" ) );
							hasKeyInfo = ndKeyInfo != null;
							if ( hasKeyInfo )
							{
								rejectionReportMessage = ndKeyInfo.InnerText;
							}
							keys = value;
						}
					}
					//----------------------------------------------------
					if ( addActivationMessage == true && foundLine == true )
					{
						// Fallbacks: an empty product name uses the ProdVer text and an empty
						// RegVer uses the RegKey text; with ProdName empty and ProdVer "5",
						// prodname becomes "5".
						string prodname = String.IsNullOrEmpty( productName ) ? productVersion : productName;
						string prodversion = String.IsNullOrEmpty( registeredVersion ) == true ? value_key : registeredVersion;
						string activation = string.Concat( "** This license to use 1 copy of ** ", prodname, " is made available to you on the condition ", prodversion );
						// Each server message present is added after a newline and two spaces of
						// indent, with newlines only between messages that exist; with
						// clientMessage "A" and rejection text "C", the text becomes base + "\n
						// A\n  C".
						bool hasServerMessage = !string.IsNullOrEmpty( clientMessage ) || !string.IsNullOrEmpty( keyInfo ) || !string.IsNullOrEmpty( rejectionReportMessage );
						if ( hasServerMessage )
						{
							activation = activation + "\n";
							if ( !string.IsNullOrEmpty( clientMessage ) )
							{
								activation = string.Concat( activation, "  ", clientMessage );
							}
							if ( !string.IsNullOrEmpty( keyInfo ) )
							{
								if ( !string.IsNullOrEmpty( clientMessage ) )
								{
									activation = activation + "\n";
								}
								activation = string.Concat( activation, "  ", keyInfo );
							}
							if ( !string.IsNullOrEmpty( rejectionReportMessage ) )
							{
								if ( !string.IsNullOrEmpty( clientMessage ) || !string.IsNullOrEmpty( keyInfo ) )
								{
									activation = activation + "\n";
								}
								activation = string.Concat( activation, "  ", rejectionReportMessage );
							}
						}
						retval.AddMessage( activation, ResultData.EItemType.Information );
					}
				}
			}
			catch ( Exception eX )
			{
				// The message holds the full exception text followed by the raw reply, for
				// diagnosis.
				retval.AddMessage( "The following unhandled exception occured... " + eX.ToString() + results, ResultData.EItemType.Error );
				hasErrors = true;
			}
			finally
			{
				// Because finally runs on every return path, hasErrors on exit always equals
				// retval.HasError(), whatever was set earlier.
				hasErrors = retval.HasError();
			}
			return retval;
		}

		/// <summary>
		/// Read the 'Table' of the input data set. Table should exist.
		/// </summary>
		public DataRowCollection ReadDataSet( string dataSet )
		{
			// Returns null when parsing throws, when there is no table, or when the first table
			// has no rows, so callers never receive an empty collection.
			DataRowCollection retval = null;

			DataSet dataSetDevice;
			try
			{
				dataSetDevice = ParseXmlToDataSet( dataSet );
			}
			catch
			{
				return retval;
			}

			bool hasTable = dataSetDevice.Tables.Count > 0;
			if ( hasTable == true )
			{
				bool hasRows = dataSetDevice.Tables[ 0 ].Rows.Count > 0;
				if ( hasRows == true )
				{
					retval = dataSetDevice.Tables[ 0 ].Rows;
				}
			}
			return retval;
		}

		public bool ParseProductResults( string results, ref IQlmProductInfo pi, ref string message )
		{
			System.Xml.XmlNode node;
			bool retval = true;
			// message is cleared first, so on return it holds only text from this call.
			message = string.Empty;
			try
			{
				// An empty reply returns false and leaves pi and message untouched.
				if ( string.IsNullOrEmpty( results ) )
				{
					retval = false;
					return retval;
				}
				//----------------------------------------------------
				var xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml( results );
				node = xmlDoc.SelectSingleNode( "QlmLicenseResults/ProductDetails" );

				// If ProductDetails is missing the method still returns true and pi is unchanged;
				// each child element is copied only if it is present.
				bool hasProductDetails = node != null;
				//----------------------------------------------------
				if ( hasProductDetails == true )
				{
					XmlNode nd = node.SelectSingleNode( "EncryptionKey" );
					bool hasKey = nd != null;
					if ( hasKey == true )
					{
						// An exception from the EncryptionKey setter is swallowed, so the
						// remaining fields are still copied.
						try
						{
							pi.EncryptionKey = nd.InnerText;
						}
						catch
						{
						}
					}
					nd = node.SelectSingleNode( "ProductVersion" );
					bool hasVersion = nd != null;
					if ( hasVersion == true )
					{
						pi.Version = nd.InnerText;
					}
					nd = node.SelectSingleNode( "ProductName" );
					bool hasName = nd != null;
					if ( hasName == true )
					{
						pi.Name = nd.InnerText;
					}
					nd = node.SelectSingleNode( "ProductGuid" );
					bool hasGuid = nd != null;
					if ( hasGuid == true )
					{
						pi.Guid = nd.InnerText;
					}
					nd = node.SelectSingleNode( "ReleaseDate" );
					bool hasDate = nd != null;
					if ( hasDate == true )
					{
						try
						{
							string val = nd.InnerText;
							// The date must match yyyy-MM-dd exactly; a value in any other form
							// throws, the error is swallowed, and ReleaseDate keeps its previous
							// value.
							pi.ReleaseDate = DateTime.ParseExact( val, "yyyy-MM-dd", CultureInfo.InvariantCulture );
						}
						catch
						{
						}
					}
					nd = node.SelectSingleNode( "Filename" );
					bool hasFilename = nd != null;
					if ( hasFilename == true )
					{
						pi.Filename = nd.InnerText;
					}
				}
			}
			catch ( Exception eX )
			{
				// Exceptions set false and append the exception text and the raw reply to message.
				message = message + "The following unhandled exception occured... " + eX.ToString() + results;
				retval = false;
			}
			return retval;
		}

		/// <summary>
		/// Validate the Machine License
		/// </summary>
		/// <param name="machineID">Unique Machine ID</param>
		/// <returns>True if license is valid.</returns>
		public bool ValidateMachineLicense( string machineID, ref string errorMsg )
		{
			string key = string.Empty;
			string computerKey = string.Empty;
			//----------------------------------
			bool retval = false;
			// Validation runs only when ReadKeys succeeds; otherwise the result is false and
			// errorMsg is left as it was.
			if ( ( retval = ReadKeys( ref key, ref computerKey ) ) == true )
			{
				retval = ValidateMachineLicenseEx( key, computerKey, machineID, ref errorMsg );
			}
			return retval;
		}

		/// <summary>
		/// Validate the Machine License
		/// </summary>
		/// <param name="activationKey">Activation Key or User Level Key</param>
		/// <param name="computerKey">Machine or Network Key</param>
		/// <param name="machineID">ID of the machine</param>
		/// <param name="errorMsg">errors if any</param>
		public bool ValidateMachineLicenseEx( string activationKey, string computerKey, string machineID, ref string errorMsg )
		{
			//----------------------------------
			if ( string.IsNullOrEmpty( computerKey ) == false )
			{
				// A non-empty computer key takes precedence over the activation key, and errorMsg
				// is overwritten by the validation's output.
				errorMsg = ValidateLicenseEx( computerKey, machineID );
			}
			else
			{
				errorMsg = ValidateLicenseEx( activationKey, machineID );
			}
			//----------------------------------
			bool retval = false;
			//------------------------------
			//read all the license properties
			int licenseproperties = ( int ) GetStatus();
			// Any floating, named-user, feature, sub-license/update or unsupported bit makes the
			// license invalid for machine validation. For example, status 8 gives false.
			if ( ( licenseproperties & ( LicensePropertyConcurrentFloating | LicensePropertyNamedUser | LicensePropertyFeature | LicensePropertySubLicenseOrUpdate | LicensePropertyUnsupported ) ) > 0 )
			{
				retval = false;
			}
			else
			{
				// A time-limited license is valid only if not expired: 4 gives true and 4|64 = 68
				// gives false. Without the time-limited bit, only activation-in-progress (2) gives
				// true, and 0 stays false.
				if ( ( licenseproperties & LicensePropertyTimeLimited ) > 0 )
				{
					if ( ( licenseproperties & LicensePropertyExpired ) > 0 )
					{
						retval = false;
					}
					else
					{
						retval = true;
					}
				}
				else if ( ( licenseproperties & LicensePropertyActivationInProgress ) > 0 )
				{
					retval = true;
				}
			}
			// Support expiry overrides every earlier outcome: 4|512 = 516 returns false even
			// though 4 alone returns true.
			if ( ( licenseproperties & LicensePropertySupportExpired ) > 0 )
			{
				retval = false;
			}
			return retval;
		}

		/// <summary>
		/// Use this to store the final ActivationKey and ComputerKey that will be saved to Registry, IniFile, XML or RAM.
		/// </summary>
		public virtual void StoreKeys( string activationKey, string computerKey )
		{
			// The success flags and error text from StoreKeysEx are discarded, so callers of
			// StoreKeys cannot tell whether storing succeeded.
			string tempKeys = string.Empty;
			bool userLevelResult = true;
			bool machineLevelResult = true;
			StoreKeysEx( activationKey, computerKey, out userLevelResult, out machineLevelResult, out tempKeys );
		}

		/// <summary>
		/// Use this to store the final ActivationKey and ComputerKey that will be saved to Registry, IniFile, XML or RAM.
		/// </summary>
		public virtual bool StoreKeysEx( string activationKey, string computerKey, out bool userLevelResult, out bool machineLevelResult, out string errorMessage )
		{
			// Both flags start false before the write, so they stay false unless StoreKeysEx2
			// sets them.
			userLevelResult = machineLevelResult = false;
			errorMessage = string.Empty;
			// The empty third argument is passed to StoreKeysEx2, and its return value and outputs
			// are handed straight back to the caller.
			return StoreKeysEx2( activationKey, computerKey, "", out userLevelResult, out machineLevelResult, out errorMessage );
		}
		#endregion
	}
}
