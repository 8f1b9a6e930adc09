/*
 * Exposes completion events for the install and analytics calls of the QlmService SOAP client,
 * each backed by a private delegate field. Every add and remove accessor passes its field by
 * reference to AddHandler or RemoveHandler. These helpers build a new delegate and publish it with
 * Interlocked.CompareExchange, retrying until no other thread has changed the field in the
 * meantime. Handlers can therefore be subscribed and unsubscribed from several threads without
 * taking a lock.
 */
namespace DorveTo.QlmAspService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Threading;
    using System.Xml.Serialization;
    
    
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event SubscribeToMailListCompletedEventHandler SubscribeToMailListCompleted {
            // Passing the field by ref lets the helper swap the stored delegate in place.
            // Subscribing the same handler twice adds it twice, so it then runs twice per
            // completion.
            add { AddHandler(ref subscribeToMailListCompletedHandler, value); }
            remove { RemoveHandler(ref subscribeToMailListCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsAddInstallHttpCompletedEventHandler AnalyticsAddInstallHttpCompleted {
            add { AddHandler(ref analyticsAddInstallHttpCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsAddInstallHttpCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsUpdateInstallHttpCompletedEventHandler AnalyticsUpdateInstallHttpCompleted {
            add { AddHandler(ref analyticsUpdateInstallHttpCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsUpdateInstallHttpCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsUpdateLastAccessedDateHttpCompletedEventHandler AnalyticsUpdateLastAccessedDateHttpCompleted {
            add { AddHandler(ref analyticsUpdateLastAccessedDateHttpCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsUpdateLastAccessedDateHttpCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsRemoveInstallHttpCompletedEventHandler AnalyticsRemoveInstallHttpCompleted {
            add { AddHandler(ref buf, value); }
            remove { RemoveHandler(ref buf, value); }
        }
        
        /// <remarks/>
        public event AddInstallCompletedEventHandler AddInstallCompleted {
            add { AddHandler(ref addInstallCompletedHandler, value); }
            remove { RemoveHandler(ref addInstallCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsAddInstallCompletedEventHandler AnalyticsAddInstallCompleted {
            add { AddHandler(ref analyticsAddInstallCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsAddInstallCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsAddInstallExCompletedEventHandler AnalyticsAddInstallExCompleted {
            add { AddHandler(ref analyticsAddInstallExCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsAddInstallExCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsGetAllInstallsCompletedEventHandler AnalyticsUpdateInstallCompleted {
            add { AddHandler(ref analyticsGetAllInstallsCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsGetAllInstallsCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsUpdateInstallExCompletedEventHandler AnalyticsUpdateInstallExCompleted {
            add { AddHandler(ref analyticsUpdateInstallExCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsUpdateInstallExCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event RemoveInstallCompletedEventHandler RemoveInstallCompleted {
            add { AddHandler(ref removeInstallCompletedHandler, value); }
            remove { RemoveHandler(ref removeInstallCompletedHandler, value); }
        }
        
        /// <remarks/>
        public event AnalyticsUpdateLastAccessedDateCompletedEventHandler AnalyticsUpdateLastAccessedDateCompleted {
            add { AddHandler(ref analyticsUpdateLastAccessedDateCompletedHandler, value); }
            remove { RemoveHandler(ref analyticsUpdateLastAccessedDateCompletedHandler, value); }
        }
        
        /// <summary>
        /// Lock-free subscribe: takes a snapshot of the current delegate, combines value onto it,
        /// and stores the result only if the field still holds that snapshot. If another thread
        /// replaced the field between the read and the exchange, CompareExchange returns the newer
        /// delegate, which becomes the next snapshot, and the combine is redone.
        /// </summary>
        private static void AddHandler<T>(ref T handler, T value) where T : class {
            T current = handler;
            T previous;
            do {
                previous = current;
                // Delegate.Combine returns value itself when previous is null, so the first
                // subscriber becomes the whole invocation list. Delegates are immutable, so
                // previous is never modified.
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
                // CompareExchange compares by reference and returns what the field held before the
                // call. A match with previous means the combined delegate was written and the loop
                // ends.
                current = Interlocked.CompareExchange(ref handler, combined, previous);
            } while (current != previous);
        }
        
        /// <summary>
        /// Mirror of AddHandler for unsubscribing, with the same retry loop when another thread
        /// changes the field.
        /// </summary>
        private static void RemoveHandler<T>(ref T handler, T value) where T : class {
            T current = handler;
            T previous;
            do {
                previous = current;
                // Delegate.Remove drops the last occurrence of value, so removing A from the list
                // A,B,A leaves A,B. Removing a handler that is not in the list returns previous
                // unchanged, and removing the only entry yields null.
                T remaining = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
                // A null result is stored like any other value, which leaves the event with no
                // subscribers.
                current = Interlocked.CompareExchange(ref handler, remaining, previous);
            } while (current != previous);
        }
    }
}
