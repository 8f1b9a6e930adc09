/*
 * Partial SOAP client proxy for remote operations that download products, affiliates and
 * organizations, look up organizations by filter, and update customers' organizations by domain.
 * Most operations come in three calling styles: a blocking call with ref parameters, a Begin/End
 * pair built on IAsyncResult, and an event-based Async method that raises a handler when the call
 * completes. Arguments are packed into an object array in the web method's parameter order.
 * Results come back as an object array: element 0 is the return string, and the later elements are
 * the updated ref values in the same order. Each event-based operation creates its
 * SendOrPostCallback once, stores it in a field, and reuses it on later calls.
 */
namespace DorveTo.QlmAspService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts DownloadProducts without blocking. The returned IAsyncResult must be passed to
        /// EndDownloadProducts to collect the result, and the server's timestamp and data set.
        /// Values are sent by position, so the array order must match the web method's parameters.
        /// </summary>
        public System.IAsyncResult BeginDownloadProducts(string eRequest, System.DateTime lastProductUpdate, string eDataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadProducts", new object[] {
                        eRequest,
                        lastProductUpdate,
                        eDataSet}, callback, asyncState);
        }

        /// <summary>
        /// EndInvoke waits for the call to finish and surfaces any failure from it. The values are
        /// read by position: 0 is the result string, 1 is the new lastProductUpdate (unboxed to
        /// DateTime), and 2 is the returned eDataSet.
        /// </summary>
        public string EndDownloadProducts(System.IAsyncResult asyncResult, out System.DateTime lastProductUpdate, out string eDataSet) {
            object[] results = this.EndInvoke(asyncResult);
            lastProductUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Passes a null userState, so completion handlers cannot tell this call apart from others
        /// by state.
        /// </summary>
        public void DownloadProductsAsync(string eRequest, System.DateTime lastProductUpdate, string eDataSet) {
            this.DownloadProductsAsync(eRequest, lastProductUpdate, eDataSet, null);
        }

        /// <summary>
        /// The callback is built lazily on first use and then reused. InvokeAsync hands the call's
        /// outcome to OnDownloadProductsCompleted through this callback.
        /// </summary>
        public void DownloadProductsAsync(string eRequest, System.DateTime lastProductUpdate, string eDataSet, object userState) {
            if ((this.downloadProductsCallback == null)) {
                this.downloadProductsCallback = new System.Threading.SendOrPostCallback(this.OnDownloadProductsCompleted);
            }
            this.InvokeAsync("DownloadProducts", new object[] {
                        eRequest,
                        lastProductUpdate,
                        eDataSet}, this.downloadProductsCallback, userState);
        }
        
        /// <summary>
        /// Does nothing when no handler is subscribed, so the outcome of the call is dropped.
        /// Otherwise it copies the results, error, cancel flag and user state into typed event args
        /// for the handler.
        /// </summary>
        private void OnDownloadProductsCompleted(object arg) {
            if ((this.downloadProductsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadProductsHandler(this, new DownloadProductsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Blocks until the response arrives. The SoapHeader attribute sends the QlmSoapHeaderValue
        /// member as a SOAP header. Both ref parameters are sent to the server and then overwritten
        /// with what it returns, so callers can feed the returned timestamp into the next call.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://qlmweb.example/qlmweb/DownloadAffiliates", RequestNamespace="http://qlmweb.example/qlmweb", ResponseNamespace="http://qlmweb.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadAffiliates(string eRequest, ref System.DateTime lastAffiliateUpdate, ref string eDataSet) {
            // The ref values go out as their current contents; order here fixes the positions read
            // back below.
            object[] results = this.Invoke("DownloadAffiliates", new object[] {
                        eRequest,
                        lastAffiliateUpdate,
                        eDataSet});
            // The overwrite happens only after Invoke returns, so a failed call leaves the
            // caller's timestamp and data set unchanged.
            lastAffiliateUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Same positional layout as the blocking DownloadAffiliates. Pair the returned
        /// IAsyncResult with EndDownloadAffiliates.
        /// </summary>
        public System.IAsyncResult BeginDownloadAffiliates(string eRequest, System.DateTime lastAffiliateUpdate, string eDataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadAffiliates", new object[] {
                        eRequest,
                        lastAffiliateUpdate,
                        eDataSet}, callback, asyncState);
        }

        /// <summary>
        /// Reads index 1 as the new affiliate timestamp and index 2 as the data set. Index 0 is
        /// returned as the result string.
        /// </summary>
        public string EndDownloadAffiliates(System.IAsyncResult asyncResult, out System.DateTime lastAffiliateUpdate, out string eDataSet) {
            object[] results = this.EndInvoke(asyncResult);
            lastAffiliateUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Convenience overload with a null userState.
        /// </summary>
        public void DownloadAffiliatesAsync(string eRequest, System.DateTime lastAffiliateUpdate, string eDataSet) {
            this.DownloadAffiliatesAsync(eRequest, lastAffiliateUpdate, eDataSet, null);
        }

        /// <summary>
        /// Reuses the lazily created downloadAffiliatesCallback field, so only the first call
        /// allocates the delegate.
        /// </summary>
        public void DownloadAffiliatesAsync(string eRequest, System.DateTime lastAffiliateUpdate, string eDataSet, object userState) {
            if ((this.downloadAffiliatesCallback == null)) {
                this.downloadAffiliatesCallback = new System.Threading.SendOrPostCallback(this.OnDownloadAffiliatesCompleted);
            }
            this.InvokeAsync("DownloadAffiliates", new object[] {
                        eRequest,
                        lastAffiliateUpdate,
                        eDataSet}, this.downloadAffiliatesCallback, userState);
        }
        
        /// <summary>
        /// Skips work when downloadAffiliatesHandler is null. Otherwise it wraps the
        /// InvokeCompletedEventArgs fields in DownloadAffiliatesCompletedEventArgs.
        /// </summary>
        private void OnDownloadAffiliatesCompleted(object arg) {
            if ((this.downloadAffiliatesHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadAffiliatesHandler(this, new DownloadAffiliatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Blocking organization download with the same three-value shape as the product and
        /// affiliate downloads. lastUpdate and eDataSet are replaced with the server's values after
        /// a successful call.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://qlmweb.example/qlmweb/DownloadOrganizations", RequestNamespace="http://qlmweb.example/qlmweb", ResponseNamespace="http://qlmweb.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadOrganizations(string eRequest, ref System.DateTime lastUpdate, ref string eDataSet) {
            // Argument order (request, timestamp, data set) must match the positions read back
            // from results.
            object[] results = this.Invoke("DownloadOrganizations", new object[] {
                        eRequest,
                        lastUpdate,
                        eDataSet});
            // Index 1 carries the updated lastUpdate and index 2 the data set. Both are cast from
            // object, so an unexpected type fails here with an InvalidCastException.
            lastUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Non-blocking start of DownloadOrganizations. Finish it with EndDownloadOrganizations.
        /// </summary>
        public System.IAsyncResult BeginDownloadOrganizations(string eRequest, System.DateTime lastUpdate, string eDataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadOrganizations", new object[] {
                        eRequest,
                        lastUpdate,
                        eDataSet}, callback, asyncState);
        }

        /// <summary>
        /// Same index mapping as the blocking call: 0 is the result, 1 is lastUpdate, 2 is
        /// eDataSet.
        /// </summary>
        public string EndDownloadOrganizations(System.IAsyncResult asyncResult, out System.DateTime lastUpdate, out string eDataSet) {
            object[] results = this.EndInvoke(asyncResult);
            lastUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Delegates with a null userState.
        /// </summary>
        public void DownloadOrganizationsAsync(string eRequest, System.DateTime lastUpdate, string eDataSet) {
            this.DownloadOrganizationsAsync(eRequest, lastUpdate, eDataSet, null);
        }

        /// <summary>
        /// Creates downloadOrganizationsCallback once and reuses it for later calls.
        /// </summary>
        public void DownloadOrganizationsAsync(string eRequest, System.DateTime lastUpdate, string eDataSet, object userState) {
            if ((this.downloadOrganizationsCallback == null)) {
                this.downloadOrganizationsCallback = new System.Threading.SendOrPostCallback(this.OnDownloadOrganizationsCompleted);
            }
            this.InvokeAsync("DownloadOrganizations", new object[] {
                        eRequest,
                        lastUpdate,
                        eDataSet}, this.downloadOrganizationsCallback, userState);
        }
        
        /// <summary>
        /// The handler is raised only if one is subscribed. The arg object is cast to
        /// InvokeCompletedEventArgs before its fields are copied.
        /// </summary>
        private void OnDownloadOrganizationsCompleted(object arg) {
            if ((this.downloadOrganizationsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadOrganizationsHandler(this, new DownloadOrganizationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Two-value call: eFilter is sent only, while eDataSet is both sent and replaced. The
        /// results array therefore has the result at index 0 and the data set at index 1.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://qlmweb.example/qlmweb/GetOrganizations", RequestNamespace="http://qlmweb.example/qlmweb", ResponseNamespace="http://qlmweb.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetOrganizations(string eFilter, ref string eDataSet) {
            // Filter first, data set second, matching the read at index 1 below.
            object[] results = this.Invoke("GetOrganizations", new object[] {
                        eFilter,
                        eDataSet});
            // eDataSet is replaced only after a successful Invoke.
            eDataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Starts GetOrganizations without blocking. The IAsyncResult goes to EndGetOrganizations.
        /// </summary>
        public System.IAsyncResult BeginGetOrganizations(string eFilter, string eDataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOrganizations", new object[] {
                        eFilter,
                        eDataSet}, callback, asyncState);
        }

        /// <summary>
        /// Index 1 is the returned data set and index 0 is the result string. No timestamp is
        /// involved for this operation.
        /// </summary>
        public string EndGetOrganizations(System.IAsyncResult asyncResult, out string eDataSet) {
            object[] results = this.EndInvoke(asyncResult);
            eDataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetOrganizationsAsync(string eFilter, string eDataSet) {
            this.GetOrganizationsAsync(eFilter, eDataSet, null);
        }

        /// <summary>
        /// Lazily creates getOrganizationsCallback and routes completion to
        /// OnGetOrganizationsCompleted.
        /// </summary>
        public void GetOrganizationsAsync(string eFilter, string eDataSet, object userState) {
            if ((this.getOrganizationsCallback == null)) {
                this.getOrganizationsCallback = new System.Threading.SendOrPostCallback(this.OnGetOrganizationsCompleted);
            }
            this.InvokeAsync("GetOrganizations", new object[] {
                        eFilter,
                        eDataSet}, this.getOrganizationsCallback, userState);
        }
        
        /// <summary>
        /// Completion is ignored if getOrganizationsHandler is null. Otherwise the handler receives
        /// GetOrganizationsCompletedEventArgs built from the invoke args.
        /// </summary>
        private void OnGetOrganizationsCompleted(object arg) {
            if ((this.getOrganizationsHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOrganizationsHandler(this, new GetOrganizationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends a single eOrganization value with no ref parameters. Only the result string comes
        /// back, at index 0.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://qlmweb.example/qlmweb/UpdateCustomersOrganizationByDomain", RequestNamespace="http://qlmweb.example/qlmweb", ResponseNamespace="http://qlmweb.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UpdateCustomersOrganizationByDomain(string eOrganization) {
            // The one-element argument array is the whole request body.
            object[] results = this.Invoke("UpdateCustomersOrganizationByDomain", new object[] {
                        eOrganization});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Starts the update without blocking. The returned IAsyncResult identifies the pending
        /// call, and its string result sits at index 0 of the array EndInvoke returns.
        /// </summary>
        public System.IAsyncResult BeginUpdateCustomersOrganizationByDomain(string eOrganization, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateCustomersOrganizationByDomain", new object[] {
                        eOrganization}, callback, asyncState);
        }
    }
}
