#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each is a field-like event, so it stays null until a handler is added, and any code
        /// raising it must first check for subscribers.
        /// </summary>
        public event DeleteLicenseFromHistoryTableExCompletedHandler DeleteLicenseFromHistoryTableExCompleted;
        
        public event DeleteMultipleActivationsKeyLicenseCompletedEventHandler DeleteMultipleActivationsKeyLicenseCompleted;
        
        public event DeleteSingleActivationKeyLicenseCompletedEventHandler DeleteSingleActivationKeyLicenseCompleted;
        
        public event DeleteMultipleActivationsKeyLicenseExCompletedEventHandler DeleteMultipleActivationsKeyLicenseExCompleted;
        
        public event ResolveIllegalComputerCompletedEventHandler ResolveIllegalComputerCompleted;
        
        public event DeleteIllegalComputerCompletedEventHandler DeleteIllegalComputerCompleted;
        
        public event EnableGenericCompletedEventHandler EnableGenericCompleted;
        
        public event GetLicenseKeyInformationCompletedEventHandler GetLicenseKeyInformationCompleted;
        
        public event GetLicenseInfoCompletedEventHandler GetLicenseInfoCompleted;
        
        public event GetActivationLogLicenseInfoCompletedEventHandler GetActivationLogLicenseInfoCompleted;
        
        public event GetAnalyticsInfoCompletedEventHandler GetAnalyticsInfoCompleted;
        
        public event GetCustomersInfoCompletedEventHandler GetCustomersInfoCompleted;
    }
}

#pragma warning restore 1591
