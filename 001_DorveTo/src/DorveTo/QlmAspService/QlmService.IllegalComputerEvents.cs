namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.vendor.example/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event DeleteAuditTrailCompletedEventHandler DeleteAuditTrailCompleted {
            add { this.deleteAuditTrailCallback2 += value; }
            remove { this.deleteAuditTrailCallback2 -= value; }
        }
        
        /// <remarks/>
        public event DeleteActivationAttemptsCompletedEventHandler DeleteActivationAttemptsCompleted {
            add { this.deleteActivationAttemptsCallback2 += value; }
            remove { this.deleteActivationAttemptsCallback2 -= value; }
        }
        
        /// <remarks/>
        public event DeleteActivationAttemptCompletedEventHandler DeleteActivationAttemptCompleted {
            add { this.deleteActivationAttemptCallback2 += value; }
            remove { this.deleteActivationAttemptCallback2 -= value; }
        }
        
        /// <remarks/>
        public event LogInCompletedEventHandler LogInCompleted {
            add { this.logInCallback2 += value; }
            remove { this.logInCallback2 -= value; }
        }
        
        /// <remarks/>
        public event PingHttpCompletedEventHandler PingHttpCompleted {
            add { this.pingHttpCallback += value; }
            remove { this.pingHttpCallback -= value; }
        }
        
        /// <remarks/>
        public event PingCompletedEventHandler PingCompleted {
            add { this.pingCallback += value; }
            remove { this.pingCallback -= value; }
        }
        
        /// <remarks/>
        public event IsIllegalComputerCompletedEventHandler IsIllegalComputerCompleted {
            add { this.isIllegalComputerCallback += value; }
            remove { this.isIllegalComputerCallback -= value; }
        }
        
        /// <remarks/>
        public event IsIllegalComputerExCompletedEventHandler IsIllegalComputerExCompleted {
            add { this.isIllegalComputerExCallback += value; }
            remove { this.isIllegalComputerExCallback -= value; }
        }
        
        /// <remarks/>
        public event IsIllegalComputerEx2CompletedEventHandler IsIllegalComputerEx2Completed {
            add { this.isIllegalComputerEx2Callback += value; }
            remove { this.isIllegalComputerEx2Callback -= value; }
        }
        
        /// <remarks/>
        public event UsesAdminEncryptionCompletedEventHandler UsesAdminEncryptionCompleted {
            add { this.usesAdminEncryptionCallback += value; }
            remove { this.usesAdminEncryptionCallback -= value; }
        }
        
        /// <remarks/>
        public event GetFloatingLicenseLocationCompletedEventHandler GetFloatingLicenseLocationCompleted {
            add { this.getFloatingLicenseLocationCallback += value; }
            remove { this.getFloatingLicenseLocationCallback -= value; }
        }
        
        /// <remarks/>
        public event SetFloatingLicenseLocationCompletedEventHandler SetFloatingLicenseLocationCompleted {
            add { this.setFloatingLicenseLocationCallback += value; }
            remove { this.setFloatingLicenseLocationCallback -= value; }
        }
        
        /// <remarks/>
        public event ArchiveLicensesCompletedEventHandler ArchiveLicensesCompleted {
            add { this.archiveLicensesCallback += value; }
            remove { this.archiveLicensesCallback -= value; }
        }
    }
}
