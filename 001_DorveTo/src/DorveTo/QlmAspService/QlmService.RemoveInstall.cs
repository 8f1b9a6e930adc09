namespace DorveTo.QlmAspService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.licensing.example/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private void OnAnalyticsGetAllInstallsOperationCompleted(object arg) {
            if ((this.analyticsGetAllInstallsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.analyticsGetAllInstallsCompletedHandler(this, new AnalyticsGetAllInstallsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/AnalyticsUpdateInstallEx", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsUpdateInstallEx(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3) {
            object[] results = this.Invoke("AnalyticsUpdateInstallEx", new object[] {
                        eInstallID,
                        softwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion,
                        customData1,
                        customData2,
                        customData3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsUpdateInstallEx(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsUpdateInstallEx", new object[] {
                        eInstallID,
                        softwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion,
                        customData1,
                        customData2,
                        customData3}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsUpdateInstallEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsUpdateInstallExAsync(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3) {
            this.AnalyticsUpdateInstallExAsync(eInstallID, softwareVersion, osVersion, computerName, computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion, customData1, customData2, customData3, null);
        }
        
        /// <remarks/>
        public void AnalyticsUpdateInstallExAsync(string eInstallID, string softwareVersion, string osVersion, string computerName, string computerID, string activationKey, string computerKey, bool trial, string productName, int majorVersion, int minorVersion, string customData1, string customData2, string customData3, object userState) {
            if ((this.analyticsUpdateInstallExCallback == null)) {
                this.analyticsUpdateInstallExCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsUpdateInstallExOperationCompleted);
            }
            this.InvokeAsync("AnalyticsUpdateInstallEx", new object[] {
                        eInstallID,
                        softwareVersion,
                        osVersion,
                        computerName,
                        computerID,
                        activationKey,
                        computerKey,
                        trial,
                        productName,
                        majorVersion,
                        minorVersion,
                        customData1,
                        customData2,
                        customData3}, this.analyticsUpdateInstallExCallback, userState);
        }
        
        private void OnAnalyticsUpdateInstallExOperationCompleted(object arg) {
            if ((this.analyticsUpdateInstallExCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.analyticsUpdateInstallExCompletedHandler(this, new AnalyticsUpdateInstallExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/RemoveInstall", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string RemoveInstall(string eInstallID) {
            object[] results = this.Invoke("RemoveInstall", new object[] {
                        eInstallID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveInstall(string eInstallID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveInstall", new object[] {
                        eInstallID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRemoveInstall(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveInstallAsync(string eInstallID) {
            this.RemoveInstallAsync(eInstallID, null);
        }
        
        /// <remarks/>
        public void RemoveInstallAsync(string eInstallID, object userState) {
            if ((this.removeInstallCallback == null)) {
                this.removeInstallCallback = new System.Threading.SendOrPostCallback(this.OnRemoveInstallOperationCompleted);
            }
            this.InvokeAsync("RemoveInstall", new object[] {
                        eInstallID}, this.removeInstallCallback, userState);
        }
        
        private void OnRemoveInstallOperationCompleted(object arg) {
            if ((this.removeInstallCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.removeInstallCompletedHandler(this, new RemoveInstallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/AnalyticsUpdateLastAccessedDate", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsUpdateLastAccessedDate(string eInstallID) {
            object[] results = this.Invoke("AnalyticsUpdateLastAccessedDate", new object[] {
                        eInstallID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsUpdateLastAccessedDate(string eInstallID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsUpdateLastAccessedDate", new object[] {
                        eInstallID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsUpdateLastAccessedDate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsUpdateLastAccessedDateAsync(string eInstallID) {
            this.AnalyticsUpdateLastAccessedDateAsync(eInstallID, null);
        }
        
        /// <remarks/>
        public void AnalyticsUpdateLastAccessedDateAsync(string eInstallID, object userState) {
            if ((this.analyticsUpdateLastAccessedDateCallback == null)) {
                this.analyticsUpdateLastAccessedDateCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsUpdateLastAccessedDateOperationCompleted);
            }
            this.InvokeAsync("AnalyticsUpdateLastAccessedDate", new object[] {
                        eInstallID}, this.analyticsUpdateLastAccessedDateCallback, userState);
        }
        
        private void OnAnalyticsUpdateLastAccessedDateOperationCompleted(object arg) {
            if ((this.analyticsUpdateLastAccessedDateCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.analyticsUpdateLastAccessedDateCompletedHandler(this, new AnalyticsUpdateLastAccessedDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/AnalyticsRemoveInstall", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string AnalyticsRemoveInstall(string eInstallID) {
            object[] results = this.Invoke("AnalyticsRemoveInstall", new object[] {
                        eInstallID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsRemoveInstall(string eInstallID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsRemoveInstall", new object[] {
                        eInstallID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAnalyticsRemoveInstall(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AnalyticsRemoveInstallAsync(string eInstallID) {
            this.AnalyticsRemoveInstallAsync(eInstallID, null);
        }
        
        /// <remarks/>
        public void AnalyticsRemoveInstallAsync(string eInstallID, object userState) {
            if ((this.analyticsRemoveInstallCallback == null)) {
                this.analyticsRemoveInstallCallback = new System.Threading.SendOrPostCallback(this.OnAnalyticsRemoveInstallOperationCompleted);
            }
            this.InvokeAsync("AnalyticsRemoveInstall", new object[] {
                        eInstallID}, this.analyticsRemoveInstallCallback, userState);
        }
        
        private void OnAnalyticsRemoveInstallOperationCompleted(object arg) {
            if ((this.analyticsRemoveInstallCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.analyticsRemoveInstallCompletedHandler(this, new AnalyticsRemoveInstallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.licensing.example/qlmweb/AnalyticsGetAllInstalls", RequestNamespace="http://www.licensing.example/qlmweb", ResponseNamespace="http://www.licensing.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("dataSet")]
        public string AnalyticsGetAllInstalls(string eFilter, out string response) {
            object[] results = this.Invoke("AnalyticsGetAllInstalls", new object[] {
                        eFilter});
            response = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAnalyticsGetAllInstalls(string eFilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AnalyticsGetAllInstalls", new object[] {
                        eFilter}, callback, asyncState);
        }
    }
}
