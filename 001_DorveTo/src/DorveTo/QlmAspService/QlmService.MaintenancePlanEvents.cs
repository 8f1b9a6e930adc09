/*
 * Part of a SOAP web service client proxy. It exposes completion events whose add and remove
 * accessors forward subscriptions to private delegate fields, and it adds a synchronous
 * DownloadUserAccounts call. That call passes a data set string both ways through the base
 * protocol's Invoke and hands the service's reply back through the ref parameter and the return
 * value.
 */
namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Subscribing or unsubscribing here only combines or removes the handler on the backing
        /// delegate field, so whatever raises that field reaches every handler attached through
        /// this event.
        /// </summary>
        public event GetRenewalDateByKeyCompletedHandler GetMaintenancePlanRenewalDateByComputerKeyCompleted {
            add { getMaintenancePlanRenewalDateByComputerKeyHandler += value; }
            remove { getMaintenancePlanRenewalDateByComputerKeyHandler -= value; }
        }
        
        /// <summary>
        /// The event accessors in this file all follow the same forwarding pattern, so removing a
        /// handler that was never added leaves the backing field unchanged.
        /// </summary>
        public event SetMaintenancePlanRenewalDateCompletedEventHandler SetMaintenancePlanRenewalDateCompleted {
            add { setMaintenancePlanRenewalDateHandler += value; }
            remove { setMaintenancePlanRenewalDateHandler -= value; }
        }
        
        public event CancelMaintenancePlanCompletedEventHandler CancelMaintenancePlanCompleted {
            add { cancelMaintenancePlanHandler += value; }
            remove { cancelMaintenancePlanHandler -= value; }
        }
        
        public event CancelMaintenancePlanByFilterCompletedEventHandler CancelMaintenancePlanByFilterCompleted {
            add { cancelByFilterHandler += value; }
            remove { cancelByFilterHandler -= value; }
        }
        
        public event GetSubscriptionExpiryDateCompletedEventHandler GetSubscriptionExpiryDateCompleted {
            add { getSubscriptionExpiryDateHandler += value; }
            remove { getSubscriptionExpiryDateHandler -= value; }
        }
        
        public event DownloadProductsCompletedEventHandler DownloadProductsCompleted {
            add { downloadProductsHandler += value; }
            remove { downloadProductsHandler -= value; }
        }
        
        public event DownloadAffiliatesCompletedEventHandler DownloadAffiliatesCompleted {
            add { downloadAffiliatesHandler += value; }
            remove { downloadAffiliatesHandler -= value; }
        }
        
        public event DownloadOrganizationsCompletedEventHandler DownloadOrganizationsCompleted {
            add { downloadOrganizationsHandler += value; }
            remove { downloadOrganizationsHandler -= value; }
        }
        
        public event GetOrganizationsCompletedEventHandler GetOrganizationsCompleted {
            add { getOrganizationsHandler += value; }
            remove { getOrganizationsHandler -= value; }
        }
        
        /// <summary>
        /// The backing field names end in Completed even though they are fields, not the events
        /// themselves; keep accessor and field pairs matched when editing.
        /// </summary>
        public event UpdateCustomersOrganizationByDomainCompletedEventHandler UpdateCustomersOrganizationByDomainCompleted {
            add { updateCustomersOrganizationByDomainCompleted += value; }
            remove { updateCustomersOrganizationByDomainCompleted -= value; }
        }
        
        public event UpdateCustomerOrganizationCompletedEventHandler UpdateCustomerOrganizationCompleted {
            add { updateCustomerOrganizationCompleted += value; }
            remove { updateCustomerOrganizationCompleted -= value; }
        }
        
        public event UpdateOrganizationContactsCompletedEventHandler UpdateOrganizationContactsCompleted {
            add { updateOrganizationContactsCompleted += value; }
            remove { updateOrganizationContactsCompleted -= value; }
        }
        
        /// <summary>
        /// The SoapHeader attribute makes the proxy send the member named QlmSoapHeaderValue as a
        /// SOAP header with this request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("QlmSoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/qlmweb/DownloadUserAccounts", RequestNamespace="http://www.vendor.example/qlmweb", ResponseNamespace="http://www.vendor.example/qlmweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public string DownloadUserAccounts(ref string eDataSet) {
            // The web method name passed to Invoke comes from the resolver rather than a literal,
            // so the request targets whatever name it returns for this key.
            string methodName = methodNameResolver.Invoke(107356944);
            // Invoke sends eDataSet as the single wrapped parameter and blocks until the response
            // arrives.
            object[] results = this.Invoke(methodName, new object[] {
                        eDataSet});
            // Invoke's result array holds the return value first, then ref and out values in
            // order, so index 1 is the updated eDataSet.
            eDataSet = ((string)(results[1]));
            // Index 0 is the element the return attribute names result.
            return ((string)(results[0]));
        }
    }
}
