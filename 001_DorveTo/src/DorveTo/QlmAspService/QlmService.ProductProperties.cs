/*
 * Client-side SOAP calls to a licensing web service, each operation offered three ways: blocking
 * through Invoke, as a Begin/End pair over BeginInvoke and EndInvoke, and event-based through
 * InvokeAsync plus a private completion handler. Arguments are packed into an object array in the
 * order the wrapped document-literal request expects. The reply comes back as an object array
 * whose slot 0 is the return value and whose later slots hold out or ref parameters in declaration
 * order. For the event-based form, each operation creates its SendOrPostCallback field on first
 * use and reuses it afterwards. The handler that callback points at turns the framework's
 * InvokeCompletedEventArgs into the operation's own typed event arguments and raises the matching
 * event when a subscriber exists.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    

    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Runs when an event-based GetOrder call finishes, receiving the InvokeCompletedEventArgs
        /// built by the base protocol. The Results, Error, Cancelled and UserState values are
        /// copied unchanged into GetOrderCompletedEventArgs. With no subscriber nothing is raised,
        /// so a result or error is reported only if a handler was attached before completion.
        /// </summary>
        private void OnGetOrderCompleted(object arg) {
            if ((this.getOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOrderCompleted(this, new GetOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The SoapHeader attribute makes the proxy send the value held in the QlmSoapHeaderValue
        /// member as a SOAP header with this request. The Wrapped style sends the three arguments
        /// as child elements of one request element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/SetUserDataInActivationLog", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string SetUserDataInActivationLog(string eActivationKey, string computerID, string userData) {
            // Entries must stay in parameter order, because the serializer pairs array slots with
            // the method's parameters by position. Reordering them would send values under the
            // wrong element names.
            object[] results = this.Invoke("SetUserDataInActivationLog", new object[] {
                        eActivationKey,
                        computerID,
                        userData});
            // A SOAP fault surfaces as an exception thrown by Invoke, so reaching this line means
            // a reply arrived. Slot 0 is the element named response.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The caller must pass the returned IAsyncResult to EndSetUserDataInActivationLog to
        /// obtain the string, or to have any exception from the call rethrown.
        /// </summary>
        public System.IAsyncResult BeginSetUserDataInActivationLog(string eActivationKey, string computerID, string userData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetUserDataInActivationLog", new object[] {
                        eActivationKey,
                        computerID,
                        userData}, callback, asyncState);
        }
        
        public string EndSetUserDataInActivationLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so completion handlers cannot tell overlapping calls of this
        /// operation apart by their state object.
        /// </summary>
        public void SetUserDataInActivationLogAsync(string eActivationKey, string computerID, string userData) {
            this.SetUserDataInActivationLogAsync(eActivationKey, computerID, userData, null);
        }
        
        public void SetUserDataInActivationLogAsync(string eActivationKey, string computerID, string userData, object userState) {
            // The delegate is created once and kept in the field, so later async calls reuse the
            // same callback instead of allocating a new one.
            if ((this.setUserDataInActivationLogOperationCompleted == null)) {
                this.setUserDataInActivationLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetUserDataInActivationLogCompleted);
            }
            // Returns without waiting. The reply is delivered later through the cached callback,
            // which leads to OnSetUserDataInActivationLogCompleted.
            this.InvokeAsync("SetUserDataInActivationLog", new object[] {
                        eActivationKey,
                        computerID,
                        userData}, this.setUserDataInActivationLogOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same translation as the other completion handlers: the untyped arg is cast and rewrapped
        /// in the operation-specific event arguments.
        /// </summary>
        private void OnSetUserDataInActivationLogCompleted(object arg) {
            if ((this.setUserDataInActivationLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserDataInActivationLogCompleted(this, new SetUserDataInActivationLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The service returns two values. The productProperties element is the return value and
        /// the response element comes back as an out parameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/GetProductProperties", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("productProperties")]
        public string GetProductProperties(string eActivationKey, out string response) {
            object[] results = this.Invoke("GetProductProperties", new object[] {
                        eActivationKey});
            // Out parameters follow the return value in the results array. For example, a reply
            // holding {props, status} returns props and sets response to status.
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Only the key goes into the request. The out value has no place here and is recovered in
        /// EndGetProductProperties from slot 1.
        /// </summary>
        public System.IAsyncResult BeginGetProductProperties(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductProperties", new object[] {
                        eActivationKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by BeginGetProductProperties. It unpacks the
        /// reply the same way the blocking call does.
        /// </summary>
        public string EndGetProductProperties(System.IAsyncResult asyncResult, out string response) {
            object[] results = this.EndInvoke(asyncResult);
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetProductPropertiesAsync(string eActivationKey) {
            this.GetProductPropertiesAsync(eActivationKey, null);
        }
        
        /// <summary>
        /// Only the key is sent. Both the properties and the response string reach the completion
        /// handler in the Results array.
        /// </summary>
        public void GetProductPropertiesAsync(string eActivationKey, object userState) {
            if ((this.getProductPropertiesOperationCompleted == null)) {
                this.getProductPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductPropertiesCompleted);
            }
            this.InvokeAsync("GetProductProperties", new object[] {
                        eActivationKey}, this.getProductPropertiesOperationCompleted, userState);
        }
        
        private void OnGetProductPropertiesCompleted(object arg) {
            if ((this.getProductPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProductPropertiesCompleted(this, new GetProductPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/SetProductProperties", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string SetProductProperties(string eActivationKey, string productProperties) {
            object[] results = this.Invoke("SetProductProperties", new object[] {
                        eActivationKey,
                        productProperties});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSetProductProperties(string eActivationKey, string productProperties, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetProductProperties", new object[] {
                        eActivationKey,
                        productProperties}, callback, asyncState);
        }
        
        public string EndSetProductProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void SetProductPropertiesAsync(string eActivationKey, string productProperties) {
            this.SetProductPropertiesAsync(eActivationKey, productProperties, null);
        }
        
        public void SetProductPropertiesAsync(string eActivationKey, string productProperties, object userState) {
            // Created lazily, like the other operation callbacks, and cached for reuse on every
            // later call.
            if ((this.setProductPropertiesOperationCompleted == null)) {
                this.setProductPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetProductPropertiesCompleted);
            }
            this.InvokeAsync("SetProductProperties", new object[] {
                        eActivationKey,
                        productProperties}, this.setProductPropertiesOperationCompleted, userState);
        }
        
        private void OnSetProductPropertiesCompleted(object arg) {
            if ((this.setProductPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setProductPropertiesCompleted(this, new SetProductPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UpgradeProductProperties", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string UpgradeProductProperties(string eFilter) {
            object[] results = this.Invoke("UpgradeProductProperties", new object[] {
                        eFilter});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUpgradeProductProperties(string eFilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpgradeProductProperties", new object[] {
                        eFilter}, callback, asyncState);
        }
        
        public string EndUpgradeProductProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UpgradeProductPropertiesAsync(string eFilter) {
            this.UpgradeProductPropertiesAsync(eFilter, null);
        }
        
        /// <summary>
        /// Same lazy callback setup as the other event-based calls. The filter is the only request
        /// argument.
        /// </summary>
        public void UpgradeProductPropertiesAsync(string eFilter, object userState) {
            if ((this.upgradeProductPropertiesOperationCompleted == null)) {
                this.upgradeProductPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpgradeProductPropertiesCompleted);
            }
            this.InvokeAsync("UpgradeProductProperties", new object[] {
                        eFilter}, this.upgradeProductPropertiesOperationCompleted, userState);
        }
        
        private void OnUpgradeProductPropertiesCompleted(object arg) {
            if ((this.upgradeProductPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.upgradeProductPropertiesCompleted(this, new UpgradeProductPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// GetOrder has no SoapHeader attribute, unlike the operations above, so the value in
        /// QlmSoapHeaderValue is not attached to this request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/GetOrder", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string GetOrder(string eFilter, ref string dataSet) {
            object[] results = this.Invoke("GetOrder", new object[] {
                        eFilter,
                        dataSet});
            // Written before the return value is produced. For example, a reply of {ok, xml} sets
            // dataSet to xml and returns ok.
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes dataSet by value because the request needs its current content. The updated
        /// content is returned later through EndGetOrder's out parameter.
        /// </summary>
        public System.IAsyncResult BeginGetOrder(string eFilter, string dataSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOrder", new object[] {
                        eFilter,
                        dataSet}, callback, asyncState);
        }
        
        /// <summary>
        /// The out parameter replaces the ref semantics of the blocking call, so the caller keeps
        /// its own copy of the input and receives the new value separately.
        /// </summary>
        public string EndGetOrder(System.IAsyncResult asyncResult, out string dataSet) {
            object[] results = this.EndInvoke(asyncResult);
            dataSet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Event-based form with a null userState. The updated dataSet reaches the handler only
        /// inside the Results array that OnGetOrderCompleted passes to GetOrderCompletedEventArgs.
        /// </summary>
        public void GetOrderAsync(string eFilter, string dataSet) {
            this.GetOrderAsync(eFilter, dataSet, null);
        }
    }
}
