/*
 * Holds part of a SOAP client proxy that calls five remote operations in up to three styles: a
 * blocking call, a Begin/End pair built on IAsyncResult, and an event-based Async call. Each entry
 * point gets its operation name by passing a fixed number to methodNameResolver. The blocking,
 * Begin and Async forms of one operation pass the same number, so they reach the same operation.
 * Arguments go out as an object array in parameter order. The reply comes back as an object array
 * whose slot 0 is the return value and whose later slots fill out or ref parameters. Event-based
 * calls lazily create one SendOrPostCallback per operation; on completion that callback wraps the
 * reply in typed event args and raises the matching handler field.
 */
namespace DorveTo.QlmAspService {
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public System.IAsyncResult BeginDownloadUserAccounts(string eDataSet, System.AsyncCallback callback, object asyncState) {
            // The single argument goes out as a one-element array, and the returned handle must
            // later be passed to EndDownloadUserAccounts to read the reply.
            return this.BeginInvoke(methodNameResolver.Invoke(107356944), new object[] {
                        eDataSet}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDownloadUserAccounts(System.IAsyncResult asyncResult, out string eDataSet) {
            // EndInvoke waits for the reply and rethrows any error raised by the call, so the
            // casts below only run on success.
            object[] results = this.EndInvoke(asyncResult);
            // Slot 1 holds the server's value for eDataSet and slot 0 the return value; for a
            // reply of {"A", "B"} the method returns "A" and sets eDataSet to "B".
            eDataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DownloadUserAccountsAsync(string eDataSet) {
            // A null userState means the completion event carries no caller token for telling
            // overlapping calls apart.
            this.DownloadUserAccountsAsync(eDataSet, null);
        }
        
        /// <remarks/>
        public void DownloadUserAccountsAsync(string eDataSet, object userState) {
            // The callback is created on first use and kept in a field, so later calls reuse the
            // same delegate instead of allocating a new one.
            if ((this.downloadUserAccountsCompletedCallback == null)) {
                this.downloadUserAccountsCompletedCallback = new System.Threading.SendOrPostCallback(this.OnDownloadUserAccountsCompleted);
            }
            // InvokeAsync returns at once, and when the call finishes the base class runs the
            // stored callback, which leads to OnDownloadUserAccountsCompleted.
            this.InvokeAsync(methodNameResolver.Invoke(107356944), new object[] {
                        eDataSet}, this.downloadUserAccountsCompletedCallback, userState);
        }
        
        /// <summary>
        /// Runs when each event-based DownloadUserAccounts call completes; arg is the
        /// InvokeCompletedEventArgs that the base class hands to the callback.
        /// </summary>
        private void OnDownloadUserAccountsCompleted(object arg) {
            // With no handler attached, the reply is dropped without notice, and that includes any
            // error.
            if ((this.downloadUserAccountsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the typed args, so
                // subscribers can read the reply without casting object arrays themselves.
                this.downloadUserAccountsCompletedHandler(this, new DownloadUserAccountsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/DownloadQueries", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DownloadQueries(string eRequest, ref string eDataSet) {
            // eDataSet is a ref parameter, so its current value is sent along with eRequest and
            // then replaced by the value the server returns.
            object[] results = this.Invoke(methodNameResolver.Invoke(107406973), new object[] {
                        eRequest,
                        eDataSet});
            // Both values come from one reply array: slot 1 overwrites the caller's eDataSet, and
            // slot 0 is returned.
            eDataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDownloadQueries(string eRequest, string eDataSet, System.AsyncCallback callback, object asyncState) {
            // Sends eRequest and the current eDataSet; the caller gets the updated data set only
            // from EndDownloadQueries.
            return this.BeginInvoke(methodNameResolver.Invoke(107406973), new object[] {
                        eRequest,
                        eDataSet}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDownloadQueries(System.IAsyncResult asyncResult, out string eDataSet) {
            // The Begin call already sent the input data set, so here the updated one reaches the
            // caller as an out parameter instead of a ref.
            object[] results = this.EndInvoke(asyncResult);
            eDataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DownloadQueriesAsync(string eRequest, string eDataSet) {
            this.DownloadQueriesAsync(eRequest, eDataSet, null);
        }
        
        /// <remarks/>
        public void DownloadQueriesAsync(string eRequest, string eDataSet, object userState) {
            // This is the same lazy, reused callback pattern, kept in its own field so each
            // operation raises only its own event.
            if ((this.downloadQueriesCompletedCallback == null)) {
                this.downloadQueriesCompletedCallback = new System.Threading.SendOrPostCallback(this.OnDownloadQueriesCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107406973), new object[] {
                        eRequest,
                        eDataSet}, this.downloadQueriesCompletedCallback, userState);
        }
        
        /// <summary>
        /// The updated data set and the return value both travel inside invokeArgs.Results, and
        /// DownloadQueriesCompletedEventArgs exposes them to subscribers.
        /// </summary>
        private void OnDownloadQueriesCompleted(object arg) {
            if ((this.downloadQueriesCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadQueriesCompletedHandler(this, new DownloadQueriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/GetVendorID", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVendorID(string user) {
            // GetVendorID has no out or ref parameters, so only slot 0 of the reply is read.
            object[] results = this.Invoke(methodNameResolver.Invoke(107356883), new object[] {
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVendorID(string user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107356883), new object[] {
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetVendorID(System.IAsyncResult asyncResult) {
            // Any failure from the call surfaces here as an exception rather than in
            // BeginGetVendorID.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetVendorIDAsync(string user) {
            this.GetVendorIDAsync(user, null);
        }
        
        /// <remarks/>
        public void GetVendorIDAsync(string user, object userState) {
            // The delegate is built once and reused by every later GetVendorIDAsync call on this
            // instance.
            if ((this.getVendorIDCompletedCallback == null)) {
                this.getVendorIDCompletedCallback = new System.Threading.SendOrPostCallback(this.OnGetVendorIDCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107356883), new object[] {
                        user}, this.getVendorIDCompletedCallback, userState);
        }
        
        /// <summary>
        /// Without a subscribed getVendorIDCompletedHandler, the returned vendor value and any
        /// error are discarded.
        /// </summary>
        private void OnGetVendorIDCompleted(object arg) {
            if ((this.getVendorIDCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getVendorIDCompletedHandler(this, new GetVendorIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: System.Xml.Serialization.XmlElementAttribute("value")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/GetServerProperty", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerProperty(string eProperty, out string result) {
            // Only eProperty is sent: result is an out parameter, so the caller supplies nothing
            // for it and the server's value arrives in slot 1.
            object[] results = this.Invoke(methodNameResolver.Invoke(107356898), new object[] {
                        eProperty});
            // Slot 1 is assigned before slot 0 is returned, so result is always set when the
            // method returns normally.
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServerProperty(string eProperty, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107356898), new object[] {
                        eProperty}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetServerProperty(System.IAsyncResult asyncResult, out string result) {
            // This mirrors GetServerProperty, splitting the reply into the out value from slot 1
            // and the return value from slot 0.
            object[] results = this.EndInvoke(asyncResult);
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetServerPropertyAsync(string eProperty) {
            // Passes a null userState, like the other short overloads.
            this.GetServerPropertyAsync(eProperty, null);
        }
        
        /// <remarks/>
        public void GetServerPropertyAsync(string eProperty, object userState) {
            // The delegate is created on first use and then reused by every call on this instance.
            if ((this.getServerPropertyCompletedCallback == null)) {
                this.getServerPropertyCompletedCallback = new System.Threading.SendOrPostCallback(this.OnGetServerPropertyCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107356898), new object[] {
                        eProperty}, this.getServerPropertyCompletedCallback, userState);
        }
        
        /// <summary>
        /// The handler receives the same two strings that the blocking form returns, wrapped in
        /// GetServerPropertyCompletedEventArgs.
        /// </summary>
        private void OnGetServerPropertyCompleted(object arg) {
            if ((this.getServerPropertyCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServerPropertyCompletedHandler(this, new GetServerPropertyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: System.Xml.Serialization.XmlElementAttribute("value")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/GetServerPropertyEx", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerPropertyEx(string eProperty, string category, out string result) {
            // This works like GetServerProperty but also sends category. The array has to list
            // eProperty before category, because the base class matches the values to this
            // method's declared parameters by position.
            object[] results = this.Invoke(methodNameResolver.Invoke(107356873), new object[] {
                        eProperty,
                        category});
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServerPropertyEx(string eProperty, string category, System.AsyncCallback callback, object asyncState) {
            // The argument order here must match the blocking form, since both send the same
            // operation number.
            return this.BeginInvoke(methodNameResolver.Invoke(107356873), new object[] {
                        eProperty,
                        category}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetServerPropertyEx(System.IAsyncResult asyncResult, out string result) {
            // The reply has the same shape as GetServerProperty, with the return value in slot 0
            // and result in slot 1.
            object[] results = this.EndInvoke(asyncResult);
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetServerPropertyExAsync(string eProperty, string category) {
            // Forwards with a null userState.
            this.GetServerPropertyExAsync(eProperty, category, null);
        }
        
        /// <remarks/>
        public void GetServerPropertyExAsync(string eProperty, string category, object userState) {
            // The callback is kept separate from getServerPropertyCompletedCallback, so the two
            // property operations raise different events.
            if ((this.getServerPropertyExCompletedCallback == null)) {
                this.getServerPropertyExCompletedCallback = new System.Threading.SendOrPostCallback(this.OnGetServerPropertyExCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107356873), new object[] {
                        eProperty,
                        category}, this.getServerPropertyExCompletedCallback, userState);
        }
        
        /// <summary>
        /// Runs only for GetServerPropertyExAsync calls and raises nothing when
        /// getServerPropertyExCompletedHandler is null.
        /// </summary>
        private void OnGetServerPropertyExCompleted(object arg) {
            if ((this.getServerPropertyExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServerPropertyExCompletedHandler(this, new GetServerPropertyExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
