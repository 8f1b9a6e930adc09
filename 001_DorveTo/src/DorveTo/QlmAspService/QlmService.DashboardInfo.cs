/*
 * Client calls to four dashboard operations on a SOAP web service, each of which returns one
 * string result. Every operation can be called three ways: as a blocking call through Invoke, as a
 * Begin/End pair over IAsyncResult, or as event-based Async overloads. The Async overloads route
 * completion through a SendOrPostCallback that is created once, into a private method that raises
 * the matching completed delegate. Each call passes its arguments as a positional object array and
 * names the operation by its attributed synchronous method, which supplies the SOAP action, the
 * namespaces and the QlmSoapHeaderValue header. The Ex variants differ only by an extra
 * affiliateID argument sent last.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetDashboardInfo", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetDashboardInfo(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod) {
            // Invoke looks up the metadata of the method named "GetDashboardInfo" on this class
            // and writes the array, in order, as children of the wrapped request element. It then
            // blocks until the reply arrives. Array order must match this method's parameter
            // order, and a SOAP fault comes back as an exception thrown here.
            object[] results = this.Invoke("GetDashboardInfo", new object[] {
                        eCustomSearch,
                        recentOrdersPeriod,
                        upcomingRenewalsPeriod});
            // results holds the return value first, followed by any out parameters. This operation
            // has none, so index 0 is the result element: a missing element gives null, and a
            // value of another type makes the cast throw.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDashboardInfo(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, System.AsyncCallback callback, object asyncState) {
            // Sends the same request without blocking. The name string must still be the
            // attributed method's name so that the same action and header are used. callback runs
            // when the reply arrives, and asyncState comes back through the IAsyncResult.
            return this.BeginInvoke("GetDashboardInfo", new object[] {
                        eCustomSearch,
                        recentOrdersPeriod,
                        upcomingRenewalsPeriod}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDashboardInfo(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still running and rethrows any error it raised.
            // asyncResult must come from BeginGetDashboardInfo, because the reply is unpacked as
            // this operation's result.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDashboardInfoAsync(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod) {
            // Passes a null userState, so the completed event gives no token for telling
            // overlapping calls apart.
            this.GetDashboardInfoAsync(eCustomSearch, recentOrdersPeriod, upcomingRenewalsPeriod, null);
        }
        
        /// <remarks/>
        public void GetDashboardInfoAsync(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, object userState) {
            // The delegate is built on the first async call and reused afterwards, so later calls
            // allocate no new callback.
            if ((this.getDashboardInfoOperationCompleted == null)) {
                this.getDashboardInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDashboardInfoOperationCompleted);
            }
            // Returns at once. When the call ends, the callback is posted to the synchronization
            // context that was current here (for example a UI thread) rather than run on the
            // thread that received the reply.
            this.InvokeAsync("GetDashboardInfo", new object[] {
                        eCustomSearch,
                        recentOrdersPeriod,
                        upcomingRenewalsPeriod}, this.getDashboardInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// arg is the InvokeCompletedEventArgs built by the base class. Its Results, Error,
        /// Cancelled and UserState are copied into the operation-specific args type. With no
        /// subscriber the reply, including any error, is dropped without notice.
        /// </summary>
        private void OnGetDashboardInfoOperationCompleted(object arg) {
            if ((this.dashboardInfoCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dashboardInfoCompletedHandler(this, new GetDashboardInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetDashboardInfoEx", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetDashboardInfoEx(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, string affiliateID) {
            // Same request as GetDashboardInfo, with affiliateID added as the fourth element. Keep
            // the array order in step with the parameter list.
            object[] results = this.Invoke("GetDashboardInfoEx", new object[] {
                        eCustomSearch,
                        recentOrdersPeriod,
                        upcomingRenewalsPeriod,
                        affiliateID});
            // Index 0 is the single result element. null passes through, and a value of another
            // type throws on the cast.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDashboardInfoEx(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, string affiliateID, System.AsyncCallback callback, object asyncState) {
            // Non-blocking form of GetDashboardInfoEx. The reply must be collected with
            // EndGetDashboardInfoEx using the returned IAsyncResult.
            return this.BeginInvoke("GetDashboardInfoEx", new object[] {
                        eCustomSearch,
                        recentOrdersPeriod,
                        upcomingRenewalsPeriod,
                        affiliateID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDashboardInfoEx(System.IAsyncResult asyncResult) {
            // Blocks until completion and rethrows the call's error. Pair it only with results
            // from BeginGetDashboardInfoEx.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDashboardInfoExAsync(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, string affiliateID) {
            // A null userState leaves completions without an identifying token.
            this.GetDashboardInfoExAsync(eCustomSearch, recentOrdersPeriod, upcomingRenewalsPeriod, affiliateID, null);
        }
        
        /// <remarks/>
        public void GetDashboardInfoExAsync(string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, string affiliateID, object userState) {
            // Created once and reused, as in the other operations.
            if ((this.getDashboardInfoExOperationCompleted == null)) {
                this.getDashboardInfoExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDashboardInfoExOperationCompleted);
            }
            // Completion is posted to the synchronization context that was current when this call
            // was made.
            this.InvokeAsync("GetDashboardInfoEx", new object[] {
                        eCustomSearch,
                        recentOrdersPeriod,
                        upcomingRenewalsPeriod,
                        affiliateID}, this.getDashboardInfoExOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome to dashboardInfoExCompletedHandler. If no handler is set, the reply
        /// and any error are ignored.
        /// </summary>
        private void OnGetDashboardInfoExOperationCompleted(object arg) {
            if ((this.dashboardInfoExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dashboardInfoExCompletedHandler(this, new GetDashboardInfoExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetDashboardLicenseInfo", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetDashboardLicenseInfo(string eActivationKey, string computerKey, string computerID) {
            // Sends eActivationKey, computerKey and computerID in that order as the wrapped
            // request's children, and blocks until the reply. Faults are thrown as exceptions.
            object[] results = this.Invoke("GetDashboardLicenseInfo", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID});
            // The operation has no out parameters, so the string result is the first entry.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDashboardLicenseInfo(string eActivationKey, string computerKey, string computerID, System.AsyncCallback callback, object asyncState) {
            // Asynchronous form. It uses the synchronous method's name so that its attributes
            // decide the action and header.
            return this.BeginInvoke("GetDashboardLicenseInfo", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDashboardLicenseInfo(System.IAsyncResult asyncResult) {
            // Waits for the call started by BeginGetDashboardLicenseInfo and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDashboardLicenseInfoAsync(string eActivationKey, string computerKey, string computerID) {
            // Delegates with a null userState.
            this.GetDashboardLicenseInfoAsync(eActivationKey, computerKey, computerID, null);
        }
        
        /// <remarks/>
        public void GetDashboardLicenseInfoAsync(string eActivationKey, string computerKey, string computerID, object userState) {
            // The delegate is made lazily, once per instance, for this operation.
            if ((this.getDashboardLicenseInfoOperationCompleted == null)) {
                this.getDashboardLicenseInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDashboardLicenseInfoOperationCompleted);
            }
            // Completion is marshalled to the synchronization context captured for this call.
            this.InvokeAsync("GetDashboardLicenseInfo", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID}, this.getDashboardLicenseInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the base-class args in GetDashboardLicenseInfoCompletedEventArgs for
        /// dashboardLicenseInfoCompletedHandler. Nothing happens if the handler is unset.
        /// </summary>
        private void OnGetDashboardLicenseInfoOperationCompleted(object arg) {
            if ((this.dashboardLicenseInfoCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dashboardLicenseInfoCompletedHandler(this, new GetDashboardLicenseInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/GetDashboardLicenseInfoEx", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetDashboardLicenseInfoEx(string eActivationKey, string computerKey, string computerID, string affiliateID) {
            // Same as GetDashboardLicenseInfo, with affiliateID appended as the fourth element.
            object[] results = this.Invoke("GetDashboardLicenseInfoEx", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        affiliateID});
            // Index 0 is the result element, since there are no out parameters.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDashboardLicenseInfoEx(string eActivationKey, string computerKey, string computerID, string affiliateID, System.AsyncCallback callback, object asyncState) {
            // Starts GetDashboardLicenseInfoEx without blocking. The matching End method collects
            // the reply.
            return this.BeginInvoke("GetDashboardLicenseInfoEx", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        affiliateID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDashboardLicenseInfoEx(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows errors. asyncResult must come from
            // BeginGetDashboardLicenseInfoEx.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDashboardLicenseInfoExAsync(string eActivationKey, string computerKey, string computerID, string affiliateID) {
            // A null userState means completions carry no caller token.
            this.GetDashboardLicenseInfoExAsync(eActivationKey, computerKey, computerID, affiliateID, null);
        }
        
        /// <remarks/>
        public void GetDashboardLicenseInfoExAsync(string eActivationKey, string computerKey, string computerID, string affiliateID, object userState) {
            // The callback is created once and shared by every later call of this operation.
            if ((this.getDashboardLicenseInfoExOperationCompleted == null)) {
                this.getDashboardLicenseInfoExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDashboardLicenseInfoExOperationCompleted);
            }
            // Completion is posted to the synchronization context that was current at this call.
            this.InvokeAsync("GetDashboardLicenseInfoEx", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        affiliateID}, this.getDashboardLicenseInfoExOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises dashboardLicenseInfoExHandler, the delegate a subscriber must set to receive this
        /// operation's completions. Without it the outcome is discarded.
        /// </summary>
        private void OnGetDashboardLicenseInfoExOperationCompleted(object arg) {
            if ((this.dashboardLicenseInfoExHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dashboardLicenseInfoExHandler(this, new GetDashboardLicenseInfoExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
