/*
 * Wraps remote SOAP operations for version lookup, product features and key release. Each
 * operation can be reached in up to three ways: a blocking call, a Begin/End pair built on
 * IAsyncResult, or an event-based Async call that reports back through a completed handler. Every
 * route hands the operation name and an object array of arguments to the base protocol class,
 * which matches the name to the attributed method on this class to build the request. The reply
 * comes back as an object array whose element 0 is the string result. For the event-based route,
 * each operation shares one lazily created SendOrPostCallback that unpacks the completion data and
 * raises that operation's handler.
 */
namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the call without blocking. The base class matches the arguments by position to
        /// the parameters of the method named GetLatestVersion, so their order here must follow
        /// that method's parameter list. Pass the returned IAsyncResult to EndGetLatestVersion.
        /// </summary>
        public System.IAsyncResult BeginGetLatestVersion(int productID, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLatestVersion", new object[] {
                        productID,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call begun by BeginGetLatestVersion finishes. EndInvoke rethrows any
        /// failure from the call; otherwise element 0 of the reply holds the result string.
        /// </summary>
        public string EndGetLatestVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// This overload passes a null userState, so completions started through it carry no state
        /// that tells them apart.
        /// </summary>
        public void GetLatestVersionAsync(int productID, int majorVersion, int minorVersion) {
            this.GetLatestVersionAsync(productID, majorVersion, minorVersion, null);
        }
        
        public void GetLatestVersionAsync(int productID, int majorVersion, int minorVersion, object userState) {
            // The callback is built on the first call and reused by every later one, so each
            // completion is routed through OnGetLatestVersionOperationCompleted.
            if ((this.getLatestVersionOperationCompletedCallback == null)) {
                this.getLatestVersionOperationCompletedCallback = new System.Threading.SendOrPostCallback(this.OnGetLatestVersionOperationCompleted);
            }
            // InvokeAsync returns at once. When the reply arrives, the callback is posted through
            // the synchronization context captured at this point, so the handler runs in the
            // caller's context, for example on a UI thread.
            this.InvokeAsync("GetLatestVersion", new object[] {
                        productID,
                        majorVersion,
                        minorVersion}, this.getLatestVersionOperationCompletedCallback, userState);
        }
        
        /// <summary>
        /// Runs when an async call finishes, and arg is the InvokeCompletedEventArgs supplied by
        /// the base class. If no handler is attached, the outcome is dropped, including any error.
        /// </summary>
        private void OnGetLatestVersionOperationCompleted(object arg) {
            if ((this.getLatestVersionCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed into the typed args, so a
                // subscriber should check Error and Cancelled before reading the result.
                this.getLatestVersionCompletedHandler(this, new GetLatestVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The header attribute makes the base class send the value of the QlmSoapHeaderValue
        /// member as a SOAP header with this call. The wrapped literal binding places the four
        /// arguments as child elements of a single request element. The return attribute reads the
        /// reply from an element named result.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/GetProductFeatures", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProductFeatures(string eProductName, int productID, int majorVersion, int minorVersion) {
            // Blocks until the reply arrives. A SOAP fault or transport error surfaces as an
            // exception from Invoke rather than as a return value.
            object[] results = this.Invoke("GetProductFeatures", new object[] {
                        eProductName,
                        productID,
                        majorVersion,
                        minorVersion});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes the same argument order as GetProductFeatures. Pass the returned IAsyncResult to
        /// EndGetProductFeatures to collect the string result or the rethrown failure.
        /// </summary>
        public System.IAsyncResult BeginGetProductFeatures(string eProductName, int productID, int majorVersion, int minorVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductFeatures", new object[] {
                        eProductName,
                        productID,
                        majorVersion,
                        minorVersion}, callback, asyncState);
        }
        
        public string EndGetProductFeatures(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetProductFeaturesAsync(string eProductName, int productID, int majorVersion, int minorVersion) {
            // Delegates to the full overload with a null userState.
            this.GetProductFeaturesAsync(eProductName, productID, majorVersion, minorVersion, null);
        }
        
        public void GetProductFeaturesAsync(string eProductName, int productID, int majorVersion, int minorVersion, object userState) {
            // Created on first use and shared by every later GetProductFeaturesAsync call on this
            // instance.
            if ((this.getProductFeaturesOperationCompletedCallback == null)) {
                this.getProductFeaturesOperationCompletedCallback = new System.Threading.SendOrPostCallback(this.OnGetProductFeaturesOperationCompleted);
            }
            this.InvokeAsync("GetProductFeatures", new object[] {
                        eProductName,
                        productID,
                        majorVersion,
                        minorVersion}, this.getProductFeaturesOperationCompletedCallback, userState);
        }
        
        private void OnGetProductFeaturesOperationCompleted(object arg) {
            // The typed args are built only when a handler is attached, and then carry the raw
            // result array and any error unchanged.
            if ((this.getProductFeaturesCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProductFeaturesCompletedHandler(this, new GetProductFeaturesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends three string arguments as wrapped literal elements, in the order fieldName,
        /// eFieldValue, computerID, along with the QlmSoapHeaderValue header. The reply string is
        /// read from the result element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/ReleaseKey", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReleaseKey(string fieldName, string eFieldValue, string computerID) {
            // The operation name must match this method's name, because the base class looks up
            // the attributes and parameter list through it.
            object[] results = this.Invoke("ReleaseKey", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of ReleaseKey with the same three arguments in the same order. Finish
        /// it with EndReleaseKey.
        /// </summary>
        public System.IAsyncResult BeginReleaseKey(string fieldName, string eFieldValue, string computerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseKey", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any failure from the call begun by BeginReleaseKey; otherwise returns the reply
        /// string.
        /// </summary>
        public string EndReleaseKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ReleaseKeyAsync(string fieldName, string eFieldValue, string computerID) {
            this.ReleaseKeyAsync(fieldName, eFieldValue, computerID, null);
        }
        
        public void ReleaseKeyAsync(string fieldName, string eFieldValue, string computerID, object userState) {
            // Built once per instance, then reused for every ReleaseKeyAsync completion.
            if ((this.releaseKeyOperationCompletedCallback == null)) {
                this.releaseKeyOperationCompletedCallback = new System.Threading.SendOrPostCallback(this.OnReleaseKeyOperationCompleted);
            }
            this.InvokeAsync("ReleaseKey", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID}, this.releaseKeyOperationCompletedCallback, userState);
        }
        
        private void OnReleaseKeyOperationCompleted(object arg) {
            // With no handler attached, a completed ReleaseKey call, successful or failed, goes
            // unnoticed by the caller.
            if ((this.releaseKeyCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.releaseKeyCompletedHandler(this, new ReleaseKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same request shape as ReleaseKey, plus computerKey as a fourth element. It
        /// maps to its own operation name, so it has its own Begin/End and async members rather
        /// than sharing those of ReleaseKey.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/ReleaseKeyEx", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReleaseKeyEx(string fieldName, string eFieldValue, string computerID, string computerKey) {
            object[] results = this.Invoke("ReleaseKeyEx", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginReleaseKeyEx(string fieldName, string eFieldValue, string computerID, string computerKey, System.AsyncCallback callback, object asyncState) {
            // The four arguments must follow the order of ReleaseKeyEx's parameters, since they
            // are matched by position.
            return this.BeginInvoke("ReleaseKeyEx", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey}, callback, asyncState);
        }
        
        public string EndReleaseKeyEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ReleaseKeyExAsync(string fieldName, string eFieldValue, string computerID, string computerKey) {
            this.ReleaseKeyExAsync(fieldName, eFieldValue, computerID, computerKey, null);
        }
        
        public void ReleaseKeyExAsync(string fieldName, string eFieldValue, string computerID, string computerKey, object userState) {
            // Kept separate from the ReleaseKey callback, so each operation's completion reaches
            // only its own handler.
            if ((this.releaseKeyExOperationCompletedCallback == null)) {
                this.releaseKeyExOperationCompletedCallback = new System.Threading.SendOrPostCallback(this.OnReleaseKeyExOperationCompleted);
            }
            this.InvokeAsync("ReleaseKeyEx", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey}, this.releaseKeyExOperationCompletedCallback, userState);
        }
        
        private void OnReleaseKeyExOperationCompleted(object arg) {
            // Unpacks the completion data only when a handler is attached, and forwards the error
            // and cancel flags with the result.
            if ((this.releaseKeyExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.releaseKeyExCompletedHandler(this, new ReleaseKeyExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Adds logRelease, which is sent as a boolean element after computerKey. The header and
        /// the result element work as in ReleaseKeyEx.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing-vendor.example/qlmweb/ReleaseKeyEx2", RequestNamespace="http://www.licensing-vendor.example/qlmweb", ResponseNamespace="http://www.licensing-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReleaseKeyEx2(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease) {
            // The bool is boxed into the object array, and its fifth position must match the
            // parameter list above.
            object[] results = this.Invoke("ReleaseKeyEx2", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts ReleaseKeyEx2 without blocking, with the same five arguments in the same order.
        /// The callback runs when the call completes, and asyncState is returned on the
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginReleaseKeyEx2(string fieldName, string eFieldValue, string computerID, string computerKey, bool logRelease, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseKeyEx2", new object[] {
                        fieldName,
                        eFieldValue,
                        computerID,
                        computerKey,
                        logRelease}, callback, asyncState);
        }
    }
}
