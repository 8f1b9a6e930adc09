/*
 * Client proxy for SOAP web service operations, built on SoapHttpClientProtocol; each operation
 * here takes no arguments and returns nothing. Each operation can be called three ways: a blocking
 * call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an event-style call
 * through InvokeAsync. The event-style path keeps two instance fields per operation: a
 * SendOrPostCallback created on first use, and a completion delegate that is invoked only when it
 * has been set. Every path names its operation with a string that must match the attributed
 * method's name, because the base class reads the SOAP binding from that method.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    

    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Document/literal wrapped binding: the request body is one element named after the
        /// operation, in the request namespace, and it is empty because there are no parameters.
        /// The first argument becomes the SOAPAction header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/EnableMaintenancePlan", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EnableMaintenancePlan() {
            // Invoke blocks until the reply arrives. It finds the binding by this string, so
            // renaming the method without changing the string breaks the call. The returned object
            // array is discarded because the operation has no result. A SOAP fault comes back as a
            // thrown SoapException.
            this.Invoke("EnableMaintenancePlan", new object[0]);
        }
        
        /// <summary>
        /// Starts the same request without blocking the caller. The callback runs when the call
        /// ends, and asyncState comes back as IAsyncResult.AsyncState.
        /// </summary>
        public System.IAsyncResult BeginEnableMaintenancePlan(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnableMaintenancePlan", new object[0], callback, asyncState);
        }
        
        public void EndEnableMaintenancePlan(System.IAsyncResult asyncResult) {
            // Waits if the call has not finished yet, and rethrows any error from it. Pass only
            // the IAsyncResult returned by the matching Begin call.
            this.EndInvoke(asyncResult);
        }
        
        public void EnableMaintenancePlanAsync() {
            // Passes a null user state, so the completion event's UserState is null and callers
            // cannot tell concurrent calls apart by it.
            this.EnableMaintenancePlanAsync(null);
        }
        
        public void EnableMaintenancePlanAsync(object userState) {
            // The callback is created on first use and then reused by later calls on this
            // instance.
            if ((this.enableMaintenancePlanCallback == null)) {
                this.enableMaintenancePlanCallback = new System.Threading.SendOrPostCallback(this.OnEnableMaintenancePlanCompleted);
            }
            // InvokeAsync captures the current synchronization context, so the completion handler
            // is posted there, for example back to a UI thread.
            this.InvokeAsync("EnableMaintenancePlan", new object[0], this.enableMaintenancePlanCallback, userState);
        }
        
        private void OnEnableMaintenancePlanCompleted(object arg) {
            // When no completion delegate is set, the result is dropped, including any error from
            // the call.
            if ((this.enableMaintenancePlanCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The InvokeCompletedEventArgs result array is not forwarded, since the operation
                // returns nothing. Only the error, the cancellation flag and the user state reach
                // the subscriber.
                this.enableMaintenancePlanCompletedDelegate(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same binding as above. Only the action and the operation name differ, and both must stay
        /// in step with the method name and the Invoke strings.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/ReleaseLicenseHttp", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReleaseLicenseHttp() {
            // Any transport or SOAP error surfaces here as an exception, not as a return value.
            this.Invoke("ReleaseLicenseHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginReleaseLicenseHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseLicenseHttp", new object[0], callback, asyncState);
        }
        
        public void EndReleaseLicenseHttp(System.IAsyncResult asyncResult) {
            // Completing the pair through EndInvoke is what surfaces a failure of the request
            // started by the Begin call.
            this.EndInvoke(asyncResult);
        }
        
        public void ReleaseLicenseHttpAsync() {
            this.ReleaseLicenseHttpAsync(null);
        }
        
        public void ReleaseLicenseHttpAsync(object userState) {
            // The same lazy caching as the other operations, using this operation's own callback
            // field so completions are routed to its own handler.
            if ((this.releaseLicenseHttpCallback == null)) {
                this.releaseLicenseHttpCallback = new System.Threading.SendOrPostCallback(this.OnReleaseLicenseHttpCompleted);
            }
            // A call started here can be cancelled with the base class CancelAsync using the same
            // userState, and the handler then reports Cancelled as true.
            this.InvokeAsync("ReleaseLicenseHttp", new object[0], this.releaseLicenseHttpCallback, userState);
        }
        
        private void OnReleaseLicenseHttpCompleted(object arg) {
            // The cast holds because InvokeAsync always completes with InvokeCompletedEventArgs.
            if ((this.releaseLicenseHttpCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.releaseLicenseHttpCompletedDelegate(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal style with no parameters, so the request element carries no child
        /// elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/RevokeLicenseHttp", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RevokeLicenseHttp() {
            // Blocks the calling thread for the whole HTTP round trip, bounded by the Timeout set
            // on the base class.
            this.Invoke("RevokeLicenseHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginRevokeLicenseHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RevokeLicenseHttp", new object[0], callback, asyncState);
        }
        
        public void EndRevokeLicenseHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RevokeLicenseHttpAsync() {
            this.RevokeLicenseHttpAsync(null);
        }
        
        public void RevokeLicenseHttpAsync(object userState) {
            // Creating the callback once avoids allocating a new delegate on each call.
            if ((this.revokeLicenseHttpCallback == null)) {
                this.revokeLicenseHttpCallback = new System.Threading.SendOrPostCallback(this.OnRevokeLicenseHttpCompleted);
            }
            this.InvokeAsync("RevokeLicenseHttp", new object[0], this.revokeLicenseHttpCallback, userState);
        }
        
        private void OnRevokeLicenseHttpCompleted(object arg) {
            // The sender passed to the delegate is this proxy instance.
            if ((this.revokeLicenseHttpCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.revokeLicenseHttpCompletedDelegate(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action URI must match the service's WSDL for the request to be dispatched to this
        /// operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/GetLatestVersionHttp", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetLatestVersionHttp() {
            // Any response body is read but not returned, because the method is declared void.
            this.Invoke("GetLatestVersionHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginGetLatestVersionHttp(System.AsyncCallback callback, object asyncState) {
            // BeginInvoke serializes the request and then returns immediately. Errors during the
            // call are held until EndGetLatestVersionHttp is called.
            return this.BeginInvoke("GetLatestVersionHttp", new object[0], callback, asyncState);
        }
        
        public void EndGetLatestVersionHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void GetLatestVersionHttpAsync() {
            this.GetLatestVersionHttpAsync(null);
        }
        
        public void GetLatestVersionHttpAsync(object userState) {
            if ((this.getLatestVersionHttpCallback == null)) {
                this.getLatestVersionHttpCallback = new System.Threading.SendOrPostCallback(this.OnGetLatestVersionHttpCompleted);
            }
            // The user state flows unchanged into the completion event args.
            this.InvokeAsync("GetLatestVersionHttp", new object[0], this.getLatestVersionHttpCallback, userState);
        }
        
        private void OnGetLatestVersionHttpCompleted(object arg) {
            if ((this.getLatestVersionHttpCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLatestVersionHttpCompletedDelegate(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The request and response namespaces are the same, so the reply wrapper is expected in
        /// the same namespace as the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/GetRecentOrdersHttp", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetRecentOrdersHttp() {
            this.Invoke("GetRecentOrdersHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginGetRecentOrdersHttp(System.AsyncCallback callback, object asyncState) {
            // The operation name passed here must be the same string used by the other paths of
            // this operation.
            return this.BeginInvoke("GetRecentOrdersHttp", new object[0], callback, asyncState);
        }
        
        public void EndGetRecentOrdersHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void GetRecentOrdersHttpAsync() {
            this.GetRecentOrdersHttpAsync(null);
        }
        
        public void GetRecentOrdersHttpAsync(object userState) {
            if ((this.getRecentOrdersHttpCallback == null)) {
                this.getRecentOrdersHttpCallback = new System.Threading.SendOrPostCallback(this.OnGetRecentOrdersHttpCompleted);
            }
            // Returns before the request completes. The outcome arrives only through
            // OnGetRecentOrdersHttpCompleted.
            this.InvokeAsync("GetRecentOrdersHttp", new object[0], this.getRecentOrdersHttpCallback, userState);
        }
        
        /// <summary>
        /// Runs on the context captured when InvokeAsync was called, not on the network thread.
        /// </summary>
        private void OnGetRecentOrdersHttpCompleted(object arg) {
            if ((this.getRecentOrdersHttpCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRecentOrdersHttpCompletedDelegate(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The void signature means the proxy expects an empty response wrapper.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/GetLicensesHttp", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetLicensesHttp() {
            this.Invoke("GetLicensesHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginGetLicensesHttp(System.AsyncCallback callback, object asyncState) {
            // Any callback passed here runs on a worker thread, not on a captured synchronization
            // context.
            return this.BeginInvoke("GetLicensesHttp", new object[0], callback, asyncState);
        }
        
        public void EndGetLicensesHttp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void GetLicensesHttpAsync() {
            this.GetLicensesHttpAsync(null);
        }
        
        public void GetLicensesHttpAsync(object userState) {
            if ((this.getLicensesHttpCallback == null)) {
                this.getLicensesHttpCallback = new System.Threading.SendOrPostCallback(this.OnGetLicensesHttpCompleted);
            }
            // Concurrent calls share the cached callback, so their completions are told apart only
            // by userState.
            this.InvokeAsync("GetLicensesHttp", new object[0], this.getLicensesHttpCallback, userState);
        }
        
        private void OnGetLicensesHttpCompleted(object arg) {
            if ((this.getLicensesHttpCompletedDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // An error reaches subscribers through AsyncCompletedEventArgs.Error rather than
                // being thrown.
                this.getLicensesHttpCompletedDelegate(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The last operation in this group, using the same document/literal wrapped binding.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/GetActivationLogHttp", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetActivationLogHttp() {
            // The operation name string must equal the method name for Invoke to find this
            // binding.
            this.Invoke("GetActivationLogHttp", new object[0]);
        }
        
        public System.IAsyncResult BeginGetActivationLogHttp(System.AsyncCallback callback, object asyncState) {
            // The request starts at once, and the IAsyncResult is the handle that
            // EndGetActivationLogHttp expects.
            return this.BeginInvoke("GetActivationLogHttp", new object[0], callback, asyncState);
        }
        
        public void EndGetActivationLogHttp(System.IAsyncResult asyncResult) {
            // Blocks until the call started by BeginGetActivationLogHttp finishes, then rethrows
            // its error if there was one.
            this.EndInvoke(asyncResult);
        }
        
        public void GetActivationLogHttpAsync() {
            // Calls the overload taking a user state, with null.
            this.GetActivationLogHttpAsync(null);
        }
    }
}
