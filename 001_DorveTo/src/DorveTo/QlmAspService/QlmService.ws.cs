/*
 * Exposes a SOAP client for a licensing web service: each remote operation appears as a blocking
 * call, a Begin/End pair over IAsyncResult, and an event-based Async call that reports back
 * through a completion handler. Every call packs its arguments into an object array in the order
 * the service expects, hands it to the base SoapHttpClientProtocol, and casts the returned array,
 * where slot 0 holds the result and later slots hold ref or out values. The event-based calls
 * share per-operation callback fields that are created on first use and reused afterward.
 */
namespace DorveTo.QlmAspService
{
	public partial class QlmService : global::System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		/// <summary>
		/// The header attribute makes the base class send the value of the QlmSoapHeaderValue
		/// member with this request; the method attribute fixes the SOAPAction and namespaces, and
		/// the wrapped literal style puts eActivationKeys inside an element named after the
		/// operation.
		/// </summary>
		[global::System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
		[global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UnacrhiveLicenses", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: global::System.Xml.Serialization.XmlElementAttribute("result")]
		public string UnacrhiveLicenses(string eActivationKeys) {
			// Invoke blocks until the reply arrives; a SOAP fault comes back as a thrown
			// SoapException, not as a returned string.
			object[] results = this.Invoke("UnacrhiveLicenses", new object[] {
						eActivationKeys});
			// Slot 0 is the deserialized element named result, cast straight to string.
			return ((string)(results[0]));
		}
		
		/// <summary>
		/// Sends the same request without blocking; the returned IAsyncResult must be passed to
		/// EndUnacrhiveLicenses to get the string or the failure.
		/// </summary>
		public global::System.IAsyncResult BeginUnacrhiveLicenses(string eActivationKeys, global::System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("UnacrhiveLicenses", new object[] {
						eActivationKeys}, callback, asyncState);
		}
		
		public string EndUnacrhiveLicenses(global::System.IAsyncResult asyncResult) {
			// EndInvoke waits if the call has not finished and rethrows any exception raised by
			// the request.
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}
		
		public void UnacrhiveLicensesAsync(string eActivationKeys) {
			// Forwards a null userState, so the completion handler sees null in UserState.
			this.UnacrhiveLicensesAsync(eActivationKeys, null);
		}
		
		public void UnacrhiveLicensesAsync(string eActivationKeys, object userState) {
			// The callback delegate is built once per instance and reused by every later call of
			// this operation.
			if ((this.unacrhiveLicensesOperationCompleted == null)) {
				this.unacrhiveLicensesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnacrhiveLicensesOperationCompleted);
			}
			// InvokeAsync runs the request in the background and posts completion to the callback
			// through the synchronization context captured here, so a UI caller gets the handler
			// on its own thread.
			this.InvokeAsync("UnacrhiveLicenses", new object[] {
						eActivationKeys}, this.unacrhiveLicensesOperationCompleted, userState);
		}
		
		private void OnUnacrhiveLicensesOperationCompleted(object arg) {
			// With no handler attached, the result and any error are dropped without notice.
			if ((this.unacrhiveLicensesCompletedHandler != null)) {
				global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Error carries any failure instead of throwing it here, so the handler must check
				// Error and Cancelled before reading a result.
				this.unacrhiveLicensesCompletedHandler(this, new global::UnacrhiveLicensesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[global::System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
		[global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/DownloadComputerProperties", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: global::System.Xml.Serialization.XmlElementAttribute("result")]
		public string DownloadComputerProperties(string eActivationKey, ref string eDataSet) {
			// eDataSet goes out with the request and is replaced from the reply, so it serves as
			// both input and output.
			object[] results = this.Invoke("DownloadComputerProperties", new object[] {
						eActivationKey,
						eDataSet});
			// Slot 1 holds the returned eDataSet after the result in slot 0; the caller's variable
			// is overwritten before the result is returned.
			eDataSet = ((string)(results[1]));
			return ((string)(results[0]));
		}
		
		/// <summary>
		/// Here eDataSet is sent by value; its updated value comes back only through the out
		/// parameter of EndDownloadComputerProperties.
		/// </summary>
		public global::System.IAsyncResult BeginDownloadComputerProperties(string eActivationKey, string eDataSet, global::System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("DownloadComputerProperties", new object[] {
						eActivationKey,
						eDataSet}, callback, asyncState);
		}
		
		public string EndDownloadComputerProperties(global::System.IAsyncResult asyncResult, out string eDataSet) {
			object[] results = this.EndInvoke(asyncResult);
			// Reads slot 1 the same way as the blocking call, so the out value and the result come
			// from one reply.
			eDataSet = ((string)(results[1]));
			return ((string)(results[0]));
		}
		
		public void DownloadComputerPropertiesAsync(string eActivationKey, string eDataSet) {
			// Forwards a null userState to the overload below.
			this.DownloadComputerPropertiesAsync(eActivationKey, eDataSet, null);
		}
		
		public void DownloadComputerPropertiesAsync(string eActivationKey, string eDataSet, object userState) {
			// Built once and reused, like the other operations' callback fields.
			if ((this.downloadComputerPropertiesOperationCompleted == null)) {
				this.downloadComputerPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownloadComputerPropertiesOperationCompleted);
			}
			// The returned eDataSet reaches the handler only inside the event arguments, since no
			// ref parameter exists on this path.
			this.InvokeAsync("DownloadComputerProperties", new object[] {
						eActivationKey,
						eDataSet}, this.downloadComputerPropertiesOperationCompleted, userState);
		}
		
		private void OnDownloadComputerPropertiesOperationCompleted(object arg) {
			// No handler means the reply, including the returned eDataSet, is discarded.
			if ((this.downloadComputerPropertiesCompletedHandler != null)) {
				global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.downloadComputerPropertiesCompletedHandler(this, new global::DownloadComputerPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[global::System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
		[global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UploadComputerProperties", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: global::System.Xml.Serialization.XmlElementAttribute("result")]
		public string UploadComputerProperties(string ePropertiesXml) {
			// ePropertiesXml is sent as one string element, so any markup in it is escaped by the
			// serializer rather than embedded as child elements.
			object[] results = this.Invoke("UploadComputerProperties", new object[] {
						ePropertiesXml});
			return ((string)(results[0]));
		}
		
		public global::System.IAsyncResult BeginUploadComputerProperties(string ePropertiesXml, global::System.AsyncCallback callback, object asyncState) {
			// Pair with EndUploadComputerProperties to collect the string or the exception.
			return this.BeginInvoke("UploadComputerProperties", new object[] {
						ePropertiesXml}, callback, asyncState);
		}
		
		public string EndUploadComputerProperties(global::System.IAsyncResult asyncResult) {
			// Rethrows any failure of the request at this point.
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}
		
		public void UploadComputerPropertiesAsync(string ePropertiesXml) {
			this.UploadComputerPropertiesAsync(ePropertiesXml, null);
		}
		
		public void UploadComputerPropertiesAsync(string ePropertiesXml, object userState) {
			// Same lazy, reused callback as the other operations.
			if ((this.uploadComputerPropertiesOperationCompleted == null)) {
				this.uploadComputerPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadComputerPropertiesOperationCompleted);
			}
			this.InvokeAsync("UploadComputerProperties", new object[] {
						ePropertiesXml}, this.uploadComputerPropertiesOperationCompleted, userState);
		}
		
		private void OnUploadComputerPropertiesOperationCompleted(object arg) {
			// Without a handler the outcome of the upload is not reported anywhere.
			if ((this.uploadComputerPropertiesCompletedHandler != null)) {
				global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.uploadComputerPropertiesCompletedHandler(this, new global::UploadComputerPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		/// <summary>
		/// The return element for this operation is named response rather than result.
		/// </summary>
		[global::System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
		[global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/GetNonInstalledOrdersCount", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: global::System.Xml.Serialization.XmlElementAttribute("response")]
		public string GetNonInstalledOrdersCount(ELicenseModel licenseModel, System.DateTime minDate, System.DateTime maxDate) {
			// licenseModel is serialized by its enum member name and both dates as xsd:dateTime,
			// where the Kind of each DateTime decides whether an offset is written.
			object[] results = this.Invoke("GetNonInstalledOrdersCount", new object[] {
						licenseModel,
						minDate,
						maxDate});
			// The answer arrives as a string, so callers parse it themselves.
			return ((string)(results[0]));
		}
		
		public global::System.IAsyncResult BeginGetNonInstalledOrdersCount(ELicenseModel licenseModel, System.DateTime minDate, System.DateTime maxDate, global::System.AsyncCallback callback, object asyncState) {
			// Arguments must stay in the order licenseModel, minDate, maxDate to match the
			// blocking call.
			return this.BeginInvoke("GetNonInstalledOrdersCount", new object[] {
						licenseModel,
						minDate,
						maxDate}, callback, asyncState);
		}
		
		public string EndGetNonInstalledOrdersCount(global::System.IAsyncResult asyncResult) {
			// Rethrows any failure from the background request.
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}
		
		public void GetNonInstalledOrdersCountAsync(ELicenseModel licenseModel, System.DateTime minDate, System.DateTime maxDate) {
			this.GetNonInstalledOrdersCountAsync(licenseModel, minDate, maxDate, null);
		}
		
		public void GetNonInstalledOrdersCountAsync(ELicenseModel licenseModel, System.DateTime minDate, System.DateTime maxDate, object userState) {
			// Created on first async call and kept for reuse.
			if ((this.getNonInstalledOrdersCountOperationCompleted == null)) {
				this.getNonInstalledOrdersCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNonInstalledOrdersCountOperationCompleted);
			}
			// Completion is posted to the captured context, as with the other event-based calls.
			this.InvokeAsync("GetNonInstalledOrdersCount", new object[] {
						licenseModel,
						minDate,
						maxDate}, this.getNonInstalledOrdersCountOperationCompleted, userState);
		}
		
		private void OnGetNonInstalledOrdersCountOperationCompleted(object arg) {
			// Nothing is raised when no handler is attached.
			if ((this.getNonInstalledOrdersCountCompletedHandler != null)) {
				global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getNonInstalledOrdersCountCompletedHandler(this, new global::GetNonInstalledOrdersCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[global::System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
		[global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/CheckOutForOfflineUsage", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: global::System.Xml.Serialization.XmlElementAttribute("response")]
		public string CheckOutForOfflineUsage(string eActivationKey, string computerID, System.DateTime offlineExpiryDate) {
			// The three arguments travel in this order, with offlineExpiryDate written as
			// xsd:dateTime.
			object[] results = this.Invoke("CheckOutForOfflineUsage", new object[] {
						eActivationKey,
						computerID,
						offlineExpiryDate});
			// The reply element is named response and is returned as a plain string.
			return ((string)(results[0]));
		}
		
		public global::System.IAsyncResult BeginCheckOutForOfflineUsage(string eActivationKey, string computerID, System.DateTime offlineExpiryDate, global::System.AsyncCallback callback, object asyncState) {
			// Call EndCheckOutForOfflineUsage with the returned IAsyncResult to obtain the string
			// or the exception.
			return this.BeginInvoke("CheckOutForOfflineUsage", new object[] {
						eActivationKey,
						computerID,
						offlineExpiryDate}, callback, asyncState);
		}
		
		public string EndCheckOutForOfflineUsage(global::System.IAsyncResult asyncResult) {
			// EndInvoke blocks until done and rethrows any failure.
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}
		
		public void CheckOutForOfflineUsageAsync(string eActivationKey, string computerID, System.DateTime offlineExpiryDate) {
			// Forwards a null userState, so the handler receives null in UserState.
			this.CheckOutForOfflineUsageAsync(eActivationKey, computerID, offlineExpiryDate, null);
		}
	}
}
