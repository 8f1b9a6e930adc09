#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public string EndUpdateCustomersOrganizationByDomain(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCustomersOrganizationByDomainAsync(string eOrganization) {
            this.UpdateCustomersOrganizationByDomainAsync(eOrganization, null);
        }
        
        /// <remarks/>
        public void UpdateCustomersOrganizationByDomainAsync(string eOrganization, object userState) {
            if ((this.updateCustomersOrganizationByDomainCallback == null)) {
                this.updateCustomersOrganizationByDomainCallback = new System.Threading.SendOrPostCallback(this.OnUpdateCustomersOrganizationByDomainCompleted);
            }
            this.InvokeAsync("UpdateCustomersOrganizationByDomain", new object[] {
                        eOrganization}, this.updateCustomersOrganizationByDomainCallback, userState);
        }
        
        private void OnUpdateCustomersOrganizationByDomainCompleted(object arg) {
            if ((this.updateCustomersOrganizationByDomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCustomersOrganizationByDomainCompleted(this, new UpdateCustomersOrganizationByDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UpdateCustomerOrganization", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UpdateCustomerOrganization(string eOrganization, string customerEmail) {
            object[] results = this.Invoke("UpdateCustomerOrganization", new object[] {
                        eOrganization,
                        customerEmail});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateCustomerOrganization(string eOrganization, string customerEmail, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateCustomerOrganization", new object[] {
                        eOrganization,
                        customerEmail}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpdateCustomerOrganization(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCustomerOrganizationAsync(string eOrganization, string customerEmail) {
            this.UpdateCustomerOrganizationAsync(eOrganization, customerEmail, null);
        }
        
        /// <remarks/>
        public void UpdateCustomerOrganizationAsync(string eOrganization, string customerEmail, object userState) {
            if ((this.updateCustomerOrganizationCallback == null)) {
                this.updateCustomerOrganizationCallback = new System.Threading.SendOrPostCallback(this.OnUpdateCustomerOrganizationCompleted);
            }
            this.InvokeAsync("UpdateCustomerOrganization", new object[] {
                        eOrganization,
                        customerEmail}, this.updateCustomerOrganizationCallback, userState);
        }
        
        private void OnUpdateCustomerOrganizationCompleted(object arg) {
            if ((this.updateCustomerOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCustomerOrganizationCompleted(this, new UpdateCustomerOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/UpdateOrganizationContacts", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string UpdateOrganizationContacts(string eOrganization, int primaryContactID, int secondaryContactID) {
            object[] results = this.Invoke("UpdateOrganizationContacts", new object[] {
                        eOrganization,
                        primaryContactID,
                        secondaryContactID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateOrganizationContacts(string eOrganization, int primaryContactID, int secondaryContactID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateOrganizationContacts", new object[] {
                        eOrganization,
                        primaryContactID,
                        secondaryContactID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpdateOrganizationContacts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateOrganizationContactsAsync(string eOrganization, int primaryContactID, int secondaryContactID) {
            this.UpdateOrganizationContactsAsync(eOrganization, primaryContactID, secondaryContactID, null);
        }
        
        /// <remarks/>
        public void UpdateOrganizationContactsAsync(string eOrganization, int primaryContactID, int secondaryContactID, object userState) {
            if ((this.updateOrganizationContactsCallback == null)) {
                this.updateOrganizationContactsCallback = new System.Threading.SendOrPostCallback(this.OnUpdateOrganizationContactsCompleted);
            }
            this.InvokeAsync("UpdateOrganizationContacts", new object[] {
                        eOrganization,
                        primaryContactID,
                        secondaryContactID}, this.updateOrganizationContactsCallback, userState);
        }
        
        private void OnUpdateOrganizationContactsCompleted(object arg) {
            if ((this.updateOrganizationContactsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateOrganizationContactsCompleted(this, new UpdateOrganizationContactsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        static QlmService() {
            TypeRegistrar.Register(typeof(QlmService));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/qlmweb")]
    public enum EServerErrorCode {
        
        /// <remarks/>
        NoError = 0,
        
        /// <remarks/>
        RequestBlocked_Error = 1,
        
        /// <remarks/>
        RequestBlocked_TimeDifferenceWithServer = 2,
        
        /// <remarks/>
        RequestBlocked_IpRestriction = 3,
        
        /// <remarks/>
        RequestBlocked_FailedToDecrypt = 4,
        
        /// <remarks/>
        RequestBlocked_InvalidFormat = 5,
        
        /// <remarks/>
        RequestBlocked_EmptyData = 6,
        
        /// <remarks/>
        RequestBlocked_OperationDisabled = 7,
        
        /// <remarks/>
        RequestBlocked_AuthenticationError = 8,
        
        /// <remarks/>
        RequestBlocked_ComputerIDRestriction = 9,
        
        /// <remarks/>
        ConnectionToServer_Error = 10,
        
        /// <remarks/>
        ConnectionToServer_Failed = 11,
        
        /// <remarks/>
        ConnectionToServer_TimeDifferenceExceedsThreshold = 12,
        
        /// <remarks/>
        ConnectionToServer_MaxDaysOfflineExceeded = 13,
        
        /// <remarks/>
        License_Error = 14,
        
        /// <remarks/>
        License_Revoked = 15,
        
        /// <remarks/>
        License_Illegal = 16,
        
        /// <remarks/>
        License_NotFound = 17,
        
        /// <remarks/>
        License_NoProduct = 18,
        
        /// <remarks/>
        License_NotValid = 19,
        
        /// <remarks/>
        License_NotProvided = 20,
        
        /// <remarks/>
        License_AlreadyActivatedOnAnotherSystem = 21,
        
        /// <remarks/>
        License_MissingArgument = 22,
        
        /// <remarks/>
        License_Expired = 23,
        
        /// <remarks/>
        License_NoMoreActivations = 24,
        
        /// <remarks/>
        License_ActivationKeyForWrongVersion = 25,
        
        /// <remarks/>
        License_ExceededMaxReleases = 26,
        
        /// <remarks/>
        License_ExceededNumberOfTrialLicensesPerClient = 27,
        
        /// <remarks/>
        License_ExceededMaxActivationsPerSystem = 28,
        
        /// <remarks/>
        License_FailedToSign = 29,
        
        /// <remarks/>
        License_Release_NotActivated = 30,
        
        /// <remarks/>
        License_Release_ActivatedOnAnotherSystem = 31,
        
        /// <remarks/>
        License_ProductNotFound = 32,
        
        /// <remarks/>
        License_NotActivatedOnServer = 33,
        
        /// <remarks/>
        License_ActivationKeyForWrongProduct = 34,
        
        /// <remarks/>
        License_Delete_Failed = 35,
        
        /// <remarks/>
        License_Product_Save_Failed = 36,
        
        /// <remarks/>
        License_ActivationOnSameDevice_InProgress = 37,
        
        /// <remarks/>
        License_WrongDeactivationVerificationCode = 38,
        
        /// <remarks/>
        License_ComputerKeyMismatch = 39,
        
        /// <remarks/>
        License_ActivationCountDecremented_Ok = 40,
        
        /// <remarks/>
        License_ActivationCountDecremented_Failed = 41,
        
        /// <remarks/>
        License_Release_Failed_OfflineUsage = 42,
        
        /// <remarks/>
        Customer_Error = 43,
        
        /// <remarks/>
        Customer_Exists = 44,
        
        /// <remarks/>
        Customer_Add_Error = 45,
        
        /// <remarks/>
        Customer_Cannot_Update_Builtin_Customer = 46,
        
        /// <remarks/>
        Customer_NotFound = 47,
        
        /// <remarks/>
        DB_Connection_Failed = 48,
        
        /// <remarks/>
        DB_Schema_Upgrade_Error = 49,
        
        /// <remarks/>
        DB_SQL_Query_Error = 50,
        
        /// <remarks/>
        DB_InsertError = 51,
        
        /// <remarks/>
        Email_Error = 52,
        
        /// <remarks/>
        Sms_Error_NotConfigured = 53,
        
        /// <remarks/>
        Sms_Error_Sending = 54,
        
        /// <remarks/>
        ProductProperties_Error = 55,
        
        /// <remarks/>
        ProductProperties_NotFound = 56,
        
        /// <remarks/>
        UnknownError = 57,
        
        /// <remarks/>
        Exception = 58,
        
        /// <remarks/>
        Qlm_License_Error = 59,
    }
}

#pragma warning restore 1591
