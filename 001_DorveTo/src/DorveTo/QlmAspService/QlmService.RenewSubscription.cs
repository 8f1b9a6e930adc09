#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private void RaiseRenewSubscriptionCompleted(object arg) {
            if ((this.activateKeyHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/RenewSubscription", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string RenewSubscription(string eActivationKey, System.DateTime expDate) {
            // Invoke serializes the array in order into the wrapped RenewSubscription request
            // element, so the order must match the service's parameters. Because of the SoapHeader
            // attribute, the QlmSoapHeaderValue member is sent as a SOAP header with the request,
            // so set it before calling. A SOAP fault is thrown from here.
            object[] results = this.Invoke("RenewSubscription", new object[] {
                        eActivationKey,
                        expDate});
            // The array holds the single "response" element named by the return attribute, cast to
            // string. If that element comes back null, the method returns null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenewSubscription(string eActivationKey, System.DateTime expDate, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking and returns the IAsyncResult. Pass that exact value
            // to EndRenewSubscription to get the result.
            return this.BeginInvoke("RenewSubscription", new object[] {
                        eActivationKey,
                        expDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenewSubscription(System.IAsyncResult asyncResult) {
            // EndInvoke waits until the call started by the matching Begin call has finished. It
            // then rethrows any error that call hit, so a fault surfaces here and not in Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RenewSubscriptionAsync(string eActivationKey, System.DateTime expDate) {
            // A null userState means completions of concurrent calls can't be told apart in the
            // handler.
            this.RenewSubscriptionAsync(eActivationKey, expDate, null);
        }
        
        /// <remarks/>
        public void RenewSubscriptionAsync(string eActivationKey, System.DateTime expDate, object userState) {
            // The callback is created on the first Async call and kept in a field. Later calls
            // reuse that same delegate instead of allocating a new one.
            if ((this.renewSubscriptionCallback == null)) {
                this.renewSubscriptionCallback = new System.Threading.SendOrPostCallback(this.RaiseRenewSubscriptionResultCompleted);
            }
            // InvokeAsync returns at once and later runs the cached callback through the
            // operation's synchronization context with an InvokeCompletedEventArgs. That argument
            // carries the results, the error, the cancel flag and the userState passed here.
            this.InvokeAsync("RenewSubscription", new object[] {
                        eActivationKey,
                        expDate}, this.renewSubscriptionCallback, userState);
        }
        
        /// <summary>
        /// Target of the cached callback: turns the raw completion into the typed event arguments
        /// for subscribers.
        /// </summary>
        private void RaiseRenewSubscriptionResultCompleted(object arg) {
            // With no handler attached, the completion, including any error or result, is dropped
            // silently.
            if ((this.renewSubscriptionHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is the same object array the blocking form reads index 0 from. The event
                // args receive it whole, together with the error, cancel flag and user state.
                this.renewSubscriptionHandler(this, new RenewSubscriptionResultEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/RenewSubscriptionEx", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string RenewSubscriptionEx(string eActivationKey, System.DateTime expDate, int quantity, bool floating, string productProperties) {
            // Same contract as RenewSubscription, plus quantity, floating and productProperties.
            // All five values travel in this fixed order inside the wrapped RenewSubscriptionEx
            // element.
            object[] results = this.Invoke("RenewSubscriptionEx", new object[] {
                        eActivationKey,
                        expDate,
                        quantity,
                        floating,
                        productProperties});
            // Only the first result, the "response" element, is returned. A null element gives a
            // null string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenewSubscriptionEx(string eActivationKey, System.DateTime expDate, int quantity, bool floating, string productProperties, System.AsyncCallback callback, object asyncState) {
            // Arguments are packed exactly as in the blocking form so both paths send the same
            // request. Finish with EndRenewSubscriptionEx.
            return this.BeginInvoke("RenewSubscriptionEx", new object[] {
                        eActivationKey,
                        expDate,
                        quantity,
                        floating,
                        productProperties}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenewSubscriptionEx(System.IAsyncResult asyncResult) {
            // Blocks until the Ex call completes and rethrows its fault, if any, before the cast.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RenewSubscriptionExAsync(string eActivationKey, System.DateTime expDate, int quantity, bool floating, string productProperties) {
            // Passes a null userState through to the full overload.
            this.RenewSubscriptionExAsync(eActivationKey, expDate, quantity, floating, productProperties, null);
        }
        
        /// <remarks/>
        public void RenewSubscriptionExAsync(string eActivationKey, System.DateTime expDate, int quantity, bool floating, string productProperties, object userState) {
            // The same lazy-cache rule as RenewSubscriptionAsync applies, with a separate field so
            // the two operations' completions never share a delegate.
            if ((this.renewSubscriptionExCallback == null)) {
                this.renewSubscriptionExCallback = new System.Threading.SendOrPostCallback(this.RaiseRenewSubscriptionExResultCompleted);
            }
            // The completion is routed to RaiseRenewSubscriptionExResultCompleted through the
            // cached callback.
            this.InvokeAsync("RenewSubscriptionEx", new object[] {
                        eActivationKey,
                        expDate,
                        quantity,
                        floating,
                        productProperties}, this.renewSubscriptionExCallback, userState);
        }
        
        private void RaiseRenewSubscriptionExResultCompleted(object arg) {
            // Without a subscribed handler the result and any error are discarded.
            if ((this.renewSubscriptionExHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the full Results array and the completion state in
                // RenewSubscriptionExResultEventArgs for the subscriber.
                this.renewSubscriptionExHandler(this, new RenewSubscriptionExResultEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/RenewSubscriptionHttp", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RenewSubscriptionHttp() {
            // Sends an empty wrapped request and expects no return value, so only a fault is
            // surfaced. This method has no SoapHeader attribute, so QlmSoapHeaderValue is not
            // attached.
            this.Invoke("RenewSubscriptionHttp", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenewSubscriptionHttp(System.AsyncCallback callback, object asyncState) {
            // Starts the parameterless call. There is no result to read, but
            // EndRenewSubscriptionHttp is still needed to observe a failure.
            return this.BeginInvoke("RenewSubscriptionHttp", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRenewSubscriptionHttp(System.IAsyncResult asyncResult) {
            // The results array is ignored. This call only waits for completion and rethrows any
            // error.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void RenewSubscriptionHttpAsync() {
            this.RenewSubscriptionHttpAsync(null);
        }
        
        /// <remarks/>
        public void RenewSubscriptionHttpAsync(object userState) {
            // Caches the completion delegate on first use, as with the other Async methods.
            if ((this.renewSubscriptionHttpCallback == null)) {
                this.renewSubscriptionHttpCallback = new System.Threading.SendOrPostCallback(this.RaiseRenewSubscriptionHttpCompleted);
            }
            this.InvokeAsync("RenewSubscriptionHttp", new object[0], this.renewSubscriptionHttpCallback, userState);
        }
        
        /// <summary>
        /// Plain AsyncCompletedEventArgs is enough here because the operation returns nothing.
        /// </summary>
        private void RaiseRenewSubscriptionHttpCompleted(object arg) {
            // Without a handler, any error from the call is lost.
            if ((this.renewSubscriptionHttpCompletion != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renewSubscriptionHttpCompletion(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/RenewMaintenancePlan", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RenewMaintenancePlan() {
            // Parameterless and headerless like RenewSubscriptionHttp: an empty request, and the
            // only outcome seen is success or a thrown fault.
            this.Invoke("RenewMaintenancePlan", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenewMaintenancePlan(System.AsyncCallback callback, object asyncState) {
            // Finish with EndRenewMaintenancePlan to learn whether the call failed.
            return this.BeginInvoke("RenewMaintenancePlan", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRenewMaintenancePlan(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows a fault. Nothing is returned.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void RenewMaintenancePlanAsync() {
            this.RenewMaintenancePlanAsync(null);
        }
        
        /// <remarks/>
        public void RenewMaintenancePlanAsync(object userState) {
            // The delegate is created once and stored in its own field, so later calls reuse it.
            if ((this.renewMaintenancePlanCallback == null)) {
                this.renewMaintenancePlanCallback = new System.Threading.SendOrPostCallback(this.RaiseRenewMaintenancePlanCompleted);
            }
            this.InvokeAsync("RenewMaintenancePlan", new object[0], this.renewMaintenancePlanCallback, userState);
        }
        
        private void RaiseRenewMaintenancePlanCompleted(object arg) {
            // Raises the completion only when a handler is attached, passing error, cancel flag
            // and user state.
            if ((this.renewMaintenancePlanCompletion != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renewMaintenancePlanCompletion(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlm-vendor.example/qlmweb/QlmWebHookHandler", RequestNamespace="http://www.qlm-vendor.example/qlmweb", ResponseNamespace="http://www.qlm-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void QlmWebHookHandler() {
            // Sends the QlmWebHookHandler operation with no arguments and no SOAP header. It
            // returns nothing, so the only outcome seen is a thrown fault.
            this.Invoke("QlmWebHookHandler", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginQlmWebHookHandler(System.AsyncCallback callback, object asyncState) {
            // Begin form of the same empty request. Pair it with EndQlmWebHookHandler.
            return this.BeginInvoke("QlmWebHookHandler", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndQlmWebHookHandler(System.IAsyncResult asyncResult) {
            // Rethrows any error from the call. There is no result to return.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void QlmWebHookHandlerAsync() {
            this.QlmWebHookHandlerAsync(null);
        }
        
        /// <remarks/>
        public void QlmWebHookHandlerAsync(object userState) {
            // Lazily caches the completion delegate in a field and reuses it on each later call.
            if ((this.qlmWebHookHandlerCallback == null)) {
                this.qlmWebHookHandlerCallback = new System.Threading.SendOrPostCallback(this.RaiseQlmWebHookHandlerCompleted);
            }
            this.InvokeAsync("QlmWebHookHandler", new object[0], this.qlmWebHookHandlerCallback, userState);
        }
        
        private void RaiseQlmWebHookHandlerCompleted(object arg) {
            // The handler is read from a separately named field, so only subscribers of that
            // delegate see this completion.
            if ((this.qlmWebHookCompletion != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.qlmWebHookCompletion(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
