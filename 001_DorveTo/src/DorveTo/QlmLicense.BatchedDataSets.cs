/*
 * Uploads dataset files to the license web service and downloads table data in pages, talking to
 * either a .NET Core endpoint or a SOAP QlmService depending on UseNetCoreServer. UpdateDataSet
 * sends a compressed file of up to 1 MB in one request; a larger compressed file is decompressed
 * and split into pieces, and an uncompressed file is re-serialized and compressed before sending.
 * Pieces go up one at a time, with a flag telling the server whether a request continues an
 * earlier one. A certain AggregateException during upload switches to TryUploadDataSet, which
 * sends the whole file through the zip-upload call. GetDataSetBatched first asks GetLastRowKey for
 * a bound on the primary key, then keeps requesting pages after the last key seen, merging them
 * into one DataSet that SerializeDataSet turns back into a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using DorveTo.QlmWebService;

namespace DorveTo
{
    public partial class QlmLicense : IQlmLicense, IDisposable
    {
#region High Level Commands

        /// <summary>
        /// Updates the data on the server from a dataset file.
        /// </summary>
        /// <param name="errorMessage">
        /// A description of the error if one occurred. If no error occurred this will be an empty string.
        /// </param>
        public bool UpdateDataSet(
            string webServiceUrl,
            string dataSetFile,
            string table,
            int batchSize,
            out string errorMessage)
        {
            errorMessage = "";

            // Both file checks throw before the try block, so a missing or empty file reaches the
            // caller as an exception rather than as errorMessage text.
            if (!File.Exists(dataSetFile))
            {
                throw new FileLoadException("Dataset file " + dataSetFile + " does not exist.");
            }

            FileInfo fi = new FileInfo(dataSetFile);
            if (fi.Length == 0)
            {
                throw new FileLoadException("Dataset file " + dataSetFile + " is zero length.");
            }

            bool isDataSetFileAttached = false;
            bool isDataSetTooLargeToAttach = false;
            string response = string.Empty;
            byte[] attachedBytes = null;
            // Measured in bytes against FileInfo.Length. For example, a 500,000-byte compressed
            // file is sent whole, while a 2,000,000-byte one goes down the split path.
            int attachedMaxSize = 1048576; // 1 Mb file size limit for attaching files to messages.

            string extension = Path.GetExtension(dataSetFile).ToLower();
            // The lowered extension only has to contain either resource value, not equal it. Files
            // that do not match skip both flags below and are later sent as a single compressed
            // piece, whatever their size.
            bool isCompressed = extension.Contains(StringResolver.GetErrorMessage(43620)) || extension.Contains(StringResolver.GetErrorMessage(43534));
            if (isCompressed)
            {
                if (fi.Length <= attachedMaxSize)
                {
                    isDataSetFileAttached = true;

                    attachedBytes = File.ReadAllBytes(dataSetFile);
                }
                else
                {
                    isDataSetTooLargeToAttach = true;
                }
            }

            bool result = false;

            try
            {
                if (isDataSetFileAttached)
                {
                    // The table name is encrypted with the admin key and sent as the request key.
                    // The continue flag is false because the whole file goes in this one request.
                    string key = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                    if (UseNetCoreServer(webServiceUrl))
                    {
                        response = QlmLicenseWebServiceExtensions.UpdateWithHighLevelCommand(this, GetWebServiceUrl(webServiceUrl), key, attachedBytes, false);
                    }
                    else
                    {
                        QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                        // Reading .Result blocks until the SOAP call finishes, and a failed task
                        // surfaces as an AggregateException, which the handler further down
                        // catches.
                        response = service.UpdateWithHighLevelCommandAsync(QlmWebServiceUtils.soapExtension, key, attachedBytes, false).Result.result;
                    }

                    ILicenseInfo li = new LicenseInfo();
                    string message = string.Empty;
                    // The server reply is judged by ParseResults. On failure its message is
                    // appended to errorMessage, so errorMessage stays empty only on success.
                    if (ParseResults(response, ref li, ref message))
                    {
                        result = true;
                    }
                    else
                    {
                        errorMessage += message;
                        result = false;
                    }
                }
                else
                {
                    XmlDocument responseXML = new XmlDocument();
                    List<string> responseList = null;

                    bool use_xmlfile = false;
                    // isDataSetTooLargeToAttach is only set inside the compressed branch, so
                    // isCompressed also holds here and the file is always decompressed before
                    // splitting.
                    if (isDataSetTooLargeToAttach)
                    {
                        // The decompressed copy sits beside the original with only the extension
                        // changed. It is deleted once SplitXmlFile has produced its pieces.
                        string fixedUrl = Path.ChangeExtension(dataSetFile, StringResolver.GetErrorMessage(43475));
                        if (isCompressed)
                        {
                            DecompressFile(dataSetFile, fixedUrl);
                        }

                        // SplitXmlFile is given the element name "License" and batchSize and
                        // returns the paths of the piece files. It can also append to
                        // errorMessage.
                        responseList = IsXmlArgument.SplitXmlFile(fixedUrl, "License", batchSize, ref errorMessage);

                        if (isCompressed)
                        {
                            try
                            {
                                File.Delete(fixedUrl);
                            }
                            catch
                            {
                            }
                        }
                        // Marks the listed files as temporary pieces, so each one is deleted after
                        // it uploads successfully. The original file in the single-entry list is
                        // never deleted.
                        use_xmlfile = true;
                    }
                    else
                    {
                        {
                            responseList = new List<string>();
                            responseList.Add(dataSetFile);
                        }
                    }

                    // If splitting produced no pieces, the call counts as a success without any
                    // request being made.
                    if (responseList.Count == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        bool continueBatch = false;
                        foreach (string fileName in responseList)
                        {
                            responseXML = new XmlDocument();
                            // With XmlResolver set to null, LoadXml does not fetch external
                            // resources that the text refers to.
                            responseXML.XmlResolver = null;
                            string text = File.ReadAllText(fileName);
                            // Characters rejected by StripInvalidXmlChars never reach LoadXml. The
                            // compressed payload is built from the reparsed OuterXml, not from the
                            // raw file bytes.
                            string xml = StripInvalidXmlChars(text);
                            responseXML.LoadXml(xml);

                            string key = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                            attachedBytes = CompressStringToBytes(responseXML.OuterXml);
                            response = string.Empty;
                            if (UseNetCoreServer(webServiceUrl))
                            {
                                response = QlmLicenseWebServiceExtensions.UpdateWithHighLevelCommand(this, GetWebServiceUrl(webServiceUrl), key, attachedBytes, continueBatch);
                            }
                            else
                            {
                                QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                                response = service.UpdateWithHighLevelCommandAsync(QlmWebServiceUtils.soapExtension, key, attachedBytes, continueBatch).Result.result;
                            }
                            ILicenseInfo li = new LicenseInfo();
                            string errMsg = string.Empty;
                            if (ParseResults(response, ref li, ref errMsg))
                            {
                                // After the first piece is accepted, every later request is sent
                                // with the continue flag set. If any piece fails, the loop stops
                                // at once and result ends up false.
                                continueBatch = true;
                                result = true;
                            }
                            else
                            {
                                errorMessage += errMsg;
                                result = false;
                                break;
                            }

                            if (use_xmlfile)
                            {
                                try
                                {
                                    File.Delete(fileName);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException we)
            {
                // The web error text is appended after the Resources.tcc prefix, and result stays
                // false.
                errorMessage += string.Format(Resources.tcc + we.Message);
            } 
            catch (AggregateException e)
            {
                int id = Marshal.GetHRForException(e);

                // Only an AggregateException with this exact HRESULT triggers the fallback upload,
                // whose response is parsed like a normal reply. Any other HRESULT leaves result
                // false and adds nothing to errorMessage.
                if (id == -2146233088)
                {
                    string message = string.Empty;
                    TryUploadDataSet(webServiceUrl, dataSetFile, table, out message);
                    ILicenseInfo li = new LicenseInfo();
                    string errMsg = string.Empty;
                    if (ParseResults(message, ref li, ref errMsg))
                    {
                        result = true;
                    }
                    else
                    {
                        errorMessage += errMsg;
                        result = false;
                    }
                }
            }


            return result;
        }

        long GetLastRowKey(string webServiceUrl, string table, string key)
        {
            // -1 is returned when the server reply fails to parse, when no row comes back, or when
            // an exception is logged.
            long total = -1;
            string dataSet = string.Empty;
            string response = null;
            string errorMessage = null;
            string xml = string.Empty;
            try
            {
                // The query is formatted from a resource string using the key column and -1, and
                // only one row is requested.
                xml = string.Format(StringResolver.GetErrorMessage(44744), key, total);

                GetDataSetEx2(webServiceUrl, table, xml, 1, null, null, ref dataSet, out response);

                ILicenseInfo li = new LicenseInfo();
                errorMessage = string.Empty;
                if (ParseResults(response, ref li, ref errorMessage))
                {
                    DataSet ds = ParseXmlToDataSet(dataSet);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            DataTable dt = ds.Tables[0];
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // The value read is the key column of the first returned row,
                                // converted with Convert.ToInt64.
                                object o = ds.Tables[0].Rows[0][key];
                                total = Convert.ToInt64(o);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged together with the query that was sent and are not rethrown.
                string message = string.Format(StringResolver.GetErrorMessage(44700), xml, e.Message);
                QlmLicense.LogEvent(1, 610, StringResolver.GetErrorMessage(44778), message);
            }
            return total;
        }

        public bool GetDataSetBatched(
            string webServiceUrl,
            string tableName,
            string primaryKey,
            int batchSize,
            string query,
            out string dataSet,
            out string errorMessage)
        {
            bool result = false;
            DataSet allDs = null;
            long lastKeyValue = 0;
            // This value goes into every page's query as an upper bound and is not reduced as
            // pages arrive. A value of -1 means the lookup returned nothing or failed.
            long recordCount = GetLastRowKey(webServiceUrl, tableName, primaryKey);

            errorMessage = string.Empty;
                
            dataSet = string.Empty;

            int batch = batchSize;
            bool done = false;

            string strQuery = string.Empty;
            try
            {
                do
                {
                    strQuery = query;
                    if (!string.IsNullOrEmpty(strQuery))
                    {
                        // The caller's query and the generated key-range clause are joined by a
                        // resource string, which is only added when a caller query exists.
                        strQuery += StringResolver.GetErrorMessage(44497);
                    }

                    // The first page uses a key-range clause without a lower key. Later pages
                    // start after the last key of the previous page, and lastKeyValue is then
                    // reset to 0 so that an empty or failed page ends the loop.
                    if (lastKeyValue == 0)
                    {
                        strQuery += string.Format(StringResolver.GetErrorMessage(44540), primaryKey, recordCount);
                    }
                    else
                    {
                        strQuery += string.Format(StringResolver.GetErrorMessage(44517), primaryKey, lastKeyValue, recordCount);
                        lastKeyValue = 0;
                    }

                    done = false;
                    result = false;
          
                    string response = string.Empty;
                    GetDataSetEx2(webServiceUrl, tableName, strQuery, batch, null, null, ref dataSet, out response);
                    ILicenseInfo li = new LicenseInfo();
                    // errorMessage is overwritten by each parse, so it reflects only the latest
                    // page, and result is reset before each request so it reflects that page too.
                    if (ParseResults(response, ref li, ref errorMessage))
                    {
                        result = true;

                        DataSet ds = ParseXmlToDataSet(dataSet);
                        if (ds != null)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                DataTable dt = ds.Tables[0];
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    int rows = ds.Tables[0].Rows.Count;

                                    // A batch of -1 means the key-cast fallback below has been
                                    // taken, so the next key is no longer tracked.
                                    if (batch != -1)
                                    {
                                        object o = dt.Rows[rows - 1][primaryKey];

                                        if (o != null)
                                        {
                                            try
                                            {
                                                // The key is cast as int or long depending on
                                                // whether its runtime type name contains a resource
                                                // value. A failed cast throws and falls through to
                                                // the catch.
                                                if (o.GetType().ToString().Contains(StringResolver.GetErrorMessage(44476)))
                                                {
                                                    lastKeyValue = (int)o;
                                                }
                                                else
                                                {
                                                    lastKeyValue = (long)o;
                                                }
                                            }
                                            catch
                                            {
                                                // In a do-while, continue jumps straight to the loop
                                                // condition. With done set, the loop repeats once,
                                                // using the first-page clause with a batch of -1,
                                                // and the failed page is not merged.
                                                batch = -1;
                                                done = true;
                                                continue;
                                            }
                                        }
                                    }

                                    // For example, with batchSize 100 and pages of 100, 100 and 40
                                    // rows, the third page sets -1, the loop stops, and 240 rows
                                    // are merged. With exactly 200 rows, a third request returns
                                    // no rows, lastKeyValue stays 0, and the loop stops.
                                    if (rows < batchSize) // we got less records than our batch size so we're done.
                                    {
                                        lastKeyValue = -1;
                                    }

                                    if (allDs == null)
                                    {
                                        allDs = ds;
                                    }
                                    else
                                    {
                                        // Each later page is merged into the first page's DataSet,
                                        // which accumulates all the rows.
                                        allDs.Merge(ds);
                                    }
                                }
                            }
                        }
                    }
                
                } while (lastKeyValue > 0 || done);

                if (allDs != null)
                {
                    // dataSet is replaced only when at least one page had rows. Otherwise it keeps
                    // whatever the last GetDataSetEx2 call wrote.
                    dataSet = SerializeDataSet(allDs);
                }
            }
            catch (Exception e)
            {
                // A failure is logged and swallowed, and result keeps the value set by the last
                // page.
                QlmLicense.LogEvent(1, 615, StringResolver.GetErrorMessage(44470), e.Message);
            }

            return result;
        }    

        private static string SerializeDataSet(DataSet ds)
        {
            string buf = null;
            try
            {
                using MemoryStream str = new MemoryStream();
                using TextWriter writer = new StreamWriter(str);
                XmlSerializer xs = new XmlSerializer(typeof(DataSet));
                xs.Serialize(writer, ds);
                // The MemoryStream bytes are decoded as UTF-8 into the string that is returned.
                // Any exception instead yields an empty string.
                buf = Encoding.UTF8.GetString(str.ToArray());
            }
            catch (Exception )
            {
                buf = string.Empty;
            }

            return buf;
        }

        bool TryUploadDataSet(string webServiceUrl, string dataSetFile, string table, out string response)
        {
            bool result = false;
            response = string.Empty;
            if (!File.Exists(dataSetFile))
            {
                throw new FileLoadException("Dataset file " + dataSetFile + " does not exist.");
            }

            byte[] zipped = null;

            string extension = Path.GetExtension(dataSetFile).ToLower();
            // Files whose extension contains either resource value are treated as already
            // compressed and sent byte for byte. Any other file is read as UTF-8 text and
            // compressed first.
            bool isQlx = (extension.Contains(StringResolver.GetErrorMessage(41980)) || extension.Contains(StringResolver.GetErrorMessage(41976)));

            if (isQlx)
            {
                zipped = File.ReadAllBytes(dataSetFile);
            }
            else
            {
                using StreamReader sr = new StreamReader(dataSetFile, Encoding.UTF8);
                string buffer = sr.ReadToEnd();
                zipped = CompressStringToBytes(buffer);
            }

            try
            {
                string key = wsUtils.EncryptArguments(table, wsUtils.AdminEncryptionKey, encryptionEncoding);
                if (UseNetCoreServer(webServiceUrl))
                {
                    // The whole payload goes up in a single zip-upload call. The raw server reply
                    // is passed back through response for the caller to parse.
                    response = QlmLicenseWebServiceExtensions.UpdateDataSetWithZip(this, GetWebServiceUrl(webServiceUrl), key, zipped);
                }
                else
                {
                    QlmService service = CreateServiceWithEndpoint(webServiceUrl, GUID, enableSoapExtension);
                    response = service.UpdateDataSetWithZipAsync(QlmWebServiceUtils.soapExtension, key, zipped).Result.result;
                }
            }
            catch (WebException we)
            {
                // On a web failure, response holds an error reply built from Resources.tcc, the
                // exception and the URL, so the caller's ParseResults reports it like a server
                // error.
                response = ConstructErrorResponse(Resources.tcc, we, webServiceUrl);
            }

            return result;
        }

        #endregion high level commands
    }
}
