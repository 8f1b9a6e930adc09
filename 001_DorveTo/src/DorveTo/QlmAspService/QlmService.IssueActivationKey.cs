/*
 * Sends requests to issue activation keys to a SOAP web service through the SoapHttpClientProtocol
 * base, in three calling styles: blocking Invoke, Begin/End pairs for the IAsyncResult pattern,
 * and event-based InvokeAsync. Each event-based call caches one SendOrPostCallback per operation.
 * On completion, that callback wraps the base's InvokeCompletedEventArgs in an operation-specific
 * args type and raises the matching handler. The Ex, Ex2 and Ex3 operations take the same leading
 * eighteen arguments: Ex2 appends comment, and Ex3 appends comment and licenseModel. Every call
 * hands its arguments to the base as an object array whose order must match the declared parameter
 * order.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts an event-based request and returns at once; the outcome arrives later through
        /// OnIssueActivationKeyCompleted. The userState value comes back in the completion args and
        /// is the token CancelAsync uses to cancel this call.
        /// </summary>
        public void IssueActivationKeyAsync(string eEmail, int productId, int majorVersion, int minorVersion, int quantity, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, object userState) {
            // The callback delegate is built on first use and reused by every later call, so
            // repeated calls do not allocate a new delegate each time.
            if ((this.issueActivationKeyCallback == null)) {
                this.issueActivationKeyCallback = new System.Threading.SendOrPostCallback(this.OnIssueActivationKeyCompleted);
            }
            // The operation name is whatever methodNameResolver returns for this fixed argument.
            // The base looks that name up among this class's methods to read its SOAP metadata, so
            // it must name a method that carries the SOAP attributes. The fourteen arguments are
            // serialized positionally against that method's parameters.
            this.InvokeAsync(methodNameResolver(107354492), new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        quantity,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration}, this.issueActivationKeyCallback, userState);
        }
        
        /// <summary>
        /// Runs when the base finishes the request, after posting through the synchronization
        /// context captured at the start. With no handler attached, the result and any error are
        /// dropped silently.
        /// </summary>
        private void OnIssueActivationKeyCompleted(object arg) {
            if ((this.issueActivationKeyCompletedHandler != null)) {
                // The base always passes InvokeCompletedEventArgs here, so the cast only re-types
                // the argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args type. A failed call therefore reaches the handler through Error instead of
                // being thrown.
                this.issueActivationKeyCompletedHandler(this, new IssueActivationKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The SoapHeader attribute makes the base send the QlmSoapHeaderValue member as a SOAP
        /// header on each call. With the Literal use and Wrapped style, the request body is one
        /// element named after the operation, holding one child per parameter. The reply's element
        /// is read from "results".
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/IssueActivationKeyEx", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IssueActivationKeyEx(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus) {
            // Blocks until the service replies. A SOAP fault from the server surfaces as an
            // exception here rather than as a return value.
            object[] results = this.Invoke("IssueActivationKeyEx", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus});
            // The wrapped response holds one out value, the "results" element, read as a string.
            // If the reply leaves that element out, the value is null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begins the same IssueActivationKeyEx request without blocking. The returned IAsyncResult
        /// must later be passed to EndIssueActivationKeyEx to get the result.
        /// </summary>
        public System.IAsyncResult BeginIssueActivationKeyEx(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IssueActivationKeyEx", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus}, callback, asyncState);
        }
        
        public string EndIssueActivationKeyEx(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished yet, and it rethrows any error the call
            // raised.
            object[] results = this.EndInvoke(asyncResult);
            // Same single-string reading of the response as the blocking IssueActivationKeyEx.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so the completion args carry no
        /// caller token.
        /// </summary>
        public void IssueActivationKeyExAsync(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus) {
            this.IssueActivationKeyExAsync(eEmail, productId, majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenance, generic, multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus, null);
        }
        
        /// <summary>
        /// Event-based form of IssueActivationKeyEx. Completion goes through
        /// OnIssueActivationKeyExCompleted to issueActivationKeyExCompletedHandler.
        /// </summary>
        public void IssueActivationKeyExAsync(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, object userState) {
            // The IssueActivationKeyEx operation has its own cached callback, separate from the
            // one used by the other operations.
            if ((this.issueActivationKeyExCallback == null)) {
                this.issueActivationKeyExCallback = new System.Threading.SendOrPostCallback(this.OnIssueActivationKeyExCompleted);
            }
            // The argument order here must stay identical to the blocking method's signature,
            // because the base serializes positionally against that method's parameters.
            this.InvokeAsync("IssueActivationKeyEx", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus}, this.issueActivationKeyExCallback, userState);
        }
        
        /// <summary>
        /// Fires only if a handler is attached. Otherwise the outcome of an IssueActivationKeyEx
        /// call made through InvokeAsync is lost.
        /// </summary>
        private void OnIssueActivationKeyExCompleted(object arg) {
            if ((this.issueActivationKeyExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The args type is specific to Ex, so handlers can read the string result without
                // indexing Results themselves.
                this.issueActivationKeyExCompletedHandler(this, new IssueActivationKeyExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header, binding and response shape as IssueActivationKeyEx, under its own SOAP
        /// action. The only extra parameter is comment, sent after orderStatus.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/IssueActivationKeyEx2", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IssueActivationKeyEx2(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment) {
            // Nineteen arguments. comment is the last one, and the order must match the parameter
            // list exactly.
            object[] results = this.Invoke("IssueActivationKeyEx2", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus,
                        comment});
            // Again, the reply's single "results" element is read as a string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of IssueActivationKeyEx2. Finish it with EndIssueActivationKeyEx2,
        /// using the same IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginIssueActivationKeyEx2(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IssueActivationKeyEx2", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus,
                        comment}, callback, asyncState);
        }
        
        public string EndIssueActivationKeyEx2(System.IAsyncResult asyncResult) {
            // Passing an IAsyncResult from a different Begin method would mix up the calls, so
            // this end method must be paired with BeginIssueActivationKeyEx2.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState. Use the longer overload to tell concurrent calls apart
        /// in the handler.
        /// </summary>
        public void IssueActivationKeyEx2Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment) {
            this.IssueActivationKeyEx2Async(eEmail, productId, majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenance, generic, multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus, comment, null);
        }
        
        public void IssueActivationKeyEx2Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, object userState) {
            // Separate cached callback for Ex2, created on first use and reused after that.
            if ((this.issueActivationKeyEx2Callback == null)) {
                this.issueActivationKeyEx2Callback = new System.Threading.SendOrPostCallback(this.OnIssueActivationKeyEx2Completed);
            }
            // Same nineteen arguments as the blocking Ex2 call, in the same order. The result
            // arrives through OnIssueActivationKeyEx2Completed.
            this.InvokeAsync("IssueActivationKeyEx2", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus,
                        comment}, this.issueActivationKeyEx2Callback, userState);
        }
        
        /// <summary>
        /// Raises issueActivationKeyEx2CompletedHandler only when one is set. Errors arrive through
        /// the args, not as exceptions.
        /// </summary>
        private void OnIssueActivationKeyEx2Completed(object arg) {
            if ((this.issueActivationKeyEx2CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the base results in the Ex2-specific args type, so handlers get a typed
                // string result.
                this.issueActivationKeyEx2CompletedHandler(this, new IssueActivationKeyEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and wrapped literal binding as the other operations. licenseModel is
        /// appended after comment as the twentieth parameter and is sent as a plain integer.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing.example/qlmweb/IssueActivationKeyEx3", RequestNamespace="http://licensing.example/qlmweb", ResponseNamespace="http://licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IssueActivationKeyEx3(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel) {
            // Blocks for the reply. The twenty arguments must follow the parameter order, ending
            // with comment and then licenseModel.
            object[] results = this.Invoke("IssueActivationKeyEx3", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenance,
                        generic,
                        multipleActivationsKey,
                        qlmVersion,
                        features,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus,
                        comment,
                        licenseModel});
            // Returns the "results" string from the wrapped response, the same way as Ex and Ex2.
            return ((string)(results[0]));
        }
    }
}
