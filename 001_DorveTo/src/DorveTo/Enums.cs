/*
 * Declares the library's enums: key types keyed by letter, key status bits, hardware bindings, key
 * storage places and scopes, computer kinds, offline actions, the licence engine and encryption
 * choices, and server, authentication and product-property options. The key engine's own
 * ELicenseType takes every number from DorveTo.ELicenseType, so a cast between the two keeps the
 * key type.
 */
using System;

namespace DorveTo
{
    /// <summary>
    /// Licence key types. Each value is the character code of the key's first letter.
    /// </summary>
    public enum ELicenseType
    {
        Undefined = 0,
        /// <summary>
        /// 'A' is 65, so a key whose first letter is A casts to PermanentActivation; Activation is
        /// an alias with the same value, so ToString of 65 may give either name.
        /// </summary>
        PermanentActivation = 'A',
        Activation = PermanentActivation,
        TrialActivation = 'B',
        PermanentComputerName = 'C',
        EvaluationComputerName = 'D',
        TrialComputerName = EvaluationComputerName,
        EvaluationGeneric = 'E',
        Trial = EvaluationGeneric,
        SubscriptionActivation = 'F',
        PermanentGeneric = 'G',
        SubscriptionComputerKey = 'J',
        /// <summary>
        /// K is 75, and the types go on by letter; H, I, O and Z have no member, so casting a key
        /// starting with one of them gives an unnamed value.
        /// </summary>
        PermanentFloatingActivation = 'K',
        TrialFloatingActivation = 'L',
        SubscriptionFloatingActivation = 'M',
        PermanentFloatingComputerKey = 'N',
        TrialFloatingComputerKey = 'P',
        SubscriptionFloatingComputerKey = 'Q',
        PermanentCloudActivation = 'R',
        TrialCloudActivation = 'S',
        SubscriptionCloudActivation = 'T',
        TrialComputerKey = 'U',
        PermanentComputerKey = 'V',
        PermanentCloudComputerKey = 'W',
        TrialCloudComputerKey = 'X',
        SubscriptionCloudComputerKey = 'Y',
    }

    /// <summary>Status bits of a validated key.</summary>
    [Flags]
    public enum ELicenseStatus
    {
        /// <summary>
        /// Bits combine: a permanent key that has expired reads 2 | 64 = 66, so test with HasFlag
        /// or a mask, not equality. Illegal, Expired, InvalidAssemblyHash and InvalidMachine are
        /// aliases sharing their bits.
        /// </summary>
        EKeyNotSet = 1,
        EKeyPermanent = 2,
        EKeyDemo = 4,
        EKeyInvalid = 8,
        Illegal = EKeyInvalid,
        EKeyProductInvalid = 16,
        EKeyVersionInvalid = 32,
        EKeyExpired = 64,
        Expired = EKeyExpired,
        EKeyTampered = 128,
        InvalidAssemblyHash = EKeyTampered,
        EKeyMachineInvalid = 256,
        InvalidMachine = EKeyMachineInvalid,
        EKeyNeedsActivation = 512,
        EKeyExceededAllowedInstances = 1024,
    }

    /// <summary>What a computer key is bound to.</summary>
    public enum ELicenseBinding
    {
        /// <summary>
        /// After the default, members count up from 0 in order, so ComputerName is 1 and
        /// UserDefined is 14; inserting a member shifts every later value and changes what stored
        /// or cast numbers mean.
        /// </summary>
        ELicenseBindingDefault = 0,
        None = ELicenseBindingDefault,
        ComputerName,
        MacAddress,
        VolumeSerialNumber,
        MotherBoardSerialNumber,
        SystemManagementBiosUuid,
        LoggedInUser,
        ActiveDirectoryComputerDomain,
        ActiveDirectoryAppDomain,
        USBKey,
        QlmUniqueSystemIdentifier1,
        QlmUniqueSystemIdentifier2,
        DockerContainer,
        PerFeature,
        UserDefined,
    }

    /// <summary>Sources that GetUniqueSystemIdentifierEx3 tries, as the bits it tests.</summary>
    [Flags]
    public enum ECombinedLicenseBinding
    {
        ComputerName = 1,
        MacAddress = 2,
        VolumeSerialNumber = 4,
        MotherBoardSerialNumber = 8,
        VirtualMachineUuid = 16,
        /// <summary>
        /// Bit 32 has no name; All ORs every named bit: 1+2+4+8+16+64+128+256+512 = 991.
        /// </summary>
        SystemEnclosureSerialNumber = 64,
        BiosSerialNumber = 128,
        ComputerSystemSerialNumber = 256,
        DockerContainer = 512,
        All = ComputerName | MacAddress | VolumeSerialNumber | MotherBoardSerialNumber | VirtualMachineUuid
            | SystemEnclosureSerialNumber | BiosSerialNumber | ComputerSystemSerialNumber | DockerContainer,
    }
    /// <summary>Where licence keys are stored.</summary>
    public enum EStoreKeysTo
    {
        EStoreKeysToDefault = 0,
        EFile,
        ERegistry,
        EFileCommonData,
    }

