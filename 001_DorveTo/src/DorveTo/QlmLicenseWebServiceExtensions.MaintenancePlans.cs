using System;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Net.Mail;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Drawing.Imaging;


namespace DorveTo
{
    public static partial class QlmLicenseWebServiceExtensions
    {
        #region QlmLicense web service with support for web service URL

        /// <summary>
        /// Returns the maintenance renewal date of an eActivation key
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="eActivationKey">eActivation key</param>
        /// <param name="renewalDate">OUT: Renweal date</param>
        /// <returns>Error message. If OK then an empty string is returned</returns>
        public static string GetMaintenancePlanRenewalDate (this QlmLicense instance, string webServiceUrl, string eActivationKey, ref DateTime renewalDate)
        {
            string reply = InvokeWebService(instance, webServiceUrl,
              "GetML_MaintenancePlanRenewalDate2",
               new (string, object)[]
               { ("eActivationKey", eActivationKey) }
              );
            string errorMessage = reply;
            // The reply is copied into errorMessage first so that, if the reply cannot be read as
            // a result holding a date, the raw server text is what gets returned to the caller;
            // renewalDate is only written when a value is found, so callers should check the
            // returned string before trusting it.
            ParseDateTimeResponse(reply, "QlmLicense.GetML_MaintenancePlanRenewalDate2Result", ref renewalDate, out errorMessage);
            return errorMessage;
        }

        /// <summary>
        /// Same flow as GetMaintenancePlanRenewalDate but looks the license up by computer key; the
        /// result element name must match the "GetMaintenancePlanRenewalDateByComputerKey2"
        /// operation or no date will be found.
        /// </summary>
        public static string GetMaintenancePlanRenewalDateByComputerKey (this QlmLicense instance, string webServiceUrl, string eComputerKey, ref DateTime renewalDate)
        {
            string reply = InvokeWebService(instance, webServiceUrl,
              "GetMaintenancePlanRenewalDateByComputerKey2",
               new (string, object)[]
               { ("eComputerKey", eComputerKey) }
              );
            string errorMessage = reply;
            ParseDateTimeResponse(reply, "QlmLicense.GetMaintenancePlanRenewalDateByComputerKey2Result", ref renewalDate, out errorMessage);
            return errorMessage;
        }

        /// <summary>
        /// Sets/updates the maintenance renewal date of an eActivation key
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="eActivationKey">eActivation key</param>
        /// <param name="maintenanceRenewalDate">maintenance renewal date</param>
        /// <returns>Reply of the web service</returns>
        public static string SetMaintenancePlanRenewalDate (this QlmLicense instance, string webServiceUrl, string eActivationKey, DateTime maintenanceRenewalDate)
        {
            // The reply is returned as is; unlike the getter, no result element is read, so
            // success or failure must be judged by the caller from the server text.
            string reply = InvokeWebService(instance, webServiceUrl,
             "SetML_MaintenancePlanRenewalDate2",
              new (string, object)[]
              { ("eActivationKey", eActivationKey),
                ("maintenanceRenewalDate", maintenanceRenewalDate)
              }
             );
            return reply;
        }

        /// <summary>
        /// Sets/updates the expiry date, quantity and product properties of an eActivation key
        /// </summary>
        /// <param name="eActivationKey">eActivation key</param>
        /// <param name="expiryDate">expiry date</param>
        /// <param name="quantity">quantity</param>
        /// <param name="floating">indicates if the eActivation key is floating or not</param>
        /// <param name="productProperties">product properties in xml format</param>
        /// <returns>Reply of the web service</returns>
        public static string RenewSubscriptionEx (this QlmLicense instance, string webServiceUrl,
          string eActivationKey, DateTime expiryDate, int quantity, bool floating, string productProperties)
        {
            // This wrapper posts to the "RenewSubscriptionEx5" operation while
            // RenewSubscriptionEx2 posts to "RenewSubscriptionEx4"; the wrapper name and the
            // server operation name do not follow the same numbering, so check the operation
            // string, not the method name, when changing either.
            string reply = InvokeWebService(instance, webServiceUrl,
              "RenewSubscriptionEx5",
               new (string, object)[]
               { ("eActivationKey", eActivationKey),
                 ("expiryDate", expiryDate),
                 ("quantity", quantity),
                 ("floating", floating),
                 ("productProperties", productProperties)
               }
              );
            return reply;
        }

