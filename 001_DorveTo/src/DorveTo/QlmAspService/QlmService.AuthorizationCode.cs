#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Forwards to the overload below with a null user state, so a completion raised from this
        /// call carries no caller token.
        /// </summary>
        public void RequestAuthorizationCodeForActivationAsync(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion) {
            this.RequestAuthorizationCodeForActivationAsync(eEmail, mobile, pcid, productID, majorVersion, minorVersion, null);
        }

        /// <summary>
        /// InvokeAsync returns at once; completion arrives later through the callback on the
        /// synchronization context captured at call time, and errors or cancellation are reported
        /// in the completion arguments instead of being thrown here.
        /// </summary>
        public void RequestAuthorizationCodeForActivationAsync(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion, object userState) {
            // The callback delegate is built on the first call and stored, so later calls reuse
            // the same delegate rather than allocating a new one.
            if ((this.requestAuthorizationCodeCallback == null)) {
                this.requestAuthorizationCodeCallback = new System.Threading.SendOrPostCallback(this.OnRequestAuthorizationCodeCompleted);
            }
            // The method name passed here must match a proxy method on this class carrying the
            // SOAP attributes, because InvokeAsync looks up the action, namespaces and header
            // settings by that name.
            this.InvokeAsync("RequestAuthorizationCodeForActivation", new object[] {
                        eEmail,
                        mobile,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion}, this.requestAuthorizationCodeCallback, userState);
        }
        
        /// <summary>
        /// Runs when the request finishes; arg is the InvokeCompletedEventArgs that InvokeAsync
        /// produces.
        /// </summary>
        private void OnRequestAuthorizationCodeCompleted(object arg) {
            // With no handler assigned the completion is dropped, and any result or error from the
            // server is lost.
            if ((this.requestAuthorizationCodeCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies results, error, cancelled flag and user state into the operation-specific
                // arguments so the handler sees the caller's user state from the original call.
                this.requestAuthorizationCodeCompletedHandler(this, new RequestAuthorizationCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The header attribute names the class member whose current value is serialized into the
        /// SOAP header of each call to this method; the document attribute sets the action URI,
        /// wrapped literal style, and request and response namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/RequestAuthorizationCodeForActivationEx" +
            "", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string RequestAuthorizationCodeForActivationEx(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion, int authProvider, string accessToken) {
            // The array order must follow the method's parameter order, since Invoke serializes
            // each element against the parameter at the same position; eight values here map to
            // the eight parameters.
            object[] results = this.Invoke("RequestAuthorizationCodeForActivationEx", new object[] {
                        eEmail,
                        mobile,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion,
                        authProvider,
                        accessToken});
            // The reply is the "response" element, unwrapped by Invoke into the first slot; a SOAP
            // fault is thrown by Invoke before this line is reached.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking; callback and asyncState go straight to
        /// BeginInvoke, and the returned handle must later be passed to the matching End method.
        /// </summary>
        public System.IAsyncResult BeginRequestAuthorizationCodeForActivationEx(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion, int authProvider, string accessToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RequestAuthorizationCodeForActivationEx", new object[] {
                        eEmail,
                        mobile,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion,
                        authProvider,
                        accessToken}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request begun above finishes, then returns its string reply; a fault
        /// from the server is raised here, not in Begin.
        /// </summary>
        public string EndRequestAuthorizationCodeForActivationEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same pattern as the non-Ex Async overload: a null user state is passed on.
        /// </summary>
        public void RequestAuthorizationCodeForActivationExAsync(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion, int authProvider, string accessToken) {
            this.RequestAuthorizationCodeForActivationExAsync(eEmail, mobile, pcid, productID, majorVersion, minorVersion, authProvider, accessToken, null);
        }
        
        /// <summary>
        /// Uses its own callback field, separate from the non-Ex operation, so completions of the
        /// two operations reach different handlers.
        /// </summary>
        public void RequestAuthorizationCodeForActivationExAsync(string eEmail, string mobile, string pcid, int productID, int majorVersion, int minorVersion, int authProvider, string accessToken, object userState) {
            if ((this.requestAuthorizationCodeExCallback == null)) {
                this.requestAuthorizationCodeExCallback = new System.Threading.SendOrPostCallback(this.OnRequestAuthorizationCodeExCompleted);
            }
            this.InvokeAsync("RequestAuthorizationCodeForActivationEx", new object[] {
                        eEmail,
                        mobile,
                        pcid,
                        productID,
                        majorVersion,
                        minorVersion,
                        authProvider,
                        accessToken}, this.requestAuthorizationCodeExCallback, userState);
        }
        
        /// <summary>
        /// Converts the completion into RequestAuthorizationCodeExCompletedEventArgs; nothing is
        /// raised when the Ex handler field is null.
        /// </summary>
        private void OnRequestAuthorizationCodeExCompleted(object arg) {
            if ((this.requestAuthorizationCodeExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.requestAuthorizationCodeExCompletedHandler(this, new RequestAuthorizationCodeExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sent with the same header member and namespaces as the other operations, only the action
        /// URI differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/ActivateKeyByAuthorizationCode", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyByAuthorizationCode(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType) {
            // Ten values in parameter order, from eAuthCode through computerType; inserting or
            // reordering a parameter means changing this array, the Begin array and the Async
            // array together.
            object[] results = this.Invoke("ActivateKeyByAuthorizationCode", new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType});
            // The first result is cast to string; a reply element carrying no content gives null
            // instead of throwing.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Builds the same ten-value array as the blocking call; BeginInvoke reads the SOAP
        /// settings from the ActivateKeyByAuthorizationCode method by name.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyByAuthorizationCode(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateKeyByAuthorizationCode", new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits for completion if needed and returns the deserialized results, whose
        /// first element is the string reply.
        /// </summary>
        public string EndActivateKeyByAuthorizationCode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ActivateKeyByAuthorizationCodeAsync(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType) {
            this.ActivateKeyByAuthorizationCodeAsync(eAuthCode, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID, computerType, null);
        }
        
        /// <summary>
        /// The callback field is created once and then shared by every
        /// ActivateKeyByAuthorizationCode Async call, and userState is how the handler tells
        /// concurrent calls apart.
        /// </summary>
        public void ActivateKeyByAuthorizationCodeAsync(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, object userState) {
            if ((this.activateKeyByAuthorizationCodeCallback == null)) {
                this.activateKeyByAuthorizationCodeCallback = new System.Threading.SendOrPostCallback(this.OnActivateKeyByAuthorizationCodeCompleted);
            }
            this.InvokeAsync("ActivateKeyByAuthorizationCode", new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType}, this.activateKeyByAuthorizationCodeCallback, userState);
        }
        
        /// <summary>
        /// Reports completion to the activation handler field only when it is set, wrapping the
        /// generic completion data in the activation-specific arguments.
        /// </summary>
        private void OnActivateKeyByAuthorizationCodeCompleted(object arg) {
            if ((this.activateKeyByAuthorizationCodeCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateKeyByAuthorizationCodeCompletedHandler(this, new ActivateKeyByAuthorizationCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The Ex activation adds email and appVersion after computerType; the wire action differs
        /// from the plain activation only by the Ex suffix.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/ActivateKeyByAuthorizationCodeEx", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string ActivateKeyByAuthorizationCodeEx(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion) {
            // Twelve values: the ten of ActivateKeyByAuthorizationCode in the same order, followed
            // by email and appVersion.
            object[] results = this.Invoke("ActivateKeyByAuthorizationCodeEx", new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        email,
                        appVersion});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of the Ex activation; the asyncState given here comes back on the
        /// IAsyncResult for the callback to use.
        /// </summary>
        public System.IAsyncResult BeginActivateKeyByAuthorizationCodeEx(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ActivateKeyByAuthorizationCodeEx", new object[] {
                        eAuthCode,
                        pcid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        qlmVersion,
                        userData1,
                        affiliateID,
                        computerType,
                        email,
                        appVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Ex activation begun above and returns its string reply, throwing any fault
        /// the server sent.
        /// </summary>
        public string EndActivateKeyByAuthorizationCodeEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes all twelve values on with a null user state, leaving the handler no token to
        /// match the call.
        /// </summary>
        public void ActivateKeyByAuthorizationCodeExAsync(string eAuthCode, string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType, string email, string appVersion) {
            this.ActivateKeyByAuthorizationCodeExAsync(eAuthCode, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID, computerType, email, appVersion, null);
        }
    }
}
