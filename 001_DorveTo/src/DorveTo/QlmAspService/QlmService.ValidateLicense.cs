#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The argument array is positional, so its thirteen values must stay in the order the
        /// remote operation expects. userState is handed back unchanged in the completion event
        /// args, which lets callers tell overlapping calls apart.
        /// </summary>
        public void ValidateLicenseKeyExAsync(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, int productID, int majorVersion, int minorVersion, bool oaep, bool sign, object userState) {
            // The delegate is built only on the first call and cached, so later calls reuse the
            // same callback instead of allocating a new one.
            if ((this.validateLicenseKeyExOperationCompleted == null)) {
                this.validateLicenseKeyExOperationCompleted = new System.Threading.SendOrPostCallback(this.RaiseValidateLicenseKeyExCompleted);
            }
            // InvokeAsync returns at once; when the call ends, the cached callback receives the
            // outcome and RaiseValidateLicenseKeyExCompleted turns it into the public event.
            this.InvokeAsync("ValidateLicenseKeyEx", new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        email,
                        productID,
                        majorVersion,
                        minorVersion,
                        oaep,
                        sign}, this.validateLicenseKeyExOperationCompleted, userState);
        }
        
        /// <summary>
        /// With no subscriber the outcome is dropped silently. The cast holds because InvokeAsync
        /// always hands its callback an InvokeCompletedEventArgs carrying results, error,
        /// cancellation flag and user state.
        /// </summary>
        private void RaiseValidateLicenseKeyExCompleted(object arg) {
            if ((this.validateLicenseKeyExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateLicenseKeyExCompleted(this, new ValidateLicenseKeyExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Document/literal wrapped style: the request is one element named after the operation in
        /// the given namespace, holding one child per parameter. The return attribute below makes
        /// the reply's result element "response".
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetLicenseFile", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string GetLicenseFile(string activationKey, string computerKey, string computerID, int productID, int majorVersion, int minorVersion, bool oaep, bool sign) {
            // Invoke blocks until the reply arrives and throws if the service returns a fault or
            // the transport fails, so no result is read in those cases.
            object[] results = this.Invoke("GetLicenseFile", new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        productID,
                        majorVersion,
                        minorVersion,
                        oaep,
                        sign});
            // results holds the deserialized out values in order, and the single string return is
            // at index 0.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking; the returned IAsyncResult must later be passed
        /// to EndGetLicenseFile to get the string or see any error.
        /// </summary>
        public System.IAsyncResult BeginGetLicenseFile(string activationKey, string computerKey, string computerID, int productID, int majorVersion, int minorVersion, bool oaep, bool sign, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicenseFile", new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        productID,
                        majorVersion,
                        minorVersion,
                        oaep,
                        sign}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows any failure from it, so the
        /// cast below runs only on a completed reply.
        /// </summary>
        public string EndGetLicenseFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers cannot tell concurrent
        /// calls apart through UserState.
        /// </summary>
        public void GetLicenseFileAsync(string activationKey, string computerKey, string computerID, int productID, int majorVersion, int minorVersion, bool oaep, bool sign) {
            this.GetLicenseFileAsync(activationKey, computerKey, computerID, productID, majorVersion, minorVersion, oaep, sign, null);
        }
        
        /// <summary>
        /// Same lazy callback caching as ValidateLicenseKeyExAsync; the eight arguments must match
        /// the order used by GetLicenseFile.
        /// </summary>
        public void GetLicenseFileAsync(string activationKey, string computerKey, string computerID, int productID, int majorVersion, int minorVersion, bool oaep, bool sign, object userState) {
            if ((this.getLicenseFileOperationCompleted == null)) {
                this.getLicenseFileOperationCompleted = new System.Threading.SendOrPostCallback(this.RaiseGetLicenseFileCompleted);
            }
            this.InvokeAsync("GetLicenseFile", new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        productID,
                        majorVersion,
                        minorVersion,
                        oaep,
                        sign}, this.getLicenseFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in GetLicenseFileCompletedEventArgs so a handler can read the returned
        /// string, the error or the cancellation flag.
        /// </summary>
        private void RaiseGetLicenseFileCompleted(object arg) {
            if ((this.getLicenseFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLicenseFileCompleted(this, new GetLicenseFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Of the operations here, only this one carries a SOAP header, taken from the
        /// QlmSoapHeaderValue member at call time, so that member must be set before calling.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/ValidateLicenseHttp", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ValidateLicenseHttp() {
            // No arguments and no return value: the empty array sends an empty wrapper element,
            // and the results are ignored.
            this.Invoke("ValidateLicenseHttp", new object[0]);
        }
        
        /// <summary>
        /// The header rule from ValidateLicenseHttp applies here too, since BeginInvoke looks up
        /// the same method attributes by operation name.
        /// </summary>
        public System.IAsyncResult BeginValidateLicenseHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateLicenseHttp", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Only waits for completion and rethrows any error; there is nothing to return.
        /// </summary>
        public void EndValidateLicenseHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void ValidateLicenseHttpAsync() {
            this.ValidateLicenseHttpAsync(null);
        }
        
        /// <summary>
        /// userState travels to the completion event untouched; the callback is created once and
        /// cached like the other Async methods.
        /// </summary>
        public void ValidateLicenseHttpAsync(object userState) {
            if ((this.validateLicenseHttpOperationCompleted == null)) {
                this.validateLicenseHttpOperationCompleted = new System.Threading.SendOrPostCallback(this.RaiseValidateLicenseHttpCompleted);
            }
            this.InvokeAsync("ValidateLicenseHttp", new object[0], this.validateLicenseHttpOperationCompleted, userState);
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs because the operation returns nothing, so handlers
        /// only see error, cancellation and user state.
        /// </summary>
        private void RaiseValidateLicenseHttpCompleted(object arg) {
            if ((this.validateLicenseHttpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateLicenseHttpCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wrapped document/literal binding as the others, but with no SOAP header attribute,
        /// so no header value is sent with this request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/ValidateLicense", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ValidateLicense() {
            // Blocks until the service answers; a fault surfaces as an exception from Invoke.
            this.Invoke("ValidateLicense", new object[0]);
        }
        
        public System.IAsyncResult BeginValidateLicense(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateLicense", new object[0], callback, asyncState);
        }
        
        public void EndValidateLicense(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void ValidateLicenseAsync() {
            this.ValidateLicenseAsync(null);
        }
        
        /// <summary>
        /// Lazily caches the completion callback on first use, then starts the call without
        /// blocking.
        /// </summary>
        public void ValidateLicenseAsync(object userState) {
            if ((this.validateLicenseOperationCompleted == null)) {
                this.validateLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.RaiseValidateLicenseCompleted);
            }
            this.InvokeAsync("ValidateLicense", new object[0], this.validateLicenseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires only when a handler is attached; otherwise the outcome, including any error, is
        /// discarded.
        /// </summary>
        private void RaiseValidateLicenseCompleted(object arg) {
            if ((this.validateLicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateLicenseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// A parameterless, void operation; like ValidateLicense it sends no header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetLicenseFileHttp", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetLicenseFileHttp() {
            this.Invoke("GetLicenseFileHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginGetLicenseFileHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicenseFileHttp", new object[0], callback, asyncState);
        }
        
        public void EndGetLicenseFileHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void GetLicenseFileHttpAsync() {
            this.GetLicenseFileHttpAsync(null);
        }
        
        /// <summary>
        /// Follows the same cache-then-InvokeAsync order: the callback field must be set before
        /// InvokeAsync is called, since it is passed in.
        /// </summary>
        public void GetLicenseFileHttpAsync(object userState) {
            if ((this.getLicenseFileHttpOperationCompleted == null)) {
                this.getLicenseFileHttpOperationCompleted = new System.Threading.SendOrPostCallback(this.RaiseGetLicenseFileHttpCompleted);
            }
            this.InvokeAsync("GetLicenseFileHttp", new object[0], this.getLicenseFileHttpOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the event with AsyncCompletedEventArgs because there is no result to expose.
        /// </summary>
        private void RaiseGetLicenseFileHttpCompleted(object arg) {
            if ((this.getLicenseFileHttpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLicenseFileHttpCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// ActivateKey takes no arguments and returns nothing through this proxy.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/ActivateKey", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ActivateKey() {
            this.Invoke("ActivateKey", new object[0]);
        }
        
        public System.IAsyncResult BeginActivateKey(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateKey", new object[0], callback, asyncState);
        }
        
        public void EndActivateKey(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void ActivateKeyAsync() {
            this.ActivateKeyAsync(null);
        }
        
        /// <summary>
        /// The callback cached here is bound to RaiseRenewSubscriptionCompleted, so completion of
        /// this call is handled by that method rather than by one named after ActivateKey.
        /// </summary>
        public void ActivateKeyAsync(object userState) {
            if ((this.activateKeyOperationCompleted == null)) {
                this.activateKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.RaiseRenewSubscriptionCompleted);
            }
            // Starts the call without blocking; userState comes back through whatever args that
            // completion method builds.
            this.InvokeAsync("ActivateKey", new object[0], this.activateKeyOperationCompleted, userState);
        }
    }
}

#pragma warning restore 1591