        /// <summary>
        /// Sets/updates the expiry date, quantity and product properties of an eActivation key
        /// </summary>
        /// <param name="eActivationKey">eActivation key</param>
        /// <param name="expiryDate">expiry date</param>
        /// <param name="quantity">quantity</param>
        /// <param name="floating">indicates if the eActivation key is floating or not</param>
        /// <param name="productProperties">product properties in xml format</param>
        /// <returns>Reply of the web service</returns>
        public static string RenewSubscriptionEx2 (this QlmLicense instance, string webServiceUrl,
         string eActivationKey, DateTime expiryDate, int quantity, bool floating, string productProperties,
         string qlmVersion)
        {
            string reply = InvokeWebService(instance, webServiceUrl,
              "RenewSubscriptionEx4",
               new (string, object)[]
               { ("eActivationKey", eActivationKey),
                 ("expiryDate", expiryDate),
                 ("quantity", quantity),
                 ("floating", floating),
                 ("productProperties", productProperties),
                 ("qlmVersion", qlmVersion)
               }
              );
            return reply;
        }

        /// <summary>
        /// Sets/updates the maintenance renewal date of an eActivation key
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="eActivationKey">eActivation key</param>
        /// <param name="renewalDate">maintenance renewal date</param>
        /// <returns>Reply of the web service</returns>
        public static string RenewMaintenancePlanEx (this QlmLicense instance, string webServiceUrl,
          string eActivationKey, DateTime renewalDate)
        {
            // The parameter names in the tuples are the names the server operation expects;
            // renaming a C# parameter is harmless, but changing the string in a tuple changes what
            // the server receives.
            string reply = InvokeWebService(instance, webServiceUrl, "RenewML_MaintenancePlanEx2", new (string, object)[] {
                ("eActivationKey", eActivationKey),
                ("renewalDate", renewalDate)
            });

            return reply;
        }

        /// <summary>
        /// Returns if a computer is allowed or not using a local license
        /// </summary>
        /// <param name="activationKey">activation key</param>
        /// <param name="computerKey">computer key</param>
        /// <param name="computerID">computer ID</param>
        /// <param name="computerName">computer name</param>
        /// <param name="qlmVersion">version of QLM: "16.0", ...</param>
        /// <returns>Reply of the web service</returns>
        public static string IsIllegalComputer (this QlmLicense instance, string webServiceUrl,
          string activationKey, string computerKey, string computerID, string computerName, string qlmVersion)
        {
            // The reply is returned unparsed; the caller must interpret the server's answer about
            // whether this computer may use the license.
            string reply = InvokeWebService(instance, webServiceUrl, "IsIllegalComputer2",
              new (string, object)[] { ("activationKey", activationKey),
                ("computerKey", computerKey),
                ("computerID", computerID),
                ("computerName", computerName),
                ("qlmVersion", qlmVersion)
              });

            return reply;
        }

        /// <summary>
        /// Returns if a computer is allowed or not using a local license
        /// </summary>
        /// <param name="activationKey">activation key</param>
        /// <param name="computerKey">computer key</param>
        /// <param name="computerID">computer ID</param>
        /// <param name="computerName">computer name</param>
        /// <param name="qlmVersion">version of QLM: "16.0", ...</param>
        /// <param name="autoActivate">indicates if the activation key should be automatically activated if not yet</param>
        /// <returns>Reply of the web service</returns>
        public static string IsIllegalComputerEx (this QlmLicense instance, string webServiceUrl,
          string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate)
        {
            string reply = InvokeWebService(instance, webServiceUrl, "IsIllegalComputerEx",
              new (string, object)[] { ("activationKey", activationKey),
                ("computerKey", computerKey),
                ("computerID", computerID),
                ("computerName", computerName),
                ("qlmVersion", qlmVersion),
                ("autoActivate", autoActivate)
              });

            return reply;
        }

