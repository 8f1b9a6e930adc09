#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Returns at once, and the outcome arrives later through OnActivateKeyForUserEx3Completed.
        /// The userState value comes back unchanged in the completed args, so a caller running
        /// several calls at once can tell the replies apart.
        /// </summary>
        public void ActivateKeyForUserEx3Async(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion, object userState) {
            // The delegate is built on first use and kept in the field, so later calls reuse one
            // callback instead of allocating a new delegate each time.
            if ((this.activateKeyForUserEx3Callback == null)) {
                this.activateKeyForUserEx3Callback = new System.Threading.SendOrPostCallback(this.OnActivateKeyForUserEx3Completed);
            }
            // InvokeAsync finds the web method by this name, so the string must match the
            // attributed synchronous method's name. The array items are matched to its parameters
            // by position and must stay in signature order.
            this.InvokeAsync("ActivateKeyForUserEx3", new object[] {
                        eActivationKey,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        privacyConsent,
                        clientVersion}, this.activateKeyForUserEx3Callback, userState);
        }
        
        /// <summary>
        /// Receives an InvokeCompletedEventArgs when the request ends; if no handler is set, the
        /// result and any error are dropped without notice.
        /// </summary>
        private void OnActivateKeyForUserEx3Completed(object arg) {
            if ((this.activateKeyForUserEx3Handler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages results, error, cancel flag and user state into the
                // operation-specific args type the handler expects.
                this.activateKeyForUserEx3Handler(this, new ActivateKeyForUserEx3CompletedArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The header attribute makes the proxy send the current value of the QlmSoapHeaderValue
        /// member with the request. Wrapped literal style puts each parameter in a child element
        /// named after it.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/ActivateKeyForUserEx4", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyForUserEx4(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion, bool incrementActivationCount) {
            // Blocks until the server replies; a SOAP fault or transport failure surfaces as an
            // exception from Invoke rather than as a return value.
            object[] results = this.Invoke("ActivateKeyForUserEx4", new object[] {
                        eActivationKey,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        privacyConsent,
                        clientVersion,
                        incrementActivationCount});
            // The return value is the first element of the results array, so the cast reads the
            // response element; out parameters would follow it, and this method has none.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same call without blocking; the returned IAsyncResult must later go to
        /// EndActivateKeyForUserEx4 to get the response or the exception.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyForUserEx4(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion, bool incrementActivationCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateKeyForUserEx4", new object[] {
                        eActivationKey,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        privacyConsent,
                        clientVersion,
                        incrementActivationCount}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits if the call is still running, and any error from the request is raised here.
        /// </summary>
        public string EndActivateKeyForUserEx4(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes null as user state, so the completed args will carry null.
        /// </summary>
        public void ActivateKeyForUserEx4Async(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion, bool incrementActivationCount) {
            this.ActivateKeyForUserEx4Async(eActivationKey, email, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID, computerType, privacyConsent, clientVersion, incrementActivationCount, null);
        }
        
        /// <summary>
        /// Uses its own callback and handler fields, separate from the Ex3 ones, so completions of
        /// the two operations reach different handlers.
        /// </summary>
        public void ActivateKeyForUserEx4Async(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion, bool incrementActivationCount, object userState) {
            if ((this.activateKeyForUserEx4Callback == null)) {
                this.activateKeyForUserEx4Callback = new System.Threading.SendOrPostCallback(this.OnActivateKeyForUserEx4Completed);
            }
            // incrementActivationCount goes last, matching its position in the
            // ActivateKeyForUserEx4 signature.
            this.InvokeAsync("ActivateKeyForUserEx4", new object[] {
                        eActivationKey,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        privacyConsent,
                        clientVersion,
                        incrementActivationCount}, this.activateKeyForUserEx4Callback, userState);
        }
        
        /// <summary>
        /// The handler field is read only when the call completes, so a handler assigned after the
        /// request starts still receives this result.
        /// </summary>
        private void OnActivateKeyForUserEx4Completed(object arg) {
            if ((this.activateKeyForUserEx4Handler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyForUserEx4Handler(this, new ActivateKeyForUserEx4CompletedArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the activation calls, this operation sends only the key, pcid and product version
        /// numbers.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/ReactivateLicense", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ReactivateLicense(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion) {
            // Five items, in the same order as the ReactivateLicense parameters.
            object[] results = this.Invoke("ReactivateLicense", new object[] {
                        eActivationKey,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion});
            // The response element comes back as the first result.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The callback runs when the call finishes; asyncState is returned on the IAsyncResult for
        /// the caller's use.
        /// </summary>
        public System.IAsyncResult BeginReactivateLicense(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReactivateLicense", new object[] {
                        eActivationKey,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginReactivateLicense; it waits if needed and
        /// rethrows any failure.
        /// </summary>
        public string EndReactivateLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes null as user state.
        /// </summary>
        public void ReactivateLicenseAsync(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion) {
            this.ReactivateLicenseAsync(eActivationKey, pcid, productID, majorVersion, minorVersion, null);
        }
        
        /// <summary>
        /// Same lazy callback pattern, kept in the reactivateLicenseCallback field.
        /// </summary>
        public void ReactivateLicenseAsync(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion, object userState) {
            if ((this.reactivateLicenseCallback == null)) {
                this.reactivateLicenseCallback = new System.Threading.SendOrPostCallback(this.OnReactivateLicenseCompleted);
            }
            // The name must match ReactivateLicense so the proxy uses its header and namespace
            // attributes.
            this.InvokeAsync("ReactivateLicense", new object[] {
                        eActivationKey,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion}, this.reactivateLicenseCallback, userState);
        }
        
        /// <summary>
        /// Delivers the outcome only when reactivateLicenseHandler is set.
        /// </summary>
        private void OnReactivateLicenseCompleted(object arg) {
            if ((this.reactivateLicenseHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds ReactivateLicenseCompletedArgs from the generic completion data.
                this.reactivateLicenseHandler(this, new ReactivateLicenseCompletedArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and binding as ReactivateLicense, under its own SOAP action.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/ReactivateLicenseEx", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ReactivateLicenseEx(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion, string clientVersion) {
            // clientVersion is the sixth and last item, after minorVersion, as in the signature.
            object[] results = this.Invoke("ReactivateLicenseEx", new object[] {
                        eActivationKey,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion,
                        clientVersion});
            // The response string is the first result.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts ReactivateLicenseEx without blocking; pair it with EndReactivateLicenseEx.
        /// </summary>
        public System.IAsyncResult BeginReactivateLicenseEx(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion, string clientVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReactivateLicenseEx", new object[] {
                        eActivationKey,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion,
                        clientVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion and rethrows any failure from the call.
        /// </summary>
        public string EndReactivateLicenseEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes null as user state.
        /// </summary>
        public void ReactivateLicenseExAsync(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion, string clientVersion) {
            this.ReactivateLicenseExAsync(eActivationKey, pcid, productID, majorVersion, minorVersion, clientVersion, null);
        }
        
        /// <summary>
        /// Has its own callback and handler fields, so its results never reach the
        /// ReactivateLicense handler.
        /// </summary>
        public void ReactivateLicenseExAsync(string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion, string clientVersion, object userState) {
            if ((this.reactivateLicenseExCallback == null)) {
                this.reactivateLicenseExCallback = new System.Threading.SendOrPostCallback(this.OnReactivateLicenseExCompleted);
            }
            this.InvokeAsync("ReactivateLicenseEx", new object[] {
                        eActivationKey,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion,
                        clientVersion}, this.reactivateLicenseExCallback, userState);
        }
        
        /// <summary>
        /// Drops the completion when reactivateLicenseExHandler is null.
        /// </summary>
        private void OnReactivateLicenseExCompleted(object arg) {
            if ((this.reactivateLicenseExHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds ReactivateLicenseExCompletedArgs and raises it with this proxy as sender.
                this.reactivateLicenseExHandler(this, new ReactivateLicenseExCompletedArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
