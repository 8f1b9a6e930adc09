/*
 * SOAP client calls for license activation and key status, each offered as a blocking call, a
 * Begin/End pair and an event-based Async call. Every variant turns a fixed number into the SOAP
 * method name through methodNameResolver, and all variants of one operation pass the same number.
 * The framework looks up SOAP metadata, meaning the action, namespaces and the QlmSoapHeaderValue
 * header, on the class method with that name. Async variants create their completion delegate
 * once, cache it in a field and reuse it. The reply is always read as the string in the first
 * result slot.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Sends 12 values, with no activation-count flag, under a resolver number different from
        /// the Ex2 operation below. The array order must match the parameter order of the SOAP
        /// method the resolved name points to, because values are bound by position. Swapping two
        /// entries would send each value under the wrong element name.
        /// </summary>
        public void ActivateKeyByAuthorizationCodeExAsync(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion, object userState) {
            // The callback is created on the first call only and then reused, so each call does
            // not allocate a new delegate.
            if ((this.activateKeyByAuthorizationCodeExDelegate == null)) {
                this.activateKeyByAuthorizationCodeExDelegate = new System.Threading.SendOrPostCallback(this.OnActivateKeyByAuthorizationCodeExCompleted);
            }
            // InvokeAsync captures the caller's synchronization context, so the completion
            // callback runs on that context, for example a UI thread. userState is handed back
            // unchanged in the event args.
            this.InvokeAsync(methodNameResolver.Invoke(107351565), new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        email,
                        appVersion}, this.activateKeyByAuthorizationCodeExDelegate, userState);
        }

        /// <summary>
        /// Runs when an ActivateKeyByAuthorizationCodeEx call finishes and converts the framework's
        /// generic completion args into the typed event args.
        /// </summary>
        private void OnActivateKeyByAuthorizationCodeExCompleted(object arg) {
            // If no handler is attached, the result, including any error, is dropped without a
            // trace.
            if ((this.activateKeyByAuthorizationCodeExCompletedHandler != null)) {
                // The cast holds because InvokeAsync always passes InvokeCompletedEventArgs to its
                // callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyByAuthorizationCodeExCompletedHandler(this, new ActivateKeyByAuthorizationCodeExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The header attribute makes the framework read the QlmSoapHeaderValue member before each
        /// call and send its contents as a SOAP header. Whatever that member holds at call time
        /// goes out with the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/ActivateKeyByAuthorizationCodeEx2", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyByAuthorizationCodeEx2(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion, bool incrementActivationCount) {
            // The call blocks until the reply arrives. A SOAP fault or a transport failure
            // surfaces here as an exception rather than a return value.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351488), new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        email,
                        appVersion,
                        incrementActivationCount});
            // The wrapped response has a single element named response, so results holds one item.
            // A missing or nil element gives null, not an empty string.
            return ((string)(results[0]));
        }

        /// <summary>
        /// The Begin/End pair uses the same resolver number as the blocking call, so both reach the
        /// same operation with the same 13 positional arguments.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyByAuthorizationCodeEx2(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion, bool incrementActivationCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107351488), new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        email,
                        appVersion,
                        incrementActivationCount}, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. Any failure from the
        /// request is thrown here, not in Begin.
        /// </summary>
        public string EndActivateKeyByAuthorizationCodeEx2(System.IAsyncResult asyncResult) {
            // EndInvoke blocks if the call is still running.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Forwards with a null user state, which suits a caller that starts one call at a time and
        /// does not need to tell completions apart.
        /// </summary>
        public void ActivateKeyByAuthorizationCodeEx2Async(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion, bool incrementActivationCount) {
            this.ActivateKeyByAuthorizationCodeEx2Async(eAuthCode, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID, computerType, email, appVersion, incrementActivationCount, null);
        }

        /// <summary>
        /// Same flow as the blocking Ex2 call, but completion is reported through the cached
        /// callback instead of a return value.
        /// </summary>
        public void ActivateKeyByAuthorizationCodeEx2Async(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion, bool incrementActivationCount, object userState) {
            if ((this.activateKeyByAuthorizationCodeEx2Delegate == null)) {
                this.activateKeyByAuthorizationCodeEx2Delegate = new System.Threading.SendOrPostCallback(this.OnActivateKeyByAuthorizationCodeEx2Completed);
            }
            // Passes the same resolver number as the blocking and Begin variants, so all three
            // reach one operation. incrementActivationCount is the thirteenth positional value.
            this.InvokeAsync(methodNameResolver.Invoke(107351488), new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        email,
                        appVersion,
                        incrementActivationCount}, this.activateKeyByAuthorizationCodeEx2Delegate, userState);
        }

        /// <summary>
        /// Builds ActivateKeyByAuthorizationCodeEx2CompletedEventArgs from Results, Error,
        /// Cancelled and UserState. When Error is set, Results should not be relied on.
        /// </summary>
        private void OnActivateKeyByAuthorizationCodeEx2Completed(object arg) {
            if ((this.activateKeyByAuthorizationCodeEx2CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyByAuthorizationCodeEx2CompletedHandler(this, new ActivateKeyByAuthorizationCodeEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// One argument, with the same header and binding settings as the activation calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/IsLicenseKeyValid", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string IsLicenseKeyValid(string eActivationKey) {
            // The single key travels as the only positional argument. The reply is a string, so
            // the caller has to read any validity result out of it.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351443), new object[] {
                        eActivationKey});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Starts the validity check without blocking. callback and asyncState go to the framework
        /// unchanged.
        /// </summary>
        public System.IAsyncResult BeginIsLicenseKeyValid(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107351443), new object[] {
                        eActivationKey}, callback, asyncState);
        }

        /// <summary>
        /// Rethrows any failure from the request and otherwise returns the response string, or null
        /// if the element was absent.
        /// </summary>
        public string EndIsLicenseKeyValid(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Overload with a null user state.
        /// </summary>
        public void IsLicenseKeyValidAsync(string eActivationKey) {
            this.IsLicenseKeyValidAsync(eActivationKey, null);
        }

        /// <summary>
        /// The delegate is cached in its own field, separate from the activation callbacks, so each
        /// operation raises its own completion handler.
        /// </summary>
        public void IsLicenseKeyValidAsync(string eActivationKey, object userState) {
            if ((this.isLicenseKeyValidDelegate == null)) {
                this.isLicenseKeyValidDelegate = new System.Threading.SendOrPostCallback(this.OnIsLicenseKeyValidCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107351443), new object[] {
                        eActivationKey}, this.isLicenseKeyValidDelegate, userState);
        }

        /// <summary>
        /// Raises the validity handler with typed args. Without a subscriber, completion goes
        /// unnoticed.
        /// </summary>
        private void OnIsLicenseKeyValidCompleted(object arg) {
            if ((this.isLicenseKeyValidCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isLicenseKeyValidCompletedHandler(this, new IsLicenseKeyValidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes both the key and a computer identifier, in that order, and sends both with the
        /// header.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/IsLicenseKeyActivated", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string IsLicenseKeyActivated(string eActivationKey, string computerID) {
            // Two positional values, the key and then computerID. Reversing them would send the
            // key under the computer element.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351418), new object[] {
                        eActivationKey,
                        computerID});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Same operation and argument order as the blocking call, but it returns at once.
        /// </summary>
        public System.IAsyncResult BeginIsLicenseKeyActivated(string eActivationKey, string computerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107351418), new object[] {
                        eActivationKey,
                        computerID}, callback, asyncState);
        }

        /// <summary>
        /// Returns the response string, or throws the request's failure.
        /// </summary>
        public string EndIsLicenseKeyActivated(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void IsLicenseKeyActivatedAsync(string eActivationKey, string computerID) {
            this.IsLicenseKeyActivatedAsync(eActivationKey, computerID, null);
        }

        /// <summary>
        /// Lazily creates the shared callback for this operation, then starts the call with both
        /// arguments.
        /// </summary>
        public void IsLicenseKeyActivatedAsync(string eActivationKey, string computerID, object userState) {
            if ((this.isLicenseKeyActivatedDelegate == null)) {
                this.isLicenseKeyActivatedDelegate = new System.Threading.SendOrPostCallback(this.OnIsLicenseKeyActivatedCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107351418), new object[] {
                        eActivationKey,
                        computerID}, this.isLicenseKeyActivatedDelegate, userState);
        }

        /// <summary>
        /// Converts the generic completion args into IsLicenseKeyActivatedCompletedEventArgs before
        /// raising the handler, if one is set.
        /// </summary>
        private void OnIsLicenseKeyActivatedCompleted(object arg) {
            if ((this.isLicenseKeyActivatedCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isLicenseKeyActivatedCompletedHandler(this, new IsLicenseKeyActivatedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The remaining count comes back as text, so the caller has to parse it.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/GetRemainingActivations", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string GetRemainingActivations(string eActivationKey) {
            // A blocking call with one key, and the reply is read from the first slot.
            object[] results = this.Invoke(methodNameResolver.Invoke(107351389), new object[] {
                        eActivationKey});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Begin variant. Use the matching End method below to collect the result.
        /// </summary>
        public System.IAsyncResult BeginGetRemainingActivations(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107351389), new object[] {
                        eActivationKey}, callback, asyncState);
        }

        /// <summary>
        /// Throws any failure from the request. Otherwise it returns the response string as sent,
        /// without parsing.
        /// </summary>
        public string EndGetRemainingActivations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetRemainingActivationsAsync(string eActivationKey) {
            this.GetRemainingActivationsAsync(eActivationKey, null);
        }

        /// <summary>
        /// The cached field is filled once with the callback named on the next line and reused for
        /// every later call. Whatever runs on completion is decided by that target method.
        /// </summary>
        public void GetRemainingActivationsAsync(string eActivationKey, object userState) {
            if ((this.getRemainingActivationsDelegate == null)) {
                this.getRemainingActivationsDelegate = new System.Threading.SendOrPostCallback(this.OnGetMaintenancePlanRenewalDateByComputerKeyCompleted);
            }
            // The same resolver number as the blocking and Begin variants, so the request reaches
            // the same operation.
            this.InvokeAsync(methodNameResolver.Invoke(107351389), new object[] {
                        eActivationKey}, this.getRemainingActivationsDelegate, userState);
        }
    }
}
