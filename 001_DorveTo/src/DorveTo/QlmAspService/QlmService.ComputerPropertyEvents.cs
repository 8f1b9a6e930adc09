/*
 * Manages subscribe and unsubscribe for twelve completion events on a SOAP client proxy derived
 * from SoapHttpClientProtocol. Each event keeps its handlers in its own delegate field, and both
 * accessors update that field with a lock-free compare-and-swap loop instead of a lock. An
 * accessor reads the field, builds a new combined or reduced delegate from that snapshot, and
 * publishes it only if the field still holds the snapshot, retrying otherwise. Delegates are
 * immutable, so code that copies the field gets a whole handler list, never a half-built one.
 */
namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Explicit add and remove accessors replace a field-like event, so the handler list lives
        /// in unacrhiveLicensesCompletedHandler and every change to it goes through the retry loops
        /// below.
        /// </summary>
        public event UnacrhiveLicensesCompletedEventHandler UnacrhiveLicensesCompleted {
            add {
                // current starts as a snapshot of the field; previous is assigned inside the loop
                // so each pass works from the latest value seen.
                UnacrhiveLicensesCompletedEventHandler current = this.unacrhiveLicensesCompletedHandler, previous;
                do {
                    previous = current;
                    // CompareExchange writes the combined delegate only if the field still holds
                    // previous, and returns what the field held. Example: the field is null and
                    // threads adding A and B both read null. B's exchange lands first, so the
                    // field becomes B. A's exchange returns B, which differs from null, so A loops
                    // with previous set to B and writes B+A. No subscription is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref this.unacrhiveLicensesCompletedHandler, (UnacrhiveLicensesCompletedEventHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            // Removal mirrors the add loop. Delegate.Remove drops the last occurrence of value's
            // invocation list from the snapshot and builds a new delegate, leaving the old one
            // untouched for any code still holding it.
            remove {
                UnacrhiveLicensesCompletedEventHandler current = this.unacrhiveLicensesCompletedHandler, previous;
                do {
                    previous = current;
                    // Removing the only handler yields null, which resets the event to having no
                    // subscribers. Removing a handler that was never added returns the snapshot
                    // unchanged, so the exchange writes the same reference back and the loop ends
                    // on its first pass.
                    current = System.Threading.Interlocked.CompareExchange(ref this.unacrhiveLicensesCompletedHandler, (UnacrhiveLicensesCompletedEventHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// Each event has its own backing field, so contention on one event never forces a retry on
        /// another.
        /// </summary>
        public event DownloadComputerPropertiesCompletedEventHandler DownloadComputerPropertiesCompleted {
            add {
                DownloadComputerPropertiesCompletedEventHandler current = this.downloadComputerPropertiesCompletedHandler, previous;
                do {
                    previous = current;
                    // Delegate.Combine returns value itself when previous is null, which is how
                    // the first subscriber is installed. A null value returns previous unchanged.
                    current = System.Threading.Interlocked.CompareExchange(ref this.downloadComputerPropertiesCompletedHandler, (DownloadComputerPropertiesCompletedEventHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                DownloadComputerPropertiesCompletedEventHandler current = this.downloadComputerPropertiesCompletedHandler, previous;
                do {
                    previous = current;
                    // The value passed to -= must match a subscribed handler's target and method.
                    // An equivalent but separately created handler still matches, because delegate
                    // matching compares targets and methods, not instances.
                    current = System.Threading.Interlocked.CompareExchange(ref this.downloadComputerPropertiesCompletedHandler, (DownloadComputerPropertiesCompletedEventHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// This accessor pair follows the same snapshot, build and exchange sequence; only the
        /// delegate type and backing field differ.
        /// </summary>
        public event UploadComputerPropertiesCompletedEventHandler UploadComputerPropertiesCompleted {
            add {
                UploadComputerPropertiesCompletedEventHandler current = this.uploadComputerPropertiesCompletedHandler, previous;
                do {
                    previous = current;
                    // Adding the same handler twice stores two entries, so it will be invoked
                    // twice for one completion.
                    current = System.Threading.Interlocked.CompareExchange(ref this.uploadComputerPropertiesCompletedHandler, (UploadComputerPropertiesCompletedEventHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                UploadComputerPropertiesCompletedEventHandler current = this.uploadComputerPropertiesCompletedHandler, previous;
                do {
                    previous = current;
                    // When a handler was added twice, one removal takes out only its last entry. A
                    // second -= is needed to clear it fully.
                    current = System.Threading.Interlocked.CompareExchange(ref this.uploadComputerPropertiesCompletedHandler, (UploadComputerPropertiesCompletedEventHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// This is the same lock-free pattern, applied to uploadComputerProperties' neighbour: the
        /// non-installed orders count event.
        /// </summary>
        public event GetNonInstalledOrdersCountCompletedEventHandler GetNonInstalledOrdersCountCompleted {
            add {
                GetNonInstalledOrdersCountCompletedEventHandler current = this.getNonInstalledOrdersCountCompletedHandler, previous;
                do {
                    previous = current;
                    // The cast is required because Delegate.Combine returns the base Delegate
                    // type. It cannot fail here, since both operands share this event's delegate
                    // type.
                    current = System.Threading.Interlocked.CompareExchange(ref this.getNonInstalledOrdersCountCompletedHandler, (GetNonInstalledOrdersCountCompletedEventHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                GetNonInstalledOrdersCountCompletedEventHandler current = this.getNonInstalledOrdersCountCompletedHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.getNonInstalledOrdersCountCompletedHandler, (GetNonInstalledOrdersCountCompletedEventHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// From here on, backing field names do not follow the event names, for example
        /// checkOutOfflineHandler. When editing, match each accessor to its field by what the code
        /// uses.
        /// </summary>
        public event CheckOutForOfflineUsageCompletedHandler CheckOutForOfflineUsageCompleted {
            add {
                CheckOutForOfflineUsageCompletedHandler current = this.checkOutOfflineHandler, previous;
                do {
                    previous = current;
                    // A failed exchange means another thread's update landed in between. The loop
                    // can repeat under contention, but some thread makes progress on every pass.
                    current = System.Threading.Interlocked.CompareExchange(ref this.checkOutOfflineHandler, (CheckOutForOfflineUsageCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                CheckOutForOfflineUsageCompletedHandler current = this.checkOutOfflineHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.checkOutOfflineHandler, (CheckOutForOfflineUsageCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The activation key event uses getActivationKeyHandler with the identical add and remove
        /// sequence.
        /// </summary>
        public event GetActivationKeyCompletedHandler GetActivationKeyCompleted {
            add {
                GetActivationKeyCompletedHandler current = this.getActivationKeyHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.getActivationKeyHandler, (GetActivationKeyCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                GetActivationKeyCompletedHandler current = this.getActivationKeyHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.getActivationKeyHandler, (GetActivationKeyCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The expiry-date variant has a separate field, getActivationKeyWithExpiryHandler, so its
        /// subscribers are independent of the plain activation key event.
        /// </summary>
        public event GetActivationKeyWithExpiryDateCompletedHandler GetActivationKeyWithExpiryDateCompleted {
            add {
                GetActivationKeyWithExpiryDateCompletedHandler current = this.getActivationKeyWithExpiryHandler, previous;
                do {
                    previous = current;
                    // previous must be the exact reference read from the field. Passing a freshly
                    // read value to CompareExchange instead would let a concurrent change be
                    // overwritten.
                    current = System.Threading.Interlocked.CompareExchange(ref this.getActivationKeyWithExpiryHandler, (GetActivationKeyWithExpiryDateCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                GetActivationKeyWithExpiryDateCompletedHandler current = this.getActivationKeyWithExpiryHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.getActivationKeyWithExpiryHandler, (GetActivationKeyWithExpiryDateCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The authorization code request event stores handlers in authorizationCodeHttpHandler.
        /// </summary>
        public event RequestAuthorizationCodeForActivationHttpCompletedHandler RequestAuthorizationCodeForActivationHttpCompleted {
            add {
                RequestAuthorizationCodeForActivationHttpCompletedHandler current = this.authorizationCodeHttpHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.authorizationCodeHttpHandler, (RequestAuthorizationCodeForActivationHttpCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                RequestAuthorizationCodeForActivationHttpCompletedHandler current = this.authorizationCodeHttpHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.authorizationCodeHttpHandler, (RequestAuthorizationCodeForActivationHttpCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The key activation event stores handlers in activateByAuthorizationCodeHttpHandler and
        /// uses the same retry loops.
        /// </summary>
        public event ActivateKeyByAuthorizationCodeHttpCompletedHandler ActivateKeyByAuthorizationCodeHttpCompleted {
            add {
                ActivateKeyByAuthorizationCodeHttpCompletedHandler current = this.activateByAuthorizationCodeHttpHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.activateByAuthorizationCodeHttpHandler, (ActivateKeyByAuthorizationCodeHttpCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                ActivateKeyByAuthorizationCodeHttpCompletedHandler current = this.activateByAuthorizationCodeHttpHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.activateByAuthorizationCodeHttpHandler, (ActivateKeyByAuthorizationCodeHttpCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The three issue-key events below each keep a distinct field, so subscribing to one
        /// variant does not subscribe to the others.
        /// </summary>
        public event IssueActivationKeyCompletedHandler IssueActivationKeyCompleted {
            add {
                IssueActivationKeyCompletedHandler current = this.issueActivationKeyCompletedHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyCompletedHandler, (IssueActivationKeyCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                IssueActivationKeyCompletedHandler current = this.issueActivationKeyCompletedHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyCompletedHandler, (IssueActivationKeyCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The Ex event uses issueActivationKeyExCompletedHandler.
        /// </summary>
        public event IssueActivationKeyExCompletedHandler IssueActivationKeyExCompleted {
            add {
                IssueActivationKeyExCompletedHandler current = this.issueActivationKeyExCompletedHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyExCompletedHandler, (IssueActivationKeyExCompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                IssueActivationKeyExCompletedHandler current = this.issueActivationKeyExCompletedHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyExCompletedHandler, (IssueActivationKeyExCompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
        
        /// <summary>
        /// The Ex2 event uses issueActivationKeyEx2CompletedHandler with the same pattern.
        /// </summary>
        public event IssueActivationKeyEx2CompletedHandler IssueActivationKeyEx2Completed {
            add {
                IssueActivationKeyEx2CompletedHandler current = this.issueActivationKeyEx2CompletedHandler, previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx2CompletedHandler, (IssueActivationKeyEx2CompletedHandler)System.Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove {
                IssueActivationKeyEx2CompletedHandler current = this.issueActivationKeyEx2CompletedHandler, previous;
                do {
                    previous = current;
                    // As with every remove accessor here, the field can end up null after this
                    // exchange, so any code that raises the event must handle a null handler list.
                    current = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx2CompletedHandler, (IssueActivationKeyEx2CompletedHandler)System.Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }
    }
}
