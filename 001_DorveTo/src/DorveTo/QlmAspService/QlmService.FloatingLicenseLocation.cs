/*
 * Calls five operations of the QlmService SOAP web service through a proxy class derived from
 * SoapHttpClientProtocol, offering each operation in up to three calling styles. The blocking
 * method packs its arguments into an object array, sends it with Invoke and casts the first
 * element of the reply to string. The Begin/End pair splits that same round trip around an
 * IAsyncResult. The ...Async methods start the call with InvokeAsync and later route the
 * completion through a private On...Completed method, which raises that operation's callback with
 * typed event args. Each operation has its own cached SendOrPostCallback field and its own
 * callback field, shared only among that operation's members.
 */
namespace DorveTo.QlmAspService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void IsIllegalComputerEx2Async(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, int computerType, object userState) {
            // The completion delegate is created on first use and then reused by every later call
            // on this proxy instance, so repeated async calls do not allocate a new delegate each
            // time.
            if ((this.isIllegalComputerEx2OperationCompleted == null)) {
                this.isIllegalComputerEx2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsIllegalComputerEx2Completed);
            }
            // The order of this array must match the operation's parameter order, because the
            // framework maps elements by position; computerType, the seventh argument, sits at
            // index 6. userState travels with the call and comes back unchanged in the completion
            // args.
            this.InvokeAsync("IsIllegalComputerEx2", new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        autoActivate,
                        computerType}, this.isIllegalComputerEx2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, posted by the event-based async pattern to the
        /// synchronization context captured when the call started, such as a UI thread.
        /// </summary>
        private void OnIsIllegalComputerEx2Completed(object arg) {
            // If no handler is attached, the completion is dropped silently, including any error
            // the call produced.
            if ((this.isIllegalComputerEx2Callback != null)) {
                // The framework passes InvokeCompletedEventArgs here, so the cast holds. It
                // carries the raw result array, any exception, the cancelled flag and the caller's
                // userState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed on as the untyped object array; the typed event args class is
                // what reads the return value from it.
                this.isIllegalComputerEx2Callback(this, new IsIllegalComputerEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-maker.example/qlmweb/UsesAdminEncryption", RequestNamespace="http://www.license-maker.example/qlmweb", ResponseNamespace="http://www.license-maker.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string UsesAdminEncryption(string eMethodName) {
            // Invoke blocks until the response arrives and throws on a SOAP fault or a transport
            // failure. The name string is used to look up this attributed method by reflection, so
            // it must match the method name exactly.
            object[] results = this.Invoke("UsesAdminEncryption", new object[] {
                        eMethodName});
            // The wrapped response holds a single return element, named results by the return
            // attribute above, so index 0 is the only value.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUsesAdminEncryption(string eMethodName, System.AsyncCallback callback, object asyncState) {
            // Sends the same request without blocking. callback runs when the request finishes,
            // and asyncState comes back through IAsyncResult.AsyncState.
            return this.BeginInvoke("UsesAdminEncryption", new object[] {
                        eMethodName}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUsesAdminEncryption(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult returned by BeginUsesAdminEncryption. An exception
            // from the call is rethrown here, not when Begin was called.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UsesAdminEncryptionAsync(string eMethodName) {
            // With a null userState, a handler cannot tell this completion apart from others by
            // its state object.
            this.UsesAdminEncryptionAsync(eMethodName, null);
        }
        
        /// <remarks/>
        public void UsesAdminEncryptionAsync(string eMethodName, object userState) {
            // Cached the same way as in the other async methods of this class.
            if ((this.usesAdminEncryptionOperationCompleted == null)) {
                this.usesAdminEncryptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUsesAdminEncryptionCompleted);
            }
            // The completion reaches OnUsesAdminEncryptionCompleted through the cached delegate.
            this.InvokeAsync("UsesAdminEncryption", new object[] {
                        eMethodName}, this.usesAdminEncryptionOperationCompleted, userState);
        }
        
        private void OnUsesAdminEncryptionCompleted(object arg) {
            // Same null-handler rule as the other completion methods: without a subscriber, both
            // the result and any error are discarded.
            if ((this.usesAdminEncryptionCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.usesAdminEncryptionCallback(this, new UsesAdminEncryptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-maker.example/qlmweb/GetFloatingLicenseLocation", RequestNamespace="http://www.license-maker.example/qlmweb", ResponseNamespace="http://www.license-maker.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetFloatingLicenseLocation(string eActivationKey) {
            // Here the return element is named result, not results as in UsesAdminEncryption; each
            // name has to match what the service sends back.
            object[] results = this.Invoke("GetFloatingLicenseLocation", new object[] {
                        eActivationKey});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetFloatingLicenseLocation(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            // The Begin half of the same request; pair it with EndGetFloatingLicenseLocation.
            return this.BeginInvoke("GetFloatingLicenseLocation", new object[] {
                        eActivationKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetFloatingLicenseLocation(System.IAsyncResult asyncResult) {
            // Blocks until the call finishes if it has not yet completed, then returns the single
            // string result or rethrows the call's failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetFloatingLicenseLocationAsync(string eActivationKey) {
            // Convenience overload that forwards a null userState.
            this.GetFloatingLicenseLocationAsync(eActivationKey, null);
        }
        
        /// <remarks/>
        public void GetFloatingLicenseLocationAsync(string eActivationKey, object userState) {
            // The delegate is created once and shared by all GetFloatingLicenseLocation async
            // calls on this instance.
            if ((this.getFloatingLicenseLocationOperationCompleted == null)) {
                this.getFloatingLicenseLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFloatingLicenseLocationCompleted);
            }
            this.InvokeAsync("GetFloatingLicenseLocation", new object[] {
                        eActivationKey}, this.getFloatingLicenseLocationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the framework's completion into GetFloatingLicenseLocationCompletedEventArgs for
        /// subscribers.
        /// </summary>
        private void OnGetFloatingLicenseLocationCompleted(object arg) {
            if ((this.getFloatingLicenseLocationCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFloatingLicenseLocationCallback(this, new GetFloatingLicenseLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-maker.example/qlmweb/SetFloatingLicenseLocation", RequestNamespace="http://www.license-maker.example/qlmweb", ResponseNamespace="http://www.license-maker.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string SetFloatingLicenseLocation(string eActivationKey, string location) {
            // The key goes at index 0 and location at index 1. Swapping them in the array would
            // send each value under the other parameter's element name.
            object[] results = this.Invoke("SetFloatingLicenseLocation", new object[] {
                        eActivationKey,
                        location});
            // The reply is a string, not a success flag, so callers must interpret its content
            // themselves.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetFloatingLicenseLocation(string eActivationKey, string location, System.AsyncCallback callback, object asyncState) {
            // Same argument layout as the blocking call, with callback and asyncState added at the
            // end.
            return this.BeginInvoke("SetFloatingLicenseLocation", new object[] {
                        eActivationKey,
                        location}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndSetFloatingLicenseLocation(System.IAsyncResult asyncResult) {
            // Call this once per Begin; the cast assumes the service returned a string or null.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SetFloatingLicenseLocationAsync(string eActivationKey, string location) {
            // Forwards to the full overload with a null userState.
            this.SetFloatingLicenseLocationAsync(eActivationKey, location, null);
        }
        
        /// <remarks/>
        public void SetFloatingLicenseLocationAsync(string eActivationKey, string location, object userState) {
            // Lazy creation of the shared completion delegate, as in the other operations.
            if ((this.setFloatingLicenseLocationOperationCompleted == null)) {
                this.setFloatingLicenseLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetFloatingLicenseLocationCompleted);
            }
            this.InvokeAsync("SetFloatingLicenseLocation", new object[] {
                        eActivationKey,
                        location}, this.setFloatingLicenseLocationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a subscriber to setFloatingLicenseLocationCallback, the reply is never seen.
        /// </summary>
        private void OnSetFloatingLicenseLocationCompleted(object arg) {
            if ((this.setFloatingLicenseLocationCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFloatingLicenseLocationCallback(this, new SetFloatingLicenseLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-maker.example/qlmweb/ArchiveLicenses", RequestNamespace="http://www.license-maker.example/qlmweb", ResponseNamespace="http://www.license-maker.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string ArchiveLicenses(string eActivationKeys, bool revoked, bool expiredTrials, int expiredDays, System.DateTime from, System.DateTime to, bool simulate) {
            // Seven arguments in fixed positions: eActivationKeys at index 0, the flags and
            // expiredDays at indexes 1 to 3, from and to at 4 and 5, and simulate at 6. The bool,
            // int and DateTime values are boxed into the array.
            object[] results = this.Invoke("ArchiveLicenses", new object[] {
                        eActivationKeys,
                        revoked,
                        expiredTrials,
                        expiredDays,
                        from,
                        to,
                        simulate});
            // The result is a single string, read from index 0 like every other operation in this
            // class.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginArchiveLicenses(string eActivationKeys, bool revoked, bool expiredTrials, int expiredDays, System.DateTime from, System.DateTime to, bool simulate, System.AsyncCallback callback, object asyncState) {
            // Adds callback and asyncState after the seven operation arguments; their order still
            // has to match the blocking call.
            return this.BeginInvoke("ArchiveLicenses", new object[] {
                        eActivationKeys,
                        revoked,
                        expiredTrials,
                        expiredDays,
                        from,
                        to,
                        simulate}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndArchiveLicenses(System.IAsyncResult asyncResult) {
            // Rethrows any failure from the archive request and otherwise returns its string
            // result.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ArchiveLicensesAsync(string eActivationKeys, bool revoked, bool expiredTrials, int expiredDays, System.DateTime from, System.DateTime to, bool simulate) {
            // Passes null as userState, so completions of concurrent archive calls cannot be told
            // apart by their state object.
            this.ArchiveLicensesAsync(eActivationKeys, revoked, expiredTrials, expiredDays, from, to, simulate, null);
        }
        
        /// <remarks/>
        public void ArchiveLicensesAsync(string eActivationKeys, bool revoked, bool expiredTrials, int expiredDays, System.DateTime from, System.DateTime to, bool simulate, object userState) {
            // One cached delegate serves every ArchiveLicensesAsync call on this proxy.
            if ((this.archiveLicensesOperationCompleted == null)) {
                this.archiveLicensesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnArchiveLicensesCompleted);
            }
            // Same positional layout as the blocking ArchiveLicenses; the completion is routed to
            // OnArchiveLicensesCompleted.
            this.InvokeAsync("ArchiveLicenses", new object[] {
                        eActivationKeys,
                        revoked,
                        expiredTrials,
                        expiredDays,
                        from,
                        to,
                        simulate}, this.archiveLicensesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Last step of the event-based path: turns the untyped completion into
        /// ArchiveLicensesCompletedEventArgs when a handler is attached.
        /// </summary>
        private void OnArchiveLicensesCompleted(object arg) {
            if ((this.archiveLicensesCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.archiveLicensesCallback(this, new ArchiveLicensesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
