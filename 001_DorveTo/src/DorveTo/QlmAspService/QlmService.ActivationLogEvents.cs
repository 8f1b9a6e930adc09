/*
 * Declares the completion events that a SOAP web-service client exposes for its operations, as one
 * part of a partial class deriving from SoapHttpClientProtocol. Each is a field-like event, so it
 * stays null until a handler is attached.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public event QlmWebHookCompletedHandler QlmWebHookHandlerCompleted;

        public event EnableMaintenancePlanCompletedEventHandler EnableMaintenancePlanCompleted;

        public event ReleaseLicenseHttpCompletedEventHandler ReleaseLicenseHttpCompleted;

        public event RevokeLicenseHttpCompletedEventHandler RevokeLicenseHttpCompleted;

        public event GetLatestVersionHttpCompletedEventHandler GetLatestVersionHttpCompleted;

        public event GetRecentOrdersHttpCompletedEventHandler GetRecentOrdersHttpCompleted;

        public event GetLicensesHttpCompletedEventHandler GetLicensesHttpCompleted;

        /// <summary>
        /// This event is separate from GetActivationLogCompleted below and has its own delegate
        /// type, so a handler attached to one does not receive the other's notifications.
        /// </summary>
        public event GetActivationLogHttpCompletedEventHandler GetActivationLogHttpCompleted;

        /// <summary>
        /// This event is typed with RetrieveActivationKeyCompletedEventHandler, so subscribers must
        /// match that delegate's signature.
        /// </summary>
        public event RetrieveActivationKeyCompletedEventHandler RetrieveActivationKeyHttpCompleted;

        public event GetActivationLogCompletedEventHandler GetActivationLogCompleted;

        public event GetActivatedSystemsCompletedEventHandler GetActivatedSystemsCompleted;

        public event GetGenericEmailProvidersCompletedEventHandler GetGenericEmailProvidersCompleted;

        public event GetBannedEmailProvidersCompletedEventHandler GetBannedEmailProvidersCompleted;
    }
}
