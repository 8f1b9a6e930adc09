using System;
using System.Globalization;
using System.Security.Permissions;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Reflection;
using System.Configuration;
using System.Web.Services.Configuration;
using System.Web.Caching;
using System.Threading;

namespace DorveTo
{
	/// <summary>
	/// The 'QlmSoapHeader' class is a declaration for objects that are transmitted within a
	/// SoapHeader. These objects must conform to the restrictions of the
	/// System.Xml.Serialization.XmlSerializer.
	/// </summary>
	public class QlmSoapHeader : System.Web.Services.Protocols.SoapHeader
	{
		// Create the members that will contain the header's data.
		private string user = null;
		/// <summary>
		/// Supplied by the client and sent unchanged; the server side of this file reads only
		/// CultureName.
		/// </summary>
		private string password = null;
		/// <summary>
		/// Whole hours only. The cast truncates toward zero, so an offset of +5:30 is sent as 5 and
		/// -3:30 as -3.
		/// </summary>
		private int utcOffset = 0;
		private string cultureName = String.Empty;

		/// <summary>
		/// Creates a new instance of QlmSoapHeader with an empty CultureName.
		/// </summary>
		public QlmSoapHeader()
		{
			// An empty CultureName makes UseClientCulture report false, and the server then leaves
			// its thread culture alone.
			this.cultureName = string.Empty;
		}

		/// <summary>
		/// Creates a new instance of QlmSoapHeader.
		/// </summary>
		public QlmSoapHeader(bool useClientCulture)
		{
			// When false, cultureName keeps its String.Empty initializer, never null, so the
			// UseClientCulture getter stays valid.
			if (useClientCulture)
			{
				cultureName = CultureInfo.CurrentCulture.Name;
			}
		}

		public QlmSoapHeader(bool useClientCulture, string user, string pwd)
		{
			if (useClientCulture)
			{
				cultureName = CultureInfo.CurrentCulture.Name;
			}
			// This overload also fills UtcOffset from the local time zone at construction time;
			// the other constructors leave it 0.
			this.User = user;
			this.Password = pwd;

			// get utc offset in hours
			UtcOffset = (int)TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).TotalHours;
		}

		/// <summary>
		/// A string that contains the name of the culture to be transmitted with the SoapHeader.
		/// </summary>
		public string CultureName
		{
			get { return cultureName; }
			set { cultureName = value; }
		}

		/// <summary>
		/// A string that contains the user name to be transmitted with the SoapHeader.
		/// </summary>
		public string User
		{
			set { user = value; }
			get { return user; }
		}

		/// <summary>
		/// A string that contains the password to be transmitted with the SoapHeader.
		/// </summary>
		public string Password
		{
			set { password = value; }
			get { return password; }
		}

		/// <summary>
		/// GetUtcOffset represents the current system time's offset from the Coordinated Universal
		/// Time (UTC). It is calculated by taking the .GetUtcOffset() from
		/// System.TimeZone.CurrentTimeZone.
		/// </summary>
		public int UtcOffset
		{
			set { utcOffset = value; }
			get { return utcOffset; }
		}

