namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.bramenex.net/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private RequestAuthorizationCodeCompletedEventHandler requestAuthorizationCodeCompletedHandler;
        
        private RequestAuthorizationCodeExCompletedEventHandler requestAuthorizationCodeExCompletedHandler;
        
        private ActivateKeyByAuthorizationCodeCompletedEventHandler activateKeyByAuthorizationCodeCompletedHandler;
        
        private ActivateKeyByAuthorizationCodeExCompletedEventHandler activateKeyByAuthorizationCodeExCompletedHandler;
        
        private ActivateKeyByAuthorizationCodeEx2CompletedEventHandler activateKeyByAuthorizationCodeEx2CompletedHandler;
        
        private IsLicenseKeyValidCompletedEventHandler isLicenseKeyValidCompletedHandler;
        
        private IsLicenseKeyActivatedCompletedEventHandler isLicenseKeyActivatedCompletedHandler;
        
        private GetRemainingActivationsCompletedEventHandler getMaintenancePlanRenewalDateByComputerKeyCompletedHandler;
        
        private GetOrderStatusCompletedEventHandler getOrderStatusCompletedHandler;
        
        private IsOperationEnabledCompletedEventHandler isOperationEnabledCompletedHandler;
        
        private UpdateLicenseInfoCompletedEventHandler updateLicenseInfoCompletedHandler;
        
        private GetMaintenancePlanRenewalDateCompletedEventHandler getMaintenancePlanRenewalDateCompletedHandler;
        
        /// <remarks/>
        public event RequestAuthorizationCodeCompletedEventHandler RequestAuthorizationCodeForActivationCompleted {
            add { requestAuthorizationCodeCompletedHandler += value; }
            remove { requestAuthorizationCodeCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event RequestAuthorizationCodeExCompletedEventHandler RequestAuthorizationCodeForActivationExCompleted {
            add { requestAuthorizationCodeExCompletedHandler += value; }
            remove { requestAuthorizationCodeExCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ActivateKeyByAuthorizationCodeCompletedEventHandler ActivateKeyByAuthorizationCodeCompleted {
            add { activateKeyByAuthorizationCodeCompletedHandler += value; }
            remove { activateKeyByAuthorizationCodeCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ActivateKeyByAuthorizationCodeExCompletedEventHandler ActivateKeyByAuthorizationCodeExCompleted {
            add { activateKeyByAuthorizationCodeExCompletedHandler += value; }
            remove { activateKeyByAuthorizationCodeExCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ActivateKeyByAuthorizationCodeEx2CompletedEventHandler ActivateKeyByAuthorizationCodeEx2Completed {
            add { activateKeyByAuthorizationCodeEx2CompletedHandler += value; }
            remove { activateKeyByAuthorizationCodeEx2CompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event IsLicenseKeyValidCompletedEventHandler IsLicenseKeyValidCompleted {
            add { isLicenseKeyValidCompletedHandler += value; }
            remove { isLicenseKeyValidCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event IsLicenseKeyActivatedCompletedEventHandler IsLicenseKeyActivatedCompleted {
            add { isLicenseKeyActivatedCompletedHandler += value; }
            remove { isLicenseKeyActivatedCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event GetRemainingActivationsCompletedEventHandler GetRemainingActivationsCompleted {
            add { getMaintenancePlanRenewalDateByComputerKeyCompletedHandler += value; }
            remove { getMaintenancePlanRenewalDateByComputerKeyCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event GetOrderStatusCompletedEventHandler GetOrderStatusCompleted {
            add { getOrderStatusCompletedHandler += value; }
            remove { getOrderStatusCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event IsOperationEnabledCompletedEventHandler IsOperationEnabledCompleted {
            add { isOperationEnabledCompletedHandler += value; }
            remove { isOperationEnabledCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event UpdateLicenseInfoCompletedEventHandler UpdateLicenseInfoCompleted {
            add { updateLicenseInfoCompletedHandler += value; }
            remove { updateLicenseInfoCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event GetMaintenancePlanRenewalDateCompletedEventHandler GetMaintenancePlanRenewalDateCompleted {
            add { getMaintenancePlanRenewalDateCompletedHandler += value; }
            remove { getMaintenancePlanRenewalDateCompletedHandler -= value; }
        }
    }
}
