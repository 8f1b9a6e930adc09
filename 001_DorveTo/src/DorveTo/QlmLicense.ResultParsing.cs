/*
 * Sends license queries and events to a licensing web service and turns the XML replies into
 * license info objects. Each network call follows the same path. It encrypts an argument with a
 * key from wsUtils, then uses UseNetCoreServer to choose between a SOAP client built by
 * CreateServiceWithEndpoint and the QlmLicenseWebServiceExtensions helpers, and blocks on the
 * result. ParseResults is the main reply parser. It resets a few "new" fields on the caller's
 * ILicenseInfo, reads each known child of the root element into the matching property, and builds
 * a readable message alongside. ParseResultsEx and ParseResultsEx2 are thin wrappers over it.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;
using System.Net;
using System.Text;
using System.Management;
using DorveTo.QlmWebService;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Principal;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
        /// <summary>
        /// Returns a dashboard license info structure which contains information about all activated licenses
        /// </summary>
        public IDashboardLicenseInfo GetDashboardLicenseInfo(string webServiceUrl, string activationKey, string computerKey, string computerID)
        {
            // Created up front so that the catch blocks can clear InternetConnection on it even
            // when the request never produced a reply.
            DashboardLicenseInfo licenseInfo = new DashboardLicenseInfo();

            DisplayNagDialog();

            // Both calls run before any request is built, so whatever they do happens even when
            // the request below fails.
            ActivateWithWebService(webServiceUrl);

            string results = string.Empty;
            string results2;
            try
            {
                // Only the activation key is encrypted, using the communication key. The computer
                // key and computer ID go to the server as given.
                activationKey = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

                // The same arguments go to either back end. Only the transport differs, and the
                // SOAP path blocks on an async call through .Result.
                if (UseNetCoreServer(webServiceUrl) == false)
                {
                    QlmService ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    results = ws.GetDashboardLicenseInfoAsync(QlmWebServiceUtils.soapExtension, activationKey, computerKey, computerID).Result.result;
                }
                else
                {
                    results = QlmLicenseWebServiceExtensions.GetDashboardLicenseInfo(this, GetWebServiceUrl(webServiceUrl), activationKey, computerKey, computerID);
                }
            }
            catch (WebException ex)
            {
                // A web failure still yields a reply string, built by ConstructErrorResponse, so
                // the parse below has text to read and InternetConnection is cleared.
                results = ConstructErrorResponse(Resources.tcc, ex, webServiceUrl);
                licenseInfo.InternetConnection = false;
            }
            catch (Exception)
            {
                // Any other failure only clears InternetConnection and leaves results as the empty
                // string it started as.
                licenseInfo.InternetConnection = false;
            }

            results2 = string.Empty;
            // Parsing always runs, even after a failure, so the returned object reflects whatever
            // reply text or error text was gathered. The second output string is not used here.
            licenseInfo.ParseLicenseInfo(results, ref results2);

            return (IDashboardLicenseInfo)licenseInfo;
        }

        /// <summary>
        /// Sends one event record to the server and returns true whenever a WebException occurs or
        /// no exception is thrown. A WebException is swallowed, and any other exception type passes
        /// to the caller.
        /// </summary>
        public bool LogEvent(string webServiceUrl, string source, int eventID, QlmEventType type, string category, string details)
        {
            QlmService ws = null;

            try
            {
                // The source is encrypted with the admin key, not the communication key used by
                // GetDashboardLicenseInfo. The event ID, type, category and details are sent
                // unencrypted.
                string source2 = wsUtils.EncryptArguments(source, wsUtils.AdminEncryptionKey, encryptionEncoding);

                if (UseNetCoreServer(webServiceUrl) == false)
                {
                    ws = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    QlmAspService.RemoteLogEventResponse response = ws.RemoteLogEventAsync(QlmWebServiceUtils.soapExtension, source2, eventID, type, category, details).Result;
                }
                else
                {
                    // The extension path takes the event type as its underlying int, while the
                    // SOAP path takes the enum itself.
                    QlmLicenseWebServiceExtensions.RemoteLogEvent(this, GetWebServiceUrl(webServiceUrl), source2, eventID, (int)type, category, details);
                }
            }
            catch (WebException)
            {
            }

            return true;
        }

        /// <summary>
        /// The ILicenseInfo is passed by value, but ParseResults never reassigns its ref parameter,
        /// so the caller's object still receives every parsed field.
        /// </summary>
        public bool ParseResultsEx(string results, ILicenseInfo licenseInfo, ref string message)
        {
            var result = ParseResults(results, ref licenseInfo, ref message);
            return result;
        }

        /// <summary>
        /// Wraps ParseResults around a fresh LicenseInfo and returns that object. The success flag
        /// is dropped, so callers must read the outcome from Status, ErrorMessage and the message
        /// argument.
        /// </summary>
        public ILicenseInfo ParseResultsEx2(string results, ref string message)
        {
            ILicenseInfo licenseInfo = new LicenseInfo();
            var result = ParseResults(results, ref licenseInfo, ref message);
            return licenseInfo;
        }

        /// <summary>
        /// Reads a reply document into licenseInfo and message. Returns false for a null or empty
        /// reply, for an error element, for an error code other than NoError, or for any exception
        /// that reaches the outer catch. A null licenseInfo is allowed for the checks that test it,
        /// in which case only message is filled. Fields with no matching element keep whatever
        /// value the object already held. The exceptions are the few reset below.
        /// </summary>
        public bool ParseResults(string results, ref ILicenseInfo licenseInfo, ref string message)
        {
            bool success = true;
            // message is cleared first, so its earlier value never leaks into the text built from
            // this reply.
            message = String.Empty;
            try
            {
                // An empty reply returns false before licenseInfo is touched, so its Status and
                // fields stay exactly as they were.
                if (String.IsNullOrEmpty(results))
                {
                    success = false;
                    return success;
                }

                // These resets let callers tell "not in this reply" apart from a real value.
                // NewExpiryDate stays DateTime.MinValue, NewFloatingSeats stays -1 and
                // LicenseModel stays none unless the reply supplies them.
                if (licenseInfo != null)
                {
                    licenseInfo.Status = ReturnStatus.Success;
                    licenseInfo.NewFeatures = String.Empty;
                    licenseInfo.NewExpiryDate = DateTime.MinValue;
                    licenseInfo.NewFloatingSeats = -1;
                    licenseInfo.LicenseModel = ELicenseModel.none;
                }

                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the
                // reply text might reference.
                xmldoc.XmlResolver = null;

                Encoding encoding;

                // A leading byte order mark left in the string makes LoadXml reject the document,
                // so it is stripped before loading.
                if (QlmXmlUtils.HasBOM(results, out encoding))
                {
                    results = QlmXmlUtils.RemoveBOM(results);
                }

                // Malformed XML throws here and goes to the outer catch, which marks the result as
                // an error and returns false.
                xmldoc.LoadXml(results);
                // Every element below is read only as a direct child of this root. A reply whose
                // root has a different name parses nothing and still returns true.
                XmlNode xmlnodeRoot = xmldoc.SelectSingleNode("QuickLicenseManager");
                if (xmlnodeRoot != null)
                {
                    // The result text seeds message. Later steps append the error text, the user
                    // summary and any date parse error to it.
                    XmlNode xmlnode = xmlnodeRoot.SelectSingleNode("result");
                    if (xmlnode != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.InfoMessage = xmlnode.InnerText;
                        }
                        message = xmlnode.InnerText;
                    }

                    xmlnode = xmlnodeRoot.SelectSingleNode("warning");
                    if (xmlnode != null && licenseInfo != null)
                    {
                        licenseInfo.WarningMessage = xmlnode.InnerText;
                        // Status was set to Success at the top, and nothing before this point sets
                        // Error, so a warning element always moves Status to Warning here. The
                        // error and errorCode checks further down can still change it to Error.
                        if (licenseInfo.Status == ReturnStatus.Error) { }
                        else {
                            licenseInfo.Status = ReturnStatus.Warning;
                        }
                    }

                    XmlNode xmlnodeLatestVersion = xmlnodeRoot.SelectSingleNode("latestVersion");
                    if (xmlnodeLatestVersion != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.LatestVersion = xmlnodeLatestVersion.InnerText;
                        }
                    }
                    XmlNode xmlnodeLicenseFeatures = xmlnodeRoot.SelectSingleNode("features");
                    if (xmlnodeLicenseFeatures != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.Features = xmlnodeLicenseFeatures.InnerText;
                        }
                    }

                    XmlNode xmlnodeEligibleVersion = xmlnodeRoot.SelectSingleNode("eligibleVersion");
                    if (xmlnodeEligibleVersion != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.EligibleVersion = xmlnodeEligibleVersion.InnerText;
                        }
                    }
                    XmlNode xmlnodeLatestVersionUrl = xmlnodeRoot.SelectSingleNode("latestVersionUrl");
                    if (xmlnodeLatestVersionUrl != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.LatestVersionUrl = xmlnodeLatestVersionUrl.InnerText;
                        }
                    }
                    XmlNode xmlnodeLatestVersionNotes = xmlnodeRoot.SelectSingleNode("latestVersionNotes");
                    if (xmlnodeLatestVersionNotes != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.LatestVersionNotes = xmlnodeLatestVersionNotes.InnerText;
                        }
                    }

                    // The error text is appended after a space. For example, a result of "Done"
                    // and an error of "Expired" give the message "Done Expired".
                    XmlNode xmlnodeError = xmlnodeRoot.SelectSingleNode("error");
                    if (xmlnodeError != null)
                    {
                        message += " ";
                        message += xmlnodeError.InnerText;
                        success = false;
                        if (licenseInfo != null)
                        {
                            licenseInfo.ErrorMessage = xmlnodeError.InnerText;
                            licenseInfo.Status = ReturnStatus.Error;
                        }
                    }

                    // When errorCode is present, resultCode is ignored. If the code cannot be
                    // converted to int, ServerErrorCode keeps its previous value.
                    XmlNode xmlnodeErrorCode = xmlnodeRoot.SelectSingleNode("errorCode");
                    if (xmlnodeErrorCode != null)
                    {
                        if (licenseInfo != null)
                        {
                            try
                            {
                                licenseInfo.ServerErrorCode = (EServerErrorCode)Convert.ToInt32(xmlnodeErrorCode.InnerText);
                            }
                            catch { }

                            licenseInfo.Status = ReturnStatus.Error;

                            // success becomes false only for a code other than NoError. An
                            // errorCode element holding NoError leaves the return value unchanged.
                            if (licenseInfo.ServerErrorCode != EServerErrorCode.NoError)
                            {
                                licenseInfo.Status = ReturnStatus.Error;
                                success = false;
                            }

                        }
                    }
                    else
                    {
                        // Read only when there is no errorCode. A resultCode that cannot be
                        // converted falls back to NoError, and Status is set back to Success,
                        // which overrides an earlier Warning or Error.
                        XmlNode xmlnodeResultCode = xmlnodeRoot.SelectSingleNode("resultCode");
                        if (xmlnodeResultCode != null)
                        {
                            if (licenseInfo != null)
                            {
                                try
                                {
                                    licenseInfo.ServerErrorCode = (EServerErrorCode)Convert.ToInt32(xmlnodeResultCode.InnerText);
                                }
                                catch
                                {
                                    licenseInfo.ServerErrorCode = EServerErrorCode.NoError;
                                }

                                licenseInfo.Status = ReturnStatus.Success;
                            }
                        }
                    }

                    // The activation key comes from keys, and avkey is read afterwards. When both
                    // are present, avkey's value is the one kept.
                    xmlnode = xmlnodeRoot.SelectSingleNode("keys");
                    if (xmlnode != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.ActivationKey = xmlnode.InnerText;
                        }

                        // This formatted text is used only when neither a result nor an error has
                        // already put text into message.
                        if (String.IsNullOrEmpty(message))
                        {
                            message = String.Format(Resources.tdi, xmlnode.InnerText);
                        }
                    }

                    xmlnode = xmlnodeRoot.SelectSingleNode("avkey");
                    if (xmlnode != null)
                    {
                        if (licenseInfo != null)
                        {
                            licenseInfo.ActivationKey = xmlnode.InnerText;
                        }
                    }

                    XmlNode xmlnodeVendorID = xmlnodeRoot.SelectSingleNode("vendorID");
                    if (xmlnodeVendorID != null && licenseInfo != null)
                    {
                        // InnerXml keeps any markup and escaped entities inside the element,
                        // unlike the InnerText used by most other fields.
                        licenseInfo.VendorID = xmlnodeVendorID.InnerXml;
                    }
                    XmlNode xmlnodeUseAdminEncryption = xmlnodeRoot.SelectSingleNode("usesAdminEncryption");
                    if (xmlnodeUseAdminEncryption != null && licenseInfo != null)
                    {
                        // An element that is empty, or whose text Convert.ToBoolean rejects (it
                        // accepts only "True" or "False", in any case), defaults to true.
                        string data = xmlnodeUseAdminEncryption.InnerXml;
                        if (!string.IsNullOrEmpty(data))
                        {
                            try
                            {
                                licenseInfo.UsesAdminEncryption = Convert.ToBoolean(data);
                            }
                            catch
                            {
                                licenseInfo.UsesAdminEncryption = true;
                            }
                        }
                        else
                        {
                            licenseInfo.UsesAdminEncryption = true;
                        }
                    }
                    // Set when any of company, organization name, full name or email holds a
                    // usable value. It decides whether the user summary is appended when pckey is
                    // read.
                    bool hasUserInfo = false;
                    XmlNode xmlnodeUserCompany = xmlnodeRoot.SelectSingleNode("userCompany");
                    if (xmlnodeUserCompany != null)
                    {
                        licenseInfo.Company = xmlnodeUserCompany.InnerText;
                        if (!string.IsNullOrEmpty(licenseInfo.Company))
                        {
                            hasUserInfo = true;
                        }
                    }
                    XmlNode xmlnodeUserOrganizationName = xmlnodeRoot.SelectSingleNode("userOrganizationName");
                    if (xmlnodeUserOrganizationName != null)
                    {
                        licenseInfo.OrganizationName = xmlnodeUserOrganizationName.InnerText;
                        if (!string.IsNullOrEmpty(licenseInfo.OrganizationName))
                        {
                            hasUserInfo = true;
                        }
                    }
                    xmlnode = xmlnodeRoot.SelectSingleNode("OrganizationID");
                    if (xmlnode != null)
                    {
                        // Unlike the numeric fields further down, this conversion has no local
                        // catch. Non-numeric text jumps to the outer catch, and every element
                        // after this point is then left unread.
                        licenseInfo.OrganizationID = Convert.ToInt32(xmlnode.InnerText);
                    }

                    XmlNode xmlnodeUserFullName = xmlnodeRoot.SelectSingleNode("userFullName");
                    if (xmlnodeUserFullName != null)
                    {
                        licenseInfo.FullName = xmlnodeUserFullName.InnerText;
                        if (!string.IsNullOrEmpty(licenseInfo.FullName))
                        {
                            hasUserInfo = true;
                        }
                    }
                    XmlNode xmlnodeEmail = xmlnodeRoot.SelectSingleNode("userEmail");
                    if (xmlnodeEmail != null)
                    {
                        licenseInfo.Email = xmlnodeEmail.InnerText;
                        // An email of "None", compared without regard to case, does not count as
                        // user information.
                        if (!string.IsNullOrEmpty(licenseInfo.Email) && string.Compare(licenseInfo.Email, "None", true) != 0)
                        {
                            hasUserInfo = true;
                        }
                    }

                    XmlNode xmlnodeComputerKey = xmlnodeRoot.SelectSingleNode("pckey");
                    if (xmlnodeComputerKey != null && licenseInfo != null)
                    {
                        licenseInfo.ComputerKey = xmlnodeComputerKey.InnerText;
                        // The summary is added only when the reply carries both a computer key and
                        // some user information. Organization name is used when it is set,
                        // otherwise company.
                        if (hasUserInfo)
                        {
                            message = message + String.Format(Resources.tdh, licenseInfo.ActivationKey, licenseInfo.FullName, String.IsNullOrEmpty(licenseInfo.OrganizationName) ? licenseInfo.Company : licenseInfo.OrganizationName, licenseInfo.Email, licenseInfo.ComputerKey);
                        }
                    }

                    XmlNode xmlnodeOrderID = xmlnodeRoot.SelectSingleNode("orderID");
                    if (xmlnodeOrderID != null)
                    {
                        licenseInfo.OrderID = xmlnodeOrderID.InnerText;
                    }
                    xmlnode = xmlnodeRoot.SelectSingleNode("receiptID");
                    if (xmlnode != null)
                    {
                        licenseInfo.ReceiptID = xmlnode.InnerText;
                    }

                    xmlnode = xmlnodeRoot.SelectSingleNode("licenseModel");
                    if (xmlnode != null)
                    {
                        try
                        {
                            // Enum.Parse here is case-sensitive and also accepts a numeric string.
                            // Text that cannot be parsed leaves LicenseModel at the none value set
                            // at the top.
                            licenseInfo.LicenseModel = (ELicenseModel)Enum.Parse(typeof(ELicenseModel), xmlnode.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeServerDate = xmlnodeRoot.SelectSingleNode("serverDate");
                    if (xmlnodeServerDate != null && licenseInfo != null)
                    {
                        string serverDate = string.Empty;
                        try
                        {
                            // A date attribute takes priority over the element's text.
                            XmlAttribute attribute = xmlnodeServerDate.Attributes["date"];
                            if (attribute == null)
                            {
                                serverDate = xmlnodeServerDate.InnerText;
                            }
                            else
                            {
                                serverDate = attribute.Value.ToString();
                            }

                            // The PingDateFormat pattern becomes the short date pattern of the
                            // format provider, and DateTime.Parse then reads the text with that
                            // provider.
                            DateTimeFormatInfo dateTimeFormat = new DateTimeFormatInfo();
                            dateTimeFormat.ShortDatePattern = PingDateFormat;

                            licenseInfo.ServerDate = DateTime.Parse(serverDate, dateTimeFormat);
                        }
                        catch (Exception ex)
                        {
                            // A bad server date does not change success or Status. It only appends
                            // a note with the raw text and the exception message to message.
                            message = message + String.Format("Error parsing server date: {0}. Exception: {1}", serverDate, ex.Message);
                        }
                    }

                    // Each registered computer field prefers its "registered" element and falls
                    // back to the plain element name when that is missing.
                    XmlNode xmlnodeComputerName = xmlnodeRoot.SelectSingleNode("registeredComputerName");
                    if (xmlnodeComputerName == null)
                        xmlnodeComputerName = xmlnodeRoot.SelectSingleNode("computerName");
                    if (xmlnodeComputerName != null && licenseInfo != null)
                    {
                        licenseInfo.RegisteredComputerName = xmlnodeComputerName.InnerText;
                    }
                    XmlNode xmlnodeComputerKey2 = xmlnodeRoot.SelectSingleNode("registeredComputerKey");
                    if (xmlnodeComputerKey2 == null)
                        xmlnodeComputerKey2 = xmlnodeRoot.SelectSingleNode("computerKey");
                    if (xmlnodeComputerKey2 != null && licenseInfo != null)
                    {
                        licenseInfo.RegisteredComputerKey = xmlnodeComputerKey2.InnerText;
                    }
                    XmlNode xmlnodeComputerID = xmlnodeRoot.SelectSingleNode("registeredComputerID");
                    if (xmlnodeComputerID == null)
                        xmlnodeComputerID = xmlnodeRoot.SelectSingleNode("computerID");
                    if (xmlnodeComputerID != null && licenseInfo != null)
                    {
                        licenseInfo.RegisteredComputerID = xmlnodeComputerID.InnerText;
                    }

                    XmlNode duration = xmlnodeRoot.SelectSingleNode("duration");
                    if (duration != null && licenseInfo != null)
                    {
                        try
                        {
                            // Each numeric field below is converted on its own inside a swallowing
                            // catch. Text that is empty or not a number leaves the property's
                            // previous value and does not affect success.
                            licenseInfo.Duration = Convert.ToInt32(duration.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeExpiryDate = xmlnodeRoot.SelectSingleNode("expiryDate");
                    if (xmlnodeExpiryDate != null && licenseInfo != null)
                    {
                        try
                        {
                            string date = xmlnodeExpiryDate.InnerText;
                            // ExpiryDate and ActivationDate use RETURN_DATE_FORMAT, while
                            // NewExpiryDate and MaintenanceRenewalDate use DATE_FORMAT. The text
                            // must match the chosen format exactly under the invariant culture, or
                            // the field is left unchanged.
                            licenseInfo.ExpiryDate = DateTime.ParseExact(date, RETURN_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeNewExpiryDate = xmlnodeRoot.SelectSingleNode("newExpiryDate");
                    if (xmlnodeNewExpiryDate != null && licenseInfo != null)
                    {
                        try
                        {
                            string date = xmlnodeNewExpiryDate.InnerText;
                            licenseInfo.NewExpiryDate = DateTime.ParseExact(date, DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeActivationDate = xmlnodeRoot.SelectSingleNode("activationDate");
                    if (xmlnodeActivationDate != null && licenseInfo != null)
                    {
                        try
                        {
                            string date = xmlnodeActivationDate.InnerText;
                            licenseInfo.ActivationDate = DateTime.ParseExact(date, RETURN_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeMaintenanceRenewalDate = xmlnodeRoot.SelectSingleNode("maintenanceRenewalDate");
                    if (xmlnodeMaintenanceRenewalDate != null && licenseInfo != null)
                    {
                        try
                        {
                            string date = xmlnodeMaintenanceRenewalDate.InnerText;
                            licenseInfo.MaintenanceRenewalDate = DateTime.ParseExact(date, DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch { }
                    }
                    XmlNode xmlFloatingLicenseLocation = xmlnodeRoot.SelectSingleNode("floatingLicenseLocation");
                    if (xmlFloatingLicenseLocation != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.FloatingLicenseLocation = xmlFloatingLicenseLocation.InnerText;
                        }
                        catch { }
                    }
                    XmlNode xmlnodeProductID = xmlnodeRoot.SelectSingleNode("productID");
                    if (xmlnodeProductID != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.ProductID = Convert.ToInt32(xmlnodeProductID.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeMajorVersion = xmlnodeRoot.SelectSingleNode("majorVersion");
                    if (xmlnodeMajorVersion != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.MajorVersion = Convert.ToInt32(xmlnodeMajorVersion.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeMinorVersion = xmlnodeRoot.SelectSingleNode("minorVersion");
                    if (xmlnodeMinorVersion != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.MinorVersion = Convert.ToInt32(xmlnodeMinorVersion.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeActivationCount = xmlnodeRoot.SelectSingleNode("activationCount");
                    if (xmlnodeActivationCount != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.ActivationCount = Convert.ToInt32(xmlnodeActivationCount.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeNumLicenses = xmlnodeRoot.SelectSingleNode("numLicenses");
                    if (xmlnodeNumLicenses != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.NumLicenses = Convert.ToInt32(xmlnodeNumLicenses.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeAvailableLicenses = xmlnodeRoot.SelectSingleNode("availableLicenses");
                    if (xmlnodeAvailableLicenses != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.AvailableLicenses = Convert.ToInt32(xmlnodeAvailableLicenses.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeAuthorizationCode = xmlnodeRoot.SelectSingleNode("authorizationCode");
                    if (xmlnodeAuthorizationCode != null && licenseInfo != null)
                    {
                        // Read as InnerXml like vendorID, so escaped characters in the code stay
                        // in their escaped form.
                        licenseInfo.AuthorizationCode = xmlnodeAuthorizationCode.InnerXml;
                    }
                    XmlNode xmlnodeFloatingSeats = xmlnodeRoot.SelectSingleNode("floatingSeats");
                    if (xmlnodeFloatingSeats != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.FloatingSeats = Convert.ToInt32(xmlnodeFloatingSeats.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeNewFloatingSeats = xmlnodeRoot.SelectSingleNode("newFloatingSeats");
                    if (xmlnodeNewFloatingSeats != null && licenseInfo != null)
                    {
                        try
                        {
                            // Overwrites the -1 set at the top only when the element holds a valid
                            // integer.
                            licenseInfo.NewFloatingSeats = Convert.ToInt32(xmlnodeNewFloatingSeats.InnerText);
                        }
                        catch { }
                    }
                    XmlNode xmlnodeNewFeatures = xmlnodeRoot.SelectSingleNode("newFeatures");
                    if (xmlnodeNewFeatures != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.NewFeatures = xmlnodeNewFeatures.InnerText;
                        }
                        catch { }
                    }
                    XmlNode xmlnodeUserAccountPwd = xmlnodeRoot.SelectSingleNode("userAccountPassword");
                    if (xmlnodeUserAccountPwd != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.UserAccountPwd = xmlnodeUserAccountPwd.InnerText;
                        }
                        catch { }
                    }
                    XmlNode xmlnodeNonInstalledOrdersCount = xmlnodeRoot.SelectSingleNode("countNonInstalledOrders");
                    if (xmlnodeNonInstalledOrdersCount != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.NonInstalledOrdersCount = Convert.ToInt32(xmlnodeNonInstalledOrdersCount.InnerText);
                        }
                        catch { }
                    }

                    XmlNode xmlnodeRemainingDeactivations = xmlnodeRoot.SelectSingleNode("remainingDeactivations");
                    if (xmlnodeRemainingDeactivations != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.RemainingDeactivations = Convert.ToInt32(xmlnodeRemainingDeactivations.InnerText);
                        }
                        catch { }
                    }

                    XmlNode xmlnodeUserData = xmlnodeRoot.SelectSingleNode("userData");
                    if (xmlnodeUserData != null && licenseInfo != null)
                    {
                        try
                        {
                            licenseInfo.UserData = xmlnodeUserData.InnerText;
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                message = message + String.Format("Error parsing results: {0}.", ex.Message, results);
                // Only a Status still at Success is changed to Error. A Warning set before the
                // failure stays Warning, although success is still returned as false.
                if (licenseInfo != null && licenseInfo.Status == ReturnStatus.Success)
                {
                    licenseInfo.Status = ReturnStatus.Error;
                }
                success = false;
            }

            // The result is true unless a step above cleared it, so a reply with no error or
            // error-code element counts as a success.
            return success;
        }

        /// <summary>
        /// Returns the text of the named direct child of parentElement, or defaultValue when no
        /// such child exists. An element that is present but empty returns an empty string, not the
        /// default.
        /// </summary>
        private string ReadElementValue(XElement parentElement,
                                          string property,
                                          string defaultValue)
        {
            XElement tagValue = parentElement.Element(property);
            bool exists = (tagValue != null);
            return ((exists) ? tagValue.Value : defaultValue);
        }

        /// <summary>
        /// Delegates to the fuller overload with false as the extra flag. That overload must assign
        /// keys, so the empty value set first only covers the compiler's definite-assignment rule.
        /// </summary>
        public static ResultDataMgr ParseAllResults(string results, string prefix, string encKey, out string keys, ref bool hasErrors)
        {
            keys = string.Empty;
            return ParseAllResults(results, prefix, encKey, false, out keys, ref hasErrors);
        }
    }
}
