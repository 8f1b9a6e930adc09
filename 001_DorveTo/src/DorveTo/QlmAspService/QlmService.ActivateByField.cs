/*
 * Client-side SOAP proxy calls for four remote license operations: reactivating a license,
 * activating a key by a field value, activating a key by email, and requesting an authorization
 * code for activation. Each operation has a blocking call and a Begin/End pair, and the first
 * three also have an event-based Async form. Every call sends the QlmSoapHeaderValue member as a
 * SOAP header, packs its arguments into an object array in signature order, and returns the first
 * result cast to string. The name handed to the protocol layer comes from methodNameResolver with
 * a fixed integer, and all forms of one operation share that integer.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The SoapHeader attribute sends the QlmSoapHeaderValue member as a header on this
        /// request. The document/literal wrapped binding turns each argument into a child element
        /// of one request element, in parameter order, and reads the reply from an element named
        /// "response".
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/ReactivateLicenseEx2", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ReactivateLicenseEx2(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string clientVersion) {
            // Invoke looks up the SOAP metadata of the proxy method whose name matches its first
            // argument. The resolved name must therefore belong to a method whose parameters match
            // this array in count and order. Swapping two array entries would send their values
            // under each other's element names.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351279), new object[] {
                        eActivationKey,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        clientVersion});
            // The wrapped reply holds a single value, so results has one entry. A SOAP fault makes
            // Invoke throw before this line is reached.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. callback runs when the reply arrives, and the
        /// returned IAsyncResult must be passed to EndReactivateLicenseEx2 to get the string or the
        /// exception.
        /// </summary>
        public System.IAsyncResult BeginReactivateLicenseEx2(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string clientVersion, System.AsyncCallback callback, object asyncState) {
            // Uses the same integer as the blocking call, so both routes target the same operation
            // and metadata.
            return this.BeginInvoke(methodNameResolver.Invoke(107351279), new object[] {
                        eActivationKey,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        clientVersion}, callback, asyncState);
        }
        
        public string EndReactivateLicenseEx2(System.IAsyncResult asyncResult) {
            // Waits if the request has not finished yet. Any error raised during the call is
            // rethrown here rather than in BeginReactivateLicenseEx2.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so completion handlers cannot tell
        /// concurrent calls from this overload apart.
        /// </summary>
        public void ReactivateLicenseEx2Async(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string clientVersion) {
            this.ReactivateLicenseEx2Async(eActivationKey, pcid, computerName, productID, majorVersion, minorVersion, clientVersion, null);
        }
        
        public void ReactivateLicenseEx2Async(string eActivationKey, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string clientVersion, object userState) {
            // The delegate is built on the first event-based call and cached in a field. Later
            // calls reuse it, so only one delegate instance exists per proxy for this operation.
            if ((this.reactivateLicenseEx2Callback == null)) {
                this.reactivateLicenseEx2Callback = new System.Threading.SendOrPostCallback(this.OnReactivateLicenseEx2Completed);
            }
            // InvokeAsync returns at once. On completion it posts the outcome through the cached
            // callback, which leads to OnReactivateLicenseEx2Completed.
            this.InvokeAsync(methodNameResolver.Invoke(107351279), new object[] {
                        eActivationKey,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        clientVersion}, this.reactivateLicenseEx2Callback, userState);
        }
        
        /// <summary>
        /// If no handler is subscribed, the reply and any error are dropped silently. Otherwise
        /// Results, Error, Cancelled and UserState are copied into the typed event args, so a
        /// handler should check Error and Cancelled before reading the result.
        /// </summary>
        private void OnReactivateLicenseEx2Completed(object arg) {
            if ((this.reactivateLicenseEx2CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.reactivateLicenseEx2CompletedHandler(this, new ReactivateLicenseEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header, binding and response element as the other operations, with its own
        /// SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/ActivateKeyByField", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyByField(string eFieldName, string fieldValue, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType) {
            // Twelve values go out in signature order: the four integers sit in the middle at
            // productID, majorVersion and minorVersion, with computerType last. Inserting a
            // parameter means updating this array, the Begin array and the Async array together.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351218), new object[] {
                        eFieldName,
                        fieldValue,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType});
            // Returns the server's reply text unchanged. Any parsing of the reply is left to the
            // caller.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form must list the same twelve values in the same order as
        /// ActivateKeyByField, because both resolve to the same method metadata.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyByField(string eFieldName, string fieldValue, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107351218), new object[] {
                        eFieldName,
                        fieldValue,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType}, callback, asyncState);
        }
        
        public string EndActivateKeyByField(System.IAsyncResult asyncResult) {
            // Rethrows any failure of the remote call. Calling it twice with one IAsyncResult is
            // not supported by the protocol layer.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ActivateKeyByFieldAsync(string eFieldName, string fieldValue, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType) {
            // Forwards with a null userState.
            this.ActivateKeyByFieldAsync(eFieldName, fieldValue, email, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID, computerType, null);
        }
        
        public void ActivateKeyByFieldAsync(string eFieldName, string fieldValue, string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, object userState) {
            // Lazily creates and caches the completion delegate for this operation. It is a
            // separate field from the reactivation callback, so the two operations' events never
            // cross.
            if ((this.activateKeyByFieldCallback == null)) {
                this.activateKeyByFieldCallback = new System.Threading.SendOrPostCallback(this.OnActivateKeyByFieldCompleted);
            }
            // The userState given here comes back unchanged in the event args. This lets a handler
            // match a reply to its request when several activations are in flight.
            this.InvokeAsync(methodNameResolver.Invoke(107351218), new object[] {
                        eFieldName,
                        fieldValue,
                        email,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType}, this.activateKeyByFieldCallback, userState);
        }
        
        /// <summary>
        /// Raises the activate-by-field completion event only when a handler is attached. The cast
        /// relies on InvokeAsync always passing InvokeCompletedEventArgs.
        /// </summary>
        private void OnActivateKeyByFieldCompleted(object arg) {
            if ((this.activateKeyByFieldCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyByFieldCompletedHandler(this, new ActivateKeyByFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding metadata for the email-based activation. The reply is again read from the
        /// "response" element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/ActivateKeyByEmail", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyByEmail(string eEmail, string pcid, int productID, int majorVersion, int minorVersion) {
            // Sends five values: email, pcid, and three integers identifying product and version.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351193), new object[] {
                        eEmail,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion});
            // A null reply element would yield null here, since the cast does not throw on null.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginActivateKeyByEmail(string eEmail, string pcid, int productID, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            // Same integer and argument order as ActivateKeyByEmail.
            return this.BeginInvoke(methodNameResolver.Invoke(107351193), new object[] {
                        eEmail,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        public string EndActivateKeyByEmail(System.IAsyncResult asyncResult) {
            // Blocks until the email activation completes if it has not already.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ActivateKeyByEmailAsync(string eEmail, string pcid, int productID, int majorVersion, int minorVersion) {
            // Forwards with a null userState.
            this.ActivateKeyByEmailAsync(eEmail, pcid, productID, majorVersion, minorVersion, null);
        }
        
        public void ActivateKeyByEmailAsync(string eEmail, string pcid, int productID, int majorVersion, int minorVersion, object userState) {
            // Builds the cached completion delegate for email activation on first use.
            if ((this.activateKeyByEmailCallback == null)) {
                this.activateKeyByEmailCallback = new System.Threading.SendOrPostCallback(this.OnActivateKeyByEmailCompleted);
            }
            // Completion is reported through OnActivateKeyByEmailCompleted.
            this.InvokeAsync(methodNameResolver.Invoke(107351193), new object[] {
                        eEmail,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion}, this.activateKeyByEmailCallback, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in ActivateKeyByEmailCompletedEventArgs when a handler exists;
        /// otherwise the outcome is ignored.
        /// </summary>
        private void OnActivateKeyByEmailCompleted(object arg) {
            if ((this.activateKeyByEmailCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyByEmailCompletedHandler(this, new ActivateKeyByEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding metadata for requesting an authorization code. Its arguments add a mobile value
        /// after the email.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/RequestAuthorizationCodeForActivation", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string RequestAuthorizationCodeForActivation(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion) {
            // Six values are sent in signature order, with mobile second.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351168), new object[] {
                        eEmail,
                        mobile,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion});
            // The returned string is whatever the service placed in "response".
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginRequestAuthorizationCodeForActivation(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            // Uses the same integer and argument layout as the blocking request.
            return this.BeginInvoke(methodNameResolver.Invoke(107351168), new object[] {
                        eEmail,
                        mobile,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        public string EndRequestAuthorizationCodeForActivation(System.IAsyncResult asyncResult) {
            // Returns the reply for a request started by
            // BeginRequestAuthorizationCodeForActivation, or rethrows its error.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

    }
}
