/*
 * Acts as a SOAP client for a remote web service, exposing four operations: downloading vendors,
 * downloading e-commerce providers, and two product uploads. Each operation comes in three shapes
 * that all use the same operation name on the wire. One is a blocking method over Invoke, one is a
 * Begin/End pair over BeginInvoke/EndInvoke, and one is an event-based Async method over
 * InvokeAsync whose completion handler raises a matching event. Every reply is an object array in
 * which slot 0 is the "result" element and later slots hold the ref or out parameters in signature
 * order.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The header attribute makes each call serialize the current value of the
        /// QlmSoapHeaderValue member, read at call time. The document/literal wrapped style puts
        /// the parameters as child elements of one request element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-services.example/qlmweb/DownloadVendors", RequestNamespace="http://www.license-services.example/qlmweb", ResponseNamespace="http://www.license-services.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadVendors(string eRequest, ref System.DateTime lastVendorUpdate, ref string eDataSet) {
            // The array order must match the signature, because the protocol maps entries to
            // wrapped elements by position. Ref parameters go out with the caller's current
            // values.
            object[] results = this.Invoke("DownloadVendors", new object[] {
                        eRequest,
                        lastVendorUpdate,
                        eDataSet});
            // Slots 1 and 2 follow the two ref parameters in order and overwrite the caller's
            // variables. For example, a lastVendorUpdate passed in comes back holding whatever
            // date the reply carried.
            lastVendorUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            // Slot 0 is always the return value, whatever number of ref slots follow it.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Ref parameters become plain value parameters here, because an asynchronous start cannot
        /// write back to the caller. Their returned values only reach the caller through the out
        /// parameters of EndDownloadVendors.
        /// </summary>
        public System.IAsyncResult BeginDownloadVendors(string eRequest, System.DateTime lastVendorUpdate, string eDataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadVendors", new object[] {
                        eRequest,
                        lastVendorUpdate,
                        eDataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits for the call started by BeginDownloadVendors and raises any failure it
        /// hit. The slot layout matches the blocking method, so the same indexes are read.
        /// </summary>
        public string EndDownloadVendors(System.IAsyncResult asyncResult, out System.DateTime lastVendorUpdate, out string eDataSet) {
            object[] results = this.EndInvoke(asyncResult);
            lastVendorUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Delegates to the fuller overload with a null userState, so completion events for calls
        /// made this way carry no caller token.
        /// </summary>
        public void DownloadVendorsAsync(string eRequest, System.DateTime lastVendorUpdate, string eDataSet) {
            this.DownloadVendorsAsync(eRequest, lastVendorUpdate, eDataSet, null);
        }
        
        /// <summary>
        /// The callback delegate is created on first use and then reused by every later call.
        /// InvokeAsync later calls it with the outcome.
        /// </summary>
        public void DownloadVendorsAsync(string eRequest, System.DateTime lastVendorUpdate, string eDataSet, object userState) {
            if ((this.downloadVendorsOperationCompleted == null)) {
                this.downloadVendorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownloadVendorsOperationCompleted);
            }
            // The returned date and data set are not written back anywhere here. They arrive later
            // in the Results array of the completion event arguments.
            this.InvokeAsync("DownloadVendors", new object[] {
                        eRequest,
                        lastVendorUpdate,
                        eDataSet}, this.downloadVendorsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the outcome of InvokeAsync. If no handler is attached to the completion event,
        /// the outcome, including any error, is dropped without notice.
        /// </summary>
        private void OnDownloadVendorsOperationCompleted(object arg) {
            if ((this.downloadVendorsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw Results array, error, cancel flag and user token through
                // unchanged, so handlers read the typed values from the args object.
                this.downloadVendorsCompleted(this, new DownloadVendorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same pattern with one ref parameter, so the reply layout is slot 0 for the result and
        /// slot 1 for eProvidersXml.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-services.example/qlmweb/DownloadECommerceProviders", RequestNamespace="http://www.license-services.example/qlmweb", ResponseNamespace="http://www.license-services.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadECommerceProviders(string eRequest, ref string eProvidersXml) {
            // eProvidersXml is sent with its current value and is replaced by the reply's value at
            // slot 1.
            object[] results = this.Invoke("DownloadECommerceProviders", new object[] {
                        eRequest,
                        eProvidersXml});
            eProvidersXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// eProvidersXml is sent by value. Its updated value is read back through
        /// EndDownloadECommerceProviders.
        /// </summary>
        public System.IAsyncResult BeginDownloadECommerceProviders(string eRequest, string eProvidersXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DownloadECommerceProviders", new object[] {
                        eRequest,
                        eProvidersXml}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads slot 1 into the out parameter before returning slot 0, mirroring the blocking
        /// method.
        /// </summary>
        public string EndDownloadECommerceProviders(System.IAsyncResult asyncResult, out string eProvidersXml) {
            object[] results = this.EndInvoke(asyncResult);
            eProvidersXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DownloadECommerceProvidersAsync(string eRequest, string eProvidersXml) {
            this.DownloadECommerceProvidersAsync(eRequest, eProvidersXml, null);
        }
        
        /// <summary>
        /// Same lazy one-time creation of the completion callback as for DownloadVendorsAsync, with
        /// a separate delegate per operation.
        /// </summary>
        public void DownloadECommerceProvidersAsync(string eRequest, string eProvidersXml, object userState) {
            if ((this.downloadECommerceProvidersOperationCompleted == null)) {
                this.downloadECommerceProvidersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownloadECommerceProvidersOperationCompleted);
            }
            this.InvokeAsync("DownloadECommerceProviders", new object[] {
                        eRequest,
                        eProvidersXml}, this.downloadECommerceProvidersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the provider-download event only when a handler is attached, wrapping the same
        /// four InvokeCompletedEventArgs values.
        /// </summary>
        private void OnDownloadECommerceProvidersOperationCompleted(object arg) {
            if ((this.downloadECommerceProvidersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadECommerceProvidersCompleted(this, new DownloadECommerceProvidersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends four input-only values. The extra overwrite flag is what sets this operation apart
        /// from UploadProductsEx on the wire, and only a result string comes back.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-services.example/qlmweb/UploadProductsEx2", RequestNamespace="http://www.license-services.example/qlmweb", ResponseNamespace="http://www.license-services.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UploadProductsEx2(string eVersion, string productsXml, System.DateTime updatedUtcDate, bool overwrite) {
            // With no ref parameters, only slot 0 of the reply is read.
            object[] results = this.Invoke("UploadProductsEx2", new object[] {
                        eVersion,
                        productsXml,
                        updatedUtcDate,
                        overwrite});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Parameter order must match the blocking form so the same wrapped elements are produced.
        /// </summary>
        public System.IAsyncResult BeginUploadProductsEx2(string eVersion, string productsXml, System.DateTime updatedUtcDate, bool overwrite, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadProductsEx2", new object[] {
                        eVersion,
                        productsXml,
                        updatedUtcDate,
                        overwrite}, callback, asyncState);
        }
        
        /// <summary>
        /// Only the result string is read, since this operation returns no parameters.
        /// </summary>
        public string EndUploadProductsEx2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UploadProductsEx2Async(string eVersion, string productsXml, System.DateTime updatedUtcDate, bool overwrite) {
            this.UploadProductsEx2Async(eVersion, productsXml, updatedUtcDate, overwrite, null);
        }
        
        /// <summary>
        /// The callback is built once and kept. Each later call, with any userState, reuses it.
        /// </summary>
        public void UploadProductsEx2Async(string eVersion, string productsXml, System.DateTime updatedUtcDate, bool overwrite, object userState) {
            if ((this.uploadProductsEx2OperationCompleted == null)) {
                this.uploadProductsEx2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadProductsEx2OperationCompleted);
            }
            this.InvokeAsync("UploadProductsEx2", new object[] {
                        eVersion,
                        productsXml,
                        updatedUtcDate,
                        overwrite}, this.uploadProductsEx2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome to the UploadProductsEx2 event, or drops it when nobody has
        /// subscribed.
        /// </summary>
        private void OnUploadProductsEx2OperationCompleted(object arg) {
            if ((this.uploadProductsEx2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadProductsEx2Completed(this, new UploadProductsEx2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Three-input upload without the overwrite flag. The reply holds only the result string at
        /// slot 0.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.license-services.example/qlmweb/UploadProductsEx", RequestNamespace="http://www.license-services.example/qlmweb", ResponseNamespace="http://www.license-services.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UploadProductsEx(string eVersion, string productsXml, System.DateTime updatedUtcDate) {
            // The input order eVersion, productsXml, updatedUtcDate must stay aligned with the
            // signature for positional mapping.
            object[] results = this.Invoke("UploadProductsEx", new object[] {
                        eVersion,
                        productsXml,
                        updatedUtcDate});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadProductsEx(string eVersion, string productsXml, System.DateTime updatedUtcDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadProductsEx", new object[] {
                        eVersion,
                        productsXml,
                        updatedUtcDate}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the matching BeginUploadProductsEx call finishes and returns its slot 0.
        /// </summary>
        public string EndUploadProductsEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UploadProductsExAsync(string eVersion, string productsXml, System.DateTime updatedUtcDate) {
            this.UploadProductsExAsync(eVersion, productsXml, updatedUtcDate, null);
        }
        
        /// <summary>
        /// Shares the lazy callback pattern. The delegate field is specific to UploadProductsEx and
        /// separate from the Ex2 one.
        /// </summary>
        public void UploadProductsExAsync(string eVersion, string productsXml, System.DateTime updatedUtcDate, object userState) {
            if ((this.uploadProductsExOperationCompleted == null)) {
                this.uploadProductsExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadProductsExOperationCompleted);
            }
            this.InvokeAsync("UploadProductsEx", new object[] {
                        eVersion,
                        productsXml,
                        updatedUtcDate}, this.uploadProductsExOperationCompleted, userState);
        }
        
        /// <summary>
        /// The last completion handler follows the same rule: no subscriber means the outcome is
        /// discarded.
        /// </summary>
        private void OnUploadProductsExOperationCompleted(object arg) {
            if ((this.uploadProductsExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadProductsExCompleted(this, new UploadProductsExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