        /// <summary>
        /// Returns if a computer is allowed or not using a local license
        /// </summary>
        /// <param name="activationKey">activation key</param>
        /// <param name="computerKey">computer key</param>
        /// <param name="computerID">computer ID</param>
        /// <param name="computerName">computer name</param>
        /// <param name="qlmVersion">version of QLM: "16.0", ...</param>
        /// <param name="autoActivate">indicates if the activation key should be automatically activated if not yet</param>
        /// <param name="computerType">Type of computer: workstation, server, terminal service</param>
        /// <returns>Reply of the web service</returns>
        public static string IsIllegalComputerEx2 (this QlmLicense instance, string webServiceUrl,
      string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, EComputerType computerType)
        {
            // computerType is sent as the EComputerType enum value here, whereas
            // IsIllegalComputerEx3 takes a plain int; both go to the server through the same
            // PostRequest call.
            string reply = InvokeWebService(instance, webServiceUrl, "IsIllegalComputerEx2",
              new (string, object)[] { ("activationKey", activationKey),
                ("computerKey", computerKey),
                ("computerID", computerID),
                ("computerName", computerName),
                ("qlmVersion", qlmVersion),
                ("autoActivate", autoActivate),
                ("computerType", computerType)
              });

            return reply;
        }

        /// <summary>
        /// Returns if a computer is allowed or not using a local license
        /// </summary>
        /// <param name="eActivationKey">eActivation key</param>
        /// <param name="computerKey">computer key</param>
        /// <param name="computerID">computer ID</param>
        /// <param name="computerName">computer name</param>
        /// <param name="qlmVersion">version of QLM: "16.0", ...</param>
        /// <param name="autoActivate">indicates if the activation key should be automatically activated if not yet</param>
        /// <param name="computerType">Type of computer: workstation, server, terminal service</param>
        /// <returns>Reply of the web service</returns>
        public static string IsIllegalComputerEx3 (this QlmLicense instance, string webServiceUrl,
      string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate,
      int computerType, string applicationVersion)
        {
            // This variant sends an eActivationKey rather than a plain activationKey, plus the
            // application version, so the tuple names must stay in step with the
            // "IsIllegalComputerEx3" operation.
            string reply = InvokeWebService(instance, webServiceUrl, "IsIllegalComputerEx3",
              new (string, object)[] { ("eActivationKey", eActivationKey),
                ("computerKey", computerKey),
                ("computerID", computerID),
                ("computerName", computerName),
                ("qlmVersion", qlmVersion),
                ("autoActivate", autoActivate),
                ("computerType", computerType),
                ("applicationVersion", applicationVersion)
              });

            return reply;
        }

        /// <summary>
        /// Gets dashboard information: recent orders, upcoming renewals
        /// </summary>
        /// <param name="recentOrders">max number of recent orders to return</param>
        /// <param name="upcomingRenewals">max number of upcoming renewals to return</param>
        /// <param name="filter">filter used to search</param>
        /// <param name="affiliateID"></param>
        /// <returns>information in xml format</returns>
        public static string GetDashboardInfoEx2 (this QlmLicense instance, string webServiceUrl, int recentOrders, int upcomingRenewals,
      string filter, string affiliateID)
        {
            // The dashboard reply is returned as the raw XML text with no error check;
            // recentOrders and upcomingRenewals are limits passed straight to the server.
            return InvokeWebService(instance, webServiceUrl, "GetDashboardInfoEx2", new (string, object)[]
            { ("recentOrders", recentOrders),
                ("upcomingRenewals", upcomingRenewals),
                ("filter", filter),
                ("affiliateID", affiliateID)
            });
        }

        /// <summary>
        /// Parses an XElement that contains ILicenseInfo information
        /// </summary>
        private static ILicenseInfo ParseLicenseInfoFromElement (System.Xml.Linq.XElement element)
        {
            // A missing element yields null rather than an empty LicenseInfo, so callers can tell
            // "no data" apart from "data with no fields".
            if (element == null)
                return (null);

            LicenseInfo licenseInfo = new LicenseInfo ();
            // Each field is looked up under both a capitalised and a camel-case element name, so
            // replies using either casing fill the same property; fields whose element is absent
            // keep the default of a new LicenseInfo.
            System.Xml.Linq.XElement activationKey = FindResultElement (element, new string[] { "ActivationKey", "activationKey" });
            if (activationKey != null)
                licenseInfo.ActivationKey = activationKey.Value;
            System.Xml.Linq.XElement computerKey = FindResultElement (element, new string[] { "ComputerKey", "computerKey" });
            if (computerKey != null)
                licenseInfo.ComputerKey = computerKey.Value;
            System.Xml.Linq.XElement computerID = FindResultElement (element, new string[] { "ComputerID", "computerID" });
            if (computerID != null)
                licenseInfo.ComputerID = computerID.Value;
            System.Xml.Linq.XElement computerName = FindResultElement (element, new string[] { "ComputerName", "computerName" });
            if (computerName != null)
                licenseInfo.ComputerName = computerName.Value;
            return (licenseInfo);
        }

