/*
 * Sends license-key issuing requests for three SOAP operations, IssueActivationKeyEx3, Ex4 and
 * Ex5, through the SoapHttpClientProtocol base class, which serializes each argument array into a
 * request and parses the reply. Each operation has a Begin/End pair built on IAsyncResult and two
 * event-style Async overloads. The Async overloads report completion through a SendOrPostCallback
 * kept in a per-operation field. Ex4 and Ex5 also have a blocking call. Ex4 adds a trailing
 * productProperties string to the Ex3 arguments, and Ex5 sends a maintenance plan expiry date
 * where Ex4 sends a maintenance flag. The blocking and End methods return the first reply element
 * cast to string.
 */
namespace DorveTo.QlmAspService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;


    /// <remarks/>
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public System.IAsyncResult BeginIssueActivationKeyEx3(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke finds the operation by this name string and serializes the array by
            // position. The twenty values must therefore stay in the order of the SOAP method's
            // parameters. Swapping two values of the same type, such as numSeats and
            // numFloatingSeats, would still compile but would send the wrong numbers. Hand the
            // returned IAsyncResult to EndIssueActivationKeyEx3 to get the result string. The
            // callback runs when the reply arrives.
            return this.BeginInvoke("IssueActivationKeyEx3", new object[] {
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
                        licenseModel}, callback, asyncState);
        }

        /// <remarks/>
        public string EndIssueActivationKeyEx3(System.IAsyncResult asyncResult) {
            // EndInvoke waits until the call started by BeginIssueActivationKeyEx3 has finished.
            // It rethrows any SOAP fault or transport error here, so failures surface at this call
            // rather than at Begin.
            object[] results = this.EndInvoke(asyncResult);
            // The wrapped response carries a single return value, so index 0 holds the result
            // string.
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void IssueActivationKeyEx3Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel) {
            // Forwards with a null userState. The completion event then has no state object that
            // tells this call apart from other Ex3 calls still in flight.
            this.IssueActivationKeyEx3Async(eEmail, productId, majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenance, generic, multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus, comment, licenseModel, null);
        }

        /// <remarks/>
        public void IssueActivationKeyEx3Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, object userState) {
            // The completion delegate is created on the first async call and stored in the field.
            // Later calls reuse the same instance instead of allocating a new delegate each time.
            if ((this.issueEx3OperationCompleted == null)) {
                this.issueEx3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnIssueActivationKeyEx3Completed);
            }
            // InvokeAsync returns at once. When the reply arrives, the stored delegate is posted
            // to the synchronization context that was current when this call was made, so a
            // handler started from a UI thread runs on that thread. A non-null userState comes
            // back in the completion arguments and can be passed to CancelAsync to cancel this
            // call.
            this.InvokeAsync("IssueActivationKeyEx3", new object[] {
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
                        licenseModel}, this.issueEx3OperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the InvokeCompletedEventArgs posted by InvokeAsync and repackages it as the
        /// typed IssueActivationKeyEx3CompletedEventArgs for subscribers.
        /// </summary>
        private void OnIssueActivationKeyEx3Completed(object arg) {
            // With no handler attached, the result, any error and the cancelled flag are all
            // discarded and never observed.
            if ((this.issueActivationKeyEx3Handler != null)) {
                // The cast holds because InvokeAsync passes InvokeCompletedEventArgs to this
                // callback. An argument of any other type would throw InvalidCastException.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through unchanged and nothing
                // here checks Error. Subscribers therefore learn of failure or cancellation only
                // from these arguments.
                this.issueActivationKeyEx3Handler(this, new IssueActivationKeyEx3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/IssueActivationKeyEx4", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IssueActivationKeyEx4(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties) {
            // Invoke blocks the calling thread for the whole round trip and throws on a SOAP fault
            // or HTTP failure. The array has 21 entries: the 20 Ex3 arguments in the same order,
            // plus productProperties at index 20, matching this method's parameter list. The
            // SoapHeader attribute adds the header object held in the QlmSoapHeaderValue member to
            // the request.
            object[] results = this.Invoke("IssueActivationKeyEx4", new object[] {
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
                        licenseModel,
                        productProperties});
            // The return attribute names the reply element results. Its value arrives as index 0
            // of the array and is cast to string.
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginIssueActivationKeyEx4(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties, System.AsyncCallback callback, object asyncState) {
            // Sends the same 21 values in the same order as the blocking IssueActivationKeyEx4. A
            // change to the argument order has to be made in every Ex4 entry point together, or
            // the values would be sent in the wrong positions.
            return this.BeginInvoke("IssueActivationKeyEx4", new object[] {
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
                        licenseModel,
                        productProperties}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndIssueActivationKeyEx4(System.IAsyncResult asyncResult) {
            // Pass the IAsyncResult that BeginIssueActivationKeyEx4 returned. Errors from the
            // request are thrown here rather than at Begin.
            object[] results = this.EndInvoke(asyncResult);
            // Index 0 is the single results element of the wrapped reply.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void IssueActivationKeyEx4Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties) {
            // Forwards with a null userState, so the completion arguments carry no state object
            // for this call.
            this.IssueActivationKeyEx4Async(eEmail, productId, majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenance, generic, multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus, comment, licenseModel, productProperties, null);
        }
        
        /// <remarks/>
        public void IssueActivationKeyEx4Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties, object userState) {
            // Uses the same one-time creation as Ex3, but in a separate field, so Ex4 completions
            // go to OnIssueActivationKeyEx4Completed.
            if ((this.issueEx4OperationCompleted == null)) {
                this.issueEx4OperationCompleted = new System.Threading.SendOrPostCallback(this.OnIssueActivationKeyEx4Completed);
            }
            // Sends the 21 values in the same order as IssueActivationKeyEx4. Completion is posted
            // through issueEx4OperationCompleted on the context captured at this call.
            this.InvokeAsync("IssueActivationKeyEx4", new object[] {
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
                        licenseModel,
                        productProperties}, this.issueEx4OperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the posted InvokeCompletedEventArgs into
        /// IssueActivationKeyEx4CompletedEventArgs and raises the Ex4 handler.
        /// </summary>
        private void OnIssueActivationKeyEx4Completed(object arg) {
            // When no handler is attached, the outcome of the call, including any error, is
            // dropped.
            if ((this.issueActivationKeyEx4Handler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The result, error, cancelled flag and user state are passed on unchanged for the
                // subscriber to inspect.
                this.issueActivationKeyEx4Handler(this, new IssueActivationKeyEx4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/IssueActivationKeyEx5", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IssueActivationKeyEx5(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, System.DateTime maintenancePlanExpiryDate, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties) {
            // Index 7 carries the DateTime maintenancePlanExpiryDate, serialized as an XML
            // dateTime, where Ex4 sends the boolean maintenance flag. The other 20 positions match
            // Ex4, for 21 values in all. expiryDate at index 14 is a separate date of the same
            // type, so the compiler would not catch the two being swapped.
            object[] results = this.Invoke("IssueActivationKeyEx5", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenancePlanExpiryDate,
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
                        licenseModel,
                        productProperties});
            // The single results element of the reply is returned as a string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIssueActivationKeyEx5(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, System.DateTime maintenancePlanExpiryDate, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties, System.AsyncCallback callback, object asyncState) {
            // Sends the same 21-value order as the blocking IssueActivationKeyEx5, with the
            // maintenance plan date at index 7 and productProperties last.
            return this.BeginInvoke("IssueActivationKeyEx5", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenancePlanExpiryDate,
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
                        licenseModel,
                        productProperties}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndIssueActivationKeyEx5(System.IAsyncResult asyncResult) {
            // Pass the IAsyncResult from BeginIssueActivationKeyEx5. Any fault or transport error
            // from the request is rethrown here.
            object[] results = this.EndInvoke(asyncResult);
            // Index 0 holds the single return value of the wrapped reply.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void IssueActivationKeyEx5Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, System.DateTime maintenancePlanExpiryDate, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties) {
            // Forwards with a null userState, so no state object identifies this call when it
            // completes.
            this.IssueActivationKeyEx5Async(eEmail, productId, majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenancePlanExpiryDate, generic, multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus, comment, licenseModel, productProperties, null);
        }
        
        /// <remarks/>
        public void IssueActivationKeyEx5Async(string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats, System.DateTime maintenancePlanExpiryDate, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel, string productProperties, object userState) {
            // The delegate is created on the first Ex5 async call and reused afterwards. The
            // method bound to it decides how Ex5 completion is reported to callers.
            if ((this.issueEx5OperationCompleted == null)) {
                this.issueEx5OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUserCompleted);
            }
            // Sends the same array as the blocking Ex5 call. The reply is posted through
            // issueEx5OperationCompleted on the synchronization context captured here, and
            // userState comes back in the completion arguments.
            this.InvokeAsync("IssueActivationKeyEx5", new object[] {
                        eEmail,
                        productId,
                        majorVersion,
                        minorVersion,
                        numKeysToIssue,
                        numSeats,
                        numFloatingSeats,
                        maintenancePlanExpiryDate,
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
                        licenseModel,
                        productProperties}, this.issueEx5OperationCompleted, userState);
        }
    }
}
