/*
 * Client proxy for a SOAP web service that handles key release, maintenance-plan renewal and
 * mailing-list sign-up, built on SoapHttpClientProtocol. An operation can be offered three ways: a
 * blocking call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an
 * event-based Async overload through InvokeAsync. The Async overloads build one SendOrPostCallback
 * per operation on first use and keep it in a field. The matching On…Completed handler turns the
 * framework's InvokeCompletedEventArgs into typed event args and raises that operation's
 * completion event. Each result shown is element zero of the returned object array, cast to
 * string.
 */
namespace DorveTo.QlmAspService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Whatever the QlmSoapHeaderValue member holds is sent as a SOAP header with this request.
        /// The action URI, namespaces, literal use and wrapped style must match the service
        /// description, or the server will not route or read the request. The reply value is read
        /// from the "result" element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/ReleaseKeyEx4", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string ReleaseKeyEx4(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode) {
            // Invoke maps this array by position onto the method's declared parameters, so its
            // order must stay the same as the signature. The call blocks until the reply arrives,
            // and a SOAP fault is thrown as an exception.
            object[] results = this.Invoke("ReleaseKeyEx4", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease,
                        useActivationCount,
                        adminMode});
            // The return value is the first element of the results; this operation has no out
            // parameters after it.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Starts the same request without blocking. Callback and asyncState pass straight through,
        /// and the returned IAsyncResult must later be handed to EndReleaseKeyEx4 to get the
        /// string.
        /// </summary>
        public System.IAsyncResult BeginReleaseKeyEx4(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseKeyEx4", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease,
                        useActivationCount,
                        adminMode}, callback, asyncState);
        }

        /// <summary>
        /// EndInvoke waits if the call has not finished and rethrows any failure of the request
        /// here rather than in Begin.
        /// </summary>
        public string EndReleaseKeyEx4(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Convenience overload that passes null as userState, so handlers see a null UserState.
        /// </summary>
        public void ReleaseKeyEx4Async(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode) {
            this.ReleaseKeyEx4Async(fieldName, eFieldValue, computerID, computerKey, logRelease, useActivationCount, adminMode, null);
        }

        /// <summary>
        /// Event-based form: the reply comes through the ReleaseKeyEx4 completed event rather than
        /// a return value. Completion is posted through the SynchronizationContext that was current
        /// at the call, so on a UI thread the handlers run there.
        /// </summary>
        public void ReleaseKeyEx4Async(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode, object userState) {
            // The delegate is built once and reused, so repeated calls do not each allocate a new
            // callback.
            if ((this.releaseKeyEx4Callback == null)) {
                this.releaseKeyEx4Callback = new System.Threading.SendOrPostCallback(this.OnReleaseKeyEx4Completed);
            }
            this.InvokeAsync("ReleaseKeyEx4", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease,
                        useActivationCount,
                        adminMode}, this.releaseKeyEx4Callback, userState);
        }

        /// <summary>
        /// Runs when InvokeAsync finishes, with arg being the framework's InvokeCompletedEventArgs.
        /// It repackages Results, Error, Cancelled and UserState so handlers get a typed result.
        /// </summary>
        private void OnReleaseKeyEx4Completed(object arg) {
            // With no subscriber, the reply, including any error, is dropped silently.
            if ((this.releaseKeyEx4Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.releaseKeyEx4Completed(this, new ReleaseKeyEx4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Uses the same header and binding settings as the key operations, but the reply is read
        /// from an element named "response" instead of "result". Changing either name breaks
        /// deserialization of the return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/RenewMaintenancePlanEx", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string RenewMaintenancePlanEx(string eActivationKey, System.DateTime renewalDate) {
            // XmlSerializer writes renewalDate as an XML dateTime, so the value's DateTimeKind
            // changes whether an offset or Z is sent.
            object[] results = this.Invoke("RenewMaintenancePlanEx", new object[] {
                        eActivationKey,
                        renewalDate});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Non-blocking form; finish it with EndRenewMaintenancePlanEx using the returned
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginRenewMaintenancePlanEx(string eActivationKey, System.DateTime renewalDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenewMaintenancePlanEx", new object[] {
                        eActivationKey,
                        renewalDate}, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the call started by BeginRenewMaintenancePlanEx completes; a failure of
        /// that call surfaces here.
        /// </summary>
        public string EndRenewMaintenancePlanEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Waits for a ReleaseKeyEx2 request begun through BeginInvoke and returns the first result
        /// element as a string, rethrowing any failure.
        /// </summary>
        public string EndReleaseKeyEx2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Five-argument form of ReleaseKeyEx2 with a null userState.
        /// </summary>
        public void ReleaseKeyEx2Async(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease) {
            this.ReleaseKeyEx2Async(fieldName, eFieldValue, computerID, computerKey, logRelease, null);
        }
        
        /// <summary>
        /// InvokeAsync resolves the operation's serialization settings by the name "ReleaseKeyEx2".
        /// That name and the argument order must match the operation's declared parameters.
        /// </summary>
        public void ReleaseKeyEx2Async(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, object userState) {
            if ((this.releaseKeyEx2Callback == null)) {
                this.releaseKeyEx2Callback = new System.Threading.SendOrPostCallback(this.OnReleaseKeyEx2Completed);
            }
            this.InvokeAsync("ReleaseKeyEx2", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease}, this.releaseKeyEx2Callback, userState);
        }
        
        /// <summary>
        /// Raises releaseKeyEx2Completed with ReleaseKeyEx2CompletedEventArgs; with no handler
        /// attached, the outcome is discarded.
        /// </summary>
        private void OnReleaseKeyEx2Completed(object arg) {
            if ((this.releaseKeyEx2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.releaseKeyEx2Completed(this, new ReleaseKeyEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same binding as ReleaseKeyEx4 without the adminMode argument. The action URI ends in
        /// ReleaseKeyEx3, so each numbered version is a separate server operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/ReleaseKeyEx3", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string ReleaseKeyEx3(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount) {
            // The six values go in signature order. Adding or reordering a parameter needs the
            // same change here and in the Begin and Async forms below.
            object[] results = this.Invoke("ReleaseKeyEx3", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease,
                        useActivationCount});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking ReleaseKeyEx3; finish it with EndReleaseKeyEx3.
        /// </summary>
        public System.IAsyncResult BeginReleaseKeyEx3(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseKeyEx3", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease,
                        useActivationCount}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string from results[0] once the call completes, and throws if it failed.
        /// </summary>
        public string EndReleaseKeyEx3(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void ReleaseKeyEx3Async(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount) {
            this.ReleaseKeyEx3Async(fieldName, eFieldValue, computerID, computerKey, logRelease, useActivationCount, null);
        }
        
        /// <summary>
        /// Reuses releaseKeyEx3Callback across calls; completion arrives through
        /// OnReleaseKeyEx3Completed on the captured context.
        /// </summary>
        public void ReleaseKeyEx3Async(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount, object userState) {
            if ((this.releaseKeyEx3Callback == null)) {
                this.releaseKeyEx3Callback = new System.Threading.SendOrPostCallback(this.OnReleaseKeyEx3Completed);
            }
            this.InvokeAsync("ReleaseKeyEx3", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease,
                        useActivationCount}, this.releaseKeyEx3Callback, userState);
        }
        
        /// <summary>
        /// Raises the event only when a handler is attached. The cast relies on InvokeAsync handing
        /// over InvokeCompletedEventArgs.
        /// </summary>
        private void OnReleaseKeyEx3Completed(object arg) {
            if ((this.releaseKeyEx3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.releaseKeyEx3Completed(this, new ReleaseKeyEx3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState for the renewal request.
        /// </summary>
        public void RenewMaintenancePlanExAsync(string eActivationKey, System.DateTime renewalDate) {
            this.RenewMaintenancePlanExAsync(eActivationKey, renewalDate, null);
        }
        
        /// <summary>
        /// Event-based renewal: the reply is delivered through renewMaintenancePlanExCompleted.
        /// </summary>
        public void RenewMaintenancePlanExAsync(string eActivationKey, System.DateTime renewalDate, object userState) {
            if ((this.renewMaintenancePlanExCallback == null)) {
                this.renewMaintenancePlanExCallback = new System.Threading.SendOrPostCallback(this.OnRenewMaintenancePlanExCompleted);
            }
            // Both arguments share one line but keep the signature order: key first, then date.
            this.InvokeAsync("RenewMaintenancePlanEx", new object[] {
                        eActivationKey, renewalDate}, this.renewMaintenancePlanExCallback, userState);
        }

        /// <summary>
        /// Wraps the framework results in RenewMaintenancePlanExCompletedEventArgs. When the call
        /// failed, Error is set in place of a usable result.
        /// </summary>
        private void OnRenewMaintenancePlanExCompleted(object arg) {
            if ((this.renewMaintenancePlanExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renewMaintenancePlanExCompleted(this, new RenewMaintenancePlanExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the header and reads the reply from a "response" element, as
        /// RenewMaintenancePlanEx does.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/SubscribeToMailList", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string SubscribeToMailList(string eCustomerEmail, bool includeInMailList) {
            // The email and the flag are positional; includeInMailList is serialized as an XML
            // boolean.
            object[] results = this.Invoke("SubscribeToMailList", new object[] {
                        eCustomerEmail,
                        includeInMailList});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the subscription request without blocking; callback and asyncState are handed to
        /// BeginInvoke unchanged.
        /// </summary>
        public System.IAsyncResult BeginSubscribeToMailList(string eCustomerEmail, bool includeInMailList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeToMailList", new object[] {
                        eCustomerEmail,
                        includeInMailList}, callback, asyncState);
        }
    }
}
