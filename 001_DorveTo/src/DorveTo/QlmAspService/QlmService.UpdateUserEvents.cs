/*
 * Declares the completion events of a SOAP client proxy (SoapHttpClientProtocol) for license-key
 * issuing, user updates, mail-list subscription, maintenance-plan notices and license upgrades.
 * Each public event is stored in exactly one private delegate field and reads and writes nothing
 * else. The add and remove accessors do not lock. Each one reads its field, builds a new delegate,
 * and stores it with Interlocked.CompareExchange, retrying until no other thread changed the field
 * in between. So threads may subscribe and unsubscribe at the same time without losing handlers,
 * and no call order is required.
 */
namespace DorveTo.QlmAspService {
	using System;
		using System.Web.Services.Protocols;
		using System.Xml.Serialization;

	public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Each private field below holds the whole invocation list for one event, with null
        /// meaning no subscribers. Delegates are immutable, so a field is only ever replaced as a
        /// whole and never edited in place.
        /// </summary>
        private IssueActivationKeyEx3CompletedEventHandler issueActivationKeyEx3Handler;

        private IssueActivationKeyEx4CompletedEventHandler issueActivationKeyEx4Handler;

        private IssueActivationKeyEx5CompletedEventHandler issueActivationKeyEx5Handler;

        /// <summary>
        /// Backs the UpdateUserCompleted event even though its name says Ex. The pairing comes from
        /// the event accessors, not from the field names.
        /// </summary>
        private UpdateUserCompletedEventHandler updateUserExCompletedHandler;

        /// <summary>
        /// Backs UpdateUserExCompleted, whose handlers use the Ex2 delegate type.
        /// </summary>
        private UpdateUserEx2CompletedEventHandler updateUserEx2CompletedHandler;

        /// <summary>
        /// Backs UpdateUserEx2Completed. It has the same delegate type as the field above but is
        /// separate storage, so a handler attached to UpdateUserExCompleted is not reached through
        /// this field, and the reverse holds too.
        /// </summary>
        private UpdateUserEx2CompletedEventHandler updateUserEx2Handler;

        private UpdateUserEx3CompletedEventHandler updateUserEx3Handler;

        private UpdateUserEx4CompletedEventHandler updateUserEx4Handler;

        private UpdateUserInformationCompletedEventHandler updateUserInformationHandler;

        private SubscribeToMailListHttpCompletedEventHandler subscribeToMailListHttpHandler;

        /// <summary>
        /// Backs the event named DisableMaintenancePlanNotificationHttpCompleted; the event name
        /// has Http and the field does not.
        /// </summary>
        private DisableMaintenancePlanNotificationCompletedEventHandler disableMaintenancePlanNotificationCompleted;

        private UpgradeLicenseCompletedEventHandler upgradeLicenseCompleted;
        
