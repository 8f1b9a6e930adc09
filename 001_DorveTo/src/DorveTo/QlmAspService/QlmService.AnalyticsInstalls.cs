/*
 * Adds analytics calls to a SOAP client proxy. They read install data and per-day user data from
 * the remote service, and they delete installs. Each call comes in up to three forms, and all of
 * them go through the SoapHttpClientProtocol base. The blocking form uses Invoke, the Begin/End
 * pair uses BeginInvoke and EndInvoke, and the event form uses InvokeAsync. Each event form makes
 * its SendOrPostCallback on first use and keeps it in a field; on completion that callback wraps
 * the results in typed event args and passes them to the call's handler field, if one is set.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public string EndAnalyticsGetAllInstalls(System.IAsyncResult asyncResult, out string response) {
            // EndInvoke waits for the call started with the matching BeginInvoke on this proxy to
            // finish, and it throws any error that call hit.
            object[] results = this.EndInvoke(asyncResult);
            // The results array holds the return value in slot 0 and then the out values in
            // declared order, so response is in slot 1; swapping these indexes would swap the two
            // strings with no error.
            response =((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsGetAllInstallsAsync(string eFilter) {
            // Passes null as userState, so the completed event's UserState is null for calls made
            // through this overload.
            this.AnalyticsGetAllInstallsAsync(eFilter, null);
        }
        
        /// <remarks/>
        public void AnalyticsGetAllInstallsAsync(string eFilter, object userState) {
            // The callback is made once and reused by every later event-form call of this
            // operation, so all of them report through OnAnalyticsGetAllInstallsCompleted.
            if ((this.analyticsGetAllInstallsOperationCompleted == null)) {
                this.analyticsGetAllInstallsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAnalyticsGetAllInstallsCompleted);
            }
            // InvokeAsync returns at once; when the call ends, the base class posts the callback
            // with an InvokeCompletedEventArgs that carries the results, any error, the cancel
            // flag and userState.
            this.InvokeAsync("AnalyticsGetAllInstalls", new object[] {
                        eFilter}, this.analyticsGetAllInstallsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an event-form AnalyticsGetAllInstalls call ends; with no handler set, the
        /// outcome of the call, error included, goes unreported.
        /// </summary>
        private void OnAnalyticsGetAllInstallsCompleted(object arg) {
            if ((this.analyticsGetAllInstallsCompletedHandler2 != null)) {
                // The cast holds because InvokeAsync hands the callback this type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on unchanged, and the proxy
                // itself is given as the sender.
                this.analyticsGetAllInstallsCompletedHandler2(this, new AnalyticsGetAllInstallsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/AnalyticsGetInstallsByDay", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("dataSet")]
        public string AnalyticsGetInstallsByDay(string eFilter, string dateField, out string response) {
            // Invoke blocks until the reply comes and throws on a SOAP fault or transport error.
            // The SoapHeader attribute sends the member it names as a header, and the return value
            // is read from the dataSet element. The array order, eFilter then dateField, must
            // match the parameter order of the wrapped request.
            object[] results = this.Invoke("AnalyticsGetInstallsByDay", new object[] {
                        eFilter,
                        dateField});
            // response is the operation's one out value, so it sits right after the return value
            // in slot 1.
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsGetInstallsByDay(string eFilter, string dateField, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the IAsyncResult must later be given to
            // EndAnalyticsGetInstallsByDay to get both strings or the error.
            return this.BeginInvoke("AnalyticsGetInstallsByDay", new object[] {
                        eFilter,
                        dateField}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsGetInstallsByDay(System.IAsyncResult asyncResult, out string response) {
            // Waits for completion if the call is still running, and throws any error it hit.
            object[] results = this.EndInvoke(asyncResult);
            // Same order as the blocking form: slot 0 is the return value and slot 1 is response.
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsGetInstallsByDayAsync(string eFilter, string dateField) {
            // With a null userState, the completed event's UserState is null.
            this.AnalyticsGetInstallsByDayAsync(eFilter, dateField, null);
        }
        
        /// <remarks/>
        public void AnalyticsGetInstallsByDayAsync(string eFilter, string dateField, object userState) {
            // The callback is made lazily and kept for reuse by every later call of this
            // operation.
            if ((this.analyticsGetInstallsByDayOperationCompleted == null)) {
                this.analyticsGetInstallsByDayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAnalyticsGetInstallsByDayCompleted);
            }
            // Both arguments travel in the same order as in the blocking form, and completion is
            // reported through the stored callback.
            this.InvokeAsync("AnalyticsGetInstallsByDay", new object[] {
                        eFilter,
                        dateField}, this.analyticsGetInstallsByDayOperationCompleted, userState);
        }
        
        /// <summary>
        /// With no handler assigned, the completed call's results and any error are dropped.
        /// </summary>
        private void OnAnalyticsGetInstallsByDayCompleted(object arg) {
            if ((this.analyticsGetInstallsByDayCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the raw results to the typed event args, which read the two strings from
                // them.
                this.analyticsGetInstallsByDayCompletedHandler(this, new AnalyticsGetInstallsByDayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/AnalyticsGetUsersPerDay", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("dataSet")]
        public string AnalyticsGetUsersPerDay(string eFilter, string dateField, out string response) {
            // Same shape as AnalyticsGetInstallsByDay and differs only in the operation name, so
            // any change to one form should be mirrored in the other.
            object[] results = this.Invoke("AnalyticsGetUsersPerDay", new object[] {
                        eFilter,
                        dateField});
            // Slot 1 is the out value response and slot 0 is the return value.
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsGetUsersPerDay(string eFilter, string dateField, System.AsyncCallback callback, object asyncState) {
            // The IAsyncResult returned here is the only way to get the strings, through
            // EndAnalyticsGetUsersPerDay.
            return this.BeginInvoke("AnalyticsGetUsersPerDay", new object[] {
                        eFilter,
                        dateField}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsGetUsersPerDay(System.IAsyncResult asyncResult, out string response) {
            // Throws here if the remote call failed, not in BeginAnalyticsGetUsersPerDay.
            object[] results = this.EndInvoke(asyncResult);
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsGetUsersPerDayAsync(string eFilter, string dateField) {
            // Sends a null userState.
            this.AnalyticsGetUsersPerDayAsync(eFilter, dateField, null);
        }
        
        /// <remarks/>
        public void AnalyticsGetUsersPerDayAsync(string eFilter, string dateField, object userState) {
            // Built on first use, so every event-form call of this operation shares one callback
            // instance.
            if ((this.analyticsGetUsersPerDayOperationCompleted == null)) {
                this.analyticsGetUsersPerDayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAnalyticsGetUsersPerDayCompleted);
            }
            // Returns at once, and the outcome reaches OnAnalyticsGetUsersPerDayCompleted.
            this.InvokeAsync("AnalyticsGetUsersPerDay", new object[] {
                        eFilter,
                        dateField}, this.analyticsGetUsersPerDayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Only forwards the outcome when a handler is set.
        /// </summary>
        private void OnAnalyticsGetUsersPerDayCompleted(object arg) {
            if ((this.analyticsGetUsersPerDayCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args get the unchanged results array, so the slot order must match the
                // blocking form.
                this.analyticsGetUsersPerDayCompletedHandler(this, new AnalyticsGetUsersPerDayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/AnalyticsDeleteInstall", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsDeleteInstall(string eInstallID) {
            // Has no out value, so results holds only the return value, read from the response
            // element, in slot 0.
            object[] results = this.Invoke("AnalyticsDeleteInstall", new object[] {
                        eInstallID});
            // The single slot is the whole reply.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsDeleteInstall(string eInstallID, System.AsyncCallback callback, object asyncState) {
            // Takes one install ID in place of a filter, and the IAsyncResult goes to
            // EndAnalyticsDeleteInstall.
            return this.BeginInvoke("AnalyticsDeleteInstall", new object[] {
                        eInstallID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsDeleteInstall(System.IAsyncResult asyncResult) {
            // Throws any error from the remote call and otherwise returns the one string in slot
            // 0.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsDeleteInstallAsync(string eInstallID) {
            // Passes a null userState.
            this.AnalyticsDeleteInstallAsync(eInstallID, null);
        }
        
        /// <remarks/>
        public void AnalyticsDeleteInstallAsync(string eInstallID, object userState) {
            // Built on first use and reused by later calls.
            if ((this.analyticsDeleteInstallOperationCompleted == null)) {
                this.analyticsDeleteInstallOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAnalyticsDeleteInstallCompleted);
            }
            // Returns before the delete finishes; the result arrives through the stored callback.
            this.InvokeAsync("AnalyticsDeleteInstall", new object[] {
                        eInstallID}, this.analyticsDeleteInstallOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a handler, the delete's result and any error go unseen.
        /// </summary>
        private void OnAnalyticsDeleteInstallCompleted(object arg) {
            if ((this.analyticsDeleteInstallCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The results array has only slot 0 here.
                this.analyticsDeleteInstallCompletedHandler(this, new AnalyticsDeleteInstallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/AnalyticsDeleteInstalls", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsDeleteInstalls(string eFilter) {
            // Sends a filter string in place of a single install ID, so one call may cover many
            // installs; as with the single delete, only a return value comes back.
            object[] results = this.Invoke("AnalyticsDeleteInstalls", new object[] {
                        eFilter});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsDeleteInstalls(string eFilter, System.AsyncCallback callback, object asyncState) {
            // Starts the filtered delete without waiting for it.
            return this.BeginInvoke("AnalyticsDeleteInstalls", new object[] {
                        eFilter}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsDeleteInstalls(System.IAsyncResult asyncResult) {
            // Throws any error from the call; otherwise slot 0 is the result.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsDeleteInstallsAsync(string eFilter) {
            // With a null userState, callers can't tell calls apart by UserState.
            this.AnalyticsDeleteInstallsAsync(eFilter, null);
        }
        
        /// <remarks/>
        public void AnalyticsDeleteInstallsAsync(string eFilter, object userState) {
            // Created once and shared by all later event-form calls of this operation.
            if ((this.analyticsDeleteInstallsOperationCompleted == null)) {
                this.analyticsDeleteInstallsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAnalyticsDeleteInstallsCompleted);
            }
            // Returns at once; completion is posted to OnAnalyticsDeleteInstallsCompleted.
            this.InvokeAsync("AnalyticsDeleteInstalls", new object[] {
                        eFilter}, this.analyticsDeleteInstallsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards only when a handler field is set.
        /// </summary>
        private void OnAnalyticsDeleteInstallsCompleted(object arg) {
            if ((this.analyticsDeleteInstallsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome unchanged for the handler, with this proxy as the sender.
                this.analyticsDeleteInstallsCompletedHandler(this, new AnalyticsDeleteInstallsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
