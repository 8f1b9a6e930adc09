/*
 * Declares the completion events of a SOAP client proxy class, one per asynchronous web-service
 * call, each with explicit add and remove accessors. Subscribing or unsubscribing only combines
 * the handler into, or removes it from, a private delegate field. Whatever code invokes that field
 * when a call finishes reaches every current subscriber. The accessors keep no other state and
 * need no particular call order.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetServerInfoExCompletedEventHandler GetServerInfoExCompleted {
            // Delegate combination keeps duplicates, so a handler added twice runs twice when the
            // field is invoked.
            add { getServerInfoExHandler += value; }
            // Removal drops the last matching occurrence of the handler. Removing a handler that
            // was never added leaves the field unchanged, and removing the only subscriber sets
            // the field to null.
            remove { getServerInfoExHandler -= value; }
        }
        
        /// <remarks/>
        public event GetServerInfoEx2CompletedEventHandler GetServerInfoEx2Completed {
            add { getServerInfoEx2Handler += value; }
            remove { getServerInfoEx2Handler -= value; }
        }
        
        /// <remarks/>
        public event GetServerInfoEx3CompletedEventHandler GetServerInfoEx3Completed {
            add { getServerInfoEx3Handler += value; }
            remove { getServerInfoEx3Handler -= value; }
        }
        
        /// <remarks/>
        public event GetServerInfoEx4CompletedEventHandler GetServerInfoEx4Completed {
            add { getServerInfoEx4Handler += value; }
            remove { getServerInfoEx4Handler -= value; }
        }
        
        /// <remarks/>
        public event GetNumberOfPortalCALsCompletedEventHandler GetNumberOfPortalCALsCompleted {
            add { getNumberOfPortalCALsHandler += value; }
            remove { getNumberOfPortalCALsHandler -= value; }
        }
        
        /// <remarks/>
        public event ActivateExtensionLicenseCompletedEventHandler ActivateExtensionLicenseCompleted {
            // Like the events below, the field's name ends in "Completed", unlike the
            // GetServerInfo fields above, but each event still maps to exactly one field.
            add { activateExtensionLicenseCompletedHandler += value; }
            remove { activateExtensionLicenseCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ActivatePortalLicenseKeyCompletedEventHandler ActivatePortalLicenseKeyCompleted {
            add { activatePortalLicenseKeyCompletedHandler += value; }
            remove { activatePortalLicenseKeyCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ReleasePortalLicenseKeyCompletedEventHandler ReleasePortalLicenseKeyCompleted {
            add { releasePortalLicenseKeyCompletedHandler += value; }
            remove { releasePortalLicenseKeyCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ActivatePortalCALsCompletedEventHandler ActivatePortalCALsCompleted {
            add { activatePortalCALsCompletedHandler += value; }
            remove { activatePortalCALsCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ReleasePortalCALCompletedEventHandler ReleasePortalCALCompleted {
            add { releasePortalCALCompletedHandler += value; }
            remove { releasePortalCALCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event ResultCompletedEventHandler UpdateLoggingLevelCompleted {
            // This event adds to resultCompletedHandler rather than to a field named after the
            // event, so its subscribers are reached by whatever invokes resultCompletedHandler.
            add { resultCompletedHandler += value; }
            remove { resultCompletedHandler -= value; }
        }
        
        /// <remarks/>
        public event DeleteEventsCompletedEventHandler DeleteEventsCompleted {
            // As with every accessor here, adding or removing null leaves the field unchanged.
            add { deleteEventsCompletedHandler += value; }
            remove { deleteEventsCompletedHandler -= value; }
        }
    }
}
