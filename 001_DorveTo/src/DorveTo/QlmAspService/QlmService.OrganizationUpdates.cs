/*
 * Client calls that change organization data through the remote SOAP service, with warning 1591
 * (missing XML doc comments on public members) turned off for the file. Each operation comes in
 * three forms: a blocking call, a Begin/End pair built on IAsyncResult, and an event-based Async
 * method that reports through a completed event field. Every form passes its arguments to the base
 * protocol class as a positional object array and reads the string reply from the first result
 * slot. The Async forms share one SendOrPostCallback field per operation, created on first use and
 * then reused.
 */
#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public string EndUpdateCustomersOrganizationByDomain(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call tied to this IAsyncResult, rethrows any failure from
            // it, and returns the reply values. Only the first value, the string result, is used.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCustomersOrganizationByDomainAsync(string eOrganization) {
            this.UpdateCustomersOrganizationByDomainAsync(eOrganization, null);
        }
        
        /// <remarks/>
        public void UpdateCustomersOrganizationByDomainAsync(string eOrganization, object userState) {
            // The delegate is built once and cached in the field, so repeated Async calls reuse
            // the same callback.
            if ((this.updateCustomersOrganizationByDomainCallback == null)) {
                this.updateCustomersOrganizationByDomainCallback = new System.Threading.SendOrPostCallback(this.OnUpdateCustomersOrganizationByDomainCompleted);
            }
            // InvokeAsync returns at once. When the call ends, the callback is posted through the
            // caller's synchronization context. userState labels this call for CancelAsync and
            // comes back in the completed args.
            this.InvokeAsync("UpdateCustomersOrganizationByDomain", new object[] {
                        eOrganization}, this.updateCustomersOrganizationByDomainCallback, userState);
        }
        
        private void OnUpdateCustomersOrganizationByDomainCompleted(object arg) {
            // With no handler attached, the completion is dropped, so the result or error of the
            // call cannot be seen.
            if ((this.updateCustomersOrganizationByDomainCompleted != null)) {
                // The callback argument is the InvokeCompletedEventArgs built by the base class.
                // Its Results, Error, Cancelled and UserState are passed on into the typed event
                // args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCustomersOrganizationByDomainCompleted(this, new UpdateCustomersOrganizationByDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UpdateCustomerOrganization", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UpdateCustomerOrganization(string eOrganization, string customerEmail) {
            // This call blocks until the reply arrives. Array order must follow the method's
            // parameter order, because the wrapped request pairs values with parameters by
            // position. The member named QlmSoapHeaderValue goes out as a SOAP header.
            object[] results = this.Invoke("UpdateCustomerOrganization", new object[] {
                        eOrganization,
                        customerEmail});
            // The reply's result element comes back as a string, which is cast here.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateCustomerOrganization(string eOrganization, string customerEmail, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking. Pass the returned IAsyncResult to
            // EndUpdateCustomerOrganization to get the reply or its error.
            return this.BeginInvoke("UpdateCustomerOrganization", new object[] {
                        eOrganization,
                        customerEmail}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpdateCustomerOrganization(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCustomerOrganizationAsync(string eOrganization, string customerEmail) {
            this.UpdateCustomerOrganizationAsync(eOrganization, customerEmail, null);
        }
        
        /// <remarks/>
        public void UpdateCustomerOrganizationAsync(string eOrganization, string customerEmail, object userState) {
            if ((this.updateCustomerOrganizationCallback == null)) {
                // Same lazy caching as the other operations: one delegate per operation, created
                // on the first Async call.
                this.updateCustomerOrganizationCallback = new System.Threading.SendOrPostCallback(this.OnUpdateCustomerOrganizationCompleted);
            }
            this.InvokeAsync("UpdateCustomerOrganization", new object[] {
                        eOrganization,
                        customerEmail}, this.updateCustomerOrganizationCallback, userState);
        }
        
        private void OnUpdateCustomerOrganizationCompleted(object arg) {
            if ((this.updateCustomerOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A cancelled or failed call still raises the event. Handlers should check Error
                // and Cancelled before reading the result.
                this.updateCustomerOrganizationCompleted(this, new UpdateCustomerOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UpdateOrganizationContacts", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UpdateOrganizationContacts(string eOrganization, int primaryContactID, int secondaryContactID) {
            // The two int IDs are boxed into the object array, after the organization string and
            // in parameter order.
            object[] results = this.Invoke("UpdateOrganizationContacts", new object[] {
                        eOrganization,
                        primaryContactID,
                        secondaryContactID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateOrganizationContacts(string eOrganization, int primaryContactID, int secondaryContactID, System.AsyncCallback callback, object asyncState) {
            // The returned IAsyncResult must later be given to EndUpdateOrganizationContacts,
            // which returns the string reply.
            return this.BeginInvoke("UpdateOrganizationContacts", new object[] {
                        eOrganization,
                        primaryContactID,
                        secondaryContactID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpdateOrganizationContacts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateOrganizationContactsAsync(string eOrganization, int primaryContactID, int secondaryContactID) {
            this.UpdateOrganizationContactsAsync(eOrganization, primaryContactID, secondaryContactID, null);
        }
        
        /// <remarks/>
        public void UpdateOrganizationContactsAsync(string eOrganization, int primaryContactID, int secondaryContactID, object userState) {
            if ((this.updateOrganizationContactsCallback == null)) {
                this.updateOrganizationContactsCallback = new System.Threading.SendOrPostCallback(this.OnUpdateOrganizationContactsCompleted);
            }
            // The three arguments go in the same positional order as in the blocking call, so the
            // service receives identical requests from both forms.
            this.InvokeAsync("UpdateOrganizationContacts", new object[] {
                        eOrganization,
                        primaryContactID,
                        secondaryContactID}, this.updateOrganizationContactsCallback, userState);
        }
        
        private void OnUpdateOrganizationContactsCompleted(object arg) {
            if ((this.updateOrganizationContactsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateOrganizationContactsCompleted(this, new UpdateOrganizationContactsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Hides the base method with new and only forwards to it. The call whose userState
            // matches is cancelled and reports Cancelled in its completed event.
            base.CancelAsync(userState);
        }

        /// <summary>
        /// The static constructor runs once, before the first instance is created or any static
        /// member is used, so the type is registered before any service call.
        /// </summary>
        static QlmService() {
            TypeRegistrar.Register(typeof(QlmService));
        }
    }
}

#pragma warning restore 1591
