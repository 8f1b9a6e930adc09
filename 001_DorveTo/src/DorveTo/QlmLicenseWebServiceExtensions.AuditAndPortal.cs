using System.ServiceModel;

namespace DorveTo
{
    /// <summary>
    /// Contains extension methods that use the web service DLL for calling web services.
    /// </summary>
    public static partial class QlmLicenseWebServiceExtensions
    {
        /// <summary>
        /// Downloads from the server the names of all existing mail templates.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eVersion">The QLM version to delete the files from, eg 3.5. Can be left empty for the latest version</param>
        /// <param name="emailTemplatesNames">comma separated names of mail templates</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string DownloadEmailTemplatesNames(this QlmLicense instance, string webServiceUrl, string eVersion, ref string emailTemplatesNames)
        {
            string result;

            // The operation name and every parameter name are passed as literal strings, so
            // renaming this method or its parameters leaves the call unchanged. Changing the
            // string on the right-hand side changes what is asked of the server, and it must keep
            // matching the server's names exactly.
            result = InvokeWebService(instance, webServiceUrl, @"DownloadEmailTemplatesNames", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eVersion", eVersion), 
                });

            // The call result is passed both as input and by reference, so the text returned below
            // is whatever this fetch leaves in it, not necessarily the raw call result. The
            // templates string is only written through the ref argument, so callers should set it
            // before the call if they need a known value afterwards.
            ParseStringResponse(result, @"emailTemplatesNames", out emailTemplatesNames, out result);
            
            // The caller treats null or empty as success, so a non-empty value here is an error
            // text from either the call or the fetch.
            return result;

        }


        /// <summary>
        /// Sends an email to the specified address. The email template is specified.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eEmail">Email address to send the email to</param>
        /// <param name="emailTemplateName">Name of the email template on the server to use to generate the email</param>
        /// <param name="activationKey">Activation key that can be used by the template</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string SendMail(this QlmLicense instance, string webServiceUrl, string eEmail, string emailTemplateName, string activationKey)
        {
            string result;

            // The three values go out in this order under these exact names. The activation key is
            // forwarded unchanged for the template to use, and no local check is made on the
            // address or template name.
            result = InvokeWebService(instance, webServiceUrl, @"SendMail", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eEmail", eEmail), 
                    (@"emailTemplateName", emailTemplateName), 
                    (@"activationKey", activationKey), 
                });
            
