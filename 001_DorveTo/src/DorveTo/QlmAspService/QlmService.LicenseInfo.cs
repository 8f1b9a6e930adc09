/*
 * Calls a remote SOAP web service to look up license, activation-log, analytics and customer
 * records. Each operation is offered in up to three forms: a blocking call through Invoke, a
 * Begin/End pair through BeginInvoke and EndInvoke, and an event-style Async call through
 * InvokeAsync. Request arguments travel as an object array whose order must match the operation's
 * declared parameters. Replies come back as an object array whose slot 0 is the return value and
 * slot 1, where present, the updated dataSet string. The Async forms create one SendOrPostCallback
 * per operation on first use and reuse it; that callback wraps the completion data in typed event
 * args and passes them to a handler field if one is set.
 */
namespace DorveTo.QlmAspService {
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Convenience overload that passes a null userState, so completions of several requests
        /// started this way cannot be told apart by state.
        /// </summary>
        public void GetLicenseKeyInformationAsync(string eActivationKey, string dataSet) {
            this.GetLicenseKeyInformationAsync(eActivationKey, dataSet, null);
        }
        
        public void GetLicenseKeyInformationAsync(string eActivationKey, string dataSet, object userState) {
            // The callback delegate is built only on the first call and reused afterwards, so
            // repeated requests do not allocate a new delegate each time.
            if ((this.getLicenseKeyInformationCompleted == null)) {
                this.getLicenseKeyInformationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseKeyInformationCompleted);
            }
            // InvokeAsync returns at once; the userState given here comes back on the completion
            // arguments and can be used to match replies to concurrent requests.
            this.InvokeAsync("GetLicenseKeyInformation", new object[] {
                        eActivationKey,
                        dataSet}, this.getLicenseKeyInformationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the asynchronous call finishes; arg carries the raw result array, any error,
        /// the cancelled flag and the caller's userState.
        /// </summary>
        private void OnGetLicenseKeyInformationCompleted(object arg) {
            // If no handler is assigned, the outcome, including any error, is dropped without
            // notice.
            if ((this.getLicenseKeyInfoHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLicenseKeyInfoHandler(this, new GetLicenseKeyInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The SoapHeader attribute sends the value held in the QlmSoapHeaderValue member as a SOAP
        /// header with this operation; the SoapDocumentMethod attribute fixes the action and
        /// namespaces the server expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetLicenseInfo", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetLicenseInfo(string fieldName, string fieldOperator, string fieldValue, bool historyTable, ref string dataSet) {
            // Blocks until the reply arrives or the call fails, and failures surface as exceptions
            // from Invoke. The five arguments must stay in this order because they are matched to
            // the operation's parameters by position.
            object[] results = this.Invoke("GetLicenseInfo", new object[] {
                        fieldName,
                        fieldOperator,
                        fieldValue,
                        historyTable,
                        dataSet});
            // dataSet is declared ref, so the server's value in slot 1 overwrites the caller's
            // string; the return value sits in slot 0.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the request without blocking; the returned IAsyncResult must later be passed to
        /// EndGetLicenseInfo to get the result and the updated dataSet.
        /// </summary>
        public System.IAsyncResult BeginGetLicenseInfo(string fieldName, string fieldOperator, string fieldValue, bool historyTable, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicenseInfo", new object[] {
                        fieldName,
                        fieldOperator,
                        fieldValue,
                        historyTable,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows any failure; dataSet is out
        /// here rather than ref because the Begin call took it by value.
        /// </summary>
        public string EndGetLicenseInfo(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetLicenseInfoAsync(string fieldName, string fieldOperator, string fieldValue, bool historyTable, string dataSet) {
            this.GetLicenseInfoAsync(fieldName, fieldOperator, fieldValue, historyTable, dataSet, null);
        }
        
        /// <summary>
        /// Same lazy callback caching and position-matched arguments as the license-key request
        /// above; completion is delivered through OnGetLicenseInfoCompleted.
        /// </summary>
        public void GetLicenseInfoAsync(string fieldName, string fieldOperator, string fieldValue, bool historyTable, string dataSet, object userState) {
            if ((this.getLicenseInfoCompleted == null)) {
                this.getLicenseInfoCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseInfoCompleted);
            }
            this.InvokeAsync("GetLicenseInfo", new object[] {
                        fieldName,
                        fieldOperator,
                        fieldValue,
                        historyTable,
                        dataSet}, this.getLicenseInfoCompleted, userState);
        }
        
        private void OnGetLicenseInfoCompleted(object arg) {
            // The raw result array is handed over unchanged to the typed event args, together with
            // the error, the cancelled flag and the userState.
            if ((this.getLicenseInfoHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLicenseInfoHandler(this, new GetLicenseInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetActivationLogLicenseInfo", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetActivationLogLicenseInfo(string eActivationKey, string computerID, ref string dataSet) {
            // Sends the activation key, computer identifier and dataSet in that order; like
            // GetLicenseInfo, the reply carries the result string in slot 0 and a replacement
            // dataSet in slot 1.
            object[] results = this.Invoke("GetActivationLogLicenseInfo", new object[] {
                        eActivationKey,
                        computerID,
                        dataSet});
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActivationLogLicenseInfo(string eActivationKey, string computerID, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivationLogLicenseInfo", new object[] {
                        eActivationKey,
                        computerID,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the slots the same way as the blocking version, returning dataSet through an out
        /// parameter.
        /// </summary>
        public string EndGetActivationLogLicenseInfo(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetActivationLogLicenseInfoAsync(string eActivationKey, string computerID, string dataSet) {
            this.GetActivationLogLicenseInfoAsync(eActivationKey, computerID, dataSet, null);
        }
        
        /// <summary>
        /// Follows the same pattern as the other Async methods: cache the completion callback once,
        /// then start the call with the caller's userState.
        /// </summary>
        public void GetActivationLogLicenseInfoAsync(string eActivationKey, string computerID, string dataSet, object userState) {
            if ((this.getActivationLogLicenseInfoCompleted == null)) {
                this.getActivationLogLicenseInfoCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationLogLicenseInfoCompleted);
            }
            this.InvokeAsync("GetActivationLogLicenseInfo", new object[] {
                        eActivationKey,
                        computerID,
                        dataSet}, this.getActivationLogLicenseInfoCompleted, userState);
        }
        
        private void OnGetActivationLogLicenseInfoCompleted(object arg) {
            // As with the other completions, nothing is raised when this handler is unset.
            if ((this.activationLogLicenseInfoHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activationLogLicenseInfoHandler(this, new GetActivationLogLicenseInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetAnalyticsInfo", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ai")]
        public AnalyticsInfo GetAnalyticsInfo(string eActivationKey, string computerID) {
            // Unlike the string-returning operations, the reply is deserialized into an
            // AnalyticsInfo object from the element named ai, and there is no dataSet to hand
            // back, so only slot 0 is read.
            object[] results = this.Invoke("GetAnalyticsInfo", new object[] {
                        eActivationKey,
                        computerID});
            return ((AnalyticsInfo)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAnalyticsInfo(string eActivationKey, string computerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAnalyticsInfo", new object[] {
                        eActivationKey,
                        computerID}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the AnalyticsInfo from slot 0; any failure of the call is rethrown here by
        /// EndInvoke.
        /// </summary>
        public AnalyticsInfo EndGetAnalyticsInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AnalyticsInfo)(results[0]));
        }
        
        public void GetAnalyticsInfoAsync(string eActivationKey, string computerID) {
            this.GetAnalyticsInfoAsync(eActivationKey, computerID, null);
        }
        
        /// <summary>
        /// Reuses the cached getAnalyticsInfoCompleted callback once it exists; the two arguments
        /// go out in the order key, then computer identifier.
        /// </summary>
        public void GetAnalyticsInfoAsync(string eActivationKey, string computerID, object userState) {
            if ((this.getAnalyticsInfoCompleted == null)) {
                this.getAnalyticsInfoCompleted = new System.Threading.SendOrPostCallback(this.OnGetAnalyticsInfoCompleted);
            }
            this.InvokeAsync("GetAnalyticsInfo", new object[] {
                        eActivationKey,
                        computerID}, this.getAnalyticsInfoCompleted, userState);
        }
        
        private void OnGetAnalyticsInfoCompleted(object arg) {
            // Skipped silently when no handler is set, so an analytics request started without one
            // has no visible outcome.
            if ((this.analyticsInfoHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.analyticsInfoHandler(this, new GetAnalyticsInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetCustomersInfo", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetCustomersInfo(string eFieldName, string fieldOperator, string fieldValue, ref string dataSet) {
            // Queries customer records by a field name, an operator and a value; unlike
            // GetLicenseInfo it takes no history-table flag, so four arguments are sent.
            object[] results = this.Invoke("GetCustomersInfo", new object[] {
                        eFieldName,
                        fieldOperator,
                        fieldValue,
                        dataSet});
            // The ref dataSet is replaced by the server's value from slot 1, and the result string
            // from slot 0 is returned.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Begins the customer query without blocking; finish it with EndGetCustomersInfo using the
        /// returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetCustomersInfo(string eFieldName, string fieldOperator, string fieldValue, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomersInfo", new object[] {
                        eFieldName,
                        fieldOperator,
                        fieldValue,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads the same two slots as the blocking GetCustomersInfo, giving back the result string
        /// and, through out, the dataSet.
        /// </summary>
        public string EndGetCustomersInfo(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
