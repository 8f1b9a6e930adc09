/*
 * Client-side SOAP calls that ask a remote service to delete license activation records, either
 * from a history table or by a field name and value. Each operation comes in four forms: a
 * blocking call through Invoke, a Begin/End pair built on IAsyncResult, and two event-based Async
 * overloads. The Async forms build a SendOrPostCallback once per operation, cache it in a field,
 * and hand it to InvokeAsync. When the call finishes, the matching On...Completed method wraps the
 * outcome in an operation-specific event-args object and raises the handler field, if one is set.
 * Every form reads its answer as the string in the first result slot.
 */
#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Casts the completion argument and raises deleteLicenseHandler, which is a different
        /// field from the one OnDeleteLicenseFromHistoryTableOperationCompleted raises. None of the
        /// Async methods here pass this method to InvokeAsync.
        /// </summary>
        private void OnLicenseOperationCompleted(object arg) {
            if ((this.deleteLicenseHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args carry Results, Error, Cancelled and UserState unchanged, so a
                // subscriber must check Error and Cancelled before it reads the result.
                this.deleteLicenseHandler(this, new LicenseOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The SoapHeader attribute attaches the member named QlmSoapHeaderValue to each request as
        /// a SOAP header. The document-literal, wrapped style puts the parameters as child elements
        /// under one request element named after the method.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmservice.example/qlmweb/DeleteLicenseFromHistoryTable", RequestNamespace="http://www.qlmservice.example/qlmweb", ResponseNamespace="http://www.qlmservice.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DeleteLicenseFromHistoryTable(string eActivationKey, string computerID) {
            // The name string must match this method's name, because the framework finds the SOAP
            // metadata by that name. The array order must also match the declared parameter order,
            // since values are matched to parameters by position.
            object[] results = this.Invoke("DeleteLicenseFromHistoryTable", new object[] {
                        eActivationKey,
                        computerID});
            // The reply's "result" element comes back as the first slot. If the service sends no
            // value, the cast yields null rather than throwing.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Starts the same request without blocking. The returned IAsyncResult must later be passed
        /// to EndDeleteLicenseFromHistoryTable to get the reply.
        /// </summary>
        public System.IAsyncResult BeginDeleteLicenseFromHistoryTable(string eActivationKey, string computerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteLicenseFromHistoryTable", new object[] {
                        eActivationKey,
                        computerID}, callback, asyncState);
        }

        public string EndDeleteLicenseFromHistoryTable(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call if it is still running and rethrows any error from it,
            // so failures surface here rather than in BeginDeleteLicenseFromHistoryTable.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Passes a null userState, so callers that need to tell several pending calls apart should
        /// use the overload that takes one.
        /// </summary>
        public void DeleteLicenseFromHistoryTableAsync(string eActivationKey, string computerID) {
            this.DeleteLicenseFromHistoryTableAsync(eActivationKey, computerID, null);
        }

        public void DeleteLicenseFromHistoryTableAsync(string eActivationKey, string computerID, object userState) {
            // The callback delegate is created on first use and then reused by every later call of
            // this operation on this instance.
            if ((this.deleteLicenseFromHistoryTableOperationCompleted == null)) {
                this.deleteLicenseFromHistoryTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteLicenseFromHistoryTableOperationCompleted);
            }
            // InvokeAsync returns at once. On completion it calls the cached delegate, which
            // routes to OnDeleteLicenseFromHistoryTableOperationCompleted along with the userState
            // given here.
            this.InvokeAsync("DeleteLicenseFromHistoryTable", new object[] {
                        eActivationKey,
                        computerID}, this.deleteLicenseFromHistoryTableOperationCompleted, userState);
        }

        private void OnDeleteLicenseFromHistoryTableOperationCompleted(object arg) {
            // If no handler is assigned, the result and any error of the call are dropped without
            // notice.
            if ((this.deleteLicenseFromHistoryTableCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteLicenseFromHistoryTableCompletedHandler(this, new DeleteLicenseFromHistoryTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same request shape as DeleteLicenseFromHistoryTable, plus an int licenseID that is sent
        /// as a third wrapped element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmservice.example/qlmweb/DeleteLicenseFromHistoryTableEx", RequestNamespace="http://www.qlmservice.example/qlmweb", ResponseNamespace="http://www.qlmservice.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DeleteLicenseFromHistoryTableEx(string eActivationKey, string computerID, int licenseID) {
            // For example, ("k", "c", 5) is sent as the array {"k", "c", 5}, and the reply string
            // is read back from results[0].
            object[] results = this.Invoke("DeleteLicenseFromHistoryTableEx", new object[] {
                        eActivationKey,
                        computerID,
                        licenseID});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndDeleteLicenseFromHistoryTableEx, which takes the IAsyncResult returned
        /// here.
        /// </summary>
        public System.IAsyncResult BeginDeleteLicenseFromHistoryTableEx(string eActivationKey, string computerID, int licenseID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteLicenseFromHistoryTableEx", new object[] {
                        eActivationKey,
                        computerID,
                        licenseID}, callback, asyncState);
        }
        
        /// <summary>
        /// Any failure from the request is raised from this EndInvoke call.
        /// </summary>
        public string EndDeleteLicenseFromHistoryTableEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Uses a null userState, as the shorter Async overloads elsewhere in this class do.
        /// </summary>
        public void DeleteLicenseFromHistoryTableExAsync(string eActivationKey, string computerID, int licenseID) {
            this.DeleteLicenseFromHistoryTableExAsync(eActivationKey, computerID, licenseID, null);
        }
        
        public void DeleteLicenseFromHistoryTableExAsync(string eActivationKey, string computerID, int licenseID, object userState) {
            // The delegate is cached in its own field, so each operation keeps its own completion
            // route.
            if ((this.deleteLicenseFromHistoryTableExOperationCompleted == null)) {
                this.deleteLicenseFromHistoryTableExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteLicenseFromHistoryTableExOperationCompleted);
            }
            // Completion goes through the cached delegate to
            // OnDeleteLicenseFromHistoryTableExOperationCompleted.
            this.InvokeAsync("DeleteLicenseFromHistoryTableEx", new object[] {
                        eActivationKey,
                        computerID,
                        licenseID}, this.deleteLicenseFromHistoryTableExOperationCompleted, userState);
        }
        
        private void OnDeleteLicenseFromHistoryTableExOperationCompleted(object arg) {
            // The handler for this operation is the field named box. Without it, completion is
            // ignored.
            if ((this.box != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome in DeleteLicenseFromHistoryTableExCompletedEventArgs so the
                // subscriber receives the Ex operation's own result type.
                this.box(this, new DeleteLicenseFromHistoryTableExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a field name, a field value, a computer id and a historyTable flag. The flag is
        /// sent as a boolean element alongside the three strings.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmservice.example/qlmweb/DeleteMultipleActivationsKeyLicense", RequestNamespace="http://www.qlmservice.example/qlmweb", ResponseNamespace="http://www.qlmservice.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DeleteMultipleActivationsKeyLicense(string fieldName, string eFieldValue, string computerId, bool historyTable) {
            // The four values are sent in declared order. For example, ("F", "v", "pc", true)
            // becomes {"F", "v", "pc", true}.
            object[] results = this.Invoke("DeleteMultipleActivationsKeyLicense", new object[] {
                        fieldName,
                        eFieldValue,
                        computerId,
                        historyTable});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The non-blocking form of the call; pass its IAsyncResult to
        /// EndDeleteMultipleActivationsKeyLicense.
        /// </summary>
        public System.IAsyncResult BeginDeleteMultipleActivationsKeyLicense(string fieldName, string eFieldValue, string computerId, bool historyTable, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteMultipleActivationsKeyLicense", new object[] {
                        fieldName,
                        eFieldValue,
                        computerId,
                        historyTable}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply arrives, then returns its first slot as a string.
        /// </summary>
        public string EndDeleteMultipleActivationsKeyLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void DeleteMultipleActivationsKeyLicenseAsync(string fieldName, string eFieldValue, string computerId, bool historyTable) {
            this.DeleteMultipleActivationsKeyLicenseAsync(fieldName, eFieldValue, computerId, historyTable, null);
        }
        
        public void DeleteMultipleActivationsKeyLicenseAsync(string fieldName, string eFieldValue, string computerId, bool historyTable, object userState) {
            // The callback is built once, then reused for every later Async call of this
            // operation.
            if ((this.deleteMultipleActivationsKeyLicenseOperationCompleted == null)) {
                this.deleteMultipleActivationsKeyLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteMultipleActivationsKeyLicenseOperationCompleted);
            }
            // The outcome is delivered to OnDeleteMultipleActivationsKeyLicenseOperationCompleted
            // through the cached delegate.
            this.InvokeAsync("DeleteMultipleActivationsKeyLicense", new object[] {
                        fieldName,
                        eFieldValue,
                        computerId,
                        historyTable}, this.deleteMultipleActivationsKeyLicenseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises deleteMultiActivationKeyHandler with
        /// DeleteMultipleActivationsKeyLicenseCompletedEventArgs. If no handler is set, the outcome
        /// is discarded.
        /// </summary>
        private void OnDeleteMultipleActivationsKeyLicenseOperationCompleted(object arg) {
            if ((this.deleteMultiActivationKeyHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteMultiActivationKeyHandler(this, new DeleteMultipleActivationsKeyLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same parameters as DeleteMultipleActivationsKeyLicense but is bound to its own
        /// SOAP action and method name.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.qlmservice.example/qlmweb/DeleteSingleActivationKeyLicense", RequestNamespace="http://www.qlmservice.example/qlmweb", ResponseNamespace="http://www.qlmservice.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DeleteSingleActivationKeyLicense(string fieldName, string eFieldValue, string computerId, bool historyTable) {
            // The parameter order here must match the signature, because values are matched to
            // parameters by position.
            object[] results = this.Invoke("DeleteSingleActivationKeyLicense", new object[] {
                        fieldName,
                        eFieldValue,
                        computerId,
                        historyTable});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Pair this with EndDeleteSingleActivationKeyLicense to collect the reply.
        /// </summary>
        public System.IAsyncResult BeginDeleteSingleActivationKeyLicense(string fieldName, string eFieldValue, string computerId, bool historyTable, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteSingleActivationKeyLicense", new object[] {
                        fieldName,
                        eFieldValue,
                        computerId,
                        historyTable}, callback, asyncState);
        }
        
        /// <summary>
        /// Errors from the request are rethrown here, and the string result comes from the first
        /// slot.
        /// </summary>
        public string EndDeleteSingleActivationKeyLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void DeleteSingleActivationKeyLicenseAsync(string fieldName, string eFieldValue, string computerId, bool historyTable) {
            this.DeleteSingleActivationKeyLicenseAsync(fieldName, eFieldValue, computerId, historyTable, null);
        }
        
        /// <summary>
        /// Follows the same lazy callback setup as the other Async methods, using
        /// deleteSingleActivationKeyLicenseOperationCompleted.
        /// </summary>
        public void DeleteSingleActivationKeyLicenseAsync(string fieldName, string eFieldValue, string computerId, bool historyTable, object userState) {
            if ((this.deleteSingleActivationKeyLicenseOperationCompleted == null)) {
                this.deleteSingleActivationKeyLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSingleActivationKeyLicenseOperationCompleted);
            }
            // Completion routes to OnDeleteSingleActivationKeyLicenseOperationCompleted with the
            // given userState.
            this.InvokeAsync("DeleteSingleActivationKeyLicense", new object[] {
                        fieldName,
                        eFieldValue,
                        computerId,
                        historyTable}, this.deleteSingleActivationKeyLicenseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises deleteSingleActivationKeyHandler only when it is set, wrapping the outcome in
        /// DeleteSingleActivationKeyLicenseCompletedEventArgs.
        /// </summary>
        private void OnDeleteSingleActivationKeyLicenseOperationCompleted(object arg) {
            if ((this.deleteSingleActivationKeyHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteSingleActivationKeyHandler(this, new DeleteSingleActivationKeyLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
