/*
 * Client-side SOAP proxy operations for a license service. Each remote operation is offered three
 * ways: a blocking call, a Begin/End pair built on IAsyncResult, and an event-based Async overload
 * whose completion is routed through a private On...Completed method. All three forms pass the
 * operation name and an object array of arguments to the inherited SoapHttpClientProtocol
 * plumbing. Replies come back as an object array where index 0 holds the return value and later
 * indexes hold out parameters. Each Async method lazily creates one SendOrPostCallback per
 * operation, and the completion method raises the matching handler only when one is attached.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Runs as the completion callback for the computer-key renewal-date Async call. The base
        /// class passes an InvokeCompletedEventArgs, whose results, error, cancellation flag and
        /// user state are copied into the typed event arguments; with no handler attached, the
        /// result is dropped.
        /// </summary>
        private void OnGetMaintenancePlanRenewalDateByComputerKeyCompleted(object arg) {
            if ((this.getMaintenancePlanRenewalDateByComputerKeyCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMaintenancePlanRenewalDateByComputerKeyCompletedHandler(this, new GetMaintenancePlanRenewalDateByComputerKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Makes the call a document/literal wrapped SOAP request whose header is taken from the
        /// QlmSoapHeaderValue member, and names the reply element "response" that becomes the
        /// string result.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/GetOrderStatus", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string GetOrderStatus(string eActivationKey) {
            // The string passed to Invoke must match this method's name, because the base class
            // looks up the method's SOAP metadata by that name; a server fault surfaces here as a
            // SoapException.
            object[] results = this.Invoke("GetOrderStatus", new object[] {
                        eActivationKey});
            // The wrapped reply is deserialized into an array whose first element is the return
            // value, cast back to string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the request without blocking; callback runs when the reply arrives, and the
        /// returned handle must later be passed to EndGetOrderStatus to obtain the value or any
        /// error.
        /// </summary>
        public System.IAsyncResult BeginGetOrderStatus(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOrderStatus", new object[] {
                        eActivationKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call started by BeginGetOrderStatus finishes, and rethrows any failure
        /// from that call here rather than in the callback.
        /// </summary>
        public string EndGetOrderStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passing null as user state means the completed event cannot tell this call apart from
        /// other pending ones by its state.
        /// </summary>
        public void GetOrderStatusAsync(string eActivationKey) {
            this.GetOrderStatusAsync(eActivationKey, null);
        }
        
        /// <summary>
        /// userState comes back unchanged in the completed event arguments and is also the key the
        /// base class's CancelAsync uses to cancel this pending call.
        /// </summary>
        public void GetOrderStatusAsync(string eActivationKey, object userState) {
            // The delegate is built once and cached in a field, so repeated calls reuse the same
            // callback into OnGetOrderStatusCompleted.
            if ((this.getOrderStatusCallback == null)) {
                this.getOrderStatusCallback = new System.Threading.SendOrPostCallback(this.OnGetOrderStatusCompleted);
            }
            // InvokeAsync returns at once; when the reply arrives, the cached callback is posted
            // through the synchronization context captured at this call, so the handler runs in
            // the caller's context, such as a UI thread.
            this.InvokeAsync("GetOrderStatus", new object[] {
                        eActivationKey}, this.getOrderStatusCallback, userState);
        }
        
        /// <summary>
        /// Errors and cancellation travel inside the typed arguments instead of being thrown, so
        /// handlers must check them before reading the result.
        /// </summary>
        private void OnGetOrderStatusCompleted(object arg) {
            if ((this.getOrderStatusCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOrderStatusCompletedHandler(this, new GetOrderStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same binding and header as the other operations; the answer to whether the named feature
        /// is enabled comes back as the "response" string, not as a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/IsOperationEnabled", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string IsOperationEnabled(string eFeature) {
            object[] results = this.Invoke("IsOperationEnabled", new object[] {
                        eFeature});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// eFeature is the only argument sent; callback and asyncState are handed to the base class
        /// unchanged.
        /// </summary>
        public System.IAsyncResult BeginIsOperationEnabled(string eFeature, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsOperationEnabled", new object[] {
                        eFeature}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginIsOperationEnabled; index 0 holds the
        /// string reply.
        /// </summary>
        public string EndIsOperationEnabled(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void IsOperationEnabledAsync(string eFeature) {
            this.IsOperationEnabledAsync(eFeature, null);
        }
        
        /// <summary>
        /// Has its own cached callback field, so completions of different operations never share a
        /// handler.
        /// </summary>
        public void IsOperationEnabledAsync(string eFeature, object userState) {
            if ((this.isOperationEnabledCallback == null)) {
                this.isOperationEnabledCallback = new System.Threading.SendOrPostCallback(this.OnIsOperationEnabledCompleted);
            }
            this.InvokeAsync("IsOperationEnabled", new object[] {
                        eFeature}, this.isOperationEnabledCallback, userState);
        }
        
        /// <summary>
        /// Raises the feature-check handler with typed arguments, or does nothing if none is
        /// attached.
        /// </summary>
        private void OnIsOperationEnabledCompleted(object arg) {
            if ((this.isOperationEnabledCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isOperationEnabledCompletedHandler(this, new IsOperationEnabledCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/UpdateLicenseInfo", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string UpdateLicenseInfo(string eActivationKey, string xmlData, string tableName, string filter) {
            // The base class serializes this array by position against the method's parameters, so
            // reordering it would send values under the wrong element names.
            object[] results = this.Invoke("UpdateLicenseInfo", new object[] {
                        eActivationKey,
                        xmlData,
                        tableName,
                        filter});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes the same four arguments in the same order as UpdateLicenseInfo, followed by
        /// callback and state.
        /// </summary>
        public System.IAsyncResult BeginUpdateLicenseInfo(string eActivationKey, string xmlData, string tableName, string filter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateLicenseInfo", new object[] {
                        eActivationKey,
                        xmlData,
                        tableName,
                        filter}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a call begun with BeginUpdateLicenseInfo and returns the reply string at index 0.
        /// </summary>
        public string EndUpdateLicenseInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UpdateLicenseInfoAsync(string eActivationKey, string xmlData, string tableName, string filter) {
            this.UpdateLicenseInfoAsync(eActivationKey, xmlData, tableName, filter, null);
        }
        
        /// <summary>
        /// userState is not sent to the server; it is only returned with the completion.
        /// </summary>
        public void UpdateLicenseInfoAsync(string eActivationKey, string xmlData, string tableName, string filter, object userState) {
            if ((this.updateLicenseInfoCallback == null)) {
                this.updateLicenseInfoCallback = new System.Threading.SendOrPostCallback(this.OnUpdateLicenseInfoCompleted);
            }
            this.InvokeAsync("UpdateLicenseInfo", new object[] {
                        eActivationKey,
                        xmlData,
                        tableName,
                        filter}, this.updateLicenseInfoCallback, userState);
        }
        
        /// <summary>
        /// Forwards the update completion to the typed handler when one is attached.
        /// </summary>
        private void OnUpdateLicenseInfoCompleted(object arg) {
            if ((this.updateLicenseInfoCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateLicenseInfoCompletedHandler(this, new UpdateLicenseInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Here the return element is "maintenanceRenewalDate" and "response" comes back as a
        /// second output element, so the result array has two entries.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/GetMaintenancePlanRenewalDate", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("maintenanceRenewalDate")]
        public System.DateTime GetMaintenancePlanRenewalDate(string eActivationKey, out string response) {
            // Only the activation key is sent; the out parameter is not part of the request.
            object[] results = this.Invoke("GetMaintenancePlanRenewalDate", new object[] {
                        eActivationKey});
            // Out parameters follow the return value in the result array: for a reply carrying a
            // date and a status string, results is [date, status], so index 1 is response.
            response = ((string)(results[1]));
            // The date arrives boxed as object and is unboxed to DateTime.
            return ((System.DateTime)(results[0]));
        }
        
        /// <summary>
        /// The Begin form takes no out argument; the response string is only available from
        /// EndGetMaintenancePlanRenewalDate.
        /// </summary>
        public System.IAsyncResult BeginGetMaintenancePlanRenewalDate(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMaintenancePlanRenewalDate", new object[] {
                        eActivationKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads both outputs from the finished call using the same index layout as the blocking
        /// form.
        /// </summary>
        public System.DateTime EndGetMaintenancePlanRenewalDate(System.IAsyncResult asyncResult, out string response) {
            object[] results = this.EndInvoke(asyncResult);
            response = ((string)(results[1]));
            return ((System.DateTime)(results[0]));
        }
        
        public void GetMaintenancePlanRenewalDateAsync(string eActivationKey) {
            this.GetMaintenancePlanRenewalDateAsync(eActivationKey, null);
        }
        
        public void GetMaintenancePlanRenewalDateAsync(string eActivationKey, object userState) {
            if ((this.getMaintenancePlanRenewalDateCallback == null)) {
                this.getMaintenancePlanRenewalDateCallback = new System.Threading.SendOrPostCallback(this.OnGetMaintenancePlanRenewalDateCompleted);
            }
            this.InvokeAsync("GetMaintenancePlanRenewalDate", new object[] {
                        eActivationKey}, this.getMaintenancePlanRenewalDateCallback, userState);
        }
        
        /// <summary>
        /// The typed arguments receive the whole result array, which holds both the date and the
        /// response string.
        /// </summary>
        private void OnGetMaintenancePlanRenewalDateCompleted(object arg) {
            if ((this.getMaintenancePlanRenewalDateCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMaintenancePlanRenewalDateCompletedHandler(this, new GetMaintenancePlanRenewalDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same two-output layout as GetMaintenancePlanRenewalDate, but keyed by a computer key;
        /// the two literals in the action join into one constant.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/GetMaintenancePlanRenewalDateByComputerKey" +
            "", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("maintenanceRenewalDate")]
        public System.DateTime GetMaintenancePlanRenewalDateByComputerKey(string eComputerKey, out string response) {
            // The request carries only eComputerKey.
            object[] results = this.Invoke("GetMaintenancePlanRenewalDateByComputerKey", new object[] {
                        eComputerKey});
            // Index 1 is the response out value, and index 0 is the renewal date.
            response = ((string)(results[1]));
            return ((System.DateTime)(results[0]));
        }
        
        /// <summary>
        /// Begins the computer-key lookup; both outputs are collected with
        /// EndGetMaintenancePlanRenewalDateByComputerKey.
        /// </summary>
        public System.IAsyncResult BeginGetMaintenancePlanRenewalDateByComputerKey(string eComputerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMaintenancePlanRenewalDateByComputerKey", new object[] {
                        eComputerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any error from the finished call and splits the two outputs the same way the
        /// blocking version does.
        /// </summary>
        public System.DateTime EndGetMaintenancePlanRenewalDateByComputerKey(System.IAsyncResult asyncResult, out string response) {
            object[] results = this.EndInvoke(asyncResult);
            response = ((string)(results[1]));
            return ((System.DateTime)(results[0]));
        }
        
        /// <summary>
        /// Delegates to the overload that also takes a user state, passing null.
        /// </summary>
        public void GetMaintenancePlanRenewalDateByComputerKeyAsync(string eComputerKey) {
            this.GetMaintenancePlanRenewalDateByComputerKeyAsync(eComputerKey, null);
        }
    }
}
