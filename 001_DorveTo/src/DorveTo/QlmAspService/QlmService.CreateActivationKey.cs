/*
 * Calls four remote SOAP operations (logging an event, testing the service address, creating an
 * activation key and creating an order) and hands back the string each returns. Each operation has
 * up to four calling styles, all ending in the same SOAP base-class machinery: a blocking call, a
 * Begin/End pair, and event-based Async overloads. The Async overloads create a completion
 * callback once per operation, store it in a field and reuse it. When the call finishes, an
 * On...Completed handler turns the raw invoke result into typed event arguments and raises the
 * matching completed event.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The header attribute names the member "QlmSoapHeaderValue", which is sent as a SOAP
        /// header with this request; TestUrl has no such attribute, so no header goes with it.
        /// Document/literal wrapped style puts each argument in a child element of a wrapper
        /// element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/RemoteLogEvent", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoteLogEvent(string eSource, int eventID, QlmEventType type, string category, string details) {
            // Invoke serializes the array by position against this method's own parameters, so the
            // order here must match the signature exactly. The operation returns nothing, so the
            // result array is ignored; a SOAP fault is raised as an exception from this call.
            this.Invoke("RemoteLogEvent", new object[] {
                        eSource,
                        eventID,
                        type,
                        category,
                        details});
        }
        
        /// <summary>
        /// Starts the same request without blocking; the returned IAsyncResult must later be passed
        /// to EndRemoteLogEvent, which is where a failure surfaces.
        /// </summary>
        public System.IAsyncResult BeginRemoteLogEvent(string eSource, int eventID, QlmEventType type, string category, string details, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoteLogEvent", new object[] {
                        eSource,
                        eventID,
                        type,
                        category,
                        details}, callback, asyncState);
        }
        
        /// <summary>
        /// Only waits for completion and rethrows any error, since the operation has no return
        /// value.
        /// </summary>
        public void EndRemoteLogEvent(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards with a null userState, so completion handlers cannot tell this call apart from
        /// other calls started the same way.
        /// </summary>
        public void RemoteLogEventAsync(string eSource, int eventID, QlmEventType type, string category, string details) {
            this.RemoteLogEventAsync(eSource, eventID, type, category, details, null);
        }
        
        public void RemoteLogEventAsync(string eSource, int eventID, QlmEventType type, string category, string details, object userState) {
            // The callback is created on first use and then reused by every later
            // RemoteLogEventAsync call on this instance.
            if ((this.remoteLogEventCallback == null)) {
                this.remoteLogEventCallback = new System.Threading.SendOrPostCallback(this.OnRemoteLogEventCompleted);
            }
            // Completion arrives through the callback below rather than as an exception; userState
            // is handed back unchanged in the event arguments.
            this.InvokeAsync("RemoteLogEvent", new object[] {
                        eSource,
                        eventID,
                        type,
                        category,
                        details}, this.remoteLogEventCallback, userState);
        }
        
        private void OnRemoteLogEventCompleted(object arg) {
            // If no handler is subscribed, the outcome, including any error, is silently dropped.
            if ((this.remoteLogEventCompleted != null)) {
                // No result array is read, so the plain AsyncCompletedEventArgs is enough here,
                // unlike the other operations.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remoteLogEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The return attribute maps the reply element named "result" onto the return value; the
        /// other string operations read an element named "response" instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/TestUrl", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string TestUrl() {
            // Sends an empty argument array because the operation takes no parameters.
            object[] results = this.Invoke("TestUrl", new object[0]);
            // The first element of the result array holds the deserialized return value.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndTestUrl, which must be given this IAsyncResult to get the string back.
        /// </summary>
        public System.IAsyncResult BeginTestUrl(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestUrl", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the matching BeginTestUrl finishes, then unpacks slot 0 of the result array
        /// the same way TestUrl does.
        /// </summary>
        public string EndTestUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void TestUrlAsync() {
            this.TestUrlAsync(null);
        }
        
        public void TestUrlAsync(object userState) {
            // Same create-once pattern as the other operations, using a separate field so each
            // operation keeps its own handler.
            if ((this.testUrlCallback == null)) {
                this.testUrlCallback = new System.Threading.SendOrPostCallback(this.OnTestUrlCompleted);
            }
            this.InvokeAsync("TestUrl", new object[0], this.testUrlCallback, userState);
        }
        
        /// <summary>
        /// Wraps the raw results in TestUrlCompletedEventArgs so subscribers can read the string
        /// result; an error or cancellation is reported through the same arguments.
        /// </summary>
        private void OnTestUrlCompleted(object arg) {
            if ((this.testUrlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.testUrlCompleted(this, new TestUrlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The operation takes eleven parameters in this order. The features array is serialized as
        /// a repeated sequence of int elements, so passing {1, 2} sends two elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/CreateActivationKey", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string CreateActivationKey(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID) {
            // The eleven array slots must stay in the same order as the parameters above; swapping
            // majorVersion and minorVersion here would send swapped values without any compile
            // error.
            object[] results = this.Invoke("CreateActivationKey", new object[] {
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
                        affiliateID});
            // The reply element "response" is deserialized as a string and sits at index 0.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes the same eleven values as the blocking call, followed by the callback and state
        /// that Begin/End uses.
        /// </summary>
        public System.IAsyncResult BeginCreateActivationKey(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateActivationKey", new object[] {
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
                        affiliateID}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginCreateActivationKey; the key string comes from
        /// the first result slot.
        /// </summary>
        public string EndCreateActivationKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState, adding it as the twelfth argument of the overload below.
        /// </summary>
        public void CreateActivationKeyAsync(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID) {
            this.CreateActivationKeyAsync(eEmail, productID, majorVersion, minorVersion, features, quantity, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, null);
        }
        
        public void CreateActivationKeyAsync(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, object userState) {
            // The stored callback routes completion to OnCreateActivationKeyCompleted below.
            if ((this.createActivationKeyCallback == null)) {
                this.createActivationKeyCallback = new System.Threading.SendOrPostCallback(this.OnCreateActivationKeyCompleted);
            }
            // Argument order again mirrors the signature; userState comes back in the completed
            // event's arguments.
            this.InvokeAsync("CreateActivationKey", new object[] {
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
                        affiliateID}, this.createActivationKeyCallback, userState);
        }
        
        private void OnCreateActivationKeyCompleted(object arg) {
            // Results are only wrapped when someone is subscribed; otherwise they are dropped.
            if ((this.createActivationKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createActivationKeyCompleted(this, new CreateActivationKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Extends the CreateActivationKey parameter list with four order fields (expiry date,
        /// expiry duration, order id and order status), for fifteen in total.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/CreateOrder", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string CreateOrder(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus) {
            // expiryDate goes out as an XML dateTime value; the first eleven slots match
            // CreateActivationKey, and the last four must stay in signature order.
            object[] results = this.Invoke("CreateOrder", new object[] {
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
                        orderStatus});
            // Returns the "response" string from slot 0, as CreateActivationKey does.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same fifteen arguments plus the callback and state used by Begin/End; the result is
        /// collected through EndCreateOrder.
        /// </summary>
        public System.IAsyncResult BeginCreateOrder(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateOrder", new object[] {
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
                        orderStatus}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the matching BeginCreateOrder finishes and rethrows any SOAP fault before
        /// reading slot 0.
        /// </summary>
        public string EndCreateOrder(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void CreateOrderAsync(string eEmail, int productID, int majorVersion, int minorVersion, int[] features, int quantity, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID, System.DateTime expiryDate, int expiryDuration, string orderID, int orderStatus) {
            // Forwards all fifteen arguments plus a null userState to the overload that accepts a
            // userState.
            this.CreateOrderAsync(eEmail, productID, majorVersion, minorVersion, features, quantity, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration, orderID, orderStatus, null);
        }
    }
}
