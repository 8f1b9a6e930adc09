/*
 * Exposes the SOAP client's completion events for its asynchronous calls, each with custom add and
 * remove accessors that pass its own backing delegate field to one generic helper. The helper
 * updates that field without a lock. It rebuilds the invocation list from a snapshot and retries a
 * compare-and-swap until no other thread has changed the field in between.
 */
namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Threading;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetCompressedDataSetExCompletedEventHandler GetCompressedDataSetExCompleted {
            // True subscribes and false unsubscribes, and every event below follows this same
            // pattern against its own field.
            add { ChangeHandler(ref compressedDataSetExCompletedHandler, value, true); }
            remove { ChangeHandler(ref compressedDataSetExCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetDataSetCompletedEventHandler GetDataSetCompleted {
            add { ChangeHandler(ref dataSetCompletedHandler, value, true); }
            remove { ChangeHandler(ref dataSetCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetDataSetExCompletedEventHandler GetDataSetExCompleted {
            add { ChangeHandler(ref dataSetExCompletedHandler, value, true); }
            remove { ChangeHandler(ref dataSetExCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetDataSetEx2CompletedEventHandler GetDataSetEx2Completed {
            add { ChangeHandler(ref dataSetEx2CompletedHandler, value, true); }
            remove { ChangeHandler(ref dataSetEx2CompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetProductByVendorProductIDCompletedEventHandler GetProductByVendorProductIDCompleted {
            add { ChangeHandler(ref productByVendorProductIdCompletedHandler, value, true); }
            remove { ChangeHandler(ref productByVendorProductIdCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetProductInfoCompletedEventHandler GetProductInfoCompleted {
            add { ChangeHandler(ref productInfoCompletedHandler, value, true); }
            remove { ChangeHandler(ref productInfoCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event UpdateDataSetCompletedEventHandler UpdateDataSetCompleted {
            // A null handler leaves the list as it was, because Delegate.Combine and
            // Delegate.Remove return the existing list when the second argument is null.
            add { ChangeHandler(ref updateDataSetCompletedHandler, value, true); }
            remove { ChangeHandler(ref updateDataSetCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event UpdateDataSetExCompletedEventHandler UpdateDataSetExCompleted {
            add { ChangeHandler(ref updateDataSetExCompletedHandler, value, true); }
            remove { ChangeHandler(ref updateDataSetExCompletedHandler, value, false); }
        }

        /// <remarks/>
        public event GetCustomersEmailsCompletedEventHandler GetCustomersEmailsCompleted {
            add { ChangeHandler(ref customersEmailsCompletedHandler, value, true); }
            remove { ChangeHandler(ref customersEmailsCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetDashboardInfoCompletedEventHandler GetDashboardInfoCompleted {
            add { ChangeHandler(ref dashboardInfoCompletedHandler, value, true); }
            remove { ChangeHandler(ref dashboardInfoCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetDashboardInfoExCompletedEventHandler GetDashboardInfoExCompleted {
            add { ChangeHandler(ref dashboardInfoExCompletedHandler, value, true); }
            remove { ChangeHandler(ref dashboardInfoExCompletedHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetDashboardLicenseInfoCompletedEventHandler GetDashboardLicenseInfoCompleted {
            add { ChangeHandler(ref dashboardLicenseInfoCompletedHandler, value, true); }
            remove { ChangeHandler(ref dashboardLicenseInfoCompletedHandler, value, false); }
        }

        /// <summary>
        /// T is a delegate type at every call site here, and the class constraint lets the field go
        /// through Interlocked.CompareExchange.
        /// </summary>
        private static void ChangeHandler<T>(ref T handlerField, T handler, bool adding) where T : class {
            // The field is read once before the loop, and later retries use the value that
            // CompareExchange returns instead of reading it again.
            T current = handlerField;
            T previous;
            do {
                previous = current;
                // Each pass builds a new delegate from the snapshot, so other readers never see a
                // half-changed list. For example, adding B to A gives A+B, and removing A from A+B
                // gives B. Removing the only handler gives null, which clears the event.
                Delegate updated = adding
                    ? Delegate.Combine(previous as Delegate, handler as Delegate)
                    : Delegate.Remove(previous as Delegate, handler as Delegate);
                // The write happens only if the field still holds previous, and the call returns
                // what the field held. If another thread changed it meanwhile, current differs
                // from previous and the loop rebuilds from that newer list, so neither change is
                // lost. The cast goes through object because T is only known to be a reference
                // type.
                current = Interlocked.CompareExchange(ref handlerField, (T)(object)updated, previous);
            } while (current != previous);
        }
    }
}
