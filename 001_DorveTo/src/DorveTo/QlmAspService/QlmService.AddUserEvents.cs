/*
 * Lets callers subscribe to and unsubscribe from completion notifications for the service's
 * activation-key, user and privacy-consent operations. Each public event has explicit add and
 * remove accessors that change one private delegate field, and each field holds the combined
 * handler list for exactly one event. Delegates are immutable, so every accessor builds a new
 * combined or reduced delegate and stores it back into the field. A field is null until its first
 * handler is added and becomes null again once its last handler is removed.
 */
namespace DorveTo.QlmAspService {
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// The fields start out null, so a field that is read before anyone subscribes to its event
        /// holds no handler.
        /// </summary>
        private CreateActivationKeyWithExpiryDateEx3CompletedEventHandler createActivationKeyWithExpiryDateEx3CompletedHandler;
        private CreateActivationKeyWithExpiryDateEx2CompletedEventHandler createActivationKeyWithExpiryDateEx2CompletedHandler;
        private CreateActivationKeyWithExpiryDateCompletedEventHandler createActivationKeyWithExpiryDateCompletedHandler;
        /// <summary>
        /// Despite its name, this field backs the UpdateOrderStatusCompleted event, not
        /// AddUserCompleted.
        /// </summary>
        private AddUserCompletedEventHandler addUserCompletedHandler;
        private AddUserEx4CompletedEventHandler addUserEx4CompletedHandler;
        private AddUserEx3CompletedEventHandler addUserEx3CompletedHandler;
        private AddUserEx2CompletedEventHandler addUserEx2CompletedHandler;
        private AddUserExCompletedEventHandler addUserExCompletedHandler;
        /// <summary>
        /// Backs AddUserCompleted and is a separate list from addUserCompletedHandler, even though
        /// both fields have the same delegate type.
        /// </summary>
        private AddUserCompletedEventHandler addUserCompletedHandler2;
        private DeleteUserCompletedEventHandler deleteUserCompletedHandler;
        private UpdatePrivacyConsentCompletedEventHandler updatePrivacyConsentCompletedHandler;
        private UpdatePrivacyConsentHttpCompletedEventHandler updatePrivacyConsentHttpCompletedHandler;
        /// <summary>
        /// All twelve events follow the same accessor pattern, so the notes on this one apply to
        /// each of the others.
        /// </summary>
        public event CreateActivationKeyWithExpiryDateEx3CompletedEventHandler CreateActivationKeyWithExpiryDateEx3Completed {
            add {
                // Combine with a null field returns value itself, so the first subscriber becomes
                // the whole list. Adding the same handler twice stores it twice, and it would then
                // run twice per invocation. The cast always succeeds because both operands have
                // this delegate type, and a null result also casts.
                this.createActivationKeyWithExpiryDateEx3CompletedHandler = ((CreateActivationKeyWithExpiryDateEx3CompletedEventHandler)(System.Delegate.Combine(this.createActivationKeyWithExpiryDateEx3CompletedHandler, value)));
            }
            remove {
                // Remove takes out the last occurrence of value in the list. If value was never
                // added, the field is left unchanged. If value was the only handler, the result is
                // null.
                this.createActivationKeyWithExpiryDateEx3CompletedHandler = ((CreateActivationKeyWithExpiryDateEx3CompletedEventHandler)(System.Delegate.Remove(this.createActivationKeyWithExpiryDateEx3CompletedHandler, value)));
            }
        }
        /// <summary>
        /// Same pattern as the Ex3 event, backed by its own field.
        /// </summary>
        public event CreateActivationKeyWithExpiryDateEx2CompletedEventHandler CreateActivationKeyWithExpiryDateEx2Completed {
            add {
                this.createActivationKeyWithExpiryDateEx2CompletedHandler = ((CreateActivationKeyWithExpiryDateEx2CompletedEventHandler)(System.Delegate.Combine(this.createActivationKeyWithExpiryDateEx2CompletedHandler, value)));
            }
            remove {
                this.createActivationKeyWithExpiryDateEx2CompletedHandler = ((CreateActivationKeyWithExpiryDateEx2CompletedEventHandler)(System.Delegate.Remove(this.createActivationKeyWithExpiryDateEx2CompletedHandler, value)));
            }
        }
        /// <summary>
        /// Same pattern, for the variant without an Ex suffix.
        /// </summary>
        public event CreateActivationKeyWithExpiryDateCompletedEventHandler CreateActivationKeyWithExpiryDateCompleted {
            add {
                this.createActivationKeyWithExpiryDateCompletedHandler = ((CreateActivationKeyWithExpiryDateCompletedEventHandler)(System.Delegate.Combine(this.createActivationKeyWithExpiryDateCompletedHandler, value)));
            }
            remove {
                this.createActivationKeyWithExpiryDateCompletedHandler = ((CreateActivationKeyWithExpiryDateCompletedEventHandler)(System.Delegate.Remove(this.createActivationKeyWithExpiryDateCompletedHandler, value)));
            }
        }
        /// <summary>
        /// This event has the AddUserCompletedEventHandler type, so its subscribers receive the
        /// same handler signature as AddUserCompleted. Its list lives in addUserCompletedHandler,
        /// so adding a handler here never makes it part of AddUserCompleted's list.
        /// </summary>
        public event AddUserCompletedEventHandler UpdateOrderStatusCompleted {
            add {
                this.addUserCompletedHandler = ((AddUserCompletedEventHandler)(System.Delegate.Combine(this.addUserCompletedHandler, value)));
            }
            remove {
                this.addUserCompletedHandler = ((AddUserCompletedEventHandler)(System.Delegate.Remove(this.addUserCompletedHandler, value)));
            }
        }
        /// <summary>
        /// The four AddUserEx events each store their handlers in a field whose type matches the
        /// event.
        /// </summary>
        public event AddUserEx4CompletedEventHandler AddUserEx4Completed {
            add {
                this.addUserEx4CompletedHandler = ((AddUserEx4CompletedEventHandler)(System.Delegate.Combine(this.addUserEx4CompletedHandler, value)));
            }
            remove {
                this.addUserEx4CompletedHandler = ((AddUserEx4CompletedEventHandler)(System.Delegate.Remove(this.addUserEx4CompletedHandler, value)));
            }
        }
        public event AddUserEx3CompletedEventHandler AddUserEx3Completed {
            add {
                this.addUserEx3CompletedHandler = ((AddUserEx3CompletedEventHandler)(System.Delegate.Combine(this.addUserEx3CompletedHandler, value)));
            }
            remove {
                this.addUserEx3CompletedHandler = ((AddUserEx3CompletedEventHandler)(System.Delegate.Remove(this.addUserEx3CompletedHandler, value)));
            }
        }
        public event AddUserEx2CompletedEventHandler AddUserEx2Completed {
            add {
                this.addUserEx2CompletedHandler = ((AddUserEx2CompletedEventHandler)(System.Delegate.Combine(this.addUserEx2CompletedHandler, value)));
            }
            remove {
                this.addUserEx2CompletedHandler = ((AddUserEx2CompletedEventHandler)(System.Delegate.Remove(this.addUserEx2CompletedHandler, value)));
            }
        }
        public event AddUserExCompletedEventHandler AddUserExCompleted {
            add {
                this.addUserExCompletedHandler = ((AddUserExCompletedEventHandler)(System.Delegate.Combine(this.addUserExCompletedHandler, value)));
            }
            remove {
                this.addUserExCompletedHandler = ((AddUserExCompletedEventHandler)(System.Delegate.Remove(this.addUserExCompletedHandler, value)));
            }
        }
        /// <summary>
        /// Changes only addUserCompletedHandler2. Unsubscribing here does not remove a handler that
        /// was added through UpdateOrderStatusCompleted.
        /// </summary>
        public event AddUserCompletedEventHandler AddUserCompleted {
            add {
                this.addUserCompletedHandler2 = ((AddUserCompletedEventHandler)(System.Delegate.Combine(this.addUserCompletedHandler2, value)));
            }
            remove {
                this.addUserCompletedHandler2 = ((AddUserCompletedEventHandler)(System.Delegate.Remove(this.addUserCompletedHandler2, value)));
            }
        }
        /// <summary>
        /// Follows the same Combine and Remove pattern as the events above.
        /// </summary>
        public event DeleteUserCompletedEventHandler DeleteUserCompleted {
            add {
                this.deleteUserCompletedHandler = ((DeleteUserCompletedEventHandler)(System.Delegate.Combine(this.deleteUserCompletedHandler, value)));
            }
            remove {
                this.deleteUserCompletedHandler = ((DeleteUserCompletedEventHandler)(System.Delegate.Remove(this.deleteUserCompletedHandler, value)));
            }
        }
        /// <summary>
        /// UpdatePrivacyConsentCompleted and UpdatePrivacyConsentHttpCompleted have different
        /// handler types and separate fields, so a handler added to one is never part of the
        /// other's list.
        /// </summary>
        public event UpdatePrivacyConsentCompletedEventHandler UpdatePrivacyConsentCompleted {
            add {
                this.updatePrivacyConsentCompletedHandler = ((UpdatePrivacyConsentCompletedEventHandler)(System.Delegate.Combine(this.updatePrivacyConsentCompletedHandler, value)));
            }
            remove {
                this.updatePrivacyConsentCompletedHandler = ((UpdatePrivacyConsentCompletedEventHandler)(System.Delegate.Remove(this.updatePrivacyConsentCompletedHandler, value)));
            }
        }
        public event UpdatePrivacyConsentHttpCompletedEventHandler UpdatePrivacyConsentHttpCompleted {
            add {
                this.updatePrivacyConsentHttpCompletedHandler = ((UpdatePrivacyConsentHttpCompletedEventHandler)(System.Delegate.Combine(this.updatePrivacyConsentHttpCompletedHandler, value)));
            }
            remove {
                // Removing the last Http handler sets the field back to null, the same state it
                // had before any subscription.
                this.updatePrivacyConsentHttpCompletedHandler = ((UpdatePrivacyConsentHttpCompletedEventHandler)(System.Delegate.Remove(this.updatePrivacyConsentHttpCompletedHandler, value)));
            }
        }
    }
}
