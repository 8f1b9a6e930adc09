using System;
using System.IO;

namespace DorveTo;

/// <summary>
/// Manages the key components of the license including but not limited to: activation key, computer key, license count, feature count, expiration date etc.
/// </summary>
public partial class QlmLicense : IQlmLicense, IDisposable
{
    #region IQlmLicense Members

    // Names of the entries stored beside the keys (activation key, floating settings, web service checksum).
    const string ActivationKeyGuidSuffix = "_AK";
    const string FloatingKeyGuidSuffix = "_FL";
    const string QlmLicenseWebServiceSuffix = "_WS";
    const string FileExtensionChecksum = ".chk";

    /// <summary>
    /// Stores the keys passed to the method using the settings as described by <see cref="QlmLicenseKeys"/>.
    /// </summary>
    /// <param name="activationKey">The activation key that was originally returned from the Web Service </param>
    /// <param name="computerKey">The computer key that was originally returned from the Web Service</param>
    /// <param name="email">The email address associated with the keys.</param>
    /// <param name="userLevelResult">True if the software successfully stored the keys at the current user scope, false otherwise.</param>
    /// <param name="machineLevelResult">True if the software successfully stored the keys at the machine scope, false otherwise.</param>
    /// <param name="errorMessage">Error message on failure.</param>
    /// <returns>True if successful, false otherwise.</returns>
    public virtual bool StoreKeysEx2(string activationKey, string computerKey, string email, out bool userLevelResult, out bool machineLevelResult, out string errorMessage)
    {
        bool result = true;

        // Payload is the activation key, then the computer key, separated by ';' as ReadKeysEx
        // splits it; e.g. activation key "AK" and computer key "CK" give "AK;CK".
        string sb = activationKey + ";" + computerKey;

        // A null or empty email adds nothing, so the stored text is then the two keys alone.
        if (email != null && email.Length > 0)
        {
            sb = sb + ";" + email;
        }
        errorMessage = string.Empty;
        // Both out flags start false so a store option that matches no branch reports that nothing
        // was written at either scope.
        userLevelResult = machineLevelResult = false;

        // Registry storage goes ahead only when the application data directory exists; otherwise
        // the registry branch is skipped and the method returns true with both scope flags still
        // false.
        bool write_registry = Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

        if (storeKeysTo == EStoreKeysTo.EFile)
        {
            LogEvent(4, 60, StringResolver.GetErrorMessage(37720), string.Format(StringResolver.GetErrorMessage(37706), "***", "***"));
            // The file branch passes the payload unencrypted; any encryption is left to
            // IsStore.WriteData.
            result = IsStore.WriteData(guid, sb, storeKeysOption, out userLevelResult, out machineLevelResult, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.ERegistry && write_registry)
        {
            LogEvent(4, 65, StringResolver.GetErrorMessage(37720), string.Format(StringResolver.GetErrorMessage(37652), "***", "***"));
            if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
            {
                // AES encryption happens here, before the registry write, so the registry holds
                // the ciphertext and never the plain keys when Aes is selected.
                sb = wsUtils.EncryptArguments(sb, wsUtils.CompanyGuid, encryptionEncoding);
            }
            result = LicenseRegistryStore.SaveLicenseKey(guid, sb, storeKeysOption, write32bitRegistryEntries, overrideKeyStoreRegistry, out userLevelResult, out machineLevelResult, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = StoreKeysCommonDataFolder;
            string guid_str = guid;
            if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
            {
                sb = wsUtils.EncryptArguments(sb, wsUtils.CompanyGuid, encryptionEncoding);
            }
            // The common data folder is one shared location, so the single result is copied to
            // both the user and machine flags.
            userLevelResult = machineLevelResult = result = IsCommonStore.WriteData(app_dir, guid_str, sb, out errorMessage);
        }
        return result;
    }

    /// <summary>
    /// Deletes all the stored keys for the application using the settings as described by <see cref="QlmLicenseKeys"/>.
    /// </summary>
    public virtual void DeleteKeys()
    {
        // result is never changed, so the registry deletes below run whenever current-user
        // registry access is allowed.
        bool result = true;
        bool write_efile = false;

        if (storeKeysTo == EStoreKeysTo.EFile)
        {
            write_efile = true;
        }
        if (write_efile)
        {
            string error_message;
            // Errors are discarded: this overload returns nothing and tries every delete even if
            // an earlier one fails.
            IsStore.ClearData(guid, StoreKeysOptions, out error_message);
            // The activation key may sit under its own name with the suffix added, so both entries
            // are removed.
            IsStore.ClearData(guid + ActivationKeyGuidSuffix, StoreKeysOptions, out error_message);
        }
        else
        if (storeKeysTo == EStoreKeysTo.ERegistry)
        {
            if (!QlmIO.QlmRegistry.CurrentUserAccessAllowed)
            {
                // Without current-user registry access, the method returns early and also skips
                // the checksum delete and the cleanup below.
                return;
            }
            if (result)
            {
                string error_message;
                LicenseRegistryStore.CheckLicenseKeyAccess(guid, overrideKeyStoreRegistry, StoreKeysOptions, out error_message);
                LicenseRegistryStore.CheckLicenseKeyAccess(guid + ActivationKeyGuidSuffix, overrideKeyStoreRegistry, StoreKeysOptions, out error_message);
            }
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = StoreKeysCommonDataFolder;
            string guid_str = guid;
            string error_message;
            IsCommonStore.ClearData(app_dir, guid_str, out error_message);
            guid_str = guid + ActivationKeyGuidSuffix;
            IsCommonStore.ClearData(app_dir, guid_str, out error_message);
        }
        // The web service checksum file is removed for every storage mode, always from the
        // isolated store.
        IsStore.ClearData(guid + QlmLicenseWebServiceSuffix + FileExtensionChecksum, StoreKeysOptions, out _);
        string cleanup_error = null;
        // Cleanup of the downloaded licence file runs only when licence files are downloaded; its
        // error text is collected but ignored.
        if (DownloadLicenseFile)
        {
            try { File.Delete(LicenseFilePath); } catch (Exception ex) { cleanup_error = ex.Message; }
        }
    }

    /// <summary>
    /// Deletes all the stored keys for the application using the settings as described by <see cref="QlmLicenseKeys"/>.
    /// </summary>
    /// <param name="errorMessage">The error message.</param>
    /// <returns>True on success, false otherwise.</returns>
    public virtual bool DeleteKeys(out string errorMessage)
    {
        errorMessage = string.Empty;
        bool result = false;
        bool write_efile = false;
        if (storeKeysTo == EStoreKeysTo.EFile)
        {
            write_efile = true;
        }
        if (write_efile)
        {
            result = IsStore.ClearData(guid, StoreKeysOptions, out errorMessage);
            // With &=, one failed delete makes the result false, but errorMessage keeps only the
            // second call's text.
            result &= IsStore.ClearData(guid + ActivationKeyGuidSuffix, StoreKeysOptions, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.ERegistry)
        {
            if (!QlmIO.QlmRegistry.CurrentUserAccessAllowed)
            {
                return false;
            }
            result = LicenseRegistryStore.CheckLicenseKeyAccess(guid, overrideKeyStoreRegistry, StoreKeysOptions, out errorMessage);
            result &= LicenseRegistryStore.CheckLicenseKeyAccess(guid + ActivationKeyGuidSuffix, overrideKeyStoreRegistry, StoreKeysOptions, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = StoreKeysCommonDataFolder;
            string file = guid;
            string guid_str = file;
            // Unlike the parameterless overload, only the main common data entry is removed here,
            // not the one with the activation key suffix.
            result = IsCommonStore.ClearData(app_dir, guid_str, out errorMessage);
        }
        // The checksum delete result does not affect the return value.
        IsStore.ClearData(guid + QlmLicenseWebServiceSuffix + FileExtensionChecksum, StoreKeysOptions, out _);
        return result;
    }

    /// <summary>
    /// Deletes all the stored keys for the application using the settings as described by <see cref="QlmLicenseKeys"/>.
    /// </summary>
    /// <param name="deleteActivationKey">Flag whether the activation key should be deleted.</param>
    /// <param name="deleteComputerKey">Flag whether the computer key should be deleted.</param>
    /// <param name="deleteProxySettings">Flag whether the proxy settings should be deleted.</param>
    /// <param name="deleteFloatingSettings">Flag whether the floating settings should be deleted.</param>
    /// <param name="errorMessage">The error message.</param>
    /// <returns>True on success, false otherwise.</returns>
    public virtual bool DeleteKeysEx(bool deleteActivationKey, bool deleteComputerKey, bool deleteProxySettings, bool deleteFloatingSettings, out string errorMessage)
    {
        errorMessage = string.Empty;
        bool result = false;
        if (storeKeysTo == EStoreKeysTo.EFile)
        {
            // Deleting both keys removes the whole entry; deleting only one rewrites the entry
            // with the other key kept.
            if (deleteActivationKey && deleteComputerKey)
            {
                result = IsStore.ClearData(guid, StoreKeysOptions, out errorMessage);
            }
            else
            if (deleteActivationKey || deleteComputerKey)
            {
                string activation_key = string.Empty;
                string computer_key = string.Empty;
                string key = string.Empty;
                string email = string.Empty;
                // Keys are read back through ReadKeysEx from the current mode's store, as ReadKeys
                // reads them, and are then written back to that store.
                ReadKeysEx(ref activation_key, ref computer_key, ref email);
                // When both stored keys are empty nothing is rewritten and result stays false.
                if (!string.IsNullOrEmpty(activation_key) || !string.IsNullOrEmpty(computer_key))
                {
                    if (deleteActivationKey)
                    {
                        // Deleting the activation key keeps the computer key in its own place of
                        // the "AK;CK" entry; the pattern is the same in the other branches.
                        key = ";" + computer_key;
                    }
                    else
                    if (deleteComputerKey)
                    {
                        key = activation_key;
                    }
                    // The rewritten entry goes back through IsStore.WriteData unencrypted, unlike the
                    // registry and common data branches.
                    result = IsStore.WriteData(guid, key, storeKeysOption, out _, out _, out errorMessage);
                }
            }
            if (deleteFloatingSettings)
            {
                // When no key delete ran, result is still false here, so the floating settings
                // delete cannot make the method return true.
                result &= IsStore.ClearData(guid + FloatingKeyGuidSuffix, StoreKeysOptions, out errorMessage);
            }
        }
        else
        if (storeKeysTo == EStoreKeysTo.ERegistry)
        {
            if (!QlmIO.QlmRegistry.CurrentUserAccessAllowed)
            {
                // This is checked before any key work, so no registry or floating settings changes
                // happen without current-user access.
                return false;
            }
            if (deleteActivationKey && deleteComputerKey)
            {
                result = LicenseRegistryStore.CheckLicenseKeyAccess(guid, overrideKeyStoreRegistry, StoreKeysOptions, out errorMessage);
            }
            else
            if (deleteActivationKey || deleteComputerKey)
            {
                string activation_key = string.Empty;
                string computer_key = string.Empty;
                string key = string.Empty;
                string email = string.Empty;
                ReadKeysEx(ref activation_key, ref computer_key, ref email);
                if (!string.IsNullOrEmpty(activation_key) || !string.IsNullOrEmpty(computer_key))
                {
                    if (deleteActivationKey)
                    {
                        key = ";" + computer_key;
                    }
                    else
                    if (deleteComputerKey)
                    {
                        key = activation_key;
                    }
                    if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        LogEvent(4, 66, StringResolver.GetErrorMessage(37188), string.Format(StringResolver.GetErrorMessage(37233)));
                        // The kept key is encrypted again before the write, so the stored format
                        // matches what StoreKeysEx2 writes under Aes.
                        key = wsUtils.EncryptArguments(key, wsUtils.CompanyGuid, encryptionEncoding);
                    }
                    result = LicenseRegistryStore.SaveLicenseKey(guid, key, storeKeysOption, write32bitRegistryEntries, overrideKeyStoreRegistry, out _, out _, out errorMessage);
                }
            }
            if (deleteFloatingSettings)
            {
                result &= LicenseRegistryStore.CheckLicenseKeyAccess(guid + FloatingKeyGuidSuffix, overrideKeyStoreRegistry, StoreKeysOptions, out errorMessage);
            }
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = StoreKeysCommonDataFolder;
            string guid_str = guid;
            if (deleteActivationKey && deleteComputerKey)
            {
                result = IsCommonStore.ClearData(app_dir, guid_str, out errorMessage);
            }
            else
            if (deleteActivationKey || deleteComputerKey)
            {
                string activation_key = string.Empty;
                string computer_key = string.Empty;
                string key = string.Empty;
                string email = string.Empty;
                ReadKeysEx(ref activation_key, ref computer_key, ref email);
                if (!string.IsNullOrEmpty(activation_key) || !string.IsNullOrEmpty(computer_key))
                {
                    if (deleteActivationKey)
                    {
                        key = ";" + computer_key;
                    }
                    else
                    if (deleteComputerKey)
                    {
                        key = activation_key;
                    }
                    if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        LogEvent(4, 66, StringResolver.GetErrorMessage(37188), string.Format(StringResolver.GetErrorMessage(37233)));
                        key = wsUtils.EncryptArguments(key, wsUtils.CompanyGuid, encryptionEncoding);
                    }
                    result = IsCommonStore.WriteData(app_dir, guid_str, key, out errorMessage);
                }
            }
            if (deleteFloatingSettings)
            {
                // The floating settings entry sits next to the main file under the same name plus
                // FloatingKeyGuidSuffix.
                guid_str = guid + FloatingKeyGuidSuffix;
                result &= IsCommonStore.ClearData(app_dir, guid_str, out errorMessage);
            }
        }
        // Proxy settings are only the checksum file; its delete result and error do not change the
        // return value or errorMessage.
        if (deleteProxySettings)
        {
            IsStore.ClearData(guid + QlmLicenseWebServiceSuffix + FileExtensionChecksum, StoreKeysOptions, out string error_message);
        }
        return result;
    }

    /// <summary>
    /// Reads the stored keys for the application using the settings as described by <see cref="QlmLicenseKeys"/>.
    /// </summary>
    /// <param name="activationKey">The activation key.</param>
    /// <param name="computerKey">The computer key.</param>
    /// <returns>True on success, false otherwise.</returns>
    public virtual bool ReadKeys(ref string activationKey, ref string computerKey)
    {
        string s;
        s = string.Empty;
        // Both ref arguments are overwritten through out, so values passed in are never read; the
        // third output is discarded.
        bool result = ReadKeysEx(ref activationKey, ref computerKey, ref s);
        return result;
    }

    #endregion IQlmLicense Members
}
