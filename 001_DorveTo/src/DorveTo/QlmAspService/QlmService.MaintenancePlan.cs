namespace DorveTo.QlmAspService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.bramenex.net/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public void GetMaintenancePlanRenewalDateByComputerKeyAsync(string eComputerKey, object userState) {
            if ((this.getMaintenancePlanRenewalDateByComputerKeyCompletedDelegate == null)) {
                this.getMaintenancePlanRenewalDateByComputerKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.onGetMaintenancePlanRenewalDateByComputerKeyCompleted);
            }
            this.InvokeAsync("GetMaintenancePlanRenewalDateByComputerKey", new object[] {
                        eComputerKey}, this.getMaintenancePlanRenewalDateByComputerKeyCompletedDelegate, userState);
        }
        
        private void onGetMaintenancePlanRenewalDateByComputerKeyCompleted(object arg) {
            if ((this.getMaintenancePlanRenewalDateByComputerKeyHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMaintenancePlanRenewalDateByComputerKeyHandler(this, new GetMaintenancePlanRenewalDateByComputerKeyCompletedEventArgs2(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/SetMaintenancePlanRenewalDate", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response")]
        public string SetMaintenancePlanRenewalDate(string eActivationKey, System.DateTime maintenanceRenewalDate) {
            object[] results = this.Invoke("SetMaintenancePlanRenewalDate", new object[] {
                        eActivationKey,
                        maintenanceRenewalDate});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSetMaintenancePlanRenewalDate(string eActivationKey, System.DateTime maintenanceRenewalDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetMaintenancePlanRenewalDate", new object[] {
                        eActivationKey,
                        maintenanceRenewalDate}, callback, asyncState);
        }
        
        public string EndSetMaintenancePlanRenewalDate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void SetMaintenancePlanRenewalDateAsync(string eActivationKey, System.DateTime maintenanceRenewalDate) {
            this.SetMaintenancePlanRenewalDateAsync(eActivationKey, maintenanceRenewalDate, null);
        }
        
        public void SetMaintenancePlanRenewalDateAsync(string eActivationKey, System.DateTime maintenanceRenewalDate, object userState) {
            if ((this.setMaintenancePlanRenewalDateCompletedDelegate == null)) {
                this.setMaintenancePlanRenewalDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.onSetMaintenancePlanRenewalDateCompleted);
            }
            this.InvokeAsync("SetMaintenancePlanRenewalDate", new object[] {
                        eActivationKey,
                        maintenanceRenewalDate}, this.setMaintenancePlanRenewalDateCompletedDelegate, userState);
        }
        
        private void onSetMaintenancePlanRenewalDateCompleted(object arg) {
            if ((this.setMaintenancePlanRenewalDateHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setMaintenancePlanRenewalDateHandler(this, new SetMaintenancePlanRenewalDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/CancelMaintenancePlan", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CancelMaintenancePlan(string eActivationKey) {
            this.Invoke("CancelMaintenancePlan", new object[] {
                        eActivationKey});
        }
        
        public System.IAsyncResult BeginCancelMaintenancePlan(string eActivationKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelMaintenancePlan", new object[] {
                        eActivationKey}, callback, asyncState);
        }
        
        public void EndCancelMaintenancePlan(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void CancelMaintenancePlanAsync(string eActivationKey) {
            this.CancelMaintenancePlanAsync(eActivationKey, null);
        }
        
        public void CancelMaintenancePlanAsync(string eActivationKey, object userState) {
            if ((this.cancelMaintenancePlanCompletedDelegate == null)) {
                this.cancelMaintenancePlanCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCancelMaintenancePlanCompleted);
            }
            this.InvokeAsync("CancelMaintenancePlan", new object[] {
                        eActivationKey}, this.cancelMaintenancePlanCompletedDelegate, userState);
        }
        
        private void onCancelMaintenancePlanCompleted(object arg) {
            if ((this.cancelMaintenancePlanHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelMaintenancePlanHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/CancelMaintenancePlanByFilter", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string CancelMaintenancePlanByFilter(string eFilter) {
            object[] results = this.Invoke("CancelMaintenancePlanByFilter", new object[] {
                        eFilter});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginCancelMaintenancePlanByFilter(string eFilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelMaintenancePlanByFilter", new object[] {
                        eFilter}, callback, asyncState);
        }
        
        public string EndCancelMaintenancePlanByFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void CancelMaintenancePlanByFilterAsync(string eFilter) {
            this.CancelMaintenancePlanByFilterAsync(eFilter, null);
        }
        
        public void CancelMaintenancePlanByFilterAsync(string eFilter, object userState) {
            if ((this.cancelMaintenancePlanByFilterCompletedDelegate == null)) {
                this.cancelMaintenancePlanByFilterCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCancelMaintenancePlanByFilterCompleted);
            }
            this.InvokeAsync("CancelMaintenancePlanByFilter", new object[] {
                        eFilter}, this.cancelMaintenancePlanByFilterCompletedDelegate, userState);
        }
        
        private void onCancelMaintenancePlanByFilterCompleted(object arg) {
            if ((this.cancelByFilterHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelByFilterHandler(this, new CancelMaintenancePlanByFilterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/GetSubscriptionExpiryDate", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("subscriptionExpiryDate")]
        public System.DateTime GetSubscriptionExpiryDate(string eActivationKey, string eComputerKey, out string response) {
            object[] results = this.Invoke("GetSubscriptionExpiryDate", new object[] {
                        eActivationKey,
                        eComputerKey});
            response = ((string)(results[1]));
            return ((System.DateTime)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSubscriptionExpiryDate(string eActivationKey, string eComputerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSubscriptionExpiryDate", new object[] {
                        eActivationKey,
                        eComputerKey}, callback, asyncState);
        }
        
        public System.DateTime EndGetSubscriptionExpiryDate(System.IAsyncResult asyncResult, out string response) {
            object[] results = this.EndInvoke(asyncResult);
            response = ((string)(results[1]));
            return ((System.DateTime)(results[0]));
        }
        
        public void GetSubscriptionExpiryDateAsync(string eActivationKey, string eComputerKey) {
            this.GetSubscriptionExpiryDateAsync(eActivationKey, eComputerKey, null);
        }
        
        public void GetSubscriptionExpiryDateAsync(string eActivationKey, string eComputerKey, object userState) {
            if ((this.getSubscriptionExpiryDateCompletedDelegate == null)) {
                this.getSubscriptionExpiryDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.onGetSubscriptionExpiryDateCompleted);
            }
            this.InvokeAsync("GetSubscriptionExpiryDate", new object[] {
                        eActivationKey,
                        eComputerKey}, this.getSubscriptionExpiryDateCompletedDelegate, userState);
        }
        
        private void onGetSubscriptionExpiryDateCompleted(object arg) {
            if ((this.getSubscriptionExpiryDateHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSubscriptionExpiryDateHandler(this, new GetSubscriptionExpiryDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.bramenex.net/qlmweb/DownloadProducts", RequestNamespace="http://www.bramenex.net/qlmweb", ResponseNamespace="http://www.bramenex.net/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadProducts(string eRequest, ref System.DateTime lastProductUpdate, ref string eDataSet) {
            object[] results = this.Invoke("DownloadProducts", new object[] {
                        eRequest,
                        lastProductUpdate,
                        eDataSet});
            lastProductUpdate = ((System.DateTime)(results[1]));
            eDataSet = ((string)(results[2]));
            return ((string)(results[0]));
        }
    }
}
