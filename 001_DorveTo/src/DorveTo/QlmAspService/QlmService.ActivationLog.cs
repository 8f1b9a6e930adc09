/*
 * Calls remote SOAP operations for activation logs, activated systems, activation-key retrieval
 * and email-provider lists. Each operation comes in up to three forms: a blocking call, a
 * Begin/End pair built on IAsyncResult, and an event-based Async call. Every form gets the wire
 * operation name from methodNameResolver using a numeric key, so all forms of one operation must
 * pass the same key to reach the same operation. Replies arrive as an object array: slot 0 holds
 * the result string and slot 1 the updated ref or out value. Each Async operation caches one
 * SendOrPostCallback, which SoapHttpClientProtocol calls on completion and which forwards to a
 * handler field only when one is set.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void GetActivationLogHttpAsync(object userState) {
            // The callback delegate is created on first use and kept in the field, so later calls
            // reuse it instead of allocating a new one each time.
            if ((this.getActivationLogSimpleOperationCompleted == null)) {
                this.getActivationLogSimpleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationLogNoArgsCompleted);
            }
            // An empty argument array is sent, and completion goes to
            // OnGetActivationLogNoArgsCompleted, which reports only error, cancellation and user
            // state because this call yields no result values.
            this.InvokeAsync(methodNameResolver.Invoke(107353634), new object[0], this.getActivationLogSimpleOperationCompleted, userState);
        }
        
        private void OnGetActivationLogNoArgsCompleted(object arg) {
            // With no handler attached, the completion is dropped, including any Error it carries,
            // and the caller is never told of a failure.
            if ((this.getActivationLogHttpCompletedHandler != null)) {
                // InvokeAsync passes the callback an InvokeCompletedEventArgs typed as object, so
                // this cast recovers Error, Cancelled and UserState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getActivationLogHttpCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/RetrieveActivationKeyHttp", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RetrieveActivationKeyHttp() {
            // This blocking call has no parameters and sends no SOAP header, since it lacks the
            // SoapHeader attribute. A SOAP fault surfaces as an exception thrown from Invoke.
            this.Invoke(methodNameResolver.Invoke(107353605), new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRetrieveActivationKeyHttp(System.AsyncCallback callback, object asyncState) {
            // Starts the same operation as RetrieveActivationKeyHttp without blocking. The
            // returned IAsyncResult must be handed to EndRetrieveActivationKeyHttp to finish the
            // call and observe any fault.
            return this.BeginInvoke(methodNameResolver.Invoke(107353605), new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRetrieveActivationKeyHttp(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the reply has not arrived and rethrows any failure from the call;
            // there is no value to hand back.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void RetrieveActivationKeyHttpAsync() {
            // A null userState means a handler cannot use the state to tell overlapping calls of
            // this operation apart.
            this.RetrieveActivationKeyHttpAsync(null);
        }
        
        /// <remarks/>
        public void RetrieveActivationKeyHttpAsync(object userState) {
            // This uses the same lazy, cached callback scheme as the other Async methods, with one
            // field per operation.
            if ((this.retrieveActivationKeyOperationCompleted == null)) {
                this.retrieveActivationKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveActivationKeyHttpCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107353605), new object[0], this.retrieveActivationKeyOperationCompleted, userState);
        }
        
        private void OnRetrieveActivationKeyHttpCompleted(object arg) {
            // The handler field is checked before the cast, so nothing is built or raised when no
            // one listens.
            if ((this.retrieveActivationKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveActivationKeyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetActivationLog", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetActivationLog(string eActivationKey, ref string dataSet) {
            // Both the key and the current dataSet go out in the request, and the header named
            // QlmSoapHeaderValue is sent with it. For a reply {r, d}, the method returns r and
            // sets the caller's variable to d.
            object[] results = this.Invoke(methodNameResolver.Invoke(107353536), new object[] {
                        eActivationKey,
                        dataSet});
            // Overwrites the caller's variable with the value the service sent back, so the value
            // passed in is lost, even if the reply carries null.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetActivationLog(string eActivationKey, string dataSet, System.AsyncCallback callback, object asyncState) {
            // Unlike the blocking form, dataSet is passed by value here; the updated value is
            // available only from EndGetActivationLog's out parameter.
            return this.BeginInvoke(methodNameResolver.Invoke(107353536), new object[] {
                        eActivationKey,
                        dataSet}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetActivationLog(System.IAsyncResult asyncResult, out string dataSet) {
            // The reply uses the same slot layout as the blocking call. A non-string value in
            // either slot makes the cast throw InvalidCastException.
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetActivationLogAsync(string eActivationKey, string dataSet) {
            // Delegates with a null userState, so completion still arrives through
            // OnGetActivationLogCompleted.
            this.GetActivationLogAsync(eActivationKey, dataSet, null);
        }
        
        /// <remarks/>
        public void GetActivationLogAsync(string eActivationKey, string dataSet, object userState) {
            // Overlapping calls share this one cached callback and are distinguished only by the
            // userState they carry.
            if ((this.getActivationLogOperationCompleted == null)) {
                this.getActivationLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationLogCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107353536), new object[] {
                        eActivationKey,
                        dataSet}, this.getActivationLogOperationCompleted, userState);
        }
        
        private void OnGetActivationLogCompleted(object arg) {
            if ((this.getActivationLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the no-argument callbacks, this passes invokeArgs.Results on, so a
                // handler can read the result and the returned dataSet from
                // GetActivationLogCompletedEventArgs.
                this.getActivationLogCompleted(this, new GetActivationLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetActivatedSystems", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetActivatedSystems(string eActivationKey, ref string dataSet) {
            // Uses the same request and reply layout as GetActivationLog, but a different resolver
            // key and SOAP action, so the two cannot be swapped by changing only the name.
            object[] results = this.Invoke(methodNameResolver.Invoke(107353543), new object[] {
                        eActivationKey,
                        dataSet});
            // The caller's dataSet is replaced by slot 1 of the reply, whatever the caller passed
            // in.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetActivatedSystems(string eActivationKey, string dataSet, System.AsyncCallback callback, object asyncState) {
            // dataSet goes out by value; the service's updated copy comes back only through
            // EndGetActivatedSystems.
            return this.BeginInvoke(methodNameResolver.Invoke(107353543), new object[] {
                        eActivationKey,
                        dataSet}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetActivatedSystems(System.IAsyncResult asyncResult, out string dataSet) {
            // This blocks until the reply is in and rethrows any failure, then unpacks slot 1 into
            // the out parameter and slot 0 as the return value.
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetActivatedSystemsAsync(string eActivationKey, string dataSet) {
            this.GetActivatedSystemsAsync(eActivationKey, dataSet, null);
        }
        
        /// <remarks/>
        public void GetActivatedSystemsAsync(string eActivationKey, string dataSet, object userState) {
            // The callback is cached on first use, like the other Async methods.
            if ((this.getActivatedSystemsOperationCompleted == null)) {
                this.getActivatedSystemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivatedSystemsCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107353543), new object[] {
                        eActivationKey,
                        dataSet}, this.getActivatedSystemsOperationCompleted, userState);
        }
        
        private void OnGetActivatedSystemsCompleted(object arg) {
            if ((this.getActivatedSystemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array is handed to GetActivatedSystemsCompletedEventArgs, which
                // exposes the two reply slots to the handler.
                this.getActivatedSystemsCompleted(this, new GetActivatedSystemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetGenericEmailProviders", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetGenericEmailProviders(ref string[] genericEmailProviders) {
            // The current array is sent as the only argument. The reply puts the result string in
            // slot 0 and the service's array in slot 1.
            object[] results = this.Invoke(methodNameResolver.Invoke(107353514), new object[] {
                        genericEmailProviders});
            // The caller's array reference is replaced, not filled in place, so other references
            // to the old array do not see the new entries.
            genericEmailProviders = ((string[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetGenericEmailProviders(string[] genericEmailProviders, System.AsyncCallback callback, object asyncState) {
            // The array goes out by value; its updated contents come back only through
            // EndGetGenericEmailProviders.
            return this.BeginInvoke(methodNameResolver.Invoke(107353514), new object[] {
                        genericEmailProviders}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetGenericEmailProviders(System.IAsyncResult asyncResult, out string[] genericEmailProviders) {
            // A reply whose slot 1 is not a string array makes this cast throw
            // InvalidCastException.
            object[] results = this.EndInvoke(asyncResult);
            genericEmailProviders = ((string[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetGenericEmailProvidersAsync(string[] genericEmailProviders) {
            // Passes a null userState to the three-argument overload.
            this.GetGenericEmailProvidersAsync(genericEmailProviders, null);
        }
        
        /// <remarks/>
        public void GetGenericEmailProvidersAsync(string[] genericEmailProviders, object userState) {
            // The callback is created once per client instance and reused for every later call.
            if ((this.getGenericEmailProvidersOperationCompleted == null)) {
                this.getGenericEmailProvidersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGenericEmailProvidersCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107353514), new object[] {
                        genericEmailProviders}, this.getGenericEmailProvidersOperationCompleted, userState);
        }
        
        private void OnGetGenericEmailProvidersCompleted(object arg) {
            if ((this.getGenericEmailProvidersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives the full reply array wrapped in
                // GetGenericEmailProvidersCompletedEventArgs, or the error if the call failed.
                this.getGenericEmailProvidersCompleted(this, new GetGenericEmailProvidersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetBannedEmailProviders", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetBannedEmailProviders(ref string[] bannedEmailProviders) {
            // Works like GetGenericEmailProviders, but under its own resolver key and SOAP action.
            // The caller's array is sent, and the reply carries the replacement array in slot 1.
            object[] results = this.Invoke(methodNameResolver.Invoke(107353481), new object[] {
                        bannedEmailProviders});
            // Replaces the caller's array reference with the array the service returned in slot 1.
            bannedEmailProviders = ((string[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetBannedEmailProviders(string[] bannedEmailProviders, System.AsyncCallback callback, object asyncState) {
            // Starts the banned-provider call without blocking. The array goes out by value, so
            // the caller's variable is not updated by this method.
            return this.BeginInvoke(methodNameResolver.Invoke(107353481), new object[] {
                        bannedEmailProviders}, callback, asyncState);
        }
    }
}