            return result;

        }


        /// <summary>
        /// Resets all concurrent user sessions for a specific user.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eUserName">Name of the user whose sessions will be reset</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string MobileAppResetSessions(this QlmLicense instance, string webServiceUrl, string eUserName)
        {
            string result;

            // Only the user name is sent. Which sessions are reset is decided entirely by the
            // server.
            result = InvokeWebService(instance, webServiceUrl, @"MobileAppResetSessions", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eUserName", eUserName), 
                });
            
            return result;

        }


        /// <summary>
        /// Upgrades the database to the latest version.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="qlmVersion">Can be left empty or contain the QLM version to upgrade to, eg 4.5</param>
        /// <param name="repairOptions">Reserved for special repairs after upgrading. Currently unused.</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string UpgradeDatabaseEx(this QlmLicense instance, string webServiceUrl, string qlmVersion, int repairOptions)
        {
            string result;

            // The server operation is named UpgradeDatabaseEx2 even though this method is
            // UpgradeDatabaseEx. Keep the literal as it is when renaming or adding overloads, or
            // the call will reach a different operation. The repair options integer is boxed into
            // the object slot and sent even though it is documented as unused.
            result = InvokeWebService(instance, webServiceUrl, @"UpgradeDatabaseEx2", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"qlmVersion", qlmVersion), 
                    (@"repairOptions", repairOptions), 
                });
            
            return result;

        }


        /// <summary>
        /// Deletes activation attempts.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eFilter">A filter to delete only specific entries. Can be left empty to delete all the entries. The filter is a SQL where clause similar to "EventTime LIKE '2015-01-28%'"</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string DeleteActivationAttempts(this QlmLicense instance, string webServiceUrl, string eFilter)
        {
            string result;

            // The filter text is forwarded unchanged as the value for eFilter. Its meaning as a
            // where clause, including what an empty filter selects, depends entirely on the
            // server.
            result = InvokeWebService(instance, webServiceUrl, @"DeleteActivationAttempts", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eFilter", eFilter), 
                });
            
            return result;

        }


        /// <summary>
        /// Deletes a specific activation attempt by ID.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eID">ID of the activation attempt to delete</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string DeleteActivationAttempt(this QlmLicense instance, string webServiceUrl, string eID)
        {
            string result;

            // The ID is sent as a string, not a number, so any formatting it needs must be done by
            // the caller.
            result = InvokeWebService(instance, webServiceUrl, @"DeleteActivationAttempt", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eID", eID), 
                });
            
            return result;

        }


        /// <summary>
        /// Deletes events.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eFilter">A filter to delete only specific entries. Can be left empty to delete all the entries. The filter is a SQL where clause similar to "EventTime LIKE '2015-01-28%'"</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string DeleteEvents(this QlmLicense instance, string webServiceUrl, string eFilter)
        {
            string result;

            // This uses the same single eFilter parameter shape as the activation-attempt and
            // audit-trail deletes. Only the operation name differs between the three.
            result = InvokeWebService(instance, webServiceUrl, @"DeleteEvents", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eFilter", eFilter), 
                });
            
            return result;

        }


        /// <summary>
        /// Deletes audit trail events.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eFilter">A filter to delete only specific entries. Can be left empty to delete all the entries. The filter is a SQL where clause similar to "EventTime LIKE '2015-01-28%'"</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string DeleteAuditTrail(this QlmLicense instance, string webServiceUrl, string eFilter)
        {
            string result;

            // The operation name is what separates this from the events delete above. Swapping the
            // two literals would clear the wrong records.
            result = InvokeWebService(instance, webServiceUrl, @"DeleteAuditTrail", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eFilter", eFilter), 
                });
            
            return result;

        }


        /// <summary>
        /// Logs details of an event to the audit trail.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eEventCategory">Category of the event</param>
        /// <param name="eventDescription">Description of the event</param>
        /// <param name="eventOwner">Owner of the event</param>
        /// <param name="eventID">ID to associate with the event</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string LogToAuditTrail(this QlmLicense instance, string webServiceUrl, string eEventCategory, string eventDescription, string eventOwner, int eventID)
        {
            string result;

            // The event ID is an int boxed into the object slot, while the other three values are
            // strings. Parameter order here follows the method signature.
            result = InvokeWebService(instance, webServiceUrl, @"LogToAuditTrail", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eEventCategory", eEventCategory), 
                    (@"eventDescription", eventDescription), 
                    (@"eventOwner", eventOwner), 
                    (@"eventID", eventID), 
                });
            
            return result;

        }


        /// <summary>
        /// Validates the database connection by testing the login using the connection settings specified in the registry
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string ValidateDbConnection(this QlmLicense instance, string webServiceUrl)
        {
            string result;

            // An empty parameter array is passed rather than null, so the caller gets a valid,
            // zero-length list. The check uses whatever settings the server itself holds, because
            // nothing describing the connection is sent.
            result = InvokeWebService(instance, webServiceUrl, @"ValidateDbConnection", 
                new (string ParameterName, object ParameterValue)[] { 
                });
            
            return result;

        }


        /// <summary>
        /// Validates the products.xml file by testing bring the file and validating the product information transmitted by the file
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string ValidateProductsXml(this QlmLicense instance, string webServiceUrl)
        {
            string result;

            // No parameters are sent here either, so the result reflects only the server's own
            // products file.
            result = InvokeWebService(instance, webServiceUrl, @"ValidateProductsXml", 
                new (string ParameterName, object ParameterValue)[] { 
                });
            
            return result;

        }


        /// <summary>
        /// Validates the encryption by testing bring the encryption and decryption using keys passed as parameters
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eCommunicationEncryptionKey">Symmetric key to use in encryption and decryption failbacks</param>
        /// <param name="eAdminEncryptionKey">Alternative symmetric key to use in encryption attempt</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string ValidateEncryption(this QlmLicense instance, string webServiceUrl, string eCommunicationEncryptionKey, string eAdminEncryptionKey)
        {
            string result;

            // Both keys are sent to the server under these names as plain parameters of the call.
            result = InvokeWebService(instance, webServiceUrl, @"ValidateEncryption", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eCommunicationEncryptionKey", eCommunicationEncryptionKey), 
                    (@"eAdminEncryptionKey", eAdminEncryptionKey), 
                });
            
            return result;

        }


        /// <summary>
        /// Gets the number of portal CALs for the database specified.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="eRequestor">Optional name for the requestor for debug purposes</param>
        /// <param name="numberOfPortalCALs">Number of portal CALs for the database</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string GetNumberOfPortalCALs(this QlmLicense instance, string webServiceUrl, string eRequestor, ref int numberOfPortalCALs)
        {
            string result;

            // The requestor name is the only input, so the count returned is determined by the
            // server, not by this client.
            result = InvokeWebService(instance, webServiceUrl, @"GetNumberOfPortalCALs", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"eRequestor", eRequestor), 
                });

            // The numeric fetch also receives the result by reference, so the returned text can
            // change if the count cannot be read. The count is only written through the ref
            // argument, so initialise it before the call if a default matters.
            ParseIntResponse(result, @"numberOfPortalCALs", out numberOfPortalCALs, out result);
            
            return result;

        }


        /// <summary>
        /// Releases a portal license key. Used to return a device so it can be used for activation elsewhere in the network. DO NOT use this unless you are developing your own device management console.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="ePortalLicenseKey">The portal CAL key to release</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string ReleasePortalLicenseKey(this QlmLicense instance, string webServiceUrl, string ePortalLicenseKey)
        {
            string result;

            // This operation and ReleasePortalCAL below send the same single parameter. Only the
            // operation name tells the server which release behaviour to use.
            result = InvokeWebService(instance, webServiceUrl, @"ReleasePortalLicenseKey", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"ePortalLicenseKey", ePortalLicenseKey), 
                });
            
            return result;

        }


        /// <summary>
        /// Releases a portal CAL (returns the information about the license without activation). DO NOT use this unless you are developing your own device management console.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="ePortalLicenseKey">The portal CAL key to release</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string ReleasePortalCAL(this QlmLicense instance, string webServiceUrl, string ePortalLicenseKey)
        {
            string result;

            // The same key parameter name as the license-key release is used. Keep the two
            // literals distinct when editing either method.
            result = InvokeWebService(instance, webServiceUrl, @"ReleasePortalCAL", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"ePortalLicenseKey", ePortalLicenseKey), 
                });
            
            return result;

        }


        /// <summary>
        /// Acitivates a portal license key (marks it as activated). DO NOT use this unless you are developing your own device management console.
        /// </summary>
        /// <param name="webServiceUrl">URL to select which license server to talk to</param>
        /// <param name="ePortalLicenseKey">The portal CAL key to activate</param>
        /// <returns>null or an empty string if successful, and a non-empty error text otherwise</returns>
        public static string ActivatePortalLicenseKey(this QlmLicense instance, string webServiceUrl, string ePortalLicenseKey)
        {
            string result;

            // This is the counterpart of the release calls above, sending the key under the same
            // ePortalLicenseKey name. The operation name alone selects activation.
            result = InvokeWebService(instance, webServiceUrl, @"ActivatePortalLicenseKey", 
                new (string ParameterName, object ParameterValue)[] { 
                    (@"ePortalLicenseKey", ePortalLicenseKey), 
                });
            
            return result;

        }


    }
}
