/*
 * Client proxy calls for five SOAP operations on a remote web service: uploading products,
 * downloading server properties, and three operations that each send one properties XML string.
 * Each operation comes in three shapes on the same SoapHttpClientProtocol base: a blocking call
 * through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and event-based Async
 * overloads that finish in a private On...Completed handler. Every path packs the arguments into
 * an object array in declared order and reads the reply from an object array whose first slot is
 * the result string. The event-based paths rely on per-operation callback and event fields of this
 * partial class. The Begin and Async variants reuse the synchronous method's attributes through
 * the shared operation name.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// The header attribute makes the client send the value of the QlmSoapHeaderValue member as
        /// a SOAP header. The document/literal wrapped binding puts the parameters as child
        /// elements of one request element, and the return value is read from an element named
        /// result.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/UploadProducts", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UploadProducts(string eProductsXml, System.DateTime updatedUtcDate) {
            // Invoke blocks until the reply arrives and throws on a SOAP fault or transport error.
            // The string must match this method's name, because the framework looks up the
            // serialization attributes by that name.
            object[] results = this.Invoke("UploadProducts", new object[] {
                        eProductsXml,
                        updatedUtcDate});
            // Slot zero holds the return value. If the reply has no result element the slot is
            // null, and the string cast passes that null through.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The returned IAsyncResult must later be passed
        /// to EndUploadProducts to collect the result or the exception.
        /// </summary>
        public System.IAsyncResult BeginUploadProducts(string eProductsXml, System.DateTime updatedUtcDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadProducts", new object[] {
                        eProductsXml,
                        updatedUtcDate}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the request has not finished, and rethrows any fault raised while it ran.
        /// </summary>
        public string EndUploadProducts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null user state, so the completion args carry no caller token for telling calls
        /// apart.
        /// </summary>
        public void UploadProductsAsync(string eProductsXml, System.DateTime updatedUtcDate) {
            this.UploadProductsAsync(eProductsXml, updatedUtcDate, null);
        }
        
        public void UploadProductsAsync(string eProductsXml, System.DateTime updatedUtcDate, object userState) {
            // Builds the completion delegate once and caches it in a field, so every later call
            // reuses the same instance.
            if ((this.uploadProductsOperationCompleted == null)) {
                this.uploadProductsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadProductsCompleted);
            }
            // Returns at once. When the reply arrives, the cached callback is posted to the
            // synchronization context captured by this call, such as the UI thread in a forms app.
            this.InvokeAsync("UploadProducts", new object[] {
                        eProductsXml,
                        updatedUtcDate}, this.uploadProductsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on that captured context. If nothing has subscribed to the completed event, the
        /// result and any error are dropped without notice.
        /// </summary>
        private void OnUploadProductsCompleted(object arg) {
            if ((this.uploadProductsCompleted != null)) {
                // The framework passes InvokeCompletedEventArgs to this callback, so the cast
                // holds. Results, Error, Cancelled and UserState are handed on unchanged to the
                // typed event args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadProductsCompleted(this, new UploadProductsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same binding as UploadProducts. dataSet is declared ref, so its current value
        /// is sent and the server's reply replaces it.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/DownloadServerProperties", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadServerProperties(string eFilter, ref string dataSet) {
            // The filter and the current dataSet go out in this order, which must match the order
            // of the method's parameters.
            object[] results = this.Invoke("DownloadServerProperties", new object[] {
                        eFilter,
                        dataSet});
            // The reply array holds the return value first and then each ref or out parameter in
            // order, so slot one is the new dataSet. For example, a call made with an empty
            // dataSet leaves it holding whatever string the server returned for that element.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Here dataSet is only an input. The updated value comes back only as the out parameter of
        /// EndDownloadServerProperties.
        /// </summary>
        public System.IAsyncResult BeginDownloadServerProperties(string eFilter, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadServerProperties", new object[] {
                        eFilter,
                        dataSet}, callback, asyncState);
        }
        
        public string EndDownloadServerProperties(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same slot layout as the synchronous call: result in slot zero, dataSet in
            // slot one.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DownloadServerPropertiesAsync(string eFilter, string dataSet) {
            this.DownloadServerPropertiesAsync(eFilter, dataSet, null);
        }
        
        /// <summary>
        /// The event-based form also takes dataSet by value. The server's value travels in the
        /// Results array that is handed to the completed event args.
        /// </summary>
        public void DownloadServerPropertiesAsync(string eFilter, string dataSet, object userState) {
            if ((this.downloadServerPropertiesOperationCompleted == null)) {
                this.downloadServerPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownloadServerPropertiesCompleted);
            }
            this.InvokeAsync("DownloadServerProperties", new object[] {
                        eFilter,
                        dataSet}, this.downloadServerPropertiesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Follows the same dispatch as the other completion handlers. The event field is read only
        /// when the reply arrives, so a handler added after the call started still receives the
        /// result.
        /// </summary>
        private void OnDownloadServerPropertiesCompleted(object arg) {
            if ((this.downloadServerPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadServerPropertiesCompleted(this, new DownloadServerPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a single parameter: the whole properties payload is one XML string inside the
        /// wrapped request element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/UploadServerProperties", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UploadServerProperties(string ePropertiesXml) {
            // The one-element array must match the single parameter of this method, or
            // serialization fails.
            object[] results = this.Invoke("UploadServerProperties", new object[] {
                        ePropertiesXml});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadServerProperties(string ePropertiesXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadServerProperties", new object[] {
                        ePropertiesXml}, callback, asyncState);
        }
        
        public string EndUploadServerProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UploadServerPropertiesAsync(string ePropertiesXml) {
            this.UploadServerPropertiesAsync(ePropertiesXml, null);
        }
        
        public void UploadServerPropertiesAsync(string ePropertiesXml, object userState) {
            if ((this.uploadServerPropertiesOperationCompleted == null)) {
                this.uploadServerPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadServerPropertiesCompleted);
            }
            this.InvokeAsync("UploadServerProperties", new object[] {
                        ePropertiesXml}, this.uploadServerPropertiesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Casts and forwards the framework's completion args, exactly like the other handlers.
        /// </summary>
        private void OnUploadServerPropertiesCompleted(object arg) {
            if ((this.uploadServerPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadServerPropertiesCompleted(this, new UploadServerPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses its own SOAP action, separate from UploadServerProperties, with an identical
        /// signature. The two differ only in the operation the server runs, so callers choose the
        /// one the server expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/UploadServerPropertiesEx", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UploadServerPropertiesEx(string ePropertiesXml) {
            object[] results = this.Invoke("UploadServerPropertiesEx", new object[] {
                        ePropertiesXml});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadServerPropertiesEx(string ePropertiesXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadServerPropertiesEx", new object[] {
                        ePropertiesXml}, callback, asyncState);
        }
        
        public string EndUploadServerPropertiesEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UploadServerPropertiesExAsync(string ePropertiesXml) {
            this.UploadServerPropertiesExAsync(ePropertiesXml, null);
        }
        
        public void UploadServerPropertiesExAsync(string ePropertiesXml, object userState) {
            // Each operation keeps its own cached delegate, so completions of different operations
            // are never routed to the wrong event.
            if ((this.uploadServerPropertiesExOperationCompleted == null)) {
                this.uploadServerPropertiesExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadServerPropertiesExCompleted);
            }
            this.InvokeAsync("UploadServerPropertiesEx", new object[] {
                        ePropertiesXml}, this.uploadServerPropertiesExOperationCompleted, userState);
        }
        
        private void OnUploadServerPropertiesExCompleted(object arg) {
            if ((this.uploadServerPropertiesExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadServerPropertiesExCompleted(this, new UploadServerPropertiesExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same single-string shape as the two upload operations, under a distinct SOAP
        /// action. The returned string is whatever the server puts in its result element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-vendor.example/qlmweb/SetServerProperties", RequestNamespace="http://www.license-vendor.example/qlmweb", ResponseNamespace="http://www.license-vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string SetServerProperties(string ePropertiesXml) {
            object[] results = this.Invoke("SetServerProperties", new object[] {
                        ePropertiesXml});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSetServerProperties(string ePropertiesXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetServerProperties", new object[] {
                        ePropertiesXml}, callback, asyncState);
        }
        
        public string EndSetServerProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void SetServerPropertiesAsync(string ePropertiesXml) {
            this.SetServerPropertiesAsync(ePropertiesXml, null);
        }
        
        /// <summary>
        /// The userState given here comes back unchanged in the completion args, so a caller can
        /// match each completion to the call that started it.
        /// </summary>
        public void SetServerPropertiesAsync(string ePropertiesXml, object userState) {
            if ((this.setServerPropertiesOperationCompleted == null)) {
                this.setServerPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetServerPropertiesCompleted);
            }
            this.InvokeAsync("SetServerProperties", new object[] {
                        ePropertiesXml}, this.setServerPropertiesOperationCompleted, userState);
        }
        
        private void OnSetServerPropertiesCompleted(object arg) {
            // If no handler is attached when the reply arrives, the result and any error from this
            // operation are discarded.
            if ((this.setServerPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServerPropertiesCompleted(this, new SetServerPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
