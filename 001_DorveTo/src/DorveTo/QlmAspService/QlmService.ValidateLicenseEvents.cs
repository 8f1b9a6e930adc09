#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://qlmweb.example/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private UpdateLicenseCompletedEventHandler updateLicenseHandler;

        private ValidateLicenseKeyCompletedEventHandler validateLicenseKeyCompleted;

        private ValidateLicenseKeyExCompletedEventHandler validateLicenseKeyExCompleted;

        private GetLicenseFileCompletedEventHandler getLicenseFileCompleted;

        private ValidateLicenseHttpCompletedEventHandler validateLicenseHttpCompleted;

        private ValidateLicenseCompletedEventHandler validateLicenseCompleted;

        private GetLicenseFileHttpCompletedEventHandler getLicenseFileHttpCompleted;

        private ActivateKeyCompletedEventHandler activateKeyHandler;

        private RenewSubscriptionCompletedEventHandler renewSubscriptionHandler;

        private RenewSubscriptionExCompletedEventHandler renewSubscriptionExHandler;

        private RenewSubscriptionHttpCompletedEventHandler renewSubscriptionHttpCompletion;

        private RenewMaintenancePlanCompletedEventHandler renewMaintenancePlanCompletion;

        private readonly object eventLock = new object();

        public event UpdateLicenseCompletedEventHandler UpdateLicenseHttpCompleted {
            add { lock (eventLock) { updateLicenseHandler += value; } }
            remove { lock (eventLock) { updateLicenseHandler -= value; } }
        }

        public event ValidateLicenseKeyCompletedEventHandler ValidateLicenseKeyCompleted {
            add { lock (eventLock) { validateLicenseKeyCompleted += value; } }
            remove { lock (eventLock) { validateLicenseKeyCompleted -= value; } }
        }

        public event ValidateLicenseKeyExCompletedEventHandler ValidateLicenseKeyExCompleted {
            add { lock (eventLock) { validateLicenseKeyExCompleted += value; } }
            remove { lock (eventLock) { validateLicenseKeyExCompleted -= value; } }
        }

        public event GetLicenseFileCompletedEventHandler GetLicenseFileCompleted {
            add { lock (eventLock) { getLicenseFileCompleted += value; } }
            remove { lock (eventLock) { getLicenseFileCompleted -= value; } }
        }

        public event ValidateLicenseHttpCompletedEventHandler ValidateLicenseHttpCompleted {
            add { lock (eventLock) { validateLicenseHttpCompleted += value; } }
            remove { lock (eventLock) { validateLicenseHttpCompleted -= value; } }
        }

        public event ValidateLicenseCompletedEventHandler ValidateLicenseCompleted {
            add { lock (eventLock) { validateLicenseCompleted += value; } }
            remove { lock (eventLock) { validateLicenseCompleted -= value; } }
        }

        public event GetLicenseFileHttpCompletedEventHandler GetLicenseFileHttpCompleted {
            add { lock (eventLock) { getLicenseFileHttpCompleted += value; } }
            remove { lock (eventLock) { getLicenseFileHttpCompleted -= value; } }
        }

        public event ActivateKeyCompletedEventHandler ActivateKeyCompleted {
            add { lock (eventLock) { activateKeyHandler += value; } }
            remove { lock (eventLock) { activateKeyHandler -= value; } }
        }

        public event RenewSubscriptionCompletedEventHandler RenewSubscriptionCompleted {
            add { lock (eventLock) { renewSubscriptionHandler += value; } }
            remove { lock (eventLock) { renewSubscriptionHandler -= value; } }
        }

        public event RenewSubscriptionExCompletedEventHandler RenewSubscriptionExCompleted {
            add { lock (eventLock) { renewSubscriptionExHandler += value; } }
            remove { lock (eventLock) { renewSubscriptionExHandler -= value; } }
        }

        public event RenewSubscriptionHttpCompletedEventHandler RenewSubscriptionHttpCompleted {
            add { lock (eventLock) { renewSubscriptionHttpCompletion += value; } }
            remove { lock (eventLock) { renewSubscriptionHttpCompletion -= value; } }
        }

        public event RenewMaintenancePlanCompletedEventHandler RenewMaintenancePlanCompleted {
            add { lock (eventLock) { renewMaintenancePlanCompletion += value; } }
            remove { lock (eventLock) { renewMaintenancePlanCompletion -= value; } }
        }
    }
}

#pragma warning restore 1591
