/*
 * Client-side SOAP proxy calls for three ways of adding a user record on a remote web service:
 * AddUserEx4 sends one QlmCustomerInfo object, while AddUserEx3 and AddUserEx2 send the customer
 * fields as separate arguments, with Ex3 adding an organizationID after privacyConsent. Each
 * operation comes in three calling styles, all resting on the SoapHttpClientProtocol base: a
 * blocking call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an
 * event-based Async call through InvokeAsync. For the event-based style, a callback field is
 * filled on first use, and an On...Completed method wraps the framework's InvokeCompletedEventArgs
 * in an operation-specific args type before raising the matching handler field. Every call returns
 * a single string read from the "response" element.
 */
#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion relay for the event-based AddUser call: it casts the framework's generic
        /// completion args and re-raises them as AddUserCompletedEventArgs, carrying the results,
        /// the error, the cancel flag and the caller's state.
        /// </summary>
        private void OnAddUserCompleted(object arg) {
            // If nothing is subscribed, the completed result, including any error, is dropped
            // without notice.
            if ((this.addUserCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserCompletedHandler(this, new AddUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The member named QlmSoapHeaderValue is serialized as a SOAP header on each request. The
        /// document/literal wrapped binding sends the arguments inside one element named after the
        /// operation, in the given namespace, and the return value is read from the element named
        /// "response".
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/AddUserEx4", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AddUserEx4(QlmCustomerInfo customerInfo, bool updateIfExists) {
            // Invoke finds the proxy method by this name and serializes the array in parameter
            // order, so the array has to list the arguments in the same order as the method
            // signature. A SOAP fault comes back as an exception thrown from this call.
            object[] results = this.Invoke("AddUserEx4", new object[] {
                        customerInfo,
                        updateIfExists});
            // The results array holds the return value first; with no out or ref parameters it is
            // the only entry.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same AddUserEx4 request without blocking. The IAsyncResult it returns must
        /// later be handed to EndAddUserEx4 to get the string or the exception.
        /// </summary>
        public System.IAsyncResult BeginAddUserEx4(QlmCustomerInfo customerInfo, bool updateIfExists, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddUserEx4", new object[] {
                        customerInfo,
                        updateIfExists}, callback, asyncState);
        }
        
        public string EndAddUserEx4(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and rethrows any failure from it
            // here, not in BeginAddUserEx4.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState.
        /// </summary>
        public void AddUserEx4Async(QlmCustomerInfo customerInfo, bool updateIfExists) {
            this.AddUserEx4Async(customerInfo, updateIfExists, null);
        }
        
        /// <summary>
        /// Event-based start: the result arrives later through OnAddUserEx4Completed instead of a
        /// return value. userState is handed back unchanged in the completed args, so distinct
        /// values let a caller tell overlapping calls apart.
        /// </summary>
        public void AddUserEx4Async(QlmCustomerInfo customerInfo, bool updateIfExists, object userState) {
            // The delegate is built on the first call and kept in the field, so later calls reuse
            // the same callback instead of allocating a new one.
            if ((this.addUserEx4Callback == null)) {
                this.addUserEx4Callback = new System.Threading.SendOrPostCallback(this.OnAddUserEx4Completed);
            }
            // InvokeAsync captures the caller's synchronization context, so the completion
            // callback, and with it the handler, is posted back to the context that started the
            // call.
            this.InvokeAsync("AddUserEx4", new object[] {
                        customerInfo,
                        updateIfExists}, this.addUserEx4Callback, userState);
        }
        
        /// <summary>
        /// Same relay as the others, producing AddUserEx4CompletedEventArgs for
        /// addUserEx4CompletedHandler.
        /// </summary>
        private void OnAddUserEx4Completed(object arg) {
            if ((this.addUserEx4CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserEx4CompletedHandler(this, new AddUserEx4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header, binding and response element as AddUserEx4. Only the SOAP action and the
        /// flat argument list are different.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/AddUserEx3", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AddUserEx3(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent, int organizationID) {
            // Nineteen values in signature order. Booleans and organizationID are sent as XML
            // values, and a null string is treated as whatever the serializer writes for a missing
            // element.
            object[] results = this.Invoke("AddUserEx3", new object[] {
                        customerName,
                        eCustomerEmail,
                        customerPhone,
                        customerFax,
                        customerMobile,
                        customerCompany,
                        customerAddress1,
                        customerAddress2,
                        customerCity,
                        customerState,
                        customerZip,
                        customerCountry,
                        customerIP,
                        customerNotes,
                        includeInMailList,
                        affiliateID,
                        updateIfExists,
                        privacyConsent,
                        organizationID});
            // One return value, so it is the first entry of the results array.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of AddUserEx3. callback and asyncState are passed through to
        /// BeginInvoke and are not part of the SOAP message.
        /// </summary>
        public System.IAsyncResult BeginAddUserEx3(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent, int organizationID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddUserEx3", new object[] {
                        customerName,
                        eCustomerEmail,
                        customerPhone,
                        customerFax,
                        customerMobile,
                        customerCompany,
                        customerAddress1,
                        customerAddress2,
                        customerCity,
                        customerState,
                        customerZip,
                        customerCountry,
                        customerIP,
                        customerNotes,
                        includeInMailList,
                        affiliateID,
                        updateIfExists,
                        privacyConsent,
                        organizationID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginAddUserEx3. It blocks until that call is finished and
        /// rethrows any fault it hit.
        /// </summary>
        public string EndAddUserEx3(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null userState.
        /// </summary>
        public void AddUserEx3Async(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent, int organizationID) {
            this.AddUserEx3Async(customerName, eCustomerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, affiliateID, updateIfExists, privacyConsent, organizationID, null);
        }
        
        /// <summary>
        /// Event-based AddUserEx3. The completion goes to OnAddUserEx3Completed on the caller's
        /// captured context, with userState echoed back.
        /// </summary>
        public void AddUserEx3Async(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent, int organizationID, object userState) {
            // Lazily created shared callback, the same pattern used for Ex4 and Ex2.
            if ((this.addUserEx3Callback == null)) {
                this.addUserEx3Callback = new System.Threading.SendOrPostCallback(this.OnAddUserEx3Completed);
            }
            // The argument order here must match the synchronous AddUserEx3, because the framework
            // serializes both against that method's signature.
            this.InvokeAsync("AddUserEx3", new object[] {
                        customerName,
                        eCustomerEmail,
                        customerPhone,
                        customerFax,
                        customerMobile,
                        customerCompany,
                        customerAddress1,
                        customerAddress2,
                        customerCity,
                        customerState,
                        customerZip,
                        customerCountry,
                        customerIP,
                        customerNotes,
                        includeInMailList,
                        affiliateID,
                        updateIfExists,
                        privacyConsent,
                        organizationID}, this.addUserEx3Callback, userState);
        }
        
        /// <summary>
        /// Wraps the generic completion args as AddUserEx3CompletedEventArgs and raises
        /// addUserEx3CompletedHandler. It does nothing when no handler is attached.
        /// </summary>
        private void OnAddUserEx3Completed(object arg) {
            if ((this.addUserEx3CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserEx3CompletedHandler(this, new AddUserEx3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and binding as AddUserEx3 minus organizationID, so the request carries
        /// eighteen elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmvendor.example/qlmweb/AddUserEx2", RequestNamespace="http://www.qlmvendor.example/qlmweb", ResponseNamespace="http://www.qlmvendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AddUserEx2(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent) {
            // The order must follow the AddUserEx2 parameter list exactly: privacyConsent is last
            // and is the value right after updateIfExists.
            object[] results = this.Invoke("AddUserEx2", new object[] {
                        customerName,
                        eCustomerEmail,
                        customerPhone,
                        customerFax,
                        customerMobile,
                        customerCompany,
                        customerAddress1,
                        customerAddress2,
                        customerCity,
                        customerState,
                        customerZip,
                        customerCountry,
                        customerIP,
                        customerNotes,
                        includeInMailList,
                        affiliateID,
                        updateIfExists,
                        privacyConsent});
            // The string reply is taken from the first slot of the results array.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts AddUserEx2 without blocking. The returned IAsyncResult is the token that
        /// EndAddUserEx2 expects.
        /// </summary>
        public System.IAsyncResult BeginAddUserEx2(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddUserEx2", new object[] {
                        customerName,
                        eCustomerEmail,
                        customerPhone,
                        customerFax,
                        customerMobile,
                        customerCompany,
                        customerAddress1,
                        customerAddress2,
                        customerCity,
                        customerState,
                        customerZip,
                        customerCountry,
                        customerIP,
                        customerNotes,
                        includeInMailList,
                        affiliateID,
                        updateIfExists,
                        privacyConsent}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends an AddUserEx2 call. Passing an IAsyncResult that came from a different Begin method
        /// is not what this method expects.
        /// </summary>
        public string EndAddUserEx2(System.IAsyncResult asyncResult) {
            // Waits for the request to finish if needed, and surfaces any fault as an exception.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Overload without state; it supplies null for userState.
        /// </summary>
        public void AddUserEx2Async(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent) {
            this.AddUserEx2Async(customerName, eCustomerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, affiliateID, updateIfExists, privacyConsent, null);
        }
        
        /// <summary>
        /// Event-based AddUserEx2. Its result is delivered through OnAddUserEx2Completed instead of
        /// a return value.
        /// </summary>
        public void AddUserEx2Async(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent, object userState) {
            // Built once and then reused for every later AddUserEx2Async call on this proxy
            // instance.
            if ((this.addUserEx2Callback == null)) {
                this.addUserEx2Callback = new System.Threading.SendOrPostCallback(this.OnAddUserEx2Completed);
            }
            // The eighteen arguments are passed in the same order as the synchronous signature,
            // followed by the shared callback and the caller's state.
            this.InvokeAsync("AddUserEx2", new object[] {
                        customerName,
                        eCustomerEmail,
                        customerPhone,
                        customerFax,
                        customerMobile,
                        customerCompany,
                        customerAddress1,
                        customerAddress2,
                        customerCity,
                        customerState,
                        customerZip,
                        customerCountry,
                        customerIP,
                        customerNotes,
                        includeInMailList,
                        affiliateID,
                        updateIfExists,
                        privacyConsent}, this.addUserEx2Callback, userState);
        }
        
        /// <summary>
        /// Relays completion as AddUserEx2CompletedEventArgs. Errors and cancellation arrive in the
        /// args rather than being thrown here.
        /// </summary>
        private void OnAddUserEx2Completed(object arg) {
            if ((this.addUserEx2CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserEx2CompletedHandler(this, new AddUserEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
