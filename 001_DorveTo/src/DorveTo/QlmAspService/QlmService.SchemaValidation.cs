/*
 * Client-side SOAP calls to a remote service that returns schema strings for license info,
 * customers and an arbitrary dataset query, plus three checks that each return a string for the
 * database connection, a DLL and products XML. Every call goes through the base
 * SoapHttpClientProtocol. The synchronous form calls Invoke and blocks. For the first five
 * operations, a Begin/End pair wraps BeginInvoke and EndInvoke, and the ...Async overloads use
 * InvokeAsync with a completion callback that raises a handler field. Those callback delegates are
 * built lazily, one per operation, and are cached in fields shared by all calls on the same proxy
 * instance.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The member named QlmSoapHeaderValue is serialized into the SOAP header of this request,
        /// so it must be set on the proxy before calling. The action URI and namespaces must match
        /// what the service expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/GetLicenseInfoSchema", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetLicenseInfoSchema(ref string dataSet) {
            // Invoke blocks until the response arrives and throws on a SOAP fault or transport
            // error. The argument array must follow the parameter order of the signature.
            object[] results = this.Invoke("GetLicenseInfoSchema", new object[] {
                    dataSet});
            // Invoke returns the return value first, then any ref or out parameters in declaration
            // order. Index 1 is therefore the dataSet the server sent back, and it overwrites the
            // caller's variable.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// A ref parameter cannot span the asynchronous boundary, so dataSet goes in by value here
        /// and comes back as the out parameter of EndGetLicenseInfoSchema.
        /// </summary>
        public System.IAsyncResult BeginGetLicenseInfoSchema(string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicenseInfoSchema", new object[] {
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from the matching BeginGetLicenseInfoSchema. EndInvoke
        /// waits if the call is still running and rethrows any error the call hit.
        /// </summary>
        public string EndGetLicenseInfoSchema(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetLicenseInfoSchemaAsync(string dataSet) {
            this.GetLicenseInfoSchemaAsync(dataSet, null);
        }
        
        public void GetLicenseInfoSchemaAsync(string dataSet, object userState) {
            // The completion delegate is created on first use and cached in a field, so later
            // calls on this instance reuse the same callback.
            if ((this.getLicenseInfoSchemaOperationCompleted == null)) {
                this.getLicenseInfoSchemaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseInfoSchemaOperationCompleted);
            }
            // InvokeAsync captures the current synchronization context, so the completion callback
            // runs on that context, such as a UI thread.
            this.InvokeAsync("GetLicenseInfoSchema", new object[] {
                        dataSet}, this.getLicenseInfoSchemaOperationCompleted, userState);
        }
        
        private void OnGetLicenseInfoSchemaOperationCompleted(object arg) {
            // With no handler attached, the result, including any error, is discarded silently.
            if ((this.getLicenseInfoSchemaCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results keeps the synchronous layout: index 0 is the returned string and index 1
                // the updated dataSet.
                this.getLicenseInfoSchemaCompletedHandler(this, new GetLicenseInfoSchemaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and call pattern as GetLicenseInfoSchema; only the operation name sent to
        /// the service differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/GetCustomersSchema", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetCustomersSchema(ref string dataSet) {
            object[] results = this.Invoke("GetCustomersSchema", new object[] {
                    dataSet});
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCustomersSchema(string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomersSchema", new object[] {
                        dataSet}, callback, asyncState);
        }
        
        public string EndGetCustomersSchema(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetCustomersSchemaAsync(string dataSet) {
            this.GetCustomersSchemaAsync(dataSet, null);
        }
        
        public void GetCustomersSchemaAsync(string dataSet, object userState) {
            if ((this.getCustomersSchemaOperationCompleted == null)) {
                this.getCustomersSchemaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomersSchemaOperationCompleted);
            }
            this.InvokeAsync("GetCustomersSchema", new object[] {
                        dataSet}, this.getCustomersSchemaOperationCompleted, userState);
        }
        
        private void OnGetCustomersSchemaOperationCompleted(object arg) {
            // Completion for this operation is routed to customersSchemaHandler; a null handler
            // drops the result.
            if ((this.customersSchemaHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.customersSchemaHandler(this, new GetCustomersSchemaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the two schema calls above, this one also sends eSql, which goes first in the
        /// request because it comes first in the parameter list.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/GetDataSetSchema", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetDataSetSchema(string eSql, ref string dataSet) {
            object[] results = this.Invoke("GetDataSetSchema", new object[] {
                    eSql,
                    dataSet});
            // Index 1 is dataSet even though dataSet is the second parameter. Only ref and out
            // parameters follow the return value, and eSql is input-only, so it is not echoed
            // back.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Both eSql and dataSet are passed by value. The server's copy of dataSet is read later
        /// through EndGetDataSetSchema.
        /// </summary>
        public System.IAsyncResult BeginGetDataSetSchema(string eSql, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataSetSchema", new object[] {
                        eSql,
                        dataSet}, callback, asyncState);
        }
        
        public string EndGetDataSetSchema(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetDataSetSchemaAsync(string eSql, string dataSet) {
            this.GetDataSetSchemaAsync(eSql, dataSet, null);
        }
        
        public void GetDataSetSchemaAsync(string eSql, string dataSet, object userState) {
            if ((this.getDataSetSchemaOperationCompleted == null)) {
                this.getDataSetSchemaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDataSetSchemaOperationCompleted);
            }
            // The argument array carries eSql then dataSet, the same order the synchronous method
            // sends.
            this.InvokeAsync("GetDataSetSchema", new object[] {
                        eSql,
                        dataSet}, this.getDataSetSchemaOperationCompleted, userState);
        }
        
        private void OnGetDataSetSchemaOperationCompleted(object arg) {
            if ((this.dataSetSchemaHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dataSetSchemaHandler(this, new GetDataSetSchemaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments. The return element is named results rather than result, and
        /// XmlSerializer reads the response by that name, so it must match the element the service
        /// sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/ValidateDbConnection", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string ValidateDbConnection() {
            // An empty array sends a request with no parameters; only the return value comes back,
            // at index 0.
            object[] results = this.Invoke("ValidateDbConnection", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginValidateDbConnection(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateDbConnection", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// There are no out parameters here, so the result array holds only the returned string.
        /// </summary>
        public string EndValidateDbConnection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ValidateDbConnectionAsync() {
            // A null userState means concurrent calls cannot be told apart in the handler by their
            // UserState.
            this.ValidateDbConnectionAsync(null);
        }
        
        public void ValidateDbConnectionAsync(object userState) {
            if ((this.validateDbConnectionOperationCompleted == null)) {
                this.validateDbConnectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateDbConnectionOperationCompleted);
            }
            this.InvokeAsync("ValidateDbConnection", new object[0], this.validateDbConnectionOperationCompleted, userState);
        }
        
        private void OnValidateDbConnectionOperationCompleted(object arg) {
            if ((this.validateDbConnectionCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives a ValidateDbConnectionCompletedEventArgs that wraps the
                // same Results, Error, Cancelled and UserState values.
                this.validateDbConnectionCompletedHandler(this, new ValidateDbConnectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same parameterless pattern as ValidateDbConnection, using the ValidateQlmDll action and
        /// its own cached completion callback.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/ValidateQlmDll", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string ValidateQlmDll() {
            object[] results = this.Invoke("ValidateQlmDll", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginValidateQlmDll(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateQlmDll", new object[0], callback, asyncState);
        }
        
        public string EndValidateQlmDll(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ValidateQlmDllAsync() {
            this.ValidateQlmDllAsync(null);
        }
        
        public void ValidateQlmDllAsync(object userState) {
            // Each operation keeps its own completion field and handler, so callbacks for
            // ValidateQlmDll never reach the handlers of other operations.
            if ((this.validateQlmDllOperationCompleted == null)) {
                this.validateQlmDllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateQlmDllOperationCompleted);
            }
            this.InvokeAsync("ValidateQlmDll", new object[0], this.validateQlmDllOperationCompleted, userState);
        }
        
        private void OnValidateQlmDllOperationCompleted(object arg) {
            if ((this.validateQlmDllCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateQlmDllCompletedHandler(this, new ValidateQlmDllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Only a synchronous form of this operation appears here. It shares the SOAP header and
        /// the results element name with the two validation calls above.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/ValidateProductsXml", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string ValidateProductsXml() {
            // Blocks until the service replies; the string at index 0 is the only value returned.
            object[] results = this.Invoke("ValidateProductsXml", new object[0]);
            return ((string)(results[0]));
        }
    }
}
