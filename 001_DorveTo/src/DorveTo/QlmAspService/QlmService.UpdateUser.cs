/*
 * Client proxy members for three SOAP operations that update a customer record. The operations are
 * UpdateUser, UpdateUserEx (which adds affiliateID) and UpdateUserEx2 (which adds affiliateID and
 * privacyConsent). Each operation has a blocking method built on Invoke, a Begin/End pair built on
 * BeginInvoke and EndInvoke, and event-based Async overloads that pass a lazily cached
 * SendOrPostCallback to InvokeAsync. Private completion methods turn the finished
 * InvokeCompletedEventArgs into typed event args for a handler delegate. Every form packs its
 * arguments into an object array in the fixed order the service expects and reads the string
 * response from slot 0 of the result array.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion callback for an InvokeAsync call. If no handler delegate is attached, the
        /// finished result is dropped. Otherwise the raw argument, which the protocol supplies as
        /// InvokeCompletedEventArgs, is rewrapped into the operation's typed event args.
        /// </summary>
        private void OnUpdateUserCompleted(object arg) {
            // The null check keeps an asynchronous call from throwing on completion when nobody
            // subscribed.
            if ((this.issueActivationKeyEx5Handler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded unchanged, so a failed or
                // cancelled call still reaches the handler, with the failure carried in Error
                // instead of thrown here.
                this.issueActivationKeyEx5Handler(this, new UpdateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SoapHeaderAttribute makes the member named QlmSoapHeaderValue go out as a SOAP header.
        /// Literal use with Wrapped style sends the parameters as child elements of one element
        /// named after the operation. The response is read from an element named "response".
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.interactive-studios.net/qlmweb/UpdateUser", RequestNamespace="http://www.interactive-studios.net/qlmweb", ResponseNamespace="http://www.interactive-studios.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string UpdateUser(string ePreviousEmail, 
                    string customerName, 
                    string customerEmail, 
                    string customerPhone, 
                    string customerFax, 
                    string customerMobile, 
                    string customerCompany, 
                    string customerAddress1, 
                    string customerAddress2, 
                    string customerCity, 
                    string customerState, 
                    string customerZip, 
                    string customerCountry, 
                    string customerIP, 
                    string customerNotes, 
                    bool includeInMailList) {
            // Invoke sends the request and blocks until the reply is parsed. The array order must
            // match the operation's parameter order exactly, because values are matched by
            // position, not by name. Fifteen strings are followed by the bool includeInMailList.
            object[] results = this.Invoke("UpdateUser", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
            // Invoke returns the return value followed by any out parameters. This operation has
            // none, so slot 0 holds the whole string response. A null element becomes a null
            // string through the cast.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same UpdateUser request without blocking. The caller must later pass the
        /// returned IAsyncResult to EndUpdateUser to get the response. callback and asyncState are
        /// handed through untouched.
        /// </summary>
        public System.IAsyncResult BeginUpdateUser(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, System.AsyncCallback callback, object asyncState) {
            // The argument array must keep the same order as in the blocking UpdateUser, since
            // both describe the same operation.
            return this.BeginInvoke("UpdateUser", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
        /// Finishes a call started by BeginUpdateUser. The IAsyncResult must be the one that Begin
        /// call returned.
        /// </summary>
        public string EndUpdateUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // As in the blocking form, the string response sits in slot 0 of the result array.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Completion args for calls started
        /// this way report UserState as null, so the handler cannot tell such calls apart.
        /// </summary>
        public void UpdateUserAsync(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList) {
            this.UpdateUserAsync(ePreviousEmail, customerName, customerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, null);
        }
        
        /// <summary>
        /// Event-based form: InvokeAsync returns at once, and the completion is later delivered to
        /// the callback cached in updateUserExCallback.
        /// </summary>
        public void UpdateUserAsync(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, object userState) {
            // The delegate is created on first use only and then reused by every later call
            // through this overload, so repeated calls allocate no new callback.
            if ((this.updateUserExCallback == null)) {
                this.updateUserExCallback = new System.Threading.SendOrPostCallback(this.OnUpdateUserExCompleted);
            }
            // userState travels with the request and comes back in the completion args, letting a
            // handler match a reply to the call that caused it.
            this.InvokeAsync("UpdateUser", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
                        includeInMailList}, this.updateUserExCallback, userState);
        }
        
        /// <summary>
        /// Completion callback wired up by UpdateUserAsync through updateUserExCallback. It does
        /// nothing when updateUserExCompletedHandler is null.
        /// </summary>
        private void OnUpdateUserExCompleted(object arg) {
            if ((this.updateUserExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw invoke outcome in UpdateUserExCompletedEventArgs. Any exception
                // from the call arrives in Error rather than being thrown here.
                this.updateUserExCompletedHandler(this, new UpdateUserExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and wrapped literal binding as UpdateUser, but aimed at the UpdateUserEx
        /// action. The reply again comes back in a "response" element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.interactive-studios.net/qlmweb/UpdateUserEx", RequestNamespace="http://www.interactive-studios.net/qlmweb", ResponseNamespace="http://www.interactive-studios.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string UpdateUserEx(string ePreviousEmail, 
                    string customerName, 
                    string customerEmail, 
                    string customerPhone, 
                    string customerFax, 
                    string customerMobile, 
                    string customerCompany, 
                    string customerAddress1, 
                    string customerAddress2, 
                    string customerCity, 
                    string customerState, 
                    string customerZip, 
                    string customerCountry, 
                    string customerIP, 
                    string customerNotes, 
                    bool includeInMailList, 
                    string affiliateID) {
            // Seventeen values go out: the sixteen UpdateUser values in the same order, then
            // affiliateID last. Moving affiliateID would shift every value the service reads after
            // it.
            object[] results = this.Invoke("UpdateUserEx", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
                        affiliateID});
            // Slot 0 carries the string response, just as it does for UpdateUser.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of UpdateUserEx. Pair it with EndUpdateUserEx, passing in the
        /// IAsyncResult returned here.
        /// </summary>
        public System.IAsyncResult BeginUpdateUserEx(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserEx", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
                        affiliateID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginUpdateUserEx call and returns the string found in slot 0 of the result
        /// array.
        /// </summary>
        public string EndUpdateUserEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the userState overload with null, so completion args report no user state.
        /// </summary>
        public void UpdateUserExAsync(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID) {
            this.UpdateUserExAsync(ePreviousEmail, customerName, customerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, affiliateID, null);
        }
        
        /// <summary>
        /// Event-based UpdateUserEx call. The result is routed through the cached
        /// updateUserEx2Callback.
        /// </summary>
        public void UpdateUserExAsync(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, object userState) {
            // Lazily creates the callback once and then reuses it for every call through this
            // overload.
            if ((this.updateUserEx2Callback == null)) {
                this.updateUserEx2Callback = new System.Threading.SendOrPostCallback(this.OnUpdateUserEx2Completed);
            }
            // Same seventeen-value layout as the blocking UpdateUserEx, with userState handed to
            // InvokeAsync so it comes back on completion.
            this.InvokeAsync("UpdateUserEx", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
                        affiliateID}, this.updateUserEx2Callback, userState);
        }
        
        /// <summary>
        /// Completion callback behind updateUserEx2Callback. If updateUserEx2CompletedHandler is
        /// null, the completion is ignored.
        /// </summary>
        private void OnUpdateUserEx2Completed(object arg) {
            if ((this.updateUserEx2CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Rewraps the raw outcome as UpdateUserEx2CompletedEventArgs. Cancellation and
                // errors are reported through the args, not thrown.
                this.updateUserEx2CompletedHandler(this, new UpdateUserEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for the UpdateUserEx2 action: the same SOAP header, wrapped literal parameters
        /// and "response" result element as the other two operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.interactive-studios.net/qlmweb/UpdateUserEx2", RequestNamespace="http://www.interactive-studios.net/qlmweb", ResponseNamespace="http://www.interactive-studios.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string UpdateUserEx2(
                    string ePreviousEmail, 
                    string customerName, 
                    string customerEmail, 
                    string customerPhone, 
                    string customerFax, 
                    string customerMobile, 
                    string customerCompany, 
                    string customerAddress1, 
                    string customerAddress2, 
                    string customerCity, 
                    string customerState, 
                    string customerZip, 
                    string customerCountry, 
                    string customerIP, 
                    string customerNotes, 
                    bool includeInMailList, 
                    string affiliateID, 
                    bool privacyConsent) {
            // Eighteen values go out: the UpdateUserEx layout with the bool privacyConsent
            // appended last. Both bools are passed as booleans, not strings, so their positions in
            // the array must stay fixed.
            object[] results = this.Invoke("UpdateUserEx2", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
                        privacyConsent});
            // The string response is read from slot 0, as in the other two operations.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of UpdateUserEx2, to be finished with EndUpdateUserEx2. The argument
        /// order matches the blocking method.
        /// </summary>
        public System.IAsyncResult BeginUpdateUserEx2(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool privacyConsent, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserEx2", new object[] {
                        ePreviousEmail,
                        customerName,
                        customerEmail,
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
                        privacyConsent}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a BeginUpdateUserEx2 call. The IAsyncResult must come from that Begin call, and the
        /// string response is read from slot 0.
        /// </summary>
        public string EndUpdateUserEx2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience form that delegates to the overload taking userState, passing null so the
        /// completion args carry no caller state.
        /// </summary>
        public void UpdateUserEx2Async(string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany, string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes, bool includeInMailList, string affiliateID, bool privacyConsent) {
            this.UpdateUserEx2Async(ePreviousEmail, customerName, customerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList, affiliateID, privacyConsent, null);
        }
    }
}
