/*
 * Gives each of eleven public events on the SOAP client its own add and remove accessors, so
 * subscribing or unsubscribing from several threads at once loses no handler. Every accessor runs
 * the same optimistic loop: snapshot the backing delegate field, build a new combined or reduced
 * delegate from that snapshot, then publish it with Interlocked.CompareExchange only if the field
 * still holds the snapshot. A failed swap means another thread changed the field in between, so
 * the loop rebuilds from the fresh value and tries again. Each event owns one backing field, which
 * no other event touches.
 */
using System;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace DorveTo.QlmAspService
{
    public partial class QlmService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Handlers for this event live in analyticsRemoveInstallCompletedHandler; both accessors
        /// below read and replace only that field, never mutating a delegate in place.
        /// </summary>
        public event AnalyticsRemoveInstallCompletedEventHandler AnalyticsRemoveInstallCompleted
        {
            add
            {
                // Taking one snapshot before the loop lets later passes reuse the value
                // CompareExchange returned instead of re-reading the field.
                AnalyticsRemoveInstallCompletedEventHandler current = analyticsRemoveInstallCompletedHandler;
                AnalyticsRemoveInstallCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Combine returns a new delegate and leaves the snapshot untouched;
                    // with a null snapshot the result is just value, and a null value leaves the
                    // snapshot as it was.
                    AnalyticsRemoveInstallCompletedEventHandler combined = (AnalyticsRemoveInstallCompletedEventHandler)Delegate.Combine(previous, value);
                    // The swap succeeds only if the field still equals previous; either way it
                    // returns what the field held. Example: threads adding A and B both snapshot
                    // null; the first stores A, the second gets A back instead of null, loops, and
                    // stores A then B.
                    current = Interlocked.CompareExchange(ref analyticsRemoveInstallCompletedHandler, combined, previous);
                }
                while (current != previous);
            }
            // Removal mirrors the add loop, so a concurrent add is never undone by a stale
            // removal.
            remove
            {
                AnalyticsRemoveInstallCompletedEventHandler current = analyticsRemoveInstallCompletedHandler;
                AnalyticsRemoveInstallCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last matching entry from the invocation list; if
                    // value is absent the snapshot comes back unchanged, and removing the only
                    // handler yields null.
                    AnalyticsRemoveInstallCompletedEventHandler reduced = (AnalyticsRemoveInstallCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsRemoveInstallCompletedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// The backing field here is analyticsGetAllInstallsCompletedHandler2; the accessors reach
        /// it only through the compare-and-swap loops below.
        /// </summary>
        public event AnalyticsGetAllInstallsCompletedEventHandler AnalyticsGetAllInstallsCompleted
        {
            add
            {
                AnalyticsGetAllInstallsCompletedEventHandler current = analyticsGetAllInstallsCompletedHandler2;
                AnalyticsGetAllInstallsCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Each retry recombines from the latest snapshot, so a handler another thread
                    // added meanwhile is kept rather than overwritten.
                    AnalyticsGetAllInstallsCompletedEventHandler combined = (AnalyticsGetAllInstallsCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsGetAllInstallsCompletedHandler2, combined, previous);
                }
                while (current != previous);
            }
            // Unsubscribing a handler that was never added is harmless: Remove returns the same
            // list, the swap stores it back, and the loop ends after one pass when nothing raced
            // it.
            remove
            {
                AnalyticsGetAllInstallsCompletedEventHandler current = analyticsGetAllInstallsCompletedHandler2;
                AnalyticsGetAllInstallsCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsGetAllInstallsCompletedEventHandler reduced = (AnalyticsGetAllInstallsCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsGetAllInstallsCompletedHandler2, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Subscriptions are kept in analyticsGetInstallsByDayCompletedHandler with the same
        /// lock-free add and remove pattern.
        /// </summary>
        public event AnalyticsGetInstallsByDayCompletedEventHandler AnalyticsGetInstallsByDayCompleted
        {
            add
            {
                AnalyticsGetInstallsByDayCompletedEventHandler current = analyticsGetInstallsByDayCompletedHandler;
                AnalyticsGetInstallsByDayCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Adding one handler twice puts it in the list twice, so it would run twice
                    // per invocation until removed twice.
                    AnalyticsGetInstallsByDayCompletedEventHandler combined = (AnalyticsGetInstallsByDayCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsGetInstallsByDayCompletedHandler, combined, previous);
                }
                while (current != previous);
            }
            // Each successful remove takes out a single occurrence, matching the duplicate rule of
            // the add loop.
            remove
            {
                AnalyticsGetInstallsByDayCompletedEventHandler current = analyticsGetInstallsByDayCompletedHandler;
                AnalyticsGetInstallsByDayCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsGetInstallsByDayCompletedEventHandler reduced = (AnalyticsGetInstallsByDayCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsGetInstallsByDayCompletedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Handlers are stored in analyticsGetUsersPerDayCompletedHandler; no lock is taken, so the
        /// loop may spin a few times under heavy contention but never blocks.
        /// </summary>
        public event AnalyticsGetUsersPerDayCompletedEventHandler AnalyticsGetUsersPerDayCompleted
        {
            add
            {
                AnalyticsGetUsersPerDayCompletedEventHandler current = analyticsGetUsersPerDayCompletedHandler;
                AnalyticsGetUsersPerDayCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsGetUsersPerDayCompletedEventHandler combined = (AnalyticsGetUsersPerDayCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsGetUsersPerDayCompletedHandler, combined, previous);
                }
                while (current != previous);
            }
            // The remove loop ends only once its reduced delegate was stored over the exact
            // snapshot it was built from.
            remove
            {
                AnalyticsGetUsersPerDayCompletedEventHandler current = analyticsGetUsersPerDayCompletedHandler;
                AnalyticsGetUsersPerDayCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove needs the same target and method as the registered handler,
                    // so a fresh lambda with equal code is not removed.
                    AnalyticsGetUsersPerDayCompletedEventHandler reduced = (AnalyticsGetUsersPerDayCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsGetUsersPerDayCompletedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// analyticsDeleteInstallCompletedHandler backs this event and is changed only by the swap
        /// in these accessors.
        /// </summary>
        public event AnalyticsDeleteInstallCompletedEventHandler AnalyticsDeleteInstallCompleted
        {
            add
            {
                AnalyticsDeleteInstallCompletedEventHandler current = analyticsDeleteInstallCompletedHandler;
                AnalyticsDeleteInstallCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsDeleteInstallCompletedEventHandler combined = (AnalyticsDeleteInstallCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsDeleteInstallCompletedHandler, combined, previous);
                }
                while (current != previous);
            }
            // Under contention the reduced delegate is recomputed from whatever CompareExchange
            // returned, so a removal never restores a handler another thread just removed.
            remove
            {
                AnalyticsDeleteInstallCompletedEventHandler current = analyticsDeleteInstallCompletedHandler;
                AnalyticsDeleteInstallCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsDeleteInstallCompletedEventHandler reduced = (AnalyticsDeleteInstallCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref analyticsDeleteInstallCompletedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// The backing field for this event is bus; it follows the same compare-and-swap protocol
        /// as the other event fields.
        /// </summary>
        public event AnalyticsDeleteInstallsCompletedEventHandler AnalyticsDeleteInstallsCompleted
        {
            add
            {
                // Reading bus once outside the loop gives the first snapshot; every later snapshot
                // comes from the CompareExchange result.
                AnalyticsDeleteInstallsCompletedEventHandler current = bus;
                AnalyticsDeleteInstallsCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsDeleteInstallsCompletedEventHandler combined = (AnalyticsDeleteInstallsCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref bus, combined, previous);
                }
                while (current != previous);
            }
            // Removal from bus builds a reduced list from the snapshot and publishes it only if
            // bus is still that snapshot.
            remove
            {
                AnalyticsDeleteInstallsCompletedEventHandler current = bus;
                AnalyticsDeleteInstallsCompletedEventHandler previous;
                do
                {
                    previous = current;
                    AnalyticsDeleteInstallsCompletedEventHandler reduced = (AnalyticsDeleteInstallsCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref bus, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// remoteLogEventCompleted holds this event's handlers; the field and the event differ only
        /// in the case of the first letter.
        /// </summary>
        public event RemoteLogEventCompletedEventHandler RemoteLogEventCompleted
        {
            add
            {
                RemoteLogEventCompletedEventHandler current = remoteLogEventCompleted;
                RemoteLogEventCompletedEventHandler previous;
                do
                {
                    previous = current;
                    RemoteLogEventCompletedEventHandler combined = (RemoteLogEventCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref remoteLogEventCompleted, combined, previous);
                }
                while (current != previous);
            }
            // As with the other events, unsubscribing does nothing visible when the handler is not
            // registered, and the field can return to null once the last handler is gone.
            remove
            {
                RemoteLogEventCompletedEventHandler current = remoteLogEventCompleted;
                RemoteLogEventCompletedEventHandler previous;
                do
                {
                    previous = current;
                    RemoteLogEventCompletedEventHandler reduced = (RemoteLogEventCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref remoteLogEventCompleted, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// testUrlCompleted stores the handlers; reads before invoking it see either the old list
        /// or the new one, never a half-built list, because each update replaces the whole delegate
        /// in one swap.
        /// </summary>
        public event TestUrlCompletedEventHandler TestUrlCompleted
        {
            add
            {
                TestUrlCompletedEventHandler current = testUrlCompleted;
                TestUrlCompletedEventHandler previous;
                do
                {
                    previous = current;
                    TestUrlCompletedEventHandler combined = (TestUrlCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref testUrlCompleted, combined, previous);
                }
                while (current != previous);
            }
            // Stale-snapshot retries make removal correct even while another thread is adding to
            // the same event.
            remove
            {
                TestUrlCompletedEventHandler current = testUrlCompleted;
                TestUrlCompletedEventHandler previous;
                do
                {
                    previous = current;
                    TestUrlCompletedEventHandler reduced = (TestUrlCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref testUrlCompleted, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// createActivationKeyCompleted is the backing field; the add loop below keeps the list
        /// append-only between removals.
        /// </summary>
        public event CreateActivationKeyCompletedEventHandler CreateActivationKeyCompleted
        {
            add
            {
                CreateActivationKeyCompletedEventHandler current = createActivationKeyCompleted;
                CreateActivationKeyCompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateActivationKeyCompletedEventHandler combined = (CreateActivationKeyCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref createActivationKeyCompleted, combined, previous);
                }
                while (current != previous);
            }
            // The reduced delegate is a new object, so a thread already invoking the old list
            // still calls every handler it held when it read the field.
            remove
            {
                CreateActivationKeyCompletedEventHandler current = createActivationKeyCompleted;
                CreateActivationKeyCompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateActivationKeyCompletedEventHandler reduced = (CreateActivationKeyCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref createActivationKeyCompleted, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Handlers go into createOrderCompletedHandler through the same retrying swap, so
        /// concurrent subscribers all end up in the final list.
        /// </summary>
        public event CreateOrderCompletedEventHandler CreateOrderCompleted
        {
            add
            {
                CreateOrderCompletedEventHandler current = createOrderCompletedHandler;
                CreateOrderCompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateOrderCompletedEventHandler combined = (CreateOrderCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref createOrderCompletedHandler, combined, previous);
                }
                while (current != previous);
            }
            // Removal succeeds on the first pass unless another thread changed
            // createOrderCompletedHandler after the snapshot was taken.
            remove
            {
                CreateOrderCompletedEventHandler current = createOrderCompletedHandler;
                CreateOrderCompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateOrderCompletedEventHandler reduced = (CreateOrderCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref createOrderCompletedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// createComputerBoundTrialKeyCompletedHandler backs this event; both accessors treat a
        /// null field as an empty list.
        /// </summary>
        public event CreateComputerBoundTrialKeyCompletedEventHandler CreateComputerBoundTrialKeyCompleted
        {
            add
            {
                CreateComputerBoundTrialKeyCompletedEventHandler current = createComputerBoundTrialKeyCompletedHandler;
                CreateComputerBoundTrialKeyCompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateComputerBoundTrialKeyCompletedEventHandler combined = (CreateComputerBoundTrialKeyCompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref createComputerBoundTrialKeyCompletedHandler, combined, previous);
                }
                while (current != previous);
            }
            // The loop retries until its snapshot matches the field, then leaves the reduced list
            // in place.
            remove
            {
                CreateComputerBoundTrialKeyCompletedEventHandler current = createComputerBoundTrialKeyCompletedHandler;
                CreateComputerBoundTrialKeyCompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateComputerBoundTrialKeyCompletedEventHandler reduced = (CreateComputerBoundTrialKeyCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref createComputerBoundTrialKeyCompletedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// The backing field for this event is buy, updated only through the compare-and-swap loops
        /// below.
        /// </summary>
        public event CreateActivationKeyWithExpiryDateEx4CompletedEventHandler CreateActivationKeyWithExpiryDateEx4Completed
        {
            add
            {
                // The first snapshot of buy is read here; Combine with a null snapshot simply
                // stores value.
                CreateActivationKeyWithExpiryDateEx4CompletedEventHandler current = buy;
                CreateActivationKeyWithExpiryDateEx4CompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateActivationKeyWithExpiryDateEx4CompletedEventHandler combined = (CreateActivationKeyWithExpiryDateEx4CompletedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref buy, combined, previous);
                }
                while (current != previous);
            }
            // Removal from buy follows the shared pattern: reduce the snapshot, swap it in if
            // unchanged, otherwise retry with the value the swap returned.
            remove
            {
                CreateActivationKeyWithExpiryDateEx4CompletedEventHandler current = buy;
                CreateActivationKeyWithExpiryDateEx4CompletedEventHandler previous;
                do
                {
                    previous = current;
                    CreateActivationKeyWithExpiryDateEx4CompletedEventHandler reduced = (CreateActivationKeyWithExpiryDateEx4CompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref buy, reduced, previous);
                }
                while (current != previous);
            }
        }
    }
}
