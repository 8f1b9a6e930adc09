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
        
        private GetDashboardLicenseInfoExCompletedEventHandler dashboardLicenseInfoExHandler;
        
        private GetLicenseInfoSchemaCompletedEventHandler getLicenseInfoSchemaCompletedHandler;
        
        private GetCustomersSchemaCompletedEventHandler customersSchemaHandler;
        
        private GetDataSetSchemaCompletedEventHandler dataSetSchemaHandler;
        
        private ValidateDbConnectionCompletedEventHandler validateDbConnectionCompletedHandler;
        
        private ValidateQlmDllCompletedEventHandler validateQlmDllCompletedHandler;
        
        private ValidateProductsXmlCompletedEventHandler validateProductsXmlHandler;
        
        private ValidateQlmProvidersCompletedEventHandler validateQlmProvidersHandler;
        
        private ValidateEncryptionCompletedEventHandler validateEncryptionHandler;
        
        private UpgradeDatabaseCompletedEventHandler upgradeDatabaseHandler;
        
        private UpgradeDatabaseExCompletedEventHandler upgradeDatabaseExHandler;
        
        private GetServerInfoCompletedEventHandler serverInfoHandler;
        
        public event GetDashboardLicenseInfoExCompletedEventHandler GetDashboardLicenseInfoExCompleted {
            add { AddEventHandler(ref dashboardLicenseInfoExHandler, value); }
            remove { RemoveEventHandler(ref dashboardLicenseInfoExHandler, value); }
        }
        
        public event GetLicenseInfoSchemaCompletedEventHandler GetLicenseInfoSchemaCompleted {
            add { AddEventHandler(ref getLicenseInfoSchemaCompletedHandler, value); }
            remove { RemoveEventHandler(ref getLicenseInfoSchemaCompletedHandler, value); }
        }
        
        public event GetCustomersSchemaCompletedEventHandler GetCustomersSchemaCompleted {
            add { AddEventHandler(ref customersSchemaHandler, value); }
            remove { RemoveEventHandler(ref customersSchemaHandler, value); }
        }
        
        public event GetDataSetSchemaCompletedEventHandler GetDataSetSchemaCompleted {
            add { AddEventHandler(ref dataSetSchemaHandler, value); }
            remove { RemoveEventHandler(ref dataSetSchemaHandler, value); }
        }
        
        public event ValidateDbConnectionCompletedEventHandler ValidateDbConnectionCompleted {
            add { AddEventHandler(ref validateDbConnectionCompletedHandler, value); }
            remove { RemoveEventHandler(ref validateDbConnectionCompletedHandler, value); }
        }
        
        public event ValidateQlmDllCompletedEventHandler ValidateQlmDllCompleted {
            add { AddEventHandler(ref validateQlmDllCompletedHandler, value); }
            remove { RemoveEventHandler(ref validateQlmDllCompletedHandler, value); }
        }
        
        public event ValidateProductsXmlCompletedEventHandler ValidateProductsXmlCompleted {
            add { AddEventHandler(ref validateProductsXmlHandler, value); }
            remove { RemoveEventHandler(ref validateProductsXmlHandler, value); }
        }
        
        public event ValidateQlmProvidersCompletedEventHandler ValidateQlmProvidersCompleted {
            add { AddEventHandler(ref validateQlmProvidersHandler, value); }
            remove { RemoveEventHandler(ref validateQlmProvidersHandler, value); }
        }
        
        public event ValidateEncryptionCompletedEventHandler ValidateEncryptionCompleted {
            add { AddEventHandler(ref validateEncryptionHandler, value); }
            remove { RemoveEventHandler(ref validateEncryptionHandler, value); }
        }
        
        public event UpgradeDatabaseCompletedEventHandler UpgradeDatabaseCompleted {
            add { AddEventHandler(ref upgradeDatabaseHandler, value); }
            remove { RemoveEventHandler(ref upgradeDatabaseHandler, value); }
        }
        
        public event UpgradeDatabaseExCompletedEventHandler UpgradeDatabaseExCompleted {
            add { AddEventHandler(ref upgradeDatabaseExHandler, value); }
            remove { RemoveEventHandler(ref upgradeDatabaseExHandler, value); }
        }
        
        public event GetServerInfoCompletedEventHandler GetServerInfoCompleted {
            add { AddEventHandler(ref serverInfoHandler, value); }
            remove { RemoveEventHandler(ref serverInfoHandler, value); }
        }
        
        private static void AddEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T previous;
            do {
                previous = current;
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
                current = System.Threading.Interlocked.CompareExchange(ref field, combined, previous);
            } while ((object)current != (object)previous);
        }
        
        private static void RemoveEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T previous;
            do {
                previous = current;
                T remaining = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
                current = System.Threading.Interlocked.CompareExchange(ref field, remaining, previous);
            } while ((object)current != (object)previous);
        }
    }
}