        /// <summary>
        /// Explicit add and remove accessors change the subscriber list with an atomic
        /// compare-and-swap loop instead of a lock.
        /// </summary>
        public event IssueActivationKeyEx3CompletedEventHandler IssueActivationKeyEx3Completed {
			add {
				IssueActivationKeyEx3CompletedEventHandler current;
				do {
					// Reads the field once into a snapshot. Every later step in this pass works
					// from that snapshot, which lets the swap detect whether another thread wrote
					// the field in between.
					current = this.issueActivationKeyEx3Handler;
					// Combine returns a new delegate and leaves current unchanged. If current is
					// null the result is just value; if value is null the result is current, so
					// subscribing null changes nothing. Adding a handler that is already present
					// appends a second copy, and that handler then runs twice.
					IssueActivationKeyEx3CompletedEventHandler combined = (IssueActivationKeyEx3CompletedEventHandler)System.Delegate.Combine(current, value);
					// Stores combined only if the field still holds current, and in either case
					// returns what the field held at that moment.
					IssueActivationKeyEx3CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx3Handler, combined, current);
					// The casts to object force a reference comparison rather than delegate
					// equality. Example: the field holds A; thread 1 builds A+B, but thread 2
					// swaps in A+C first. Thread 1 gets back A+C, which is not A, so it loops,
					// rereads A+C and stores A+C+B, keeping both handlers.
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			// Removal follows the same snapshot, build, swap and retry steps as add.
			remove {
				IssueActivationKeyEx3CompletedEventHandler current;
				do {
					current = this.issueActivationKeyEx3Handler;
					// Remove takes the last occurrence of value's invocation list out of current.
					// If value is absent, the result is current itself and the swap stores the
					// same list again. Removing the only handler yields null, so the event reads
					// as having no subscribers.
					IssueActivationKeyEx3CompletedEventHandler combined = (IssueActivationKeyEx3CompletedEventHandler)System.Delegate.Remove(current, value);
					IssueActivationKeyEx3CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx3Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Same lock-free subscription pattern, working only on issueActivationKeyEx4Handler.
        /// </summary>
        public event IssueActivationKeyEx4CompletedEventHandler IssueActivationKeyEx4Completed {
			add {
				IssueActivationKeyEx4CompletedEventHandler current;
				do {
					current = this.issueActivationKeyEx4Handler;
					IssueActivationKeyEx4CompletedEventHandler combined = (IssueActivationKeyEx4CompletedEventHandler)System.Delegate.Combine(current, value);
					// A failed swap leaves the field as the other thread set it, so a list built
					// from a stale snapshot is never written.
					IssueActivationKeyEx4CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx4Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				IssueActivationKeyEx4CompletedEventHandler current;
				do {
					current = this.issueActivationKeyEx4Handler;
					IssueActivationKeyEx4CompletedEventHandler combined = (IssueActivationKeyEx4CompletedEventHandler)System.Delegate.Remove(current, value);
					IssueActivationKeyEx4CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx4Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Same pattern for the Ex5 key event and its own field.
        /// </summary>
        public event IssueActivationKeyEx5CompletedEventHandler IssueActivationKeyEx5Completed {
			add {
				IssueActivationKeyEx5CompletedEventHandler current;
				do {
					current = this.issueActivationKeyEx5Handler;
					IssueActivationKeyEx5CompletedEventHandler combined = (IssueActivationKeyEx5CompletedEventHandler)System.Delegate.Combine(current, value);
					IssueActivationKeyEx5CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx5Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				IssueActivationKeyEx5CompletedEventHandler current;
				do {
					current = this.issueActivationKeyEx5Handler;
					IssueActivationKeyEx5CompletedEventHandler combined = (IssueActivationKeyEx5CompletedEventHandler)System.Delegate.Remove(current, value);
					// The loop has no retry limit. It ends on the first pass where the field did
					// not change between the read and the swap, which under heavy contention can
					// take several passes.
					IssueActivationKeyEx5CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.issueActivationKeyEx5Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Reads and writes updateUserExCompletedHandler only, not either of the Ex2 fields.
        /// </summary>
        public event UpdateUserCompletedEventHandler UpdateUserCompleted {
			add {
				UpdateUserCompletedEventHandler current;
				do {
					current = this.updateUserExCompletedHandler;
					UpdateUserCompletedEventHandler combined = (UpdateUserCompletedEventHandler)System.Delegate.Combine(current, value);
					UpdateUserCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserExCompletedHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpdateUserCompletedEventHandler current;
				do {
					current = this.updateUserExCompletedHandler;
					UpdateUserCompletedEventHandler combined = (UpdateUserCompletedEventHandler)System.Delegate.Remove(current, value);
					UpdateUserCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserExCompletedHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Uses the Ex2 delegate type and stores its handlers in updateUserEx2CompletedHandler, so
        /// its handlers have the same signature as those of UpdateUserEx2Completed.
        /// </summary>
        public event UpdateUserEx2CompletedEventHandler UpdateUserExCompleted {
			add {
				UpdateUserEx2CompletedEventHandler current;
				do {
					current = this.updateUserEx2CompletedHandler;
					UpdateUserEx2CompletedEventHandler combined = (UpdateUserEx2CompletedEventHandler)System.Delegate.Combine(current, value);
					UpdateUserEx2CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx2CompletedHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpdateUserEx2CompletedEventHandler current;
				do {
					current = this.updateUserEx2CompletedHandler;
					UpdateUserEx2CompletedEventHandler combined = (UpdateUserEx2CompletedEventHandler)System.Delegate.Remove(current, value);
					UpdateUserEx2CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx2CompletedHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Stores its handlers in updateUserEx2Handler, which is separate from the field used by
        /// UpdateUserExCompleted even though both use the same delegate type.
        /// </summary>
        public event UpdateUserEx2CompletedEventHandler UpdateUserEx2Completed {
			add {
				UpdateUserEx2CompletedEventHandler current;
				do {
					current = this.updateUserEx2Handler;
					UpdateUserEx2CompletedEventHandler combined = (UpdateUserEx2CompletedEventHandler)System.Delegate.Combine(current, value);
					UpdateUserEx2CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx2Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpdateUserEx2CompletedEventHandler current;
				do {
					current = this.updateUserEx2Handler;
					UpdateUserEx2CompletedEventHandler combined = (UpdateUserEx2CompletedEventHandler)System.Delegate.Remove(current, value);
					UpdateUserEx2CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx2Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Same add and remove loop, working on updateUserEx3Handler.
        /// </summary>
        public event UpdateUserEx3CompletedEventHandler UpdateUserEx3Completed {
			add {
				UpdateUserEx3CompletedEventHandler current;
				do {
					current = this.updateUserEx3Handler;
					UpdateUserEx3CompletedEventHandler combined = (UpdateUserEx3CompletedEventHandler)System.Delegate.Combine(current, value);
					UpdateUserEx3CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx3Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpdateUserEx3CompletedEventHandler current;
				do {
					current = this.updateUserEx3Handler;
					UpdateUserEx3CompletedEventHandler combined = (UpdateUserEx3CompletedEventHandler)System.Delegate.Remove(current, value);
					UpdateUserEx3CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx3Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Same loop on updateUserEx4Handler; a concurrent add and remove on this event both take
        /// effect, because each retries until its own swap succeeds.
        /// </summary>
        public event UpdateUserEx4CompletedEventHandler UpdateUserEx4Completed {
			add {
				UpdateUserEx4CompletedEventHandler current;
				do {
					current = this.updateUserEx4Handler;
					UpdateUserEx4CompletedEventHandler combined = (UpdateUserEx4CompletedEventHandler)System.Delegate.Combine(current, value);
					UpdateUserEx4CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx4Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpdateUserEx4CompletedEventHandler current;
				do {
					current = this.updateUserEx4Handler;
					UpdateUserEx4CompletedEventHandler combined = (UpdateUserEx4CompletedEventHandler)System.Delegate.Remove(current, value);
					UpdateUserEx4CompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserEx4Handler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Subscriptions for the user-information update go through updateUserInformationHandler
        /// using the same compare-and-swap retry.
        /// </summary>
        public event UpdateUserInformationCompletedEventHandler UpdateUserInformationCompleted {
			add {
				UpdateUserInformationCompletedEventHandler current;
				do {
					current = this.updateUserInformationHandler;
					UpdateUserInformationCompletedEventHandler combined = (UpdateUserInformationCompletedEventHandler)System.Delegate.Combine(current, value);
					UpdateUserInformationCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserInformationHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpdateUserInformationCompletedEventHandler current;
				do {
					current = this.updateUserInformationHandler;
					UpdateUserInformationCompletedEventHandler combined = (UpdateUserInformationCompletedEventHandler)System.Delegate.Remove(current, value);
					UpdateUserInformationCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.updateUserInformationHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// The mail-list event keeps its handlers in subscribeToMailListHttpHandler and changes
        /// them with the same snapshot and swap steps.
        /// </summary>
        public event SubscribeToMailListHttpCompletedEventHandler SubscribeToMailListHttpCompleted {
			add {
				SubscribeToMailListHttpCompletedEventHandler current;
				do {
					current = this.subscribeToMailListHttpHandler;
					SubscribeToMailListHttpCompletedEventHandler combined = (SubscribeToMailListHttpCompletedEventHandler)System.Delegate.Combine(current, value);
					SubscribeToMailListHttpCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.subscribeToMailListHttpHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				SubscribeToMailListHttpCompletedEventHandler current;
				do {
					current = this.subscribeToMailListHttpHandler;
					SubscribeToMailListHttpCompletedEventHandler combined = (SubscribeToMailListHttpCompletedEventHandler)System.Delegate.Remove(current, value);
					SubscribeToMailListHttpCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.subscribeToMailListHttpHandler, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// Subscribers use this Http-suffixed event name; the delegate type and the backing field
        /// are named without Http.
        /// </summary>
        public event DisableMaintenancePlanNotificationCompletedEventHandler DisableMaintenancePlanNotificationHttpCompleted {
			add {
				DisableMaintenancePlanNotificationCompletedEventHandler current;
				do {
					current = this.disableMaintenancePlanNotificationCompleted;
					DisableMaintenancePlanNotificationCompletedEventHandler combined = (DisableMaintenancePlanNotificationCompletedEventHandler)System.Delegate.Combine(current, value);
					DisableMaintenancePlanNotificationCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.disableMaintenancePlanNotificationCompleted, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				DisableMaintenancePlanNotificationCompletedEventHandler current;
				do {
					current = this.disableMaintenancePlanNotificationCompleted;
					DisableMaintenancePlanNotificationCompletedEventHandler combined = (DisableMaintenancePlanNotificationCompletedEventHandler)System.Delegate.Remove(current, value);
					DisableMaintenancePlanNotificationCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.disableMaintenancePlanNotificationCompleted, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}

        /// <summary>
        /// The upgrade event uses the same loop on upgradeLicenseCompleted. As with every event
        /// here, unsubscribing a handler that was never added leaves the list unchanged.
        /// </summary>
        public event UpgradeLicenseCompletedEventHandler UpgradeLicenseCompleted {
			add {
				UpgradeLicenseCompletedEventHandler current;
				do {
					current = this.upgradeLicenseCompleted;
					UpgradeLicenseCompletedEventHandler combined = (UpgradeLicenseCompletedEventHandler)System.Delegate.Combine(current, value);
					UpgradeLicenseCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.upgradeLicenseCompleted, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
			remove {
				UpgradeLicenseCompletedEventHandler current;
				do {
					current = this.upgradeLicenseCompleted;
					UpgradeLicenseCompletedEventHandler combined = (UpgradeLicenseCompletedEventHandler)System.Delegate.Remove(current, value);
					UpgradeLicenseCompletedEventHandler previous = System.Threading.Interlocked.CompareExchange(ref this.upgradeLicenseCompleted, combined, current);
					if (((object)(previous) == (object)(current))) {
						break;
					}
				}
				while (true);
			}
		}
	}
}
