/*
 * Wraps SOAP operations that record and update install details into typed synchronous, Begin/End
 * and event-based asynchronous calls on a generated web-service client. Each synchronous method
 * packs its parameters into an object array in declaration order and hands it to the base protocol
 * together with its own method name, from which the base class reads that method's SOAP
 * attributes. The Begin/End and Async variants reuse the same operation name, so they send the
 * same request shape as the synchronous method they name. The Async variants lazily cache one
 * SendOrPostCallback per operation in an instance field. That callback turns the protocol's
 * completion arguments into an operation-specific event-args object for whatever handler is
 * stored.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public void AddInstallAsync(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, object userState) {
            // The delegate is created on the first call only and reused for every later call of
            // this operation, so repeated calls do not allocate a new callback.
            if ((this.addInstallCallback == null)) {
                this.addInstallCallback = new System.Threading.SendOrPostCallback(this.OnAddInstallCompleted);
            }
            // The string passed here must match the name of an attributed web method on this
            // class, because the base protocol looks up the SOAP action, namespaces and header
            // binding by that name; the array must follow that method's parameter order.
            this.InvokeAsync("AddInstall", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion}, this.addInstallCallback, userState);
        }
        
        /// <summary>
        /// Runs when an event-based AddInstall call finishes, posted through the synchronization
        /// context that was current when InvokeAsync was called.
        /// </summary>
        private void OnAddInstallCompleted(object arg) {
            // When no handler is stored, the result, error and cancel state are simply dropped.
            if ((this.addInstallCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The error and cancel flag travel with the result array, so a failed or cancelled
                // call still reaches the subscriber instead of throwing here.
                this.addInstallCompletedHandler(this, new AddInstallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/AnalyticsAddInstall", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsAddInstall(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion) {
            // Blocks until the server replies; a SOAP fault or transport failure surfaces as an
            // exception from Invoke rather than as a return value. In the array, trial sits at
            // index 6 and majorVersion and minorVersion at indexes 8 and 9.
            object[] results = this.Invoke("AnalyticsAddInstall", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion});
            // With a wrapped literal binding, the reply's "response" element is deserialized as
            // the first entry of the result array, hence index 0.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsAddInstall(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            // Starts the same request as AnalyticsAddInstall without blocking; the returned
            // IAsyncResult must later be passed to EndAnalyticsAddInstall to get the reply or its
            // exception.
            return this.BeginInvoke("AnalyticsAddInstall", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsAddInstall(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still running and rethrows any failure that occurred
            // during the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsAddInstallAsync(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion) {
            // Forwards with a null user state, which gives no per-call token for matching a
            // completion to its call.
            this.AnalyticsAddInstallAsync(eSoftwareVersion, osVersion, computerName, computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion, null);
        }
        
        /// <remarks/>
        public void AnalyticsAddInstallAsync(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, object userState) {
            // A non-null userState must be unique among calls still in flight, because the
            // protocol tracks pending asynchronous calls by that object.
            if ((this.analyticsAddInstallCallback == null)) {
                this.analyticsAddInstallCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsAddInstallCompleted);
            }
            // Returns at once; the reply is delivered later through the cached callback and never
            // as a return value.
            this.InvokeAsync("AnalyticsAddInstall", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion}, this.analyticsAddInstallCallback, userState);
        }
        
        /// <summary>
        /// Converts the generic completion arguments into the AnalyticsAddInstall event-args type
        /// and passes them to the stored handler.
        /// </summary>
        private void OnAnalyticsAddInstallCompleted(object arg) {
            if ((this.analyticsAddInstallCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender passed is this client, so one handler can serve several client
                // instances.
                this.analyticsAddInstallCompletedHandler(this, new AnalyticsAddInstallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/AnalyticsAddInstallEx", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsAddInstallEx(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3) {
            // Same request as AnalyticsAddInstall plus three free-form strings; customData1 to
            // customData3 occupy indexes 10 to 12, after minorVersion at index 9.
            object[] results = this.Invoke("AnalyticsAddInstallEx", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion,
                        customData1,
                        customData2,
                        customData3});
            // The cast expects the server's "response" element to deserialize as a string,
            // matching the declared return type.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsAddInstallEx(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3, System.AsyncCallback callback, object asyncState) {
            // Any callback supplied runs when the request completes, and asyncState comes back on
            // the IAsyncResult it receives.
            return this.BeginInvoke("AnalyticsAddInstallEx", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion,
                        customData1,
                        customData2,
                        customData3}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsAddInstallEx(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult returned by BeginAnalyticsAddInstallEx for this same
            // client.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsAddInstallExAsync(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3) {
            // Convenience overload that passes null as the user state.
            this.AnalyticsAddInstallExAsync(eSoftwareVersion, osVersion, computerName, computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion, customData1, customData2, customData3, null);
        }
        
        /// <remarks/>
        public void AnalyticsAddInstallExAsync(string eSoftwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3, object userState) {
            // Each operation keeps its own callback field, so completions of different operations
            // reach different handlers.
            if ((this.analyticsAddInstallExCallback == null)) {
                this.analyticsAddInstallExCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsAddInstallExCompleted);
            }
            // The thirteen values are serialized as child elements of the wrapped request element,
            // in this order.
            this.InvokeAsync("AnalyticsAddInstallEx", new object[] {
                        eSoftwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion,
                        customData1,
                        customData2,
                        customData3}, this.analyticsAddInstallExCallback, userState);
        }
        
        /// <summary>
        /// Completion target for AnalyticsAddInstallEx calls made through the event-based
        /// overloads.
        /// </summary>
        private void OnAnalyticsAddInstallExCompleted(object arg) {
            if ((this.analyticsAddInstallExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState is the object given to AnalyticsAddInstallExAsync, letting a handler
                // tell concurrent calls apart.
                this.analyticsAddInstallExCompletedHandler(this, new AnalyticsAddInstallExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/AnalyticsUpdateInstall", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsUpdateInstall(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion) {
            // eInstallID comes first here, so every field shifts by one compared with
            // AnalyticsAddInstall: trial moves to index 7 and minorVersion to index 10.
            object[] results = this.Invoke("AnalyticsUpdateInstall", new object[] {
                        eInstallID,
                        softwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion});
            // The reply string is returned unchanged; any meaning in its content is left to the
            // caller.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsUpdateInstall(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            // Same positional layout as AnalyticsUpdateInstall, with eInstallID at index 0 and
            // softwareVersion at index 1.
            return this.BeginInvoke("AnalyticsUpdateInstall", new object[] {
                        eInstallID,
                        softwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsUpdateInstall(System.IAsyncResult asyncResult) {
            // Blocks until completion if called early, and throws the request's exception if it
            // failed.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsUpdateInstallAsync(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion) {
            // Passing null means the pending call cannot be told apart from other null-state
            // calls.
            this.AnalyticsUpdateInstallAsync(eInstallID, softwareVersion, osVersion, computerName, computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion, null);
        }
        
        /// <remarks/>
        public void AnalyticsUpdateInstallAsync(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, object userState) {
            // As with the other operations, the delegate is created only when the field is still
            // null and is then shared by all later calls.
            if ((this.analyticsUpdateInstallCallback == null)) {
                this.analyticsUpdateInstallCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsGetAllInstallsOperationCompleted);
            }
            // Sends the update asynchronously under the operation name AnalyticsUpdateInstall,
            // using the cached callback for completion.
            this.InvokeAsync("AnalyticsUpdateInstall", new object[] {
                        eInstallID,
                        softwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion}, this.analyticsUpdateInstallCallback, userState);
        }
    }
}