        /// <summary>
        /// Uploads email templates to the backoffice server
        /// </summary>
        public static string UploadEmailTemplates (this QlmLicense instance,
          string webServiceUrl, string eVersion, byte[] emailTemplates)
        {
            // The template bytes are passed to PostRequest as given; eVersion identifies which
            // template set the server stores them under.
            string reply = InvokeWebService(instance, webServiceUrl,
              "UploadEmailTemplates",
               new (string, object)[]
               { ("eVersion", eVersion),
                 ("emailTemplates", emailTemplates)
               }
              );
            return reply;
        }

        /// <summary>
        /// Downloads email templates from the backoffice server
        /// </summary>
        public static string DownloadEmailTemplates (this QlmLicense instance, string webServiceUrl,
                   string eVersion, ref byte[] emailTemplates)
        {
            string reply = InvokeWebService(instance, webServiceUrl, "DownloadEmailTemplates2",
              new (string, object)[] { ("eVersion", eVersion) });

            string errorMessage = reply;
            // The reply is copied into errorMessage first so that a reply that is not a readable
            // result comes back to the caller as the error text; emailTemplates is passed by ref
            // and filled from the result element named here, so the element name must match the
            // "DownloadEmailTemplates2" operation.
            ParseBytesResponse(reply, "QlmLicense.DownloadEmailTemplates2Result", out emailTemplates, out errorMessage);
            return errorMessage;
        }

        /// <summary>
        /// Cancels the maintenance plan of an eActivation key
        /// </summary>
        public static string CancelMaintenancePlan (this QlmLicense instance, string webServiceUrl, string eActivationKey)
        {
            return InvokeWebService (instance, webServiceUrl, "CancelMaintenancePlan",
              new (string, object)[] { ("eActivationKey", eActivationKey) });
        }

        /// <summary>
        /// Enables or disables the licenses whose field holds the given value
        /// </summary>
        public static string EnableGeneric (this QlmLicense instance, string webServiceUrl, string fieldName, string eFieldValue, bool enable)
        {
            return InvokeWebService (instance, webServiceUrl, "EnableGeneric",
              new (string, object)[] { ("fieldName", fieldName), ("eFieldValue", eFieldValue), ("enable", enable) });
        }

        /// <summary>
        /// Sends a compressed batch of high-level commands for a table
        /// </summary>
        public static string UpdateWithHighLevelCommand (this QlmLicense instance, string webServiceUrl, string eTable, byte[] compressedDataSet, bool append)
        {
            return InvokeWebService (instance, webServiceUrl, "UpdateWithHighLevelCommand",
              new (string, object)[] { ("eTable", eTable), ("compressedDataSet", compressedDataSet), ("append", append) });
        }

        /// <summary>
        /// Uploads a zipped data set for a table
        /// </summary>
        public static string UpdateDataSetWithZip (this QlmLicense instance, string webServiceUrl, string eTable, byte[] compressedDataSet)
        {
            return InvokeWebService (instance, webServiceUrl, "UpdateDataSetWithZip",
              new (string, object)[] { ("eTable", eTable), ("compressedDataSet", compressedDataSet) });
        }

        /// <summary>
        /// Gets the latest version the license is eligible for; the reply is returned as is
        /// </summary>
        public static string GetEligibleVersion (this QlmLicense instance, string webServiceUrl, string activationKey, string computerKey,
          int productID, int majorVersion, int minorVersion, out string latestVersion, out string downloadUrl, out string notes)
        {
            string reply = InvokeWebService (instance, webServiceUrl, "GetEligibleVersion",
              new (string, object)[] { ("activationKey", activationKey), ("computerKey", computerKey), ("productID", productID),
                ("majorVersion", majorVersion), ("minorVersion", minorVersion) });
            ParseGetLatestVersionResponse (reply, out latestVersion, out downloadUrl, out notes, out _);
            return reply;
        }

        /// <summary>
        /// Gets the server record; null when the reply holds none
        /// </summary>
        public static DbInfo GetServerInfo4 (this QlmLicense instance, string webServiceUrl)
        {
            string reply = InvokeWebService (instance, webServiceUrl, "GetServerInfo4");
            try
            {
                DbInfo info = new DbInfo ();
                info.InitFromXml (reply);
                return info;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is NullReferenceException)
            {
                return null;
            }
        }

        #endregion QlmLicense web service with support for web service URL
    }
}
