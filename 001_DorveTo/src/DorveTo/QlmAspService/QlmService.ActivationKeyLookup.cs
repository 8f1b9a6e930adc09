/*
 * Client-side proxy calls to a remote SOAP licensing service, covering banned email providers,
 * activation keys looked up from an order, user data or a legacy key, and product version checks.
 * Each operation comes in up to four forms that share one path: a blocking call through Invoke, a
 * Begin/End pair over BeginInvoke and EndInvoke, and an event-based Async overload that goes
 * through InvokeAsync. The event form lazily caches one SendOrPostCallback per operation, and that
 * callback hands the outcome to a per-operation handler field. All calls share the header member
 * named QlmSoapHeaderValue and the base class's endpoint settings.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completes a call started with BeginInvoke for GetBannedEmailProviders; EndInvoke
        /// rethrows any fault or transport error from that call.
        /// </summary>
        public string EndGetBannedEmailProviders(System.IAsyncResult asyncResult, out string[] bannedEmailProviders) {
            object[] results = this.EndInvoke(asyncResult);
            // The response array holds the return value at index 0 and the out parameter at index
            // 1, so the indexes must match the service's response order.
            bannedEmailProviders = ((string[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, which then comes back unchanged in the completion event args.
        /// </summary>
        public void GetBannedEmailProvidersAsync(string[] bannedEmailProviders) {
            this.GetBannedEmailProvidersAsync(bannedEmailProviders, null);
        }
        
        /// <summary>
        /// Starts the call without blocking; the outcome arrives later through
        /// OnGetBannedEmailProvidersOperationCompleted rather than as a return value.
        /// </summary>
        public void GetBannedEmailProvidersAsync(string[] bannedEmailProviders, object userState) {
            // The delegate is built only on the first async call and then reused by every later
            // call on this instance.
            if ((this.getBannedEmailProvidersOperationCompleted == null)) {
                this.getBannedEmailProvidersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBannedEmailProvidersOperationCompleted);
            }
            // The operation name given to InvokeAsync must match a method of this proxy, because
            // the SOAP message layout is taken from that method's attributes.
            this.InvokeAsync("GetBannedEmailProviders", new object[] {
                        bannedEmailProviders}, this.getBannedEmailProvidersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, whether it succeeded, failed or was cancelled; failures
        /// appear in Error instead of being thrown.
        /// </summary>
        private void OnGetBannedEmailProvidersOperationCompleted(object arg) {
            // If no handler is attached, the outcome is dropped with no exception or log.
            if ((this.getBannedEmailProvidersCompletedHandler != null)) {
                // The base class always passes InvokeCompletedEventArgs here, which is why the
                // unchecked cast is used.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBannedEmailProvidersCompletedHandler(this, new GetBannedEmailProvidersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Tells the protocol to serialize the member named QlmSoapHeaderValue as a SOAP header on
        /// the request, and to send the request as a wrapped document/literal message whose return
        /// element is named response.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/GetActivationKeyFromOrder", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string GetActivationKeyFromOrder(string eOrder) {
            // Invoke blocks until the reply arrives and throws on a SOAP fault. The single
            // argument goes into the wrapped request element.
            object[] results = this.Invoke("GetActivationKeyFromOrder", new object[] {
                        eOrder});
            // The return element is the first and only result here, so it sits at index 0. A
            // missing or nil element yields null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns at once; the caller must later pass the returned IAsyncResult to
        /// EndGetActivationKeyFromOrder to get the key or the error.
        /// </summary>
        public System.IAsyncResult BeginGetActivationKeyFromOrder(string eOrder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivationKeyFromOrder", new object[] {
                        eOrder}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call from BeginGetActivationKeyFromOrder finishes if it has not yet,
        /// then returns the string at index 0.
        /// </summary>
        public string EndGetActivationKeyFromOrder(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that uses null as the userState.
        /// </summary>
        public void GetActivationKeyFromOrderAsync(string eOrder) {
            this.GetActivationKeyFromOrderAsync(eOrder, null);
        }
        
        /// <summary>
        /// Same lazy-callback and InvokeAsync pattern as the other Async overloads, and completion
        /// goes to OnGetActivationKeyFromOrderOperationCompleted.
        /// </summary>
        public void GetActivationKeyFromOrderAsync(string eOrder, object userState) {
            if ((this.getActivationKeyFromOrderOperationCompleted == null)) {
                this.getActivationKeyFromOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationKeyFromOrderOperationCompleted);
            }
            this.InvokeAsync("GetActivationKeyFromOrder", new object[] {
                        eOrder}, this.getActivationKeyFromOrderOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the raw results, error, cancel flag and userState in the typed event args and
        /// raises activationKeyFromOrderHandler when one is set.
        /// </summary>
        private void OnGetActivationKeyFromOrderOperationCompleted(object arg) {
            if ((this.activationKeyFromOrderHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activationKeyFromOrderHandler(this, new GetActivationKeyFromOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same header, wrapped literal style and response element name as
        /// GetActivationKeyFromOrder; only the action and operation name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/GetActivationKeyFromUserData", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string GetActivationKeyFromUserData(string eUserData) {
            // Sends the single user-data string and blocks for the reply; SOAP faults surface as
            // exceptions.
            object[] results = this.Invoke("GetActivationKeyFromUserData", new object[] {
                        eUserData});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The Begin/End pair for this operation; EndGetActivationKeyFromUserData reads the key
        /// from index 0 of EndInvoke's results.
        /// </summary>
        public System.IAsyncResult BeginGetActivationKeyFromUserData(string eUserData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivationKeyFromUserData", new object[] {
                        eUserData}, callback, asyncState);
        }
        
        public string EndGetActivationKeyFromUserData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetActivationKeyFromUserDataAsync(string eUserData) {
            this.GetActivationKeyFromUserDataAsync(eUserData, null);
        }
        
        /// <summary>
        /// The cached completion delegate is specific to this operation, so callbacks from
        /// different operations do not get mixed up.
        /// </summary>
        public void GetActivationKeyFromUserDataAsync(string eUserData, object userState) {
            if ((this.getActivationKeyFromUserDataOperationCompleted == null)) {
                this.getActivationKeyFromUserDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationKeyFromUserDataOperationCompleted);
            }
            this.InvokeAsync("GetActivationKeyFromUserData", new object[] {
                        eUserData}, this.getActivationKeyFromUserDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises activationKeyFromUserDataHandler with typed args; when the handler is null,
        /// nothing happens.
        /// </summary>
        private void OnGetActivationKeyFromUserDataOperationCompleted(object arg) {
            if ((this.activationKeyFromUserDataHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activationKeyFromUserDataHandler(this, new GetActivationKeyFromUserDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Third key-lookup operation, with the same header and message shape as the other two; the
        /// reply element is again named response.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/GetActivationKeyFromLegacyKey", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string GetActivationKeyFromLegacyKey(string eLegacyKey) {
            // Blocking call with the legacy key as the only wrapped parameter.
            object[] results = this.Invoke("GetActivationKeyFromLegacyKey", new object[] {
                        eLegacyKey});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the legacy-key lookup without blocking; finish it with
        /// EndGetActivationKeyFromLegacyKey.
        /// </summary>
        public System.IAsyncResult BeginGetActivationKeyFromLegacyKey(string eLegacyKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivationKeyFromLegacyKey", new object[] {
                        eLegacyKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Any fault recorded during the asynchronous call is rethrown here by EndInvoke rather
        /// than returned.
        /// </summary>
        public string EndGetActivationKeyFromLegacyKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetActivationKeyFromLegacyKeyAsync(string eLegacyKey) {
            this.GetActivationKeyFromLegacyKeyAsync(eLegacyKey, null);
        }
        
        /// <summary>
        /// Event-based form; the result reaches activationKeyFromLegacyKeyHandler through
        /// OnGetActivationKeyFromLegacyKeyOperationCompleted.
        /// </summary>
        public void GetActivationKeyFromLegacyKeyAsync(string eLegacyKey, object userState) {
            if ((this.getActivationKeyFromLegacyKeyOperationCompleted == null)) {
                this.getActivationKeyFromLegacyKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationKeyFromLegacyKeyOperationCompleted);
            }
            this.InvokeAsync("GetActivationKeyFromLegacyKey", new object[] {
                        eLegacyKey}, this.getActivationKeyFromLegacyKeyOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the base class's untyped completion args into
        /// GetActivationKeyFromLegacyKeyCompletedEventArgs before raising the handler.
        /// </summary>
        private void OnGetActivationKeyFromLegacyKeyOperationCompleted(object arg) {
            if ((this.activationKeyFromLegacyKeyHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activationKeyFromLegacyKeyHandler(this, new GetActivationKeyFromLegacyKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the key lookups, this operation's return element is named result, so the
        /// XmlElementAttribute must say result or the reply would not map to the return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/GetLatestEligibleVersion", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetLatestEligibleVersion(string activationKey, string computerKey, int productID, int majorVersion, int minorVersion) {
            // The five values are serialized by position against this method's parameters, so the
            // array order has to match the parameter list exactly. For example, product 3 with
            // version 2.1 is passed as (key, computer key, 3, 2, 1).
            object[] results = this.Invoke("GetLatestEligibleVersion", new object[] {
                        activationKey,
                        computerKey,
                        productID,
                        majorVersion,
                        minorVersion});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The argument array must stay in the same order as in the blocking form above.
        /// </summary>
        public System.IAsyncResult BeginGetLatestEligibleVersion(string activationKey, string computerKey, int productID, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLatestEligibleVersion", new object[] {
                        activationKey,
                        computerKey,
                        productID,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string from index 0 of the finished call, or rethrows the error that ended
        /// it.
        /// </summary>
        public string EndGetLatestEligibleVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetLatestEligibleVersionAsync(string activationKey, string computerKey, int productID, int majorVersion, int minorVersion) {
            this.GetLatestEligibleVersionAsync(activationKey, computerKey, productID, majorVersion, minorVersion, null);
        }
        
        /// <summary>
        /// The completion callback is created once and reused, and the five arguments are passed in
        /// the same positional order as the blocking call.
        /// </summary>
        public void GetLatestEligibleVersionAsync(string activationKey, string computerKey, int productID, int majorVersion, int minorVersion, object userState) {
            if ((this.getLatestEligibleVersionOperationCompleted == null)) {
                this.getLatestEligibleVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestEligibleVersionOperationCompleted);
            }
            this.InvokeAsync("GetLatestEligibleVersion", new object[] {
                        activationKey,
                        computerKey,
                        productID,
                        majorVersion,
                        minorVersion}, this.getLatestEligibleVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getLatestEligibleVersionCompletedHandler when it is set; otherwise the outcome is
        /// dropped.
        /// </summary>
        private void OnGetLatestEligibleVersionOperationCompleted(object arg) {
            if ((this.getLatestEligibleVersionCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLatestEligibleVersionCompletedHandler(this, new GetLatestEligibleVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Shares the header and the result element name with GetLatestEligibleVersion but takes no
        /// activation or computer key.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/GetLatestVersion", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetLatestVersion(int productID, int majorVersion, int minorVersion) {
            // Sends product ID, major and minor version in that order; reordering them would swap
            // the values on the wire.
            object[] results = this.Invoke("GetLatestVersion", new object[] {
                        productID,
                        majorVersion,
                        minorVersion});
            // The only result is the string at index 0, which is null if the reply holds no value.
            return ((string)(results[0]));
        }
    }
}
