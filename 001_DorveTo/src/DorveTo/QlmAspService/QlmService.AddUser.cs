/*
 * Client-side SOAP proxy calls for four remote operations: adding a customer in two forms,
 * deleting a customer by email, and setting a privacy-consent flag. Each operation has four entry
 * points. One is a blocking call. One is a Begin/End pair on IAsyncResult. One is an event-style
 * Async call that reports back through a completion callback, which is created on first use and
 * then reused. Every entry point passes the operation name as a string to the base protocol class,
 * which reads the SOAP attributes from the blocking method of that name, so those names must stay
 * in step with the method names.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The header attribute makes the base class send the value of the member named
        /// QlmSoapHeaderValue as a SOAP header on this call; Wrapped style puts the arguments
        /// inside one element named after the operation, and the return value is read from an
        /// element named response.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/AddUserEx", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AddUserEx(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists) {
            // Invoke maps this array to the parameters of the method named here by position, so
            // the order must match the signature exactly; for example, updateIfExists is the
            // seventeenth entry, at index 16. A SOAP fault from the server is raised here as an
            // exception rather than returned.
            object[] results = this.Invoke("AddUserEx", new object[] {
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
                        updateIfExists});
            // The single return element named response comes back as the first array entry and is
            // cast to string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. BeginInvoke takes its SOAP metadata from
        /// AddUserEx through the name string, so this method needs no attributes of its own. The
        /// caller must later pass the returned IAsyncResult to EndAddUserEx.
        /// </summary>
        public System.IAsyncResult BeginAddUserEx(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddUserEx", new object[] {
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
                        updateIfExists}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request started by BeginAddUserEx finishes. Any fault or transport
        /// error surfaces here, not in BeginAddUserEx, and the reply string is read the same way as
        /// in the blocking call.
        /// </summary>
        public string EndAddUserEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state, so completion events from separate
        /// calls started this way cannot be told apart by state.
        /// </summary>
        public void AddUserExAsync(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists) {
            this.AddUserExAsync(customerName, eCustomerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, affiliateID, updateIfExists, null);
        }
        
        public void AddUserExAsync(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool updateIfExists, object userState) {
            // The completion delegate is built on the first call and kept in the field, so later
            // calls reuse the same delegate instead of allocating a new one.
            if ((this.addUserExOperationCompleted == null)) {
                this.addUserExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserExOperationCompleted);
            }
            // InvokeAsync returns at once; on completion the base class posts
            // OnAddUserExOperationCompleted with an InvokeCompletedEventArgs that carries results,
            // error, cancel flag and the userState given here.
            this.InvokeAsync("AddUserEx", new object[] {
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
                        updateIfExists}, this.addUserExOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an event-style AddUserEx call finishes and turns the base class's generic
        /// completion data into the operation-specific event arguments.
        /// </summary>
        private void OnAddUserExOperationCompleted(object arg) {
            // With no handler attached the outcome is dropped, including any error, because the
            // event arguments are the only place it would be reported.
            if ((this.addUserExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserExCompletedHandler(this, new AddUserExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and wrapping rules as AddUserEx, under the AddUser action; the reply is read
        /// from an element named response.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/AddUser", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AddUser(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList) {
            // Fifteen arguments, ending with includeInMailList; AddUserEx sends these same fifteen
            // in the same order and appends affiliateID and updateIfExists.
            object[] results = this.Invoke("AddUser", new object[] {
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
                        includeInMailList});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of AddUser; pair it with EndAddUser, which takes the returned
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginAddUser(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddUser", new object[] {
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
                        includeInMailList}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the AddUser request, rethrows any failure it recorded, and returns the
        /// response string.
        /// </summary>
        public string EndAddUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state to the overload that performs the call.
        /// </summary>
        public void AddUserAsync(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList) {
            this.AddUserAsync(customerName, eCustomerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, null);
        }
        
        /// <summary>
        /// The AddUser completion delegate is also created lazily and reused. The callback it wraps
        /// reports to addUserCompletedHandler2, not to a field named like the other handlers.
        /// </summary>
        public void AddUserAsync(string customerName, string eCustomerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, object userState) {
            if ((this.addUserOperationCompleted == null)) {
                this.addUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserOperationCompleted);
            }
            this.InvokeAsync("AddUser", new object[] {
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
                        includeInMailList}, this.addUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports AddUser completion only when addUserCompletedHandler2 is set; otherwise the
        /// result is discarded.
        /// </summary>
        private void OnAddUserOperationCompleted(object arg) {
            if ((this.addUserCompletedHandler2 != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserCompletedHandler2(this, new AddUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the two add operations, the reply here is read from an element named result, so
        /// the XmlElement name must match what the service sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/DeleteUser", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DeleteUser(string eCustomerEmail) {
            // The email address is the only argument, so it alone identifies which customer the
            // server removes.
            object[] results = this.Invoke("DeleteUser", new object[] {
                        eCustomerEmail});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking DeleteUser; EndDeleteUser must be given the IAsyncResult returned here.
        /// </summary>
        public System.IAsyncResult BeginDeleteUser(string eCustomerEmail, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteUser", new object[] {
                        eCustomerEmail}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the result string of the finished DeleteUser request and rethrows any error it
        /// recorded.
        /// </summary>
        public string EndDeleteUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void DeleteUserAsync(string eCustomerEmail) {
            this.DeleteUserAsync(eCustomerEmail, null);
        }
        
        /// <summary>
        /// Creates the completion delegate on first use, then sends the request with the given
        /// userState, which is handed back unchanged in the completion event.
        /// </summary>
        public void DeleteUserAsync(string eCustomerEmail, object userState) {
            if ((this.deleteUserOperationCompleted == null)) {
                this.deleteUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserOperationCompleted);
            }
            this.InvokeAsync("DeleteUser", new object[] {
                        eCustomerEmail}, this.deleteUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes DeleteUser results, error, cancel flag and user state to
        /// deleteUserCompletedHandler when one is attached.
        /// </summary>
        private void OnDeleteUserOperationCompleted(object arg) {
            if ((this.deleteUserCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteUserCompletedHandler(this, new DeleteUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The consent flag travels as a boolean element next to the email address, and the reply
        /// is read from an element named result.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UpdatePrivacyConsent", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UpdatePrivacyConsent(string eCustomerEmail, bool consent) {
            // Arguments go in signature order: email first, then consent.
            object[] results = this.Invoke("UpdatePrivacyConsent", new object[] {
                        eCustomerEmail,
                        consent});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of UpdatePrivacyConsent, to be finished with EndUpdatePrivacyConsent.
        /// </summary>
        public System.IAsyncResult BeginUpdatePrivacyConsent(string eCustomerEmail, bool consent, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdatePrivacyConsent", new object[] {
                        eCustomerEmail,
                        consent}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the result string of the finished consent update; a fault raised by the server
        /// surfaces here.
        /// </summary>
        public string EndUpdatePrivacyConsent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the overload that also takes a user state, passing null.
        /// </summary>
        public void UpdatePrivacyConsentAsync(string eCustomerEmail, bool consent) {
            this.UpdatePrivacyConsentAsync(eCustomerEmail, consent, null);
        }
    }
}
