/*
 * Wraps customer and user-data operations of a SOAP licensing web service as client calls, each
 * offered as a blocking call through Invoke, a Begin/End pair built on IAsyncResult, and an
 * event-based ...Async call. All of them hand an operation name and an ordered argument array to
 * the SoapHttpClientProtocol base, which builds the request and returns the response parts as an
 * object array. The event-based calls keep one SendOrPostCallback field per operation, created on
 * first use and then reused. Each such callback turns the base's InvokeCompletedEventArgs into
 * typed event args for the matching handler delegate field, if one is set.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Passes null as the user state, so the completion args for calls made through this
        /// overload carry a null UserState.
        /// </summary>
        public void GetCustomersInfoAsync(string eFieldName, string fieldOperator, string fieldValue, string dataSet) {
            this.GetCustomersInfoAsync(eFieldName, fieldOperator, fieldValue, dataSet, null);
        }
        
        public void GetCustomersInfoAsync(string eFieldName, string fieldOperator, string fieldValue, string dataSet, object userState) {
            // The callback is built only when the field is still null and then cached, so repeated
            // calls reuse one delegate instance bound to OnGetCustomersInfoCompleted.
            if ((this.getCustomersInfoOperationCompleted == null)) {
                this.getCustomersInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomersInfoCompleted);
            }
            // The base resolves the SOAP action and element names from this operation name on this
            // class, and serializes the array in order, so the order must match the service's
            // parameter order.
            this.InvokeAsync("GetCustomersInfo", new object[] {
                        eFieldName,
                        fieldOperator,
                        fieldValue,
                        dataSet}, this.getCustomersInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the call started by InvokeAsync finishes. If no handler is attached, the
        /// result, error and cancellation state are dropped without notice.
        /// </summary>
        private void OnGetCustomersInfoCompleted(object arg) {
            if ((this.getCustomersInfoCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Reading the field into a local once means the delegate invoked is the same one
                // that passed the null check above.
                GetCustomersInfoCompletedEventHandler handler = this.getCustomersInfoCompletedHandler;
                handler(this, new GetCustomersInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// With this attribute, the value held in the QlmSoapHeaderValue member is sent as a SOAP
        /// header on this request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/GetCustomerInfo", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetCustomerInfo(string eFieldName, string fieldOperator, string fieldValue, ref string dataSet) {
            object[] results;
            // Blocks until the response arrives. A SOAP fault or transport error surfaces as an
            // exception from Invoke, so neither dataSet nor the result is assigned in that case.
            results = this.Invoke("GetCustomerInfo", new object[] {
                        eFieldName,
                        fieldOperator,
                        fieldValue,
                        dataSet});
            // Response part 1 holds the data set and part 0 holds the result element. The caller's
            // dataSet is overwritten with what the service returned, whatever value was sent in.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Here dataSet goes in by value. The data set the service returns is only available
        /// through the out parameter of EndGetCustomerInfo.
        /// </summary>
        public System.IAsyncResult BeginGetCustomerInfo(string eFieldName, string fieldOperator, string fieldValue, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomerInfo", new object[] {
                        eFieldName,
                        fieldOperator,
                        fieldValue,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// Needs the IAsyncResult returned by BeginGetCustomerInfo. EndInvoke waits if the call is
        /// still running and throws any error the call raised, so the casts below only run on
        /// success.
        /// </summary>
        public string EndGetCustomerInfo(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results;
            results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetCustomerInfoAsync(string eFieldName, string fieldOperator, string fieldValue, string dataSet) {
            this.GetCustomerInfoAsync(eFieldName, fieldOperator, fieldValue, dataSet, null);
        }
        
        /// <summary>
        /// Sends the same request as GetCustomerInfo. The returned data set and result reach
        /// subscribers through GetCustomerInfoCompletedEventArgs rather than a ref parameter.
        /// </summary>
        public void GetCustomerInfoAsync(string eFieldName, string fieldOperator, string fieldValue, string dataSet, object userState) {
            if ((this.getCustomerInfoOperationCompleted == null)) {
                this.getCustomerInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomerInfoCompleted);
            }
            this.InvokeAsync("GetCustomerInfo", new object[] {
                        eFieldName,
                        fieldOperator,
                        fieldValue,
                        dataSet}, this.getCustomerInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// The Results array passed on here has the same layout as in the blocking call: index 0 is
        /// the result and index 1 is the data set.
        /// </summary>
        private void OnGetCustomerInfoCompleted(object arg) {
            if ((this.getCustomerInfoCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                GetCustomerInfoCompletedEventHandler handler = this.getCustomerInfoCompletedDelegate;
                handler(this, new GetCustomerInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes a filter string and a data set that round-trips like the one in GetCustomerInfo,
        /// with the header attached in the same way.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/GetUserData", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetUserData(string eFilter, ref string dataSet) {
            object[] results;
            results = this.Invoke("GetUserData", new object[] {
                        eFilter,
                        dataSet});
            // As in GetCustomerInfo, the ref dataSet is replaced with response part 1, and part 0
            // is returned.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUserData(string eFilter, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserData", new object[] {
                        eFilter,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be paired with the IAsyncResult from BeginGetUserData, and rethrows the call's
        /// error before any part is read.
        /// </summary>
        public string EndGetUserData(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results;
            results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetUserDataAsync(string eFilter, string dataSet) {
            this.GetUserDataAsync(eFilter, dataSet, null);
        }
        
        /// <summary>
        /// Uses its own cached callback field, so completion events for GetUserData do not mix with
        /// those of the other operations.
        /// </summary>
        public void GetUserDataAsync(string eFilter, string dataSet, object userState) {
            if ((this.getUserDataOperationCompleted == null)) {
                this.getUserDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserDataCompleted);
            }
            this.InvokeAsync("GetUserData", new object[] {
                        eFilter,
                        dataSet}, this.getUserDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// If getUserDataCompletedDelegate is null when the call ends, nothing is raised.
        /// </summary>
        private void OnGetUserDataCompleted(object arg) {
            if ((this.getUserDataCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                GetUserDataCompletedEventHandler handler = this.getUserDataCompletedDelegate;
                handler(this, new GetUserDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the other request methods shown, this one carries no SoapHeader attribute, so
        /// QlmSoapHeaderValue is not attached to this request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/GetUserDataFromActivationLog", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetUserDataFromActivationLog(string eFilter, ref string dataSet) {
            object[] results;
            results = this.Invoke("GetUserDataFromActivationLog", new object[] {
                        eFilter,
                        dataSet});
            // Uses the same two-part response layout: the data set at index 1 and the result at
            // index 0.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUserDataFromActivationLog(string eFilter, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserDataFromActivationLog", new object[] {
                        eFilter,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the Begin call completes if it has not yet, then splits the response the
        /// same way as the blocking call.
        /// </summary>
        public string EndGetUserDataFromActivationLog(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results;
            results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetUserDataFromActivationLogAsync(string eFilter, string dataSet) {
            this.GetUserDataFromActivationLogAsync(eFilter, dataSet, null);
        }
        
        /// <summary>
        /// Builds the completion callback on the first call and stores it in
        /// getUserDataFromActivationLogOperationCompleted for later calls.
        /// </summary>
        public void GetUserDataFromActivationLogAsync(string eFilter, string dataSet, object userState) {
            if ((this.getUserDataFromActivationLogOperationCompleted == null)) {
                this.getUserDataFromActivationLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserDataFromActivationLogCompleted);
            }
            this.InvokeAsync("GetUserDataFromActivationLog", new object[] {
                        eFilter,
                        dataSet}, this.getUserDataFromActivationLogOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the base's Results, Error, Cancelled and UserState to
        /// GetUserDataFromActivationLogCompletedEventArgs for the attached handler.
        /// </summary>
        private void OnGetUserDataFromActivationLogCompleted(object arg) {
            if ((this.getUserDataFromActivationLogCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                GetUserDataFromActivationLogCompletedEventHandler handler = this.getUserDataFromActivationLogCompletedDelegate;
                handler(this, new GetUserDataFromActivationLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The return value maps to an element named "response" rather than "result", so the
        /// response is read by that name.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensevendor.example/qlmweb/SetUserData", RequestNamespace="http://www.licensevendor.example/qlmweb", ResponseNamespace="http://www.licensevendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string SetUserData(string eActivationKey, string userData) {
            // Has no ref parameter, so the response has only one part, the string at index 0.
            object[] results;
            results = this.Invoke("SetUserData", new object[] {
                        eActivationKey,
                        userData});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSetUserData(string eActivationKey, string userData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetUserData", new object[] {
                        eActivationKey,
                        userData}, callback, asyncState);
        }
        
        /// <summary>
        /// Only index 0 is read, matching the single-part response of SetUserData.
        /// </summary>
        public string EndSetUserData(System.IAsyncResult asyncResult) {
            object[] results;
            results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes null as the user state, as the other short Async overloads do.
        /// </summary>
        public void SetUserDataAsync(string eActivationKey, string userData) {
            this.SetUserDataAsync(eActivationKey, userData, null);
        }
        
        public void SetUserDataAsync(string eActivationKey, string userData, object userState) {
            // The callback is cached in setUserDataOperationCompleted on first use and reused by
            // later SetUserDataAsync calls.
            if ((this.setUserDataOperationCompleted == null)) {
                this.setUserDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOrderCompleted);
            }
            // Sends the activation key and user data in that order, matching the parameter order
            // of the blocking SetUserData.
            this.InvokeAsync("SetUserData", new object[] {
                        eActivationKey,
                        userData}, this.setUserDataOperationCompleted, userState);
        }
    }
}
