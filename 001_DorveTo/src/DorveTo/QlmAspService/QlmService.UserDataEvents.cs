namespace DorveTo.QlmAspService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.softwarevendor.example/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
 
        /// <remarks/>
        public event q.GetCustomerInfoCompletedEventHandler GetCustomerInfoCompleted {
            add {
                q.GetCustomerInfoCompletedEventHandler handler = this.getCustomerInfoCompletedDelegate;
                q.GetCustomerInfoCompletedEventHandler original;
                do {
                    original = handler;
                    q.GetCustomerInfoCompletedEventHandler updated = (q.GetCustomerInfoCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getCustomerInfoCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                q.GetCustomerInfoCompletedEventHandler handler = this.getCustomerInfoCompletedDelegate;
                q.GetCustomerInfoCompletedEventHandler original;
                do {
                    original = handler;
                    q.GetCustomerInfoCompletedEventHandler updated = (q.GetCustomerInfoCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getCustomerInfoCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event t.GetUserDataCompletedEventHandler GetUserDataCompleted {
            add {
                t.GetUserDataCompletedEventHandler handler = this.getUserDataCompletedDelegate;
                t.GetUserDataCompletedEventHandler original;
                do {
                    original = handler;
                    t.GetUserDataCompletedEventHandler updated = (t.GetUserDataCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserDataCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                t.GetUserDataCompletedEventHandler handler = this.getUserDataCompletedDelegate;
                t.GetUserDataCompletedEventHandler original;
                do {
                    original = handler;
                    t.GetUserDataCompletedEventHandler updated = (t.GetUserDataCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserDataCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event b.GetUserDataFromActivationLogCompletedEventHandler GetUserDataFromActivationLogCompleted {
            add {
                b.GetUserDataFromActivationLogCompletedEventHandler handler = this.getUserDataFromActivationLogCompletedDelegate;
                b.GetUserDataFromActivationLogCompletedEventHandler original;
                do {
                    original = handler;
                    b.GetUserDataFromActivationLogCompletedEventHandler updated = (b.GetUserDataFromActivationLogCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserDataFromActivationLogCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                b.GetUserDataFromActivationLogCompletedEventHandler handler = this.getUserDataFromActivationLogCompletedDelegate;
                b.GetUserDataFromActivationLogCompletedEventHandler original;
                do {
                    original = handler;
                    b.GetUserDataFromActivationLogCompletedEventHandler updated = (b.GetUserDataFromActivationLogCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserDataFromActivationLogCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event Cryptography.GetOrderCompletedEventHandler SetUserDataCompleted {
            add {
                Cryptography.GetOrderCompletedEventHandler handler = this.getOrderCompleted;
                Cryptography.GetOrderCompletedEventHandler original;
                do {
                    original = handler;
                    Cryptography.GetOrderCompletedEventHandler updated = (Cryptography.GetOrderCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getOrderCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                Cryptography.GetOrderCompletedEventHandler handler = this.getOrderCompleted;
                Cryptography.GetOrderCompletedEventHandler original;
                do {
                    original = handler;
                    Cryptography.GetOrderCompletedEventHandler updated = (Cryptography.GetOrderCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getOrderCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event p.SetUserDataInActivationLogCompletedEventHandler SetUserDataInActivationLogCompleted {
            add {
                p.SetUserDataInActivationLogCompletedEventHandler handler = this.setUserDataInActivationLogCompleted;
                p.SetUserDataInActivationLogCompletedEventHandler original;
                do {
                    original = handler;
                    p.SetUserDataInActivationLogCompletedEventHandler updated = (p.SetUserDataInActivationLogCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.setUserDataInActivationLogCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                p.SetUserDataInActivationLogCompletedEventHandler handler = this.setUserDataInActivationLogCompleted;
                p.SetUserDataInActivationLogCompletedEventHandler original;
                do {
                    original = handler;
                    p.SetUserDataInActivationLogCompletedEventHandler updated = (p.SetUserDataInActivationLogCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.setUserDataInActivationLogCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event u.GetProductPropertiesCompletedEventHandler GetProductPropertiesCompleted {
            add {
                u.GetProductPropertiesCompletedEventHandler handler = this.getProductPropertiesCompleted;
                u.GetProductPropertiesCompletedEventHandler original;
                do {
                    original = handler;
                    u.GetProductPropertiesCompletedEventHandler updated = (u.GetProductPropertiesCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getProductPropertiesCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                u.GetProductPropertiesCompletedEventHandler handler = this.getProductPropertiesCompleted;
                u.GetProductPropertiesCompletedEventHandler original;
                do {
                    original = handler;
                    u.GetProductPropertiesCompletedEventHandler updated = (u.GetProductPropertiesCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getProductPropertiesCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event l.SetProductPropertiesCompletedEventHandler SetProductPropertiesCompleted {
            add {
                l.SetProductPropertiesCompletedEventHandler handler = this.setProductPropertiesCompleted;
                l.SetProductPropertiesCompletedEventHandler original;
                do {
                    original = handler;
                    l.SetProductPropertiesCompletedEventHandler updated = (l.SetProductPropertiesCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.setProductPropertiesCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                l.SetProductPropertiesCompletedEventHandler handler = this.setProductPropertiesCompleted;
                l.SetProductPropertiesCompletedEventHandler original;
                do {
                    original = handler;
                    l.SetProductPropertiesCompletedEventHandler updated = (l.SetProductPropertiesCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.setProductPropertiesCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event r.UpgradeProductPropertiesCompletedEventHandler UpgradeProductPropertiesCompleted {
            add {
                r.UpgradeProductPropertiesCompletedEventHandler handler = this.upgradeProductPropertiesCompleted;
                r.UpgradeProductPropertiesCompletedEventHandler original;
                do {
                    original = handler;
                    r.UpgradeProductPropertiesCompletedEventHandler updated = (r.UpgradeProductPropertiesCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.upgradeProductPropertiesCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                r.UpgradeProductPropertiesCompletedEventHandler handler = this.upgradeProductPropertiesCompleted;
                r.UpgradeProductPropertiesCompletedEventHandler original;
                do {
                    original = handler;
                    r.UpgradeProductPropertiesCompletedEventHandler updated = (r.UpgradeProductPropertiesCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.upgradeProductPropertiesCompleted, updated, original);
                } while ((object)handler != (object)original);
            }
        }
        
        /// <remarks/>
        public event y.GetOrderCompletedEventHandler GetOrderCompleted {
            add {
                y.GetOrderCompletedEventHandler handler = this.getOrderCompletedDelegate;
                y.GetOrderCompletedEventHandler original;
                do {
                    original = handler;
                    y.GetOrderCompletedEventHandler updated = (y.GetOrderCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getOrderCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                y.GetOrderCompletedEventHandler handler = this.getOrderCompletedDelegate;
                y.GetOrderCompletedEventHandler original;
                do {
                    original = handler;
                    y.GetOrderCompletedEventHandler updated = (y.GetOrderCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getOrderCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }

        /// <remarks/>
        public event w.UploadEmailTemplatesCompletedEventHandler UploadEmailTemplatesCompleted {
            add {
                w.UploadEmailTemplatesCompletedEventHandler handler = this.uploadEmailTemplatesCompletedDelegate;
                w.UploadEmailTemplatesCompletedEventHandler original;
                do {
                    original = handler;
                    w.UploadEmailTemplatesCompletedEventHandler updated = (w.UploadEmailTemplatesCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.uploadEmailTemplatesCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                w.UploadEmailTemplatesCompletedEventHandler handler = this.uploadEmailTemplatesCompletedDelegate;
                w.UploadEmailTemplatesCompletedEventHandler original;
                do {
                    original = handler;
                    w.UploadEmailTemplatesCompletedEventHandler updated = (w.UploadEmailTemplatesCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.uploadEmailTemplatesCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }

        /// <remarks/>
        public event o.DownloadEmailTemplatesCompletedEventHandler DownloadEmailTemplatesCompleted {
            add {
                o.DownloadEmailTemplatesCompletedEventHandler handler = this.downloadEmailTemplatesCompletedDelegate;
                o.DownloadEmailTemplatesCompletedEventHandler original;
                do {
                    original = handler;
                    o.DownloadEmailTemplatesCompletedEventHandler updated = (o.DownloadEmailTemplatesCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.downloadEmailTemplatesCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                o.DownloadEmailTemplatesCompletedEventHandler handler = this.downloadEmailTemplatesCompletedDelegate;
                o.DownloadEmailTemplatesCompletedEventHandler original;
                do {
                    original = handler;
                    o.DownloadEmailTemplatesCompletedEventHandler updated = (o.DownloadEmailTemplatesCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.downloadEmailTemplatesCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }

        /// <remarks/>
        public event b.GetCompressedDataSetCompletedEventHandler GetCompressedDataSetCompleted {
            add {
                b.GetCompressedDataSetCompletedEventHandler handler = this.getCompressedDataSetCompletedDelegate;
                b.GetCompressedDataSetCompletedEventHandler original;
                do {
                    original = handler;
                    b.GetCompressedDataSetCompletedEventHandler updated = (b.GetCompressedDataSetCompletedEventHandler)System.Delegate.Combine(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getCompressedDataSetCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
            remove {
                b.GetCompressedDataSetCompletedEventHandler handler = this.getCompressedDataSetCompletedDelegate;
                b.GetCompressedDataSetCompletedEventHandler original;
                do {
                    original = handler;
                    b.GetCompressedDataSetCompletedEventHandler updated = (b.GetCompressedDataSetCompletedEventHandler)System.Delegate.Remove(original, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getCompressedDataSetCompletedDelegate, updated, original);
                } while ((object)handler != (object)original);
            }
        }
    }
}