		/// <summary>
		/// A derived flag kept out of the XML, so only CultureName carries the culture to the
		/// server.
		/// </summary>
		[XmlIgnoreAttribute()]
		public Boolean UseClientCulture
		{
			set { 
				if (value)
				{
                    cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
				}
				else
				{
                    cultureName = String.Empty;
				}
			}
			get { 
                // This throws if CultureName has been set to null through its setter.
                return cultureName.Length != 0; 
            }
		}
	}
    /// <summary>
    /// The class 'QlmSoapHeaderExtension' defines a SoapExtension that processes calls that use the
    /// 'QlmSoapHeader' class or its derivatives.
    /// </summary>
    public class QlmSoapHeaderExtension : SoapExtension
    {
        /// <summary>
        /// Static, so one header is shared by every extension instance and thread in the process.
        /// When set, it replaces the per-call header built from _useClientCulture.
        /// </summary>
        private static QlmSoapHeader _header = null;
        private bool _useClientCulture;
        private string _cultureName = String.Empty;

        /// <summary>
        /// Ctor for QlmSoapHeaderExtension
        /// </summary>
        public QlmSoapHeaderExtension()
        {
        }

        /// <summary>
        /// Ctor for QlmSoapHeaderExtension
        /// </summary>
        public QlmSoapHeaderExtension(bool useClientCulture)
        {
            this._useClientCulture = useClientCulture;
        }

        /// <summary>
        /// Gets / Sets the global <B>SoapHeader</B>.
        /// </summary>
        public static QlmSoapHeader SoapHeader
        {
            get { return _header as QlmSoapHeader ; }
            set { _header = value; }
        }

        public string CultureName { get { return _cultureName;} set{ _cultureName = value;} }

        /// <summary>
        /// Sets up the method for SoapExtension based registration.
        /// </summary>
        [ReflectionPermission(SecurityAction.Demand, Unrestricted=true)]
        public static SoapExtensionTypeElement RegisterSoapExtension(System.Type type, int priority, 
                                                                     PriorityGroup group)
        {
            // Only SoapExtension subclasses can be added as extension types.
            if (!type.IsSubclassOf(typeof(SoapExtension)))
                throw new ArgumentException("Invalid SoapExtension Type", "type");
            
            // Zero and negative priorities are rejected before the configuration is touched.
            if( priority < 1 ) 
                throw new ArgumentOutOfRangeException("priority", priority, "The extension priority must be positive.");

            // The loaded section is read-only. Its private bReadOnly flag is cleared by reflection
            // so Add is accepted, and SetReadOnly and ResetModified then lock it again and mark it
            // unmodified. A missing private member makes these calls throw NullReferenceException.
            WebServicesSection ws = WebServicesSection.Current;

            // So, we have to do the translation to reset the IsReadOnly
            typeof(ConfigurationElementCollection).GetField("bReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ws.SoapExtensionTypes, false);
                    
            SoapExtensionTypeElement extension = new SoapExtensionTypeElement(type, priority, group);
            ws.SoapExtensionTypes.Add(extension);

            typeof(ConfigurationElement).GetMethod("SetReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ws.SoapExtensionTypes, null);
            typeof(ConfigurationElement).GetMethod("ResetModified", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ws.SoapExtensionTypes, null);

            return extension;
        }


        /// <summary>
        /// Removed the extension from SoapExtension based registration.
        /// </summary>
        [ReflectionPermission(SecurityAction.Demand, Unrestricted=true)]
        public static void UnregisterSoapExtension(SoapExtensionTypeElement soapExtension)
        {
            // A null registration is ignored, so callers can pass whatever RegisterSoapExtension
            // returned.
            if (soapExtension == null) 
                return;
                
            WebServicesSection ws = WebServicesSection.Current;

            // We have to reset the IsReadOnly.
            typeof(ConfigurationElementCollection).GetField("bReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ws.SoapExtensionTypes, false);

            ws.SoapExtensionTypes.Remove(soapExtension);

            typeof(ConfigurationElement).GetMethod("SetReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ws.SoapExtensionTypes, null);
            typeof(ConfigurationElement).GetMethod("ResetModified", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ws.SoapExtensionTypes, null);
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public override System.Object GetInitializer(Type serviceType)
        {
            return null;
        }

        /// <summary>
        /// Returns the passed in attribute.
        /// </summary>
        public override System.Object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return attribute;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public override void Initialize(System.Object initializer)
        {
        }

        /// <summary>
        /// Inserts the header on the client side and applies the requested culture on the server side.
        /// </summary>
        public override void ProcessMessage(SoapMessage message)
        {
            // Only two stages act: client BeforeSerialize adds the header, and server
            // AfterDeserialize applies the culture.
            switch (message.Stage)
            {
                case SoapMessageStage.BeforeSerialize:
                    if (message is SoapClientMessage)
                    {
                        SoapClientMessage clientMessage = message as SoapClientMessage; // this is client side - insert the header
                        clientSoapMessage(clientMessage);
                    }
                break;
            case SoapMessageStage.AfterSerialize:
                break;
            case SoapMessageStage.BeforeDeserialize:
                break;
            case SoapMessageStage.AfterDeserialize:
                if (message is SoapServerMessage)
                    handleSoapHeaders(message.Headers); // this is server side - handle the header
                break;
            default:
                // Any stage outside the four known values throws.
                throw new ArgumentException("Invalid SoapMessageStage", "Stage");
            }
        }

        private void clientSoapMessage(SoapClientMessage soapMessage)
        {
            if (soapMessage != null)
            {
                WebServicesSection ws = WebServicesSection.Current;
                // The header is added only when this extension type appears in the configured
                // extension list, for example after RegisterSoapExtension. Otherwise the call goes
                // out without it.
                for (int i = 0; i < ws.SoapExtensionTypes.Count; i++)
                    if (ws.SoapExtensionTypes[i].Type == typeof(QlmSoapHeaderExtension))
                    {
                        // Without a global header, a new one carries only the culture, with no
                        // user, password or offset.
                        if (QlmSoapHeaderExtension._header == null)
                        {
                            QlmSoapHeader hdr = new QlmSoapHeader(this._useClientCulture);
                            soapMessage.Headers.Add(hdr);
                        }
                        else
                        {
                            int headerIndex = soapMessage.Headers.Add(QlmSoapHeaderExtension._header);
                        }
                        // Stops at the first match, so a duplicate registration still adds just
                        // one header.
                        break;
                    }
            }
        }
        /// <summary>
        /// Headers are scanned in order, and the first one with a non-empty culture decides; a
        /// header with an empty culture is skipped.
        /// </summary>
        private static void handleSoapHeaders(SoapHeaderCollection Headers)
        {
            string cultureName = null;

            // check whether the client specified a culture
            foreach (SoapHeader h in Headers)
            {
                QlmSoapHeader rcmHeader = h as QlmSoapHeader;
                SoapUnknownHeader unk = h as SoapUnknownHeader;

                if (rcmHeader != null)
                {
                    cultureName = rcmHeader.CultureName;
                }
                else if ((unk != null)
                 && (unk.Element.Name == ("Culture")))
                {
                    // A plain Culture element sent by a client without this type is honoured as
                    // well.
                    cultureName = unk.Element.InnerText;
                }

                if (!String.IsNullOrEmpty(cultureName))
                {
                    // apply the culture to the CurrentThread; we will wrap it
                    // with try/catch to avoid problems if the name specified isn't
                    // recognised by the runtime.
                    try
                    {

                        // CreateSpecificCulture turns a neutral name such as "fr" into a specific
                        // culture. An unknown name throws, and the catch ends the scan without
                        // changing the culture or marking the header understood.
                        System.Threading.Thread.CurrentThread.CurrentCulture =
                                CultureInfo.CreateSpecificCulture(cultureName);

                        // set the SoapUnknownHeader.DidUnderstand property true; this
                        // will tell the runtime that we have handled everything okay
                        h.DidUnderstand = true;
                        break;
                    }
                    catch
                    {
                        break;
                    }
                }
            }
        }
    }
}
