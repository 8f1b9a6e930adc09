// The viewer's settings: the values that the licence viewer screen and its options dialog read and
// write, kept per user and saved with Save().
using System.Configuration;

namespace MelreRen.Properties
{
    /// <summary>
    /// Each property reads and writes the entry whose key is the nameof string. The key must stay
    /// equal to the property name, because the base class finds the setting's attributes by that
    /// name.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance. Synchronized serialises access so several threads can read and
        /// write it.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// A setting that was never saved reads as this default, here an empty string.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string NetInstance { get => (string)this[nameof(NetInstance)]; set => this[nameof(NetInstance)] = value; }

        /// <summary>A FloatingDbType value; 0 is the XML seat file.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int FloatingDbType { get => (int)this[nameof(FloatingDbType)]; set => this[nameof(FloatingDbType)] = value; }

        /// <summary>
        /// The options dialog stores this exactly as typed, with no trimming or checks.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string FloatingDbName { get => (string)this[nameof(FloatingDbName)]; set => this[nameof(FloatingDbName)] = value; }

        /// <summary>
        /// The options dialog stores this exactly as typed, with no trimming or checks.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string FloatingDbConnectionString { get => (string)this[nameof(FloatingDbConnectionString)]; set => this[nameof(FloatingDbConnectionString)] = value; }

        /// <summary>
        /// The default text "False" is parsed into the bool false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UnicryptMode { get => (bool)this[nameof(UnicryptMode)]; set => this[nameof(UnicryptMode)] = value; }

        /// <summary>
        /// The options dialog also applies this value to the live skin when it saves.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string SkinName { get => (string)this[nameof(SkinName)]; set => this[nameof(SkinName)] = value; }

        /// <summary>
        /// The options dialog does not edit this value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string WindowTitle { get => (string)this[nameof(WindowTitle)]; set => this[nameof(WindowTitle)] = value; }

        /// <summary>
        /// The options dialog does not edit this value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string IconFile { get => (string)this[nameof(IconFile)]; set => this[nameof(IconFile)] = value; }

        /// <summary>
        /// The options dialog does not edit this value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string SecureConnectionString { get => (string)this[nameof(SecureConnectionString)]; set => this[nameof(SecureConnectionString)] = value; }

        /// <summary>
        /// The options dialog does not edit this value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ConnectionStringEncrypted { get => (bool)this[nameof(ConnectionStringEncrypted)]; set => this[nameof(ConnectionStringEncrypted)] = value; }
    }
}
