/*
 * Sets up a SOAP-over-HTTP client proxy. The constructor fixes the endpoint URL, and a property
 * exposes the SOAP header object used with calls. Each completion event keeps its subscribers in
 * its own delegate field, changed only through two shared helpers. These helpers retry
 * Delegate.Combine or Delegate.Remove under Interlocked.CompareExchange, so handlers added or
 * removed from several threads at once are not lost.
 */
#pragma warning disable 1591

namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint URL comes from methodNameResolver called with a fixed integer key. It is
        /// set once here and can still be replaced later through the inherited Url property.
        /// </summary>
        public QlmService() {
            this.Url = methodNameResolver.Invoke(107356981);
        }
        
        /// <summary>
        /// Both accessors pass straight through to soapHeader with no checks, so a null value is
        /// stored as given.
        /// </summary>
        public QlmSoapHeader QlmSoapHeaderValue {
            get {
                return this.soapHeader;
            }
            set {
                this.soapHeader = value;
            }
        }
        
        /// <summary>
        /// Lock-free subscribe: the combined delegate is published only if the field still holds
        /// the value read. Otherwise CompareExchange hands back the newer value and the loop
        /// retries on it. Example: this thread adds C to A while another adds B; the first exchange
        /// fails, current becomes A+B, and the retry stores A+B+C. Delegate.Combine with a null
        /// previous returns value itself, so the first subscriber needs no special case.
        /// </summary>
        private static void AddEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T previous;
            do {
                previous = current;
                // The casts go through object because a T constrained only to class cannot convert
                // straight to Delegate. At runtime T must be a delegate type, or the cast throws.
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, combined, previous);
            } while (current != previous);
        }
        
        /// <summary>
        /// Delegate.Remove returns null when the last handler goes, so the field goes back to
        /// empty. Removing a handler that is not in the list leaves it unchanged, so the exchange
        /// still succeeds and the loop ends.
        /// </summary>
        private static void RemoveEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T previous;
            do {
                previous = current;
                T remaining = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, remaining, previous);
            } while (current != previous);
        }
        
        /// <summary>
        /// Each event routes add and remove through the helpers with its own handler field, so
        /// subscribers to one completion event never receive another's.
        /// </summary>
        public event DownloadUserAccountsCompletedEventHandler DownloadUserAccountsCompleted {
            add { AddEventHandler(ref this.downloadUserAccountsCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.downloadUserAccountsCompletedHandler, value); }
        }
        
        public event DownloadQueriesCompletedEventHandler DownloadQueriesCompleted {
            add { AddEventHandler(ref this.downloadQueriesCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.downloadQueriesCompletedHandler, value); }
        }
        
        public event GetVendorIDCompletedEventHandler GetVendorIDCompleted {
            add { AddEventHandler(ref this.getVendorIDCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.getVendorIDCompletedHandler, value); }
        }
        
        public event GetServerPropertyCompletedEventHandler GetServerPropertyCompleted {
            add { AddEventHandler(ref this.getServerPropertyCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.getServerPropertyCompletedHandler, value); }
        }
        
        public event GetServerPropertyExCompletedEventHandler GetServerPropertyExCompleted {
            add { AddEventHandler(ref this.getServerPropertyExCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.getServerPropertyExCompletedHandler, value); }
        }
        
        public event DownloadVendorsCompletedEventHandler DownloadVendorsCompleted {
            add { AddEventHandler(ref this.downloadVendorsCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.downloadVendorsCompletedHandler, value); }
        }
        
        public event DownloadECommerceProvidersCompletedEventHandler DownloadECommerceProvidersCompleted {
            add { AddEventHandler(ref this.downloadECommerceProvidersCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.downloadECommerceProvidersCompletedHandler, value); }
        }
        
        /// <summary>
        /// UploadProductsEx2Completed, UploadProductsExCompleted and UploadProductsCompleted use
        /// three separate fields. Subscribing to one of them does not subscribe to the others.
        /// </summary>
        public event UploadProductsEx2CompletedEventHandler UploadProductsEx2Completed {
            add { AddEventHandler(ref this.uploadProductsEx2CompletedHandler, value); }
            remove { RemoveEventHandler(ref this.uploadProductsEx2CompletedHandler, value); }
        }
        
        public event UploadProductsExCompletedEventHandler UploadProductsExCompleted {
            add { AddEventHandler(ref this.uploadProductsExCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.uploadProductsExCompletedHandler, value); }
        }
        
        public event UploadProductsCompletedEventHandler UploadProductsCompleted {
            add { AddEventHandler(ref this.uploadProductsCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.uploadProductsCompletedHandler, value); }
        }
        
        public event DownloadServerPropertiesCompletedEventHandler DownloadServerPropertiesCompleted {
            add { AddEventHandler(ref this.downloadServerPropertiesCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.downloadServerPropertiesCompletedHandler, value); }
        }
        
        public event UploadServerPropertiesCompletedEventHandler UploadServerPropertiesCompleted {
            add { AddEventHandler(ref this.uploadServerPropertiesCompletedHandler, value); }
            remove { RemoveEventHandler(ref this.uploadServerPropertiesCompletedHandler, value); }
        }
    }
}

#pragma warning restore 1591
