namespace DorveTo.QlmAspService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.vendor.example/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public event GetActivationKeyFromOrderCompletedEventHandler GetActivationKeyFromOrderCompleted {
            add {
                GetActivationKeyFromOrderCompletedEventHandler current = activationKeyFromOrderHandler;
                GetActivationKeyFromOrderCompletedEventHandler previous;
                do {
                    previous = current;
                    GetActivationKeyFromOrderCompletedEventHandler combined = (GetActivationKeyFromOrderCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activationKeyFromOrderHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                GetActivationKeyFromOrderCompletedEventHandler current = activationKeyFromOrderHandler;
                GetActivationKeyFromOrderCompletedEventHandler previous;
                do {
                    previous = current;
                    GetActivationKeyFromOrderCompletedEventHandler reduced = (GetActivationKeyFromOrderCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activationKeyFromOrderHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event GetActivationKeyFromUserDataCompletedEventHandler GetActivationKeyFromUserDataCompleted {
            add {
                GetActivationKeyFromUserDataCompletedEventHandler current = activationKeyFromUserDataHandler;
                GetActivationKeyFromUserDataCompletedEventHandler previous;
                do {
                    previous = current;
                    GetActivationKeyFromUserDataCompletedEventHandler combined = (GetActivationKeyFromUserDataCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activationKeyFromUserDataHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                GetActivationKeyFromUserDataCompletedEventHandler current = activationKeyFromUserDataHandler;
                GetActivationKeyFromUserDataCompletedEventHandler previous;
                do {
                    previous = current;
                    GetActivationKeyFromUserDataCompletedEventHandler reduced = (GetActivationKeyFromUserDataCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activationKeyFromUserDataHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event GetActivationKeyFromLegacyKeyCompletedEventHandler GetActivationKeyFromLegacyKeyCompleted {
            add {
                GetActivationKeyFromLegacyKeyCompletedEventHandler current = activationKeyFromLegacyKeyHandler;
                GetActivationKeyFromLegacyKeyCompletedEventHandler previous;
                do {
                    previous = current;
                    GetActivationKeyFromLegacyKeyCompletedEventHandler combined = (GetActivationKeyFromLegacyKeyCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activationKeyFromLegacyKeyHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                GetActivationKeyFromLegacyKeyCompletedEventHandler current = activationKeyFromLegacyKeyHandler;
                GetActivationKeyFromLegacyKeyCompletedEventHandler previous;
                do {
                    previous = current;
                    GetActivationKeyFromLegacyKeyCompletedEventHandler reduced = (GetActivationKeyFromLegacyKeyCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activationKeyFromLegacyKeyHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event GetLatestEligibleVersionCompletedEventHandler GetLatestEligibleVersionCompleted {
            add {
                GetLatestEligibleVersionCompletedEventHandler current = getLatestEligibleVersionCompletedHandler;
                GetLatestEligibleVersionCompletedEventHandler previous;
                do {
                    previous = current;
                    GetLatestEligibleVersionCompletedEventHandler combined = (GetLatestEligibleVersionCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref getLatestEligibleVersionCompletedHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                GetLatestEligibleVersionCompletedEventHandler current = getLatestEligibleVersionCompletedHandler;
                GetLatestEligibleVersionCompletedEventHandler previous;
                do {
                    previous = current;
                    GetLatestEligibleVersionCompletedEventHandler reduced = (GetLatestEligibleVersionCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref getLatestEligibleVersionCompletedHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event GetLatestVersionCompletedEventHandler GetLatestVersionCompleted {
            add {
                GetLatestVersionCompletedEventHandler current = getLatestVersionCompletedHandler;
                GetLatestVersionCompletedEventHandler previous;
                do {
                    previous = current;
                    GetLatestVersionCompletedEventHandler combined = (GetLatestVersionCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref getLatestVersionCompletedHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                GetLatestVersionCompletedEventHandler current = getLatestVersionCompletedHandler;
                GetLatestVersionCompletedEventHandler previous;
                do {
                    previous = current;
                    GetLatestVersionCompletedEventHandler reduced = (GetLatestVersionCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref getLatestVersionCompletedHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event GetProductFeaturesCompletedEventHandler GetProductFeaturesCompleted {
            add {
                GetProductFeaturesCompletedEventHandler current = getProductFeaturesCompletedHandler;
                GetProductFeaturesCompletedEventHandler previous;
                do {
                    previous = current;
                    GetProductFeaturesCompletedEventHandler combined = (GetProductFeaturesCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref getProductFeaturesCompletedHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                GetProductFeaturesCompletedEventHandler current = getProductFeaturesCompletedHandler;
                GetProductFeaturesCompletedEventHandler previous;
                do {
                    previous = current;
                    GetProductFeaturesCompletedEventHandler reduced = (GetProductFeaturesCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref getProductFeaturesCompletedHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event ReleaseKeyCompletedEventHandler ReleaseKeyCompleted {
            add {
                ReleaseKeyCompletedEventHandler current = releaseKeyCompletedHandler;
                ReleaseKeyCompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyCompletedEventHandler combined = (ReleaseKeyCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyCompletedHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                ReleaseKeyCompletedEventHandler current = releaseKeyCompletedHandler;
                ReleaseKeyCompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyCompletedEventHandler reduced = (ReleaseKeyCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyCompletedHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event ReleaseKeyExCompletedEventHandler ReleaseKeyExCompleted {
            add {
                ReleaseKeyExCompletedEventHandler current = releaseKeyExCompletedHandler;
                ReleaseKeyExCompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyExCompletedEventHandler combined = (ReleaseKeyExCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyExCompletedHandler, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                ReleaseKeyExCompletedEventHandler current = releaseKeyExCompletedHandler;
                ReleaseKeyExCompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyExCompletedEventHandler reduced = (ReleaseKeyExCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyExCompletedHandler, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event ReleaseKeyEx2CompletedEventHandler ReleaseKeyEx2Completed {
            add {
                ReleaseKeyEx2CompletedEventHandler current = releaseKeyEx2Completed;
                ReleaseKeyEx2CompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyEx2CompletedEventHandler combined = (ReleaseKeyEx2CompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyEx2Completed, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                ReleaseKeyEx2CompletedEventHandler current = releaseKeyEx2Completed;
                ReleaseKeyEx2CompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyEx2CompletedEventHandler reduced = (ReleaseKeyEx2CompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyEx2Completed, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event ReleaseKeyEx3CompletedEventHandler ReleaseKeyEx3Completed {
            add {
                ReleaseKeyEx3CompletedEventHandler current = releaseKeyEx3Completed;
                ReleaseKeyEx3CompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyEx3CompletedEventHandler combined = (ReleaseKeyEx3CompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyEx3Completed, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                ReleaseKeyEx3CompletedEventHandler current = releaseKeyEx3Completed;
                ReleaseKeyEx3CompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyEx3CompletedEventHandler reduced = (ReleaseKeyEx3CompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyEx3Completed, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event ReleaseKeyEx4CompletedEventHandler ReleaseKeyEx4Completed {
            add {
                ReleaseKeyEx4CompletedEventHandler current = releaseKeyEx4Completed;
                ReleaseKeyEx4CompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyEx4CompletedEventHandler combined = (ReleaseKeyEx4CompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyEx4Completed, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                ReleaseKeyEx4CompletedEventHandler current = releaseKeyEx4Completed;
                ReleaseKeyEx4CompletedEventHandler previous;
                do {
                    previous = current;
                    ReleaseKeyEx4CompletedEventHandler reduced = (ReleaseKeyEx4CompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref releaseKeyEx4Completed, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
        
        public event RenewMaintenancePlanExCompletedEventHandler RenewMaintenancePlanExCompleted {
            add {
                RenewMaintenancePlanExCompletedEventHandler current = renewMaintenancePlanExCompleted;
                RenewMaintenancePlanExCompletedEventHandler previous;
                do {
                    previous = current;
                    RenewMaintenancePlanExCompletedEventHandler combined = (RenewMaintenancePlanExCompletedEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref renewMaintenancePlanExCompleted, combined, previous);
                } while (!ReferenceEquals(current, previous));
            }
            remove {
                RenewMaintenancePlanExCompletedEventHandler current = renewMaintenancePlanExCompleted;
                RenewMaintenancePlanExCompletedEventHandler previous;
                do {
                    previous = current;
                    RenewMaintenancePlanExCompletedEventHandler reduced = (RenewMaintenancePlanExCompletedEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref renewMaintenancePlanExCompleted, reduced, previous);
                } while (!ReferenceEquals(current, previous));
            }
        }
    }
}
