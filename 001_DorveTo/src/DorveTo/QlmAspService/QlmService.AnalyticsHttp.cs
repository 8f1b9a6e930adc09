#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Pass the IAsyncResult returned by the matching Begin call. EndInvoke blocks until the
        /// call finishes and rethrows any fault or transport error; results[0] holds the
        /// operation's single string return value.
        /// </summary>
        public string EndSubscribeToMailList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Delegates to the overload below with a null user state, so completion events from calls
        /// made this way cannot be told apart by UserState.
        /// </summary>
        public void SubscribeToMailListAsync(string eCustomerEmail, bool includeInMailList) {
            this.SubscribeToMailListAsync(eCustomerEmail, includeInMailList, null);
        }

        public void SubscribeToMailListAsync(string eCustomerEmail, bool includeInMailList, object userState) {
            // The delegate is built on the first async call and reused for every later one on this
            // instance, so only one callback object exists per operation.
            if ((this.subscribeToMailListCallback == null)) {
                this.subscribeToMailListCallback = new System.Threading.SendOrPostCallback(this.OnSubscribeToMailListCompleted);
            }
            // The name passed to InvokeAsync must match the proxy method that carries the SOAP
            // attributes for this operation. The argument array is positional and must follow that
            // method's parameter order.
            this.InvokeAsync("SubscribeToMailList", new object[] {
                        eCustomerEmail,
                        includeInMailList}, this.subscribeToMailListCallback, userState);
        }
        
        /// <summary>
        /// Called back through the SendOrPostCallback when the request completes, failed or was
        /// cancelled. If no handler is attached, the outcome, including any error, is dropped. The
        /// raw Results array is passed so the typed event args can expose the returned string.
        /// </summary>
        private void OnSubscribeToMailListCompleted(object arg) {
            if ((this.subscribeToMailListCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.subscribeToMailListCompletedHandler(this, new SubscribeToMailListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The SoapHeader attribute makes the value of the QlmSoapHeaderValue member travel with
        /// the request, so set it before calling. The other settings use the literal, wrapped
        /// style: the request element is named after the operation and placed in the given
        /// namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/AnalyticsAddInstallHttp", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AnalyticsAddInstallHttp() {
            // The empty array matches the operation's empty parameter list, and the call returns
            // nothing, so no result is read.
            this.Invoke("AnalyticsAddInstallHttp", new object[0]);
        }
        
        /// <summary>
        /// The caller must later pass the returned IAsyncResult to EndAnalyticsAddInstallHttp to
        /// finish the call and see any error.
        /// </summary>
        public System.IAsyncResult BeginAnalyticsAddInstallHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsAddInstallHttp", new object[0], callback, asyncState);
        }
        
        public void EndAnalyticsAddInstallHttp(System.IAsyncResult asyncResult) {
            // The results array is never used because the operation has no return value. Calling
            // EndInvoke is still needed to complete the call and surface faults.
            object[] results = this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Starts the call with no user state; completion is reported only through the handler
        /// field.
        /// </summary>
        public void AnalyticsAddInstallHttpAsync() {
            this.AnalyticsAddInstallHttpAsync(null);
        }
        
        public void AnalyticsAddInstallHttpAsync(object userState) {
            if ((this.analyticsAddInstallHttpCallback == null)) {
                // Created once, as with the other operations, and kept in a field dedicated to
                // this operation.
                this.analyticsAddInstallHttpCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsAddInstallHttpCompleted);
            }
            this.InvokeAsync("AnalyticsAddInstallHttp", new object[0], this.analyticsAddInstallHttpCallback, userState);
        }
        
        private void OnAnalyticsAddInstallHttpCompleted(object arg) {
            if ((this.analyticsAddInstallHttpCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Plain AsyncCompletedEventArgs is enough here, because the operation has no
                // result to carry.
                this.analyticsAddInstallHttpCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/AnalyticsUpdateInstallHttp", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AnalyticsUpdateInstallHttp() {
            // Same header and no-argument shape as the install analytics call above; only the
            // operation name differs.
            this.Invoke("AnalyticsUpdateInstallHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginAnalyticsUpdateInstallHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsUpdateInstallHttp", new object[0], callback, asyncState);
        }
        
        public void EndAnalyticsUpdateInstallHttp(System.IAsyncResult asyncResult) {
            // The result is discarded; this line exists to finish the call and rethrow any error.
            object[] results = this.EndInvoke(asyncResult);
        }
        
        public void AnalyticsUpdateInstallHttpAsync() {
            this.AnalyticsUpdateInstallHttpAsync(null);
        }
        
        public void AnalyticsUpdateInstallHttpAsync(object userState) {
            if ((this.analyticsUpdateInstallHttpCallback == null)) {
                this.analyticsUpdateInstallHttpCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsUpdateInstallHttpCompleted);
            }
            // Uses this operation's own cached callback, so its completions reach only its own
            // handler.
            this.InvokeAsync("AnalyticsUpdateInstallHttp", new object[0], this.analyticsUpdateInstallHttpCallback, userState);
        }
        
        private void OnAnalyticsUpdateInstallHttpCompleted(object arg) {
            if ((this.analyticsUpdateInstallHttpCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Carries Error, Cancelled and UserState; the handler should check Error before
                // assuming the update succeeded.
                this.analyticsUpdateInstallHttpCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/AnalyticsUpdateLastAccessedDateHttp", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AnalyticsUpdateLastAccessedDateHttp() {
            // A parameterless, void operation, invoked synchronously; the calling thread blocks
            // until the response or a fault arrives.
            this.Invoke("AnalyticsUpdateLastAccessedDateHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginAnalyticsUpdateLastAccessedDateHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsUpdateLastAccessedDateHttp", new object[0], callback, asyncState);
        }
        
        public void EndAnalyticsUpdateLastAccessedDateHttp(System.IAsyncResult asyncResult) {
            // Completes the asynchronous call; an exception from the server shows up here rather
            // than in the Begin call.
            object[] results = this.EndInvoke(asyncResult);
        }
        
        public void AnalyticsUpdateLastAccessedDateHttpAsync() {
            this.AnalyticsUpdateLastAccessedDateHttpAsync(null);
        }
        
        public void AnalyticsUpdateLastAccessedDateHttpAsync(object userState) {
            if ((this.analyticsUpdateLastAccessedDateHttpCallback == null)) {
                this.analyticsUpdateLastAccessedDateHttpCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsUpdateLastAccessedDateHttpCompleted);
            }
            // No arguments are sent; the operation name string must stay in step with the proxy
            // method name above.
            this.InvokeAsync("AnalyticsUpdateLastAccessedDateHttp", new object[0], this.analyticsUpdateLastAccessedDateHttpCallback, userState);
        }
        
        private void OnAnalyticsUpdateLastAccessedDateHttpCompleted(object arg) {
            if ((this.analyticsUpdateLastAccessedDateHttpCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.analyticsUpdateLastAccessedDateHttpCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/AnalyticsRemoveInstallHttp", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AnalyticsRemoveInstallHttp() {
            // Sends the removal request synchronously with only the SOAP header as input.
            this.Invoke("AnalyticsRemoveInstallHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginAnalyticsRemoveInstallHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsRemoveInstallHttp", new object[0], callback, asyncState);
        }
        
        public void EndAnalyticsRemoveInstallHttp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
        }
        
        public void AnalyticsRemoveInstallHttpAsync() {
            this.AnalyticsRemoveInstallHttpAsync(null);
        }
        
        public void AnalyticsRemoveInstallHttpAsync(object userState) {
            if ((this.analyticsRemoveInstallHttpCallback == null)) {
                this.analyticsRemoveInstallHttpCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsRemoveInstallHttpCompleted);
            }
            // Starts the removal without blocking; the result arrives via
            // OnAnalyticsRemoveInstallHttpCompleted.
            this.InvokeAsync("AnalyticsRemoveInstallHttp", new object[0], this.analyticsRemoveInstallHttpCallback, userState);
        }
        
        private void OnAnalyticsRemoveInstallHttpCompleted(object arg) {
            if ((this.analyticsRemoveInstallHttpCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards only status information, since there is no response value.
                this.analyticsRemoveInstallHttpCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The return value is read from a response element named "response", not from the default
        /// name derived from the method.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/AddInstall", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AddInstall(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion) {
            // The ten values are boxed into an array in declaration order, including the bool
            // trial and the two int version numbers. Reordering the parameters without reordering
            // this array would send values under the wrong element names.
            object[] results = this.Invoke("AddInstall", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion});
            // The single string response element is cast back from object.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same argument order as the synchronous call. The callback and asyncState are passed
        /// through unchanged, and the caller must finish with EndAddInstall.
        /// </summary>
        public System.IAsyncResult BeginAddInstall(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddInstall", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        public string EndAddInstall(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Gives back the same string the synchronous AddInstall would return, after any error
            // from the call has been rethrown by EndInvoke.
            return ((string)(results[0]));
        }
        
        public void AddInstallAsync(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion) {
            // Forwards all ten arguments unchanged plus a null user state to the overload that
            // takes a userState.
            this.AddInstallAsync(eSoftwareVersion, osVersion, computerName, computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion, null);
        }
    }
}

#pragma warning restore 1591
