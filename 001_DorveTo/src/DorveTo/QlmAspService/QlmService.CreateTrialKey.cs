/*
 * Wraps operations of a remote licensing web service as SOAP client calls that create orders,
 * computer-bound trial keys and activation keys with expiry data. Operations come in up to three
 * shapes: a blocking method built on Invoke, a Begin/End pair built on BeginInvoke and EndInvoke,
 * and an event-based Async method built on InvokeAsync, whose completion delegate is created on
 * first use and then reused. Each shape packs the caller's arguments into an object array in
 * declared parameter order. The blocking and End methods read the string reply from the first slot
 * of the result array. The non-blocking shapes reach the operation's SOAP metadata only through
 * the operation name string.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts a non-blocking CreateOrder call and returns at once, so the outcome arrives later
        /// through the completion callback rather than as a return value. The 15 values must keep
        /// the order of that operation's parameters, because InvokeAsync finds the operation's
        /// metadata by the name string and serializes the values by position. Unlike the key
        /// operations below, features is sent here as an int array.
        /// </summary>
        public void CreateOrderAsync(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, object userState) {
            // The callback delegate is built once and cached in a field, so repeated calls share
            // one delegate instead of allocating a new one each time.
            if ((this.createOrderDelegate == null)) {
                this.createOrderDelegate = new System.Threading.SendOrPostCallback(this.OnCreateOrderCompleted);
            }
            this.InvokeAsync("CreateOrder", new object[] {
                        eEmail,
                        productID,
                        majorVersion,
                        minorVersion,
                        features,
                        quantity,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        orderID,
                        orderStatus}, this.createOrderDelegate, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, posted through the synchronization context that was
        /// current when the call started (in a UI application, normally the UI thread). If nobody
        /// has subscribed, the results, error and cancellation flag are dropped silently.
        /// </summary>
        private void OnCreateOrderCompleted(object arg) {
            if ((this.createOrderCompletedHandler != null)) {
                // InvokeAsync hands its SendOrPostCallback an InvokeCompletedEventArgs, so this
                // cast matches what the framework delivers.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed into operation-specific event
                // args, so subscribers receive a failure in Error instead of it being thrown on
                // this callback.
                this.createOrderCompletedHandler(this, new CreateOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a blocking SOAP request for a trial key bound to a computer and waits for the
        /// reply. The SoapHeader attribute makes the framework serialize the QlmSoapHeaderValue
        /// member as a SOAP header on each request of this operation. The SoapDocumentMethod
        /// attribute sets the action URI, wrapped literal style and namespaces, and the return
        /// attribute expects the reply in an element named response. A SOAP fault from the server
        /// surfaces as an exception thrown out of Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/CreateComputerBoundTrialKey", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string CreateComputerBoundTrialKey(string eComputerid, string computerName, int productID, int majorVersion, int minorVersion, string email, string features, string affiliateID, string userData1) {
            // The 9 arguments go in declared parameter order. Swapping two entries would send each
            // value under the wrong element name, since serialization matches array slots to this
            // method's parameters by position.
            object[] results = this.Invoke("CreateComputerBoundTrialKey", new object[] {
                        eComputerid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        email,
                        features,
                        affiliateID,
                        userData1});
            // Wrapped style yields one output slot for the return value, so results[0] holds the
            // response element's text; the cast passes a null through unchanged.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns the IAsyncResult that must later be
        /// passed to EndCreateComputerBoundTrialKey. The callback, if given, fires when the reply
        /// or a failure is ready, and asyncState is exposed on the returned IAsyncResult; neither
        /// is sent to the server.
        /// </summary>
        public System.IAsyncResult BeginCreateComputerBoundTrialKey(string eComputerid, string computerName, int productID, int majorVersion, int minorVersion, string email, string features, string affiliateID, string userData1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateComputerBoundTrialKey", new object[] {
                        eComputerid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        email,
                        features,
                        affiliateID,
                        userData1}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginCreateComputerBoundTrialKey, blocking until the reply
        /// arrives if it has not yet. A SOAP fault or transport error from the call is thrown here
        /// rather than from the Begin method.
        /// </summary>
        public string EndCreateComputerBoundTrialKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that starts the event-based call with a null user state, so the
        /// completion event carries no caller token to tell overlapping calls apart.
        /// </summary>
        public void CreateComputerBoundTrialKeyAsync(string eComputerid, string computerName, int productID, int majorVersion, int minorVersion, string email, string features, string affiliateID, string userData1) {
            this.CreateComputerBoundTrialKeyAsync(eComputerid, computerName, productID, majorVersion, minorVersion, email, features, affiliateID, userData1, null);
        }
        
        /// <summary>
        /// Follows the same event-based pattern as CreateOrderAsync. The userState travels
        /// untouched to the completion event's UserState, so a caller with several calls in flight
        /// can tell which one finished.
        /// </summary>
        public void CreateComputerBoundTrialKeyAsync(string eComputerid, string computerName, int productID, int majorVersion, int minorVersion, string email, string features, string affiliateID, string userData1, object userState) {
            // Each operation has its own cached delegate field, so each completion is routed to
            // the handler of its own operation.
            if ((this.createComputerBoundTrialKeyDelegate == null)) {
                this.createComputerBoundTrialKeyDelegate = new System.Threading.SendOrPostCallback(this.OnCreateComputerBoundTrialKeyCompleted);
            }
            this.InvokeAsync("CreateComputerBoundTrialKey", new object[] {
                        eComputerid,
                        computerName,
                        productID,
                        majorVersion,
                        minorVersion,
                        email,
                        features,
                        affiliateID,
                        userData1}, this.createComputerBoundTrialKeyDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the trial-key completion the same way OnCreateOrderCompleted does, but into the
        /// trial-key event args; with no subscriber the result is discarded.
        /// </summary>
        private void OnCreateComputerBoundTrialKeyCompleted(object arg) {
            if ((this.createComputerBoundTrialKeyCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createComputerBoundTrialKeyCompletedHandler(this, new CreateComputerBoundTrialKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Creates activation keys with an expiry, taking 18 arguments, the last of which is
        /// licenseModel; the Ex3 call below sends 17. The attributes mirror the trial-key method: a
        /// header taken from QlmSoapHeaderValue, wrapped literal document style and a response
        /// element, with only the action URI and operation name differing.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/CreateActivationKeyWithExpiryDateEx4", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string CreateActivationKeyWithExpiryDateEx4(string eEmail, int productID, int majorVersion, int minorVersion, string features, int numKeysToCreate, int quantity, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, bool maintenance, bool generic, int licenseModel) {
            // expiryDate is a DateTime, which XmlSerializer writes as an xsd:dateTime value. The
            // booleans maintenance and generic, and then licenseModel, must stay at the end of the
            // array to line up with the signature.
            object[] results = this.Invoke("CreateActivationKeyWithExpiryDateEx4", new object[] {
                        eEmail,
                        productID,
                        majorVersion,
                        minorVersion,
                        features,
                        numKeysToCreate,
                        quantity,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        generic,
                        licenseModel});
            // The single string reply is taken from results[0], as with the trial key.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of the Ex4 call. The trailing callback and asyncState follow the 18 service
        /// arguments and stay local to this process.
        /// </summary>
        public System.IAsyncResult BeginCreateActivationKeyWithExpiryDateEx4(string eEmail, int productID, int majorVersion, int minorVersion, string features, int numKeysToCreate, int quantity, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, bool maintenance, bool generic, int licenseModel, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateActivationKeyWithExpiryDateEx4", new object[] {
                        eEmail,
                        productID,
                        majorVersion,
                        minorVersion,
                        features,
                        numKeysToCreate,
                        quantity,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        generic,
                        licenseModel}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginCreateActivationKeyWithExpiryDateEx4;
        /// errors from the remote call are rethrown here.
        /// </summary>
        public string EndCreateActivationKeyWithExpiryDateEx4(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Null-state overload of the event-based Ex4 call, delegating to the full overload below.
        /// </summary>
        public void CreateActivationKeyWithExpiryDateEx4Async(string eEmail, int productID, int majorVersion, int minorVersion, string features, int numKeysToCreate, int quantity, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, bool maintenance, bool generic, int licenseModel) {
            this.CreateActivationKeyWithExpiryDateEx4Async(eEmail, productID, majorVersion, minorVersion, features, numKeysToCreate, quantity, numFloatingSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, maintenance, generic, licenseModel, null);
        }
        
        public void CreateActivationKeyWithExpiryDateEx4Async(string eEmail, int productID, int majorVersion, int minorVersion, string features, int numKeysToCreate, int quantity, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, bool maintenance, bool generic, int licenseModel, object userState) {
            // The delegate is built once and reused for every Ex4 call on this instance.
            if ((this.createActivationKeyWithExpiryDateEx4Delegate == null)) {
                this.createActivationKeyWithExpiryDateEx4Delegate = new System.Threading.SendOrPostCallback(this.OnCreateActivationKeyWithExpiryDateEx4Completed);
            }
            this.InvokeAsync("CreateActivationKeyWithExpiryDateEx4", new object[] {
                        eEmail,
                        productID,
                        majorVersion,
                        minorVersion,
                        features,
                        numKeysToCreate,
                        quantity,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        generic,
                        licenseModel}, this.createActivationKeyWithExpiryDateEx4Delegate, userState);
        }
        
        /// <summary>
        /// Forwards the Ex4 completion to subscribers as typed event args, or drops it if none are
        /// attached.
        /// </summary>
        private void OnCreateActivationKeyWithExpiryDateEx4Completed(object arg) {
            if ((this.createActivationKeyWithExpiryDateEx4CompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createActivationKeyWithExpiryDateEx4CompletedHandler(this, new CreateActivationKeyWithExpiryDateEx4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Matches the Ex4 call, except that licenseModel is not sent and the action URI and
        /// operation name refer to Ex3. A caller that needs to pass a license model has to use the
        /// Ex4 method instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/CreateActivationKeyWithExpiryDateEx3", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string CreateActivationKeyWithExpiryDateEx3(string eEmail, int productID, int majorVersion, int minorVersion, string features, int numKeysToCreate, int quantity, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, bool maintenance, bool generic) {
            // The 17 values map to this method's parameters by position, ending with generic.
            object[] results = this.Invoke("CreateActivationKeyWithExpiryDateEx3", new object[] {
                        eEmail,
                        productID,
                        majorVersion,
                        minorVersion,
                        features,
                        numKeysToCreate,
                        quantity,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        generic});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of the Ex3 call, returning the IAsyncResult to hand to
        /// EndCreateActivationKeyWithExpiryDateEx3; callback and asyncState are not sent to the
        /// server.
        /// </summary>
        public System.IAsyncResult BeginCreateActivationKeyWithExpiryDateEx3(string eEmail, int productID, int majorVersion, int minorVersion, string features, int numKeysToCreate, int quantity, int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, bool maintenance, bool generic, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateActivationKeyWithExpiryDateEx3", new object[] {
                        eEmail,
                        productID,
                        majorVersion,
                        minorVersion,
                        features,
                        numKeysToCreate,
                        quantity,
                        numFloatingSeats,
                        useMultipleActivationsKey,
                        qlmVersion,
                        vendor,
                        userData1,
                        affiliateID,
                        expiryDate,
                        expiryDuration,
                        maintenance,
                        generic}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the Ex3 reply is available if needed, rethrows any fault from the call, and
        /// returns the string from the single output slot.
        /// </summary>
        public string EndCreateActivationKeyWithExpiryDateEx3(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