    /// <summary>For whom keys are stored: the current user, the machine, or both.</summary>
    [Flags]
    public enum EStoreKeysOptions
    {
        EDoNotSave = 0,
        EStoreKeysPerUser = 1,
        /// <summary>
        /// Storing per user and per machine is 1 | 2 = 3; 0 stores nothing.
        /// </summary>
        EStoreKeysPerMachine = 2,
    }

    /// <summary>The kind of computer the library runs on.</summary>
    public enum EComputerType
    {
        None = 0,
        /// <summary>
        /// Members count up from 0 in order, so Physical is 4 and Virtual is 5.
        /// </summary>
        ENoTerminalServerDetected,
        TerminalServer,
        TerminalServerClient,
        Physical,
        Virtual,
    }

    /// <summary>What happens when the allowed offline period is exceeded.</summary>
    public enum EOfflinePeriodExceededAction
    {
        DoNothing = 0,
        ExitApp,
        ThrowException,
        FireEvent,
        EDeactivateProduct,
    }

    /// <summary>Which licence engine validates keys.</summary>
    public enum ELicenseEngineLibrary
    {
        IS = 0,
        DotNet,
    }

    /// <summary>How stored keys and settings are encrypted.</summary>
    public enum QlmEncryptionAlgorigthm
    {
        None = 0,
        SimpleXor,
        Legacy = SimpleXor,
        /// <summary>
        /// Aes is 2 and Default is an alias of it; the floating managers encrypt and decrypt store
        /// values only when the licence's algorithm equals this value, so Default encrypts as well.
        /// </summary>
        Aes,
        Default = Aes,
        EQLMEncryptionLibraryV5,
        QEA_PublicKey,
        QEA_Unicrypt,
    }

    /// <summary>How much licence information the server returns.</summary>
    public enum ExtendedLicenseInformation
    {
        /// <summary>
        /// Only the zero value is named; other numbers can still be cast in and print as numbers.
        /// </summary>
        Basic = 0,
    }

    /// <summary>How the client authenticates with the web service.</summary>
    public enum EWebAuthentication
    {
        EForms = 0,
    }

    /// <summary>How a product property is enforced.</summary>
    public enum EProductPropertyEnforce
    {
        None = 0,
    }

    /// <summary>An operation applied to a numeric product property.</summary>
    public enum EProductPropertyOperation
    {
        None = 0,
        Increment,
        Decrement,
    }
}

namespace IsLicenseNet
{
    /// <summary>
    /// Licence key types of the key engine; the same values as DorveTo.ELicenseType.
    /// </summary>
    public enum ELicenseType
    {
        /// <summary>
        /// Each member takes its number from DorveTo.ELicenseType, so a change there carries over
        /// here and a cast between the two enums keeps the key type.
        /// </summary>
        Undefined = DorveTo.ELicenseType.Undefined,
        PermanentActivation = DorveTo.ELicenseType.PermanentActivation,
        Activation = PermanentActivation,
        TrialActivation = DorveTo.ELicenseType.TrialActivation,
        PermanentComputerName = DorveTo.ELicenseType.PermanentComputerName,
        EvaluationComputerName = DorveTo.ELicenseType.EvaluationComputerName,
        TrialComputerName = EvaluationComputerName,
        EvaluationGeneric = DorveTo.ELicenseType.EvaluationGeneric,
        Trial = EvaluationGeneric,
        SubscriptionActivation = DorveTo.ELicenseType.SubscriptionActivation,
        PermanentGeneric = DorveTo.ELicenseType.PermanentGeneric,
        SubscriptionComputerKey = DorveTo.ELicenseType.SubscriptionComputerKey,
        PermanentFloatingActivation = DorveTo.ELicenseType.PermanentFloatingActivation,
        TrialFloatingActivation = DorveTo.ELicenseType.TrialFloatingActivation,
        SubscriptionFloatingActivation = DorveTo.ELicenseType.SubscriptionFloatingActivation,
        PermanentFloatingComputerKey = DorveTo.ELicenseType.PermanentFloatingComputerKey,
        TrialFloatingComputerKey = DorveTo.ELicenseType.TrialFloatingComputerKey,
        SubscriptionFloatingComputerKey = DorveTo.ELicenseType.SubscriptionFloatingComputerKey,
        PermanentCloudActivation = DorveTo.ELicenseType.PermanentCloudActivation,
        TrialCloudActivation = DorveTo.ELicenseType.TrialCloudActivation,
        SubscriptionCloudActivation = DorveTo.ELicenseType.SubscriptionCloudActivation,
        TrialComputerKey = DorveTo.ELicenseType.TrialComputerKey,
        PermanentComputerKey = DorveTo.ELicenseType.PermanentComputerKey,
        PermanentCloudComputerKey = DorveTo.ELicenseType.PermanentCloudComputerKey,
        TrialCloudComputerKey = DorveTo.ELicenseType.TrialCloudComputerKey,
        SubscriptionCloudComputerKey = DorveTo.ELicenseType.SubscriptionCloudComputerKey,
    }
}
