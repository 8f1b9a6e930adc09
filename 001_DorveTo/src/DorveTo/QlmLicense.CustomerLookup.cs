/*
 * Fetches customer, order and user-data records from a license server and turns the returned XML
 * into DataSets, rows, strings or customer objects. Each public method except GetCustomersInfoEx
 * first calls DisplayNagDialog and then ActivateWithWebService, encrypts its query argument with
 * wsUtils and the shared communication key, and lets UseNetCoreServer pick between the
 * QlmLicenseWebServiceExtensions path and a QlmService SOAP client. Both paths fill the same pair
 * of strings: a result message and the DataSet XML, which QlmXmlUtils.LoadDataSetFromXml parses
 * afterwards. GetCustomersInfoEx builds on GetCustomersInfo, and GetCustomerInfo maps a single row
 * the same way GetCustomersInfoEx maps each row.
 */
using System;
using System.Data;
using System.Net;
using System.Data.Common;
using System.Management;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using DorveTo.QlmWebService;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace DorveTo
{
   public partial class QlmLicense
   {
      /// <summary>
      /// Call WsEmail of the QlmLicenseServer web services to get a list of all the customers with their email address and 
      /// whether or not they should be included in the mail list.
      /// A DataSet is returned containing the customer's email and the value of the IncludeInMailList field.
      /// </summary>
      public DataSet GetCustomerEmails(string webServiceUrl)
      {
         DisplayNagDialog();
         ActivateWithWebService(webServiceUrl);
         // otp receives the DataSet XML from either path; if the request throws a WebException it
         // stays empty and is passed to the XML loader as is.
         string otp = string.Empty;
         DataSet ds = null;
         try
         {
            // The field list is read from the string table and encrypted with the shared
            // communication key and encryptionEncoding before it is sent.
            string fields = StringTable.GetErrorMessage(41788);
            string encryptedFields = wsUtils.EncryptArguments(fields, wsUtils.CommunicationEncryptionKey, encryptionEncoding);

            string rsp = string.Empty;
            string email = StringTable.GetErrorMessage(41778);

            // The choice of transport depends only on the URL; both branches leave the XML in otp
            // and the result message in rsp.
            bool useNetCoreServerWebService = UseNetCoreServer(webServiceUrl);
            if (useNetCoreServerWebService)
            {
               rsp = QlmLicenseWebServiceExtensions.GetCustomerEmails(this, GetWebServiceUrl(webServiceUrl), encryptedFields, email, ref otp);
            }
            else
            {
               /// Call WS
               QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
               QlmAspService.GetCustomersEmailsRequest request = new QlmAspService.GetCustomersEmailsRequest(QlmWebServiceUtils.soapExtension, encryptedFields, email);
               // .Result blocks until the async SOAP call finishes; a faulted task surfaces as
               // AggregateException, which the WebException handler below does not catch, so it
               // reaches the caller.
               QlmAspService.GetCustomersEmailsResponse response = server.GetCustomersEmailsAsync(request).Result;
               otp = response.dataSet;
               rsp = response.result;
            }
         }
         catch (WebException)
         {
         }

         // Parsing runs outside the try, so it also runs after a WebException; a null DataSet is
         // returned to the caller unchanged.
         ds = QlmXmlUtils.LoadDataSetFromXml(otp);
         if (ds != null)
         {
            try
            {
               // The first table gets a one-column primary key so rows can be looked up with
               // Rows.Find. If Tables[0] does not exist or setting the key throws, for example
               // because the column holds duplicate values, the exception is logged with event id
               // 585 and the DataSet is still returned, without a key.
               DataColumn[] pk = new DataColumn[1];
               DataColumn keyColumn = ds.Tables[0].Columns[StringTable.GetErrorMessage(41681)];
               pk[0] = keyColumn;
               ds.Tables[0].PrimaryKey = pk;
            }
            catch (Exception e)
            {
               LogEvent((int)System.Diagnostics.EventLogEntryType.Error, 585, StringTable.GetErrorMessage(41668), StringTable.GetErrorMessage(41718) + e.ToString());
            }
         }

         return ds;
      }

      /// <summary>
      /// Call WsCustomerInfo of the QlmLicenseServer web services to get all the information available about the customers.
      /// A dataset is returned containing the information about the customers which match the criteria specified.
      /// </summary>
      public DataSet GetCustomersInfo(string webServiceUrl, string fieldName, string fieldOperator, string fieldValue, out string response)
      {
         DisplayNagDialog();
         ActivateWithWebService(webServiceUrl);
         // output carries the DataSet XML and response the result message; response is also the
         // out parameter, so the caller gets either the server text or the error text built from a
         // WebException.
         string output = string.Empty;
         response = string.Empty;
         DataSet ds = null;
         try
         {
            // Only fieldName is encrypted; fieldOperator and fieldValue go to the server as plain
            // strings in both branches.
            string encryptedFieldName = wsUtils.EncryptArguments(fieldName, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
            bool useNetCoreServerWebService = UseNetCoreServer(webServiceUrl);
            if (useNetCoreServerWebService)
            {
               response = QlmLicenseWebServiceExtensions.GetCustomersInfo(this, GetWebServiceUrl(webServiceUrl), encryptedFieldName, fieldOperator, fieldValue, ref output);
            }
            else
            {
               // Call WS 
               QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
               // output is still empty here; the request carries it as its last argument and the
               // reply's dataSet replaces it.
               QlmAspService.GetCustomersInfoRequest request = new QlmAspService.GetCustomersInfoRequest(QlmWebServiceUtils.soapExtension, encryptedFieldName, fieldOperator, fieldValue, output);
               QlmAspService.GetCustomersInfoResponse getCustomersInfoResponse = server.GetCustomersInfoAsync(request).Result;
               output = getCustomersInfoResponse.dataSet;
               response = getCustomersInfoResponse.result;
            }

         }
         catch (WebException webEx)
         {
            // ConstructErrorResponse turns the WebException into the response text; output stays
            // empty, so the loading step below receives an empty string.
            response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
         }

         ds = QlmXmlUtils.LoadDataSetFromXml(output);
         // Unlike GetCustomerEmails, the table count is checked first, so the try block below only
         // guards the key setup itself.
         if (ds != null && ds.Tables.Count > 0)
         {
            try
            {
               // The key column name comes from the string table; if setting the key fails, the
               // error is logged and the DataSet is returned without a key.
               DataColumn emailDistributionList = ds.Tables[0].Columns[StringTable.GetErrorMessage(41495)];
               DataColumn[] pk = new DataColumn[1];
               pk[0] = emailDistributionList;
               ds.Tables[0].PrimaryKey = pk;
            }
            catch (Exception e)
            {
               LogEvent((int)System.Diagnostics.EventLogEntryType.Error, 585, StringTable.GetErrorMessage(41482), StringTable.GetErrorMessage(41532) + e.ToString());
            }
         }

         return ds;
      }

      /// <summary>
      /// Call WsCustomerInfo of the QlmLicenseServer web services to get all the information available about the customers.
      /// A list of QlmCustomerInfo objects is returned containing the information about the customers which match the criteria specified.
      /// </summary>
      public IQlmCustomerInfo[] GetCustomersInfoEx(string webServiceUrl, string fieldName, string fieldOperator, string fieldValue)
      {
         // Callers get null both when the request fails and when no rows match; the result message
         // from GetCustomersInfo is not passed on.
         string response = string.Empty;
         IQlmCustomerInfo[] customers = null;
         // fieldName, fieldOperator and fieldValue pass straight through; GetCustomersInfo
         // encrypts only the field name.
         DataSet ds = GetCustomersInfo(webServiceUrl, fieldName, fieldOperator, fieldValue, out response);
         if (ds != null && ds.Tables.Count > 0)
         {
            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
               int i;
               // The array is sized to the row count before mapping, and i is advanced outside the
               // try, so a row whose mapping throws leaves a null slot instead of shortening the
               // array or shifting later rows.
               customers = new QlmCustomerInfo[count];
               i = 0;
               foreach (DataRow row in ds.Tables[0].Rows)
               {
                  try
                  {
                     // Each optional column is read in its own try, so a missing column or an
                     // unparsable value leaves only that field at its default. Convert.ToBoolean
                     // accepts "True" or "false" in any letter case; a DBNull becomes an empty
                     // string, which throws FormatException and leaves false.
                     bool includeInMailList = false;
                     try
                     {
                        includeInMailList = Convert.ToBoolean(row["IncludeInMailList"].ToString());
                     }
                     catch
                     {
                     }

                     bool privacyConsent = false;
                     try
                     {
                        privacyConsent = Convert.ToBoolean(row["PrivacyConsent"].ToString());
                     }
                     catch
                     {
                     }

                     string organizationName = string.Empty;
                     try
                     {
                        if (!row.IsNull("OrganizationName"))
                        {
                           organizationName = row["OrganizationName"].ToString();
                        }
                     }
                     catch { }

                     string organizationNotes = string.Empty;
                     try
                     {
                        if (!row.IsNull("OrganizationNotes"))
                        {
                           organizationNotes = row["OrganizationNotes"].ToString();
                        }
                     }
                     catch { }

                     // -1 stays only when the column is null or missing; a non-numeric value such
                     // as "abc" makes TryParse write 0 instead.
                     int organizationId = -1;
                     try
                     {
                        if (!row.IsNull("OrganizationID"))
                        {
                           int.TryParse(row["OrganizationID"].ToString(), out organizationId);
                        }
                     }
                     catch { }

                     string loginName = string.Empty;
                     try
                     {
                        if (!row.IsNull("LoginName"))
                        {
                           loginName = row["LoginName"].ToString();
                        }
                     }
                     catch { }

                     string userData1 = string.Empty;
                     try
                     {
                        if (!row.IsNull("UserData1"))
                        {
                           userData1 = row["UserData1"].ToString();
                        }
                     }
                     catch { }

                     string externalId = string.Empty;
                     try
                     {
                        if (!row.IsNull("ExternalID"))
                        {
                           externalId = row["ExternalID"].ToString();
                        }
                     }
                     catch { }

                     string emailDistributionList = string.Empty;
                     try
                     {
                        if (!row.IsNull("EmailDistributionList"))
                        {
                           emailDistributionList = row["EmailDistributionList"].ToString();
                        }
                     }
                     catch { }

                     // The required columns are read without guards: if any is missing from the
                     // table, the indexer throws, the outer catch skips the row and customers[i]
                     // stays null. DBNull values in these columns become empty strings through
                     // ToString.
                     QlmCustomerInfo qlmCustomerInfo = new QlmCustomerInfo(row["FullName"].ToString(), row["Email"].ToString(), row["Phone"].ToString(), row["Fax"].ToString(), row["Mobile"].ToString(), row["Company"].ToString(), row["Address1"].ToString(), row["Address2"].ToString(), row["State"].ToString(), row["Country"].ToString(), row["IPAddress"].ToString(), row["Zip"].ToString(), row["City"].ToString(), row["Notes"].ToString(),
                          row["CreatedByAffiliate"].ToString(), row["CustomerID"].ToString(), includeInMailList, privacyConsent, organizationId, loginName, userData1, externalId, emailDistributionList);
                     customers[i] = qlmCustomerInfo;
                     // Organization name and notes are not constructor arguments, so they are
                     // assigned on OrganizationInfo after the object is stored.
                     customers[i].OrganizationInfo.OrganizationNotes = organizationNotes;
                     customers[i].OrganizationInfo.OrganizationName = organizationName;
                     // The date casts are unboxing conversions that need a DateTime value; any
                     // other type throws InvalidCastException into the outer catch after
                     // customers[i] was already stored. For example, a string ModifiedDate leaves
                     // that customer with CreationDate set but ModifiedDate and
                     // PrivacyConsentLastUpdate unset.
                     if (!row.IsNull("CreationDate"))
                     {
                        customers[i].CreationDate = (DateTime)row["CreationDate"];
                     }
                     if (!row.IsNull("ModifiedDate"))
                     {
                        customers[i].ModifiedDate = (DateTime)row["ModifiedDate"];
                     }
                     if (!row.IsNull("PrivacyConsentLastUpdate"))
                     {
                        customers[i].PrivacyConsentLastUpdate = (DateTime)row["PrivacyConsentLastUpdate"];
                     }
                  }
                  catch { }
                  // With three rows where mapping of the second throws before it is stored, the
                  // result is {customer, null, customer}.
                  i++;
               }
            }
         }
         // Returns null, not an empty array, when the DataSet is null, has no tables or has no
         // rows.
         return customers;
      }

      /// <summary>
      /// Call WsCustomerInfo of the QlmLicenseServer web services to get all the information available about the customer.
      /// A QlmCustomerInfo object is returned containing the information about the customer which match the criteria specified.
      /// activationKey is the activation key of a valid license for a given customer.
      /// </summary>
      public IQlmCustomerInfo GetCustomerInfo(string webServiceUrl, string activationKey)
      {
         string response = string.Empty;
         // Stays null unless the server returns at least one row.
         IQlmCustomerInfo qlmCustomerInfo = null;

         DisplayNagDialog();
         ActivateWithWebService(webServiceUrl);

         DataSet ds = null;
         string customersInfo = string.Empty;
         // Dashes are stripped first, so "ABCD-EFGH" is sent as "ABCDEFGH". This runs outside the
         // try, so a null activationKey throws NullReferenceException to the caller.
         activationKey = activationKey.Replace("-", "");
         try
         {
            // Two forms of the query are prepared: fieldName, the encrypted key alone, goes to the
            // SOAP lookup by activation key, while fieldNameControl, fieldOperator and fieldValue
            // form the column, operator and value triple used by the .NET Core path and by the
            // SOAP fallback.
            string fieldName = wsUtils.EncryptArguments(activationKey, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
            string fieldNameControl = wsUtils.EncryptArguments("ActivationKey", wsUtils.CommunicationEncryptionKey, encryptionEncoding);
            string fieldOperator = "=";
            // The key is wrapped in single quotes, for example 'ABCDEFGH', and sent unencrypted
            // while the column name travels encrypted.
            string fieldValue = "'" + activationKey + "'";

            bool useNetCoreServerWebService = UseNetCoreServer(webServiceUrl);
            if (useNetCoreServerWebService)
            {
               response = QlmLicenseWebServiceExtensions.GetCustomerInfo(this, GetWebServiceUrl(webServiceUrl), fieldNameControl, fieldOperator, fieldValue, ref customersInfo);
            }
            else
            {
               QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
               QlmAspService.GetCustomerInfoFromActivationKeyRequest request = new QlmAspService.GetCustomerInfoFromActivationKeyRequest(QlmWebServiceUtils.soapExtension, fieldName, customersInfo);
               QlmAspService.GetCustomerInfoFromActivationKeyResponse getCustomerInfoFromActivationKeyRequest = null;
               try
               {
                  getCustomerInfoFromActivationKeyRequest = server.GetCustomerInfoFromActivationKeyAsync(request).Result;
                  response = getCustomerInfoFromActivationKeyRequest.result;
                  customersInfo = getCustomerInfoFromActivationKeyRequest.dataSet;
               }
               catch (AggregateException aggExc)
               {
                  // The server may not implement the newer call: fall back to the older one.
                  int hr = Marshal.GetHRForException(aggExc);
                  // The fallback runs only when the HRESULT taken from the AggregateException
                  // equals this exact value; any other AggregateException is swallowed and leaves
                  // response and customersInfo empty, so the method returns null.
                  if (hr == -2146233088)
                  {
                     try
                     {
                        // customersInfo is still empty when passed and the reply replaces it. Any
                        // failure of this second call becomes a connection error message from
                        // ConstructConnectionErrorResponse instead of being thrown.
                        QlmAspService.GetCustomerInfoRequest requestEx = new QlmAspService.GetCustomerInfoRequest(QlmWebServiceUtils.soapExtension, fieldNameControl, fieldOperator, fieldValue, customersInfo);
                        QlmAspService.GetCustomerInfoResponse response1 = server.GetCustomerInfoAsync(requestEx).Result;
                        response = response1.result;
                        customersInfo = response1.dataSet;
                     }
                     catch (Exception e)
                     {
                        response = ConstructConnectionErrorResponse(Resources.tcc, e, webServiceUrl);
                     }
                  }
               }
            }
         }
         catch (WebException webEx)
         {
            response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
         }

         // Parsing runs in every case; after a handled failure customersInfo is empty.
         ds = QlmXmlUtils.LoadDataSetFromXml(customersInfo);
         if (ds != null && ds.Tables.Count > 0)
         {
            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
               // Only the first matching row is mapped; further rows are ignored.
               DataRow row = ds.Tables[0].Rows[0];
               // The optional columns use the same guarded reads and defaults as
               // GetCustomersInfoEx: false for unreadable booleans, -1 or 0 for OrganizationID,
               // empty strings otherwise.
               bool includeInMailList = false;
               try
               {
                  includeInMailList = Convert.ToBoolean(row["IncludeInMailList"].ToString());
               }
               catch
               {
               }

               bool privacyConsent = false;
               try
               {
                  privacyConsent = Convert.ToBoolean(row["PrivacyConsent"].ToString());
               }
               catch
               {
               }

               string organizationName = string.Empty;
               try
               {
                  if (!row.IsNull("OrganizationName"))
                  {
                     organizationName = row["OrganizationName"].ToString();
                  }
               }
               catch { }

               string organizationNotes = string.Empty;
               try
               {
                  if (!row.IsNull("OrganizationNotes"))
                  {
                     organizationNotes = row["OrganizationNotes"].ToString();
                  }
               }
               catch { }

               int organizationId = -1;
               try
               {
                  if (!row.IsNull("OrganizationID"))
                  {
                     int.TryParse(row["OrganizationID"].ToString(), out organizationId);
                  }
               }
               catch { }

               string loginName = string.Empty;
               try
               {
                  if (!row.IsNull("LoginName"))
                  {
                     loginName = row["LoginName"].ToString();
                  }
               }
               catch { }

               string userData1 = string.Empty;
               try
               {
                  if (!row.IsNull("UserData1"))
                  {
                     userData1 = row["UserData1"].ToString();
                  }
               }
               catch { }

               string externalId = string.Empty;
               try
               {
                  if (!row.IsNull("ExternalID"))
                  {
                     externalId = row["ExternalID"].ToString();
                  }
               }
               catch { }

               string emailDistributionList = string.Empty;
               try
               {
                  if (!row.IsNull("EmailDistributionList"))
                  {
                     emailDistributionList = row["EmailDistributionList"].ToString();
                  }
               }
               catch { }

               // These column reads are unguarded and, unlike in GetCustomersInfoEx, no outer
               // catch surrounds them, so a missing required column throws to the caller.
               qlmCustomerInfo = new QlmCustomerInfo(row["FullName"].ToString(), row["Email"].ToString(), row["Phone"].ToString(), row["Fax"].ToString(), row["Mobile"].ToString(), row["Company"].ToString(), row["Address1"].ToString(), row["Address2"].ToString(), row["State"].ToString(), row["Country"].ToString(), row["IPAddress"].ToString(), row["Zip"].ToString(), row["City"].ToString(), row["Notes"].ToString(),
                          row["CreatedByAffiliate"].ToString(), row["CustomerID"].ToString(), includeInMailList, privacyConsent, organizationId, loginName, userData1, externalId, emailDistributionList);
               qlmCustomerInfo.OrganizationInfo.OrganizationNotes = organizationNotes;
               qlmCustomerInfo.OrganizationInfo.OrganizationName = organizationName;
               // Each date is guarded separately, so a value that is not a DateTime leaves only
               // that date unset and the other two are still read.
               try
               {
                  if (!row.IsNull("CreationDate"))
                  {
                     qlmCustomerInfo.CreationDate = (DateTime)row["CreationDate"];
                  }
               }
               catch { }
               try
               {
                  if (!row.IsNull("ModifiedDate"))
                  {
                     qlmCustomerInfo.ModifiedDate = (DateTime)row["ModifiedDate"];
                  }
               }
               catch { }
               try
               {
                  if (!row.IsNull("PrivacyConsentLastUpdate"))
                  {
                     qlmCustomerInfo.PrivacyConsentLastUpdate = (DateTime)row["PrivacyConsentLastUpdate"];
                  }
               }
               catch { }
            }
         }

         return qlmCustomerInfo;
      }



      /// <summary>
      /// Call WsOrders to get the details of an order
      /// </summary>
      public DataRowCollection GetOrder(string webServiceUrl, string orderID, out string response)
      {
         DisplayNagDialog();
         ActivateWithWebService(webServiceUrl);

         // drc stays null unless the response parses as a success and the first table of the XML
         // holds at least one row.
         DataRowCollection drc = null;
         response = string.Empty;
         string customersInfo = string.Empty;
         try
         {
            // The order ID is placed between two string-table fragments to form the query, and the
            // whole string is then encrypted; orderID is inserted as given.
            string fieldName = StringTable.GetErrorMessage(41239) + orderID + StringTable.GetErrorMessage(41218);

            string encryptedFieldName = wsUtils.EncryptArguments(fieldName, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
            bool useNetCoreServerWebService = UseNetCoreServer(webServiceUrl);
            if (useNetCoreServerWebService)
            {
               response = QlmLicenseWebServiceExtensions.GetOrder(this, GetWebServiceUrl(webServiceUrl), encryptedFieldName, ref customersInfo);
            }
            else
            {
               // Call WS               
               QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
               // Unlike the other SOAP requests in this class, GetOrderRequest takes no
               // soapExtension argument.
               QlmAspService.GetOrderRequest request = new QlmAspService.GetOrderRequest(encryptedFieldName, customersInfo);
               QlmAspService.GetOrderResponse getOrderResponse = server.GetOrderAsync(request).Result;
               customersInfo = getOrderResponse.dataSet;
               response = getOrderResponse.result;
            }
         }
         catch (WebException webEx)
         {
            response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
         }

         // ParseResults needs a license-info object and an installation ID by reference; both are
         // created fresh here and only its bool result is used, as the gate for parsing the XML.
         ILicenseInfo li = new LicenseInfo();
         string encryptedInstallationID = string.Empty;
         if (ParseResults(response, ref li, ref encryptedInstallationID))
         {
            DataSet ds = QlmXmlUtils.LoadDataSetFromXml(customersInfo);
            if (ds != null)
            {
               if (ds.Tables.Count > 0)
               {
                  if (ds.Tables[0].Rows.Count > 0)
                  {
                     // The returned collection belongs to the table inside ds, so the caller can
                     // still reach the table through any row's Table property.
                     drc = ds.Tables[0].Rows;
                  }
               }
            }
         }

         return drc;
      }

      /// <summary>
      ///  Call WsUserData to retrieve the user data associated with the license
      /// </summary>
      public string GetUserData(string webServiceUrl, string activationKey, out string response)
      {
         DisplayNagDialog();
         ActivateWithWebService(webServiceUrl);
         // Stays the empty string when the request fails, no rows come back or the user-data
         // column cannot be read.
         string userData = string.Empty;
         response = string.Empty;
         string customersInfo = string.Empty;

         // Dashes and one further string-table fragment are removed from the key before it is
         // appended to a query prefix; as in GetCustomerInfo this runs outside the try, so a null
         // key throws.
         activationKey = activationKey.Replace("-", "");
         activationKey = activationKey.Replace(StringTable.GetErrorMessage(41121), "");
         try
         {
            // The prefix and the key are encrypted together as one field name.
            string fieldName = StringTable.GetErrorMessage(41048) + activationKey;
            string encryptedFieldName = wsUtils.EncryptArguments(fieldName, wsUtils.CommunicationEncryptionKey, encryptionEncoding);
            bool useNetCoreServerWebService = UseNetCoreServer(webServiceUrl);
            if (useNetCoreServerWebService)
            {
               response = QlmLicenseWebServiceExtensions.GetUserData(this, GetWebServiceUrl(webServiceUrl), encryptedFieldName, ref customersInfo);
            }
            else
            {
               // Call WS
               QlmService server = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
               QlmAspService.GetUserDataRequest request = new QlmAspService.GetUserDataRequest(QlmWebServiceUtils.soapExtension, encryptedFieldName, customersInfo);
               QlmAspService.GetUserDataResponse getUserDataResponse = server.GetUserDataAsync(request).Result;
               customersInfo = getUserDataResponse.dataSet;
               response = getUserDataResponse.result;
            }
         }
         catch (WebException webEx)
         {
            response = ConstructErrorResponse(Resources.tcc, webEx, webServiceUrl);
         }

         DataSet ds = QlmXmlUtils.LoadDataSetFromXml(customersInfo);
         if (ds != null)
         {
            if (ds.Tables.Count > 0)
            {
               if (ds.Tables[0].Rows.Count > 0)
               {
                  // Only the first row is read, from a column named by a string-table entry; a
                  // missing column is caught and leaves the empty string.
                  DataRow row = ds.Tables[0].Rows[0];
                  bool rowSpecified = row != null;
                  if (rowSpecified)
                  {
                     try
                     {
                        // A DBNull value also yields the empty string through ToString.
                        userData = row[StringTable.GetErrorMessage(41086)].ToString();
                     }
                     catch { }
                  }
               }
            }
         }

         return userData;
      }
   }
}
