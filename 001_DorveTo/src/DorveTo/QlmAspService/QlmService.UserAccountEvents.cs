/*
 * Exposes thirteen public completion events on the SOAP client class, covering server properties,
 * user accounts, affiliate, organization, vendor and e-commerce provider uploads, and license
 * deletion. Each event has explicit add and remove accessors. Every accessor combines or removes
 * the caller's delegate on a private delegate field of the same partial class, so subscriptions
 * are held in those fields instead of compiler-generated event storage.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event UploadServerPropertiesExCompletedEventHandler UploadServerPropertiesExCompleted {
            // If the field is null, combining stores just this handler. Adding the same handler
            // twice keeps two entries, so it runs twice each time the field is invoked.
            add { uploadServerPropertiesExCompleted += value; }
            // Removal takes out the last matching entry. Removing a handler that was never added
            // leaves the field unchanged, and removing the only remaining handler sets the field
            // back to null.
            remove { uploadServerPropertiesExCompleted -= value; }
        }
        
        /// <remarks/>
        public event SetServerPropertiesCompletedEventHandler SetServerPropertiesCompleted {
            add { setServerPropertiesCompleted += value; }
            remove { setServerPropertiesCompleted -= value; }
        }
        
        /// <remarks/>
        public event UploadUserAccountsCompletedEventHandler UploadUserAccountsCompleted {
            // From here on the backing fields use a Handler suffix instead of a Completed suffix.
            // Each add and remove pair must name the same field, or unsubscribing would miss
            // handlers added through the other accessor.
            add { uploadUserAccountsHandler += value; }
            remove { uploadUserAccountsHandler -= value; }
        }
        
        /// <remarks/>
        public event UnlockUserAccountCompletedEventHandler UnlockUserAccountCompleted {
            add { unlockUserAccountHandler += value; }
            remove { unlockUserAccountHandler -= value; }
        }
        
        /// <remarks/>
        public event CreateUserAccountCompletedEventHandler CreateUserAccountCompleted {
            add { createUserAccountHandler += value; }
            remove { createUserAccountHandler -= value; }
        }
        
        /// <remarks/>
        public event UpdateUserAccountCompletedEventHandler UpdateUserAccountCompleted {
            add { updateUserAccountHandler += value; }
            remove { updateUserAccountHandler -= value; }
        }
        
        /// <remarks/>
        public event DeleteUserAccountCompletedEventHandler DeleteUserAccountCompleted {
            add { deleteUserAccountHandler += value; }
            remove { deleteUserAccountHandler -= value; }
        }
        
        /// <remarks/>
        public event UploadAffiliatesCompletedEventHandler UploadAffiliatesCompleted {
            add { uploadAffiliatesHandler += value; }
            remove { uploadAffiliatesHandler -= value; }
        }
        
        /// <remarks/>
        public event UploadOrganizationsCompletedEventHandler UploadOrganizationsCompleted {
            add { uploadOrganizationsHandler += value; }
            remove { uploadOrganizationsHandler -= value; }
        }
        
        /// <remarks/>
        public event UploadVendorsCompletedEventHandler UploadVendorsCompleted {
            add { uploadVendorsHandler += value; }
            remove { uploadVendorsHandler -= value; }
        }
        
        /// <remarks/>
        public event UploadECommerceProvidersCompletedEventHandler UploadECommerceProvidersCompleted {
            add { uploadECommerceProvidersHandler += value; }
            remove { uploadECommerceProvidersHandler -= value; }
        }
        
        /// <remarks/>
        public event DeleteLicenseCompletedEventHandler DeleteLicenseCompleted {
            add { deleteLicenseHandler += value; }
            remove { deleteLicenseHandler -= value; }
        }
        
        /// <remarks/>
        public event DeleteLicenseFromHistoryTableCompletedEventHandler DeleteLicenseFromHistoryTableCompleted {
            // This pair's field name carries both the Completed and Handler parts; as with the
            // others, both accessors must refer to that one field.
            add { deleteLicenseFromHistoryTableCompletedHandler += value; }
            remove { deleteLicenseFromHistoryTableCompletedHandler -= value; }
        }
    }
}
