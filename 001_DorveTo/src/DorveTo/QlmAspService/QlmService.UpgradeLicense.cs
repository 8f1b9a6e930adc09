/*
 * Client-side SOAP proxy methods for several remote license operations, each called through a
 * different integer passed to methodNameResolver, whose result becomes the method name given to
 * the base protocol's invoke calls. Every operation is offered in three styles: a blocking call, a
 * Begin/End pair built on IAsyncResult, and an event-based Async call. In the event style, a
 * SendOrPostCallback is created the first time and kept in a field of the partial class, so later
 * calls reuse it. When a request finishes, the callback turns the framework's
 * InvokeCompletedEventArgs into the completion event's arguments, but only if a handler is
 * subscribed.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/DisableMaintenancePlanNotificationHttp" +
            "", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DisableMaintenancePlanNotificationHttp() {
            // Sends the request and waits for the reply. The empty argument array matches an
            // operation with no parameters, and the returned result array is dropped because
            // nothing is expected back. A SOAP fault from the server is thrown here as an
            // exception.
            this.Invoke(methodNameResolver.Invoke(107354163), new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDisableMaintenancePlanNotificationHttp(System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking. The IAsyncResult returned here must later
            // be passed to the matching End method to finish the call and see any error.
            return this.BeginInvoke(methodNameResolver.Invoke(107354163), new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndDisableMaintenancePlanNotificationHttp(System.IAsyncResult asyncResult) {
            // Blocks until the request started by the Begin method completes and rethrows any
            // failure; there is no result to return.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void DisableMaintenancePlanNotificationHttpAsync() {
            // Passes a null user state, so a completion handler cannot tell overlapping calls
            // apart by that value.
            this.DisableMaintenancePlanNotificationHttpAsync(null);
        }
        
        /// <remarks/>
        public void DisableMaintenancePlanNotificationHttpAsync(object userState) {
            // Builds the completion delegate once and caches it in a field, so repeated calls
            // reuse one instance instead of allocating a new delegate each time.
            if ((this.disableMaintenancePlanNotificationCallback == null)) {
                this.disableMaintenancePlanNotificationCallback = new System.Threading.SendOrPostCallback(this.OnDisableMaintenancePlanNotificationHttpOperationCompleted);
            }
            // InvokeAsync runs the request in the background and later calls the cached callback
            // with InvokeCompletedEventArgs that carry userState through unchanged.
            this.InvokeAsync(methodNameResolver.Invoke(107354163), new object[0], this.disableMaintenancePlanNotificationCallback, userState);
        }
        
        /// <summary>
        /// Runs when the background request ends and forwards the outcome to the completion event.
        /// </summary>
        private void OnDisableMaintenancePlanNotificationHttpOperationCompleted(object arg) {
            // With no subscriber, the outcome is discarded, including any error, so failures go
            // unnoticed unless a handler is attached before the call.
            if ((this.disableMaintenancePlanNotificationCompleted != null)) {
                // The cast holds because the InvokeAsync call above always hands this callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only the error, cancellation flag and user state are forwarded; the operation
                // returns nothing, so Results is not passed on.
                this.disableMaintenancePlanNotificationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/UpgradeLicense", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpgradeLicense() {
            // Same no-argument pattern as above, with a different integer given to the resolver to
            // pick the operation name.
            this.Invoke(methodNameResolver.Invoke(107354110), new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpgradeLicense(System.AsyncCallback callback, object asyncState) {
            // The IAsyncResult must go to EndUpgradeLicense to complete the call.
            return this.BeginInvoke(methodNameResolver.Invoke(107354110), new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUpgradeLicense(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void UpgradeLicenseAsync() {
            // Null user state, as in the other parameterless Async overloads.
            this.UpgradeLicenseAsync(null);
        }
        
        /// <remarks/>
        public void UpgradeLicenseAsync(object userState) {
            // Caches its own delegate in a separate field, so completions of this operation never
            // reach another operation's handler.
            if ((this.upgradeLicenseCallback == null)) {
                this.upgradeLicenseCallback = new System.Threading.SendOrPostCallback(this.OnUpgradeLicenseOperationCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107354110), new object[0], this.upgradeLicenseCallback, userState);
        }
        
        /// <summary>
        /// Without a subscriber, the result and any error are dropped.
        /// </summary>
        private void OnUpgradeLicenseOperationCompleted(object arg) {
            if ((this.upgradeLicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.upgradeLicenseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/UpdateLicenseHttp", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateLicenseHttp() {
            // No-argument call; the reply carries no data back.
            this.Invoke(methodNameResolver.Invoke(107354121), new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateLicenseHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107354121), new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUpdateLicenseHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void UpdateLicenseHttpAsync() {
            this.UpdateLicenseHttpAsync(null);
        }
        
        /// <remarks/>
        public void UpdateLicenseHttpAsync(object userState) {
            // Lazily created once and reused for every later UpdateLicenseHttpAsync call.
            if ((this.updateLicenseHttpCallback == null)) {
                this.updateLicenseHttpCallback = new System.Threading.SendOrPostCallback(this.OnUpdateLicenseHttpOperationCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107354121), new object[0], this.updateLicenseHttpCallback, userState);
        }
        
        /// <summary>
        /// Raises the handler stored in updateLicenseHandler for this operation.
        /// </summary>
        private void OnUpdateLicenseHttpOperationCompleted(object arg) {
            if ((this.updateLicenseHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateLicenseHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/ValidateLicenseKey", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ValidateLicenseKey(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email) {
            // The array order must match the parameter order declared on this method, because the
            // serializer maps values to request elements by position, so reordering sends values
            // under the wrong names. Element 0 of the reply is the single response value, cast to
            // string.
            return ((string)(this.Invoke(methodNameResolver.Invoke(107354096), new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        email})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginValidateLicenseKey(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, System.AsyncCallback callback, object asyncState) {
            // Same eight values in the same order as the blocking call, so that
            // EndValidateLicenseKey can read the reply shaped the same way.
            return this.BeginInvoke(methodNameResolver.Invoke(107354096), new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        email}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndValidateLicenseKey(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any failure from the request before the result array is read.
            object[] results = this.EndInvoke(asyncResult);
            // The reply carries one value, so index 0 holds the response string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ValidateLicenseKeyAsync(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email) {
            // Delegates with a null user state.
            this.ValidateLicenseKeyAsync(activationKey, computerKey, computerID, computerName, qlmVersion, userData1, affiliateID, email, null);
        }
        
        /// <remarks/>
        public void ValidateLicenseKeyAsync(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, object userState) {
            // Created on first use and then reused, as for the other operations.
            if ((this.validateLicenseKeyCallback == null)) {
                this.validateLicenseKeyCallback = new System.Threading.SendOrPostCallback(this.OnValidateLicenseKeyOperationCompleted);
            }
            // The argument order matches the synchronous call; the cached callback receives the
            // outcome later.
            this.InvokeAsync(methodNameResolver.Invoke(107354096), new object[] {
                        activationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        email}, this.validateLicenseKeyCallback, userState);
        }
        
        /// <summary>
        /// Unlike the void operations, this one also passes Results on, so a handler can read the
        /// returned string from ValidateLicenseKeyCompletedEventArgs.
        /// </summary>
        private void OnValidateLicenseKeyOperationCompleted(object arg) {
            if ((this.validateLicenseKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateLicenseKeyCompleted(this, new ValidateLicenseKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/ValidateLicenseKeyEx", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ValidateLicenseKeyEx(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, int productID, int majorVersion, int minorVersion, bool oaep, bool sign) {
            // Thirteen values in declared order. The integer and boolean parameters are serialized
            // as their XML values next to the strings, and element 0 of the reply is returned as a
            // string.
            return ((string)(this.Invoke(methodNameResolver.Invoke(107354039), new object[] {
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
                        sign})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginValidateLicenseKeyEx(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, int productID, int majorVersion, int minorVersion, bool oaep, bool sign, System.AsyncCallback callback, object asyncState) {
            // Must use the same integer and argument order as the blocking call, because
            // EndValidateLicenseKeyEx expects a reply shaped the same way.
            return this.BeginInvoke(methodNameResolver.Invoke(107354039), new object[] {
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
                        sign}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndValidateLicenseKeyEx(System.IAsyncResult asyncResult) {
            // Rethrows any request failure before the result is read.
            object[] results = this.EndInvoke(asyncResult);
            // The single response value sits at index 0.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ValidateLicenseKeyExAsync(string activationKey, string computerKey, string computerID, string computerName, string qlmVersion, string userData1, string affiliateID, string email, int productID, int majorVersion, int minorVersion, bool oaep, bool sign) {
            // Forwards all thirteen arguments plus a null user state to the overload that sets up
            // the completion callback.
            this.ValidateLicenseKeyExAsync(activationKey, computerKey, computerID, computerName, qlmVersion, userData1, affiliateID, email, productID, majorVersion, minorVersion, oaep, sign, null);
        }
    }
}
