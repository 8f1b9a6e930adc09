/*
 * Exposes operations of a remote SOAP web service as ordinary methods, each offered in up to three
 * calling styles that all end in the base protocol class. The synchronous form calls Invoke and
 * blocks until the response arrives; the Begin/End pair splits one call across BeginInvoke and
 * EndInvoke; the Async form calls InvokeAsync and later reports through a completion method. Those
 * completion methods raise handler fields that callers subscribe to. A callback field is created
 * once and reused, and each call keeps its own state through the userState it passes.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the UpdatePrivacyConsent operation and returns at once; the outcome arrives later
        /// through OnUpdatePrivacyConsentCompleted, not as a return value.
        /// </summary>
        public void UpdatePrivacyConsentAsync(string eCustomerEmail, bool consent, object userState) {
            // The callback delegate is created on first use and cached, so repeated calls reuse
            // one instance instead of allocating a new one each time.
            if ((this.updatePrivacyConsentCompleted == null)) {
                this.updatePrivacyConsentCompleted = new System.Threading.SendOrPostCallback(this.OnUpdatePrivacyConsentCompleted);
            }
            // Invoke and InvokeAsync find the target by this operation name, so it must match a
            // client method carrying a SoapDocumentMethod attribute. The array values must follow
            // that method's parameter order, here email first and consent second.
            this.InvokeAsync("UpdatePrivacyConsent", new object[] {
                        eCustomerEmail,
                        consent}, this.updatePrivacyConsentCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync completes and receives the InvokeCompletedEventArgs that
        /// InvokeAsync produced, passed in as object.
        /// </summary>
        private void OnUpdatePrivacyConsentCompleted(object arg) {
            // With no handler subscribed the completion is dropped, and any server error or
            // cancellation with it.
            if ((this.updatePrivacyConsentCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw Results array, Error, Cancelled flag and UserState in the
                // operation's typed event args before raising the handler.
                this.updatePrivacyConsentCompletedHandler(this, new UpdatePrivacyConsentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The SoapHeader attribute makes the member named QlmSoapHeaderValue go out as a SOAP
        /// header on this request. It must be set before the call for the header to carry data.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/UpdatePrivacyConsentHttp", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdatePrivacyConsentHttp() {
            // The operation has no parameters, so an empty array is sent. The response carries no
            // value and the results are discarded.
            this.Invoke("UpdatePrivacyConsentHttp", new object[0]);
        }
        
        /// <summary>
        /// Returns at once; the caller must later pass the returned IAsyncResult to
        /// EndUpdatePrivacyConsentHttp to finish the call.
        /// </summary>
        public System.IAsyncResult BeginUpdatePrivacyConsentHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdatePrivacyConsentHttp", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke blocks until the call finishes and rethrows any fault from it. That is the
        /// only point where the Begin/End style surfaces errors.
        /// </summary>
        public void EndUpdatePrivacyConsentHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        public void UpdatePrivacyConsentHttpAsync() {
            this.UpdatePrivacyConsentHttpAsync(null);
        }
        
        /// <summary>
        /// userState lets a caller tell apart several overlapping calls when the shared completion
        /// handler fires.
        /// </summary>
        public void UpdatePrivacyConsentHttpAsync(object userState) {
            // Uses its own cached callback, separate from the one for UpdatePrivacyConsent, so the
            // two operations' completions never cross.
            if ((this.updatePrivacyConsentHttpCompleted == null)) {
                this.updatePrivacyConsentHttpCompleted = new System.Threading.SendOrPostCallback(this.OnUpdatePrivacyConsentHttpCompleted);
            }
            this.InvokeAsync("UpdatePrivacyConsentHttp", new object[0], this.updatePrivacyConsentHttpCompleted, userState);
        }
        
        /// <summary>
        /// Same dispatch as OnUpdatePrivacyConsentCompleted, but for the parameterless operation.
        /// </summary>
        private void OnUpdatePrivacyConsentHttpCompleted(object arg) {
            if ((this.updatePrivacyConsentHttpCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is returned, so plain AsyncCompletedEventArgs is enough and
                // invokeArgs.Results is ignored.
                this.updatePrivacyConsentHttpCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The return attribute maps the wrapped response's "response" element to this method's
        /// string result.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/UpgradeLicenseEx", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string UpgradeLicenseEx(string eActivationKey, int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, System.DateTime dtExpiry, int expiryDuration, string comment) {
            // The nine arguments are packed in parameter order, so reordering the method's
            // parameters without reordering this array would send values under the wrong elements.
            // The features array and dtExpiry are XML-serialized as parts of the request.
            object[] results = this.Invoke("UpgradeLicenseEx", new object[] {
                        eActivationKey,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        features,
                        dtExpiry,
                        expiryDuration,
                        comment});
            // The single output value is the first element of the results array; the cast fails if
            // the deserialized value is not a string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Builds the same argument array as UpgradeLicenseEx; callback and asyncState go to
        /// BeginInvoke, not to the server.
        /// </summary>
        public System.IAsyncResult BeginUpgradeLicenseEx(string eActivationKey, int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, System.DateTime dtExpiry, int expiryDuration, string comment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpgradeLicenseEx", new object[] {
                        eActivationKey,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        features,
                        dtExpiry,
                        expiryDuration,
                        comment}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a BeginUpgradeLicenseEx call and pulls the string result out of slot 0, as the
        /// synchronous form does.
        /// </summary>
        public string EndUpgradeLicenseEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Overload without userState; it passes null, so handlers see a null UserState.
        /// </summary>
        public void UpgradeLicenseExAsync(string eActivationKey, int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, System.DateTime dtExpiry, int expiryDuration, string comment) {
            this.UpgradeLicenseExAsync(eActivationKey, productID, majorVersion, minorVersion, qlmVersion, features, dtExpiry, expiryDuration, comment, null);
        }
        
        /// <summary>
        /// Event-based form: the string result reaches subscribers through
        /// UpgradeLicenseExCompletedEventArgs, built from the raw results array.
        /// </summary>
        public void UpgradeLicenseExAsync(string eActivationKey, int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, System.DateTime dtExpiry, int expiryDuration, string comment, object userState) {
            if ((this.upgradeLicenseExCompleted == null)) {
                this.upgradeLicenseExCompleted = new System.Threading.SendOrPostCallback(this.OnUpgradeLicenseExCompleted);
            }
            // Argument order here must match the synchronous method exactly, because InvokeAsync
            // maps the array to that method's parameters.
            this.InvokeAsync("UpgradeLicenseEx", new object[] {
                        eActivationKey,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        features,
                        dtExpiry,
                        expiryDuration,
                        comment}, this.upgradeLicenseExCompleted, userState);
        }
        
        /// <summary>
        /// Raises the upgrade handler only when one is subscribed; otherwise the result and any
        /// error are dropped.
        /// </summary>
        private void OnUpgradeLicenseExCompleted(object arg) {
            if ((this.upgradeLicenseExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.upgradeLicenseExCompletedHandler(this, new UpgradeLicenseExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends the same SOAP header member as the other operations in this class.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/ActivateKeyEx", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyEx(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID) {
            // Sends pcid and computerName alongside the key. As with the other calls, the order of
            // the array values is what ties them to request elements.
            object[] results = this.Invoke("ActivateKeyEx", new object[] {
                        eActivationKey,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID});
            // The reply comes back as one string in slot 0; any structure inside it is left to the
            // caller to interpret.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of ActivateKeyEx; EndActivateKeyEx must be called with the returned
        /// IAsyncResult to get the string and see any fault.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyEx(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateKeyEx", new object[] {
                        eActivationKey,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the activation call started by BeginActivateKeyEx completes, then returns
        /// its single string result.
        /// </summary>
        public string EndActivateKeyEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ActivateKeyExAsync(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID) {
            this.ActivateKeyExAsync(eActivationKey, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID, null);
        }
        
        /// <summary>
        /// Starts ActivateKeyEx without blocking, using the lazily created activateKeyExCompleted
        /// callback; each call's userState travels through to the completion event.
        /// </summary>
        public void ActivateKeyExAsync(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, object userState) {
            if ((this.activateKeyExCompleted == null)) {
                this.activateKeyExCompleted = new System.Threading.SendOrPostCallback(this.OnActivateKeyExCompleted);
            }
            this.InvokeAsync("ActivateKeyEx", new object[] {
                        eActivationKey,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID}, this.activateKeyExCompleted, userState);
        }
        
        /// <summary>
        /// Converts the raw completion into ActivateKeyExCompletedEventArgs, keeping Results so
        /// subscribers can read the returned string.
        /// </summary>
        private void OnActivateKeyExCompleted(object arg) {
            if ((this.activateKeyExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyExCompletedHandler(this, new ActivateKeyExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The same header and wrapped literal binding as ActivateKeyEx. This operation also sends
        /// an email value, placed second in the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/ActivateKeyForUser", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyForUser(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID) {
            // Ten arguments with email in second position; shifting it elsewhere in the array
            // would send every following value under the wrong element.
            object[] results = this.Invoke("ActivateKeyForUser", new object[] {
                        eActivationKey,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin form of ActivateKeyForUser; callback and asyncState stay on the client and are not
        /// sent to the service.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyForUser(string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateKeyForUser", new object[] {
                        eActivationKey,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID}, callback, asyncState);
        }
    }
}
