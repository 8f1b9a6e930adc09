/*
 * Wraps SOAP web service operations as client calls on a SoapHttpClientProtocol: two ping calls
 * and three variants of a computer check that send an activation key, computer key, computer id,
 * computer name and version. Each operation is offered three ways: a blocking call through Invoke,
 * a Begin/End pair through BeginInvoke and EndInvoke, and an event-style call through InvokeAsync.
 * The event-style call is routed to a private completion handler and then to a callback field.
 * Every variant of one operation passes the same number to methodNameResolver, whose result names
 * the operation for the base class, and sends its arguments in one fixed order. The blocking and
 * End methods read the reply from the first slot of the results array.
 */
namespace DorveTo.QlmAspService
{
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the call without blocking and returns at once; the IAsyncResult must later be
        /// handed to EndPingHttp, which uses the same resolver number so both halves refer to one
        /// operation.
        /// </summary>
        public System.IAsyncResult BeginPingHttp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107355058), new object[0], callback, asyncState);
        }
        
        public void EndPingHttp(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the reply if it has not arrived and rethrows any SOAP fault or
            // transport error raised by the call.
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// A null user state leaves the completion arguments with no token to tell overlapping
        /// calls apart.
        /// </summary>
        public void PingHttpAsync() {
            this.PingHttpAsync(null);
        }
        
        public void PingHttpAsync(object userState) {
            // The completion delegate is built on first use and reused by every later call;
            // InvokeAsync posts it with an InvokeCompletedEventArgs when the call ends.
            if ((this.pingHttpOperationCompleted == null)) {
                this.pingHttpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingHttpOperationCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107355058), new object[0], this.pingHttpOperationCompleted, userState);
        }
        
        /// <summary>
        /// While pingHttpCallback is null, the outcome of the call, including any error, is dropped
        /// here. Only the error, the cancel flag and the user state are forwarded, because
        /// AsyncCompletedEventArgs has no slot for a result.
        /// </summary>
        private void OnPingHttpOperationCompleted(object arg) {
            if ((this.pingHttpCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pingHttpCallback(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The header attribute attaches the value of the member QlmSoapHeaderValue to each
        /// request. The method attribute sets the SOAP action, the request and reply namespaces and
        /// a wrapped literal body whose return element is named results.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/Ping", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string Ping() {
            // Invoke blocks until the reply arrives and throws on a fault; with no parameters the
            // request body is just the wrapper element.
            object[] results = this.Invoke(methodNameResolver.Invoke(107355077), new object[0]);
            // The return value sits at index 0. A null element casts to a null string, while an
            // element of another type would throw InvalidCastException.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Uses the same resolver number as Ping, so the request is shaped by the attributes on
        /// Ping.
        /// </summary>
        public System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107355077), new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any error from the call, then reads the returned string from index 0 as Ping
        /// does.
        /// </summary>
        public string EndPing(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void PingAsync() {
            this.PingAsync(null);
        }
        
        public void PingAsync(object userState) {
            // Built once and reused, like the PingHttp completion delegate.
            if ((this.pingOperationCompleted == null)) {
                this.pingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingOperationCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107355077), new object[0], this.pingOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unlike the PingHttp handler, this one passes Results on, so the subscriber's
        /// PingCompletedEventArgs can expose the returned string.
        /// </summary>
        private void OnPingOperationCompleted(object arg) {
            if ((this.pingCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pingCallback(this, new PingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the same header as Ping; the reply is again a single string in the element
        /// results.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/IsIllegalComputer", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IsIllegalComputer(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion) {
            // Arguments are matched to the method's parameters by position, so this array's order
            // must follow the signature: key, computer key, id, name, version.
            object[] results = this.Invoke(methodNameResolver.Invoke(107355036), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// callback and asyncState stay on the client and are not part of the request; the argument
        /// array keeps the same order as the blocking call.
        /// </summary>
        public System.IAsyncResult BeginIsIllegalComputer(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107355036), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply arrives if needed, rethrows any fault, and takes the string from
        /// index 0.
        /// </summary>
        public string EndIsIllegalComputer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void IsIllegalComputerAsync(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion) {
            this.IsIllegalComputerAsync(eActivationKey, computerKey, computerID, computerName, qlmVersion, null);
        }
        
        public void IsIllegalComputerAsync(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, object userState) {
            // The delegate is created once and reused for every IsIllegalComputerAsync call.
            if ((this.isIllegalComputerOperationCompleted == null)) {
                this.isIllegalComputerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsIllegalComputerOperationCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107355036), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion}, this.isIllegalComputerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Results go into IsIllegalComputerCompletedEventArgs so the subscriber can read the
        /// reply. While isIllegalComputerCallback is null, the reply and any error are dropped.
        /// </summary>
        private void OnIsIllegalComputerOperationCompleted(object arg) {
            if ((this.isIllegalComputerCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isIllegalComputerCallback(this, new IsIllegalComputerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same call shape as IsIllegalComputer plus the bool autoActivate, which is sent as the
        /// sixth element of the wrapped body.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/IsIllegalComputerEx", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IsIllegalComputerEx(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate) {
            // autoActivate is boxed into the argument array after the five strings; moving it
            // would send it in the wrong element.
            object[] results = this.Invoke(methodNameResolver.Invoke(107355043), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        autoActivate});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Uses the same resolver number and argument order as the blocking IsIllegalComputerEx.
        /// </summary>
        public System.IAsyncResult BeginIsIllegalComputerEx(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107355043), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        autoActivate}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with a result from BeginIsIllegalComputerEx; the reply string is at index 0.
        /// </summary>
        public string EndIsIllegalComputerEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void IsIllegalComputerExAsync(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate) {
            this.IsIllegalComputerExAsync(eActivationKey, computerKey, computerID, computerName, qlmVersion, autoActivate, null);
        }
        
        public void IsIllegalComputerExAsync(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, object userState) {
            // The delegate is created on first use and then reused.
            if ((this.isIllegalComputerExOperationCompleted == null)) {
                this.isIllegalComputerExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsIllegalComputerExOperationCompleted);
            }
            this.InvokeAsync(methodNameResolver.Invoke(107355043), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        autoActivate}, this.isIllegalComputerExOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards results, error, cancel flag and user state in
        /// IsIllegalComputerExCompletedEventArgs, or does nothing while isIllegalComputerExCallback
        /// is null.
        /// </summary>
        private void OnIsIllegalComputerExOperationCompleted(object arg) {
            if ((this.isIllegalComputerExCallback != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isIllegalComputerExCallback(this, new IsIllegalComputerExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Extends IsIllegalComputerEx with the int computerType as the seventh and last argument,
        /// after autoActivate.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/IsIllegalComputerEx2", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("results")]
        public string IsIllegalComputerEx2(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, int computerType) {
            // The seven values are packed in signature order; the int is boxed like the bool
            // before it.
            object[] results = this.Invoke(methodNameResolver.Invoke(107355014), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        autoActivate,
                        computerType});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same seven arguments in the same order as the blocking call, followed by the client-side
        /// callback and state.
        /// </summary>
        public System.IAsyncResult BeginIsIllegalComputerEx2(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, int computerType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(methodNameResolver.Invoke(107355014), new object[] {
                        eActivationKey,
                        computerKey,
                        computerID,
                        computerName,
                        qlmVersion,
                        autoActivate,
                        computerType}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any error from the call and returns the string at index 0, or null if the reply
        /// carried none.
        /// </summary>
        public string EndIsIllegalComputerEx2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the overload that also takes a user state, passing null.
        /// </summary>
        public void IsIllegalComputerEx2Async(string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion, bool autoActivate, int computerType) {
            this.IsIllegalComputerEx2Async(eActivationKey, computerKey, computerID, computerName, qlmVersion, autoActivate, computerType, null);
        }
    }
}
