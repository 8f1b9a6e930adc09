using System;

namespace DorveTo;

/// <summary>
/// Manages the key components of the license including but not limited to: activation key, computer key, license count, feature count, expiration date etc.
/// </summary>
public partial class QlmLicense : IQlmLicense, IDisposable
{
    #region IQlmLicense Members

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

        // Payload is the computer key followed directly by the activation key, with no separator
        // between them; e.g. computer key "CK" and activation key "AK" give "CKAK".
        string sb = computerKey + activationKey;

        // A null or empty email adds nothing, so the stored text is then the two keys alone.
        if (email != null && email.Length > 0)
        {
            sb = sb + "Email=" + email;
        }
        errorMessage = string.Empty;
        // Both out flags start false so a store option that matches no branch reports that nothing
        // was written at either scope.
        userLevelResult = machineLevelResult = false;

        // Registry storage goes ahead only when the application data directory exists; otherwise
        // the registry branch is skipped and the method returns true with both scope flags still
        // false.
        bool write_registry = QlmIO.QlmPath.ExistsDirectory(ApplicationDataDirectory);

        if (storeKeysTo == EStoreKeysTo.EFile)
        {
            SelfHolder573.WriteTrace(4, 60, StringResolver.GetErrorMessage(37720), string.Format(StringResolver.GetErrorMessage(37706), "***", "***"));
            // The file branch passes the payload unencrypted; any encryption is left to
            // StoreKeysFile.
            result = StoreKeysFile(guid, sb, storeKeysOption, out userLevelResult, out machineLevelResult, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.ERegistry && write_registry)
        {
            SelfHolder573.WriteTrace(4, 65, StringResolver.GetErrorMessage(37720), string.Format(StringResolver.GetErrorMessage(37652), "***", "***"));
            if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
            {
                // AES encryption happens here, before the registry write, so the registry holds
                // the ciphertext and never the plain keys when Aes is selected.
                sb = XmlEncryptor.Encrypt(wsUtils, sb, EncryptionKeyProvider.GetEncryptionKey(wsUtils), encryptionEncoding);
            }
            result = StoreKeysRegistry(guid, sb, storeKeysOption, write32bitRegistryEntries, overrideKeyStoreRegistry, out userLevelResult, out machineLevelResult, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = QlmCommonApplicationDataDirectory;
            string guid_str = QlmFileName;
            if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
            {
                sb = XmlEncryptor.Encrypt(wsUtils, sb, EncryptionKeyProvider.GetEncryptionKey(wsUtils), encryptionEncoding);
            }
            // The common data folder is one shared location, so the single result is copied to
            // both the user and machine flags.
            userLevelResult = machineLevelResult = result = StoreKeysFileCommonData(app_dir, guid_str, sb, out errorMessage);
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
            DeleteFile(guid, StoreKeysLocation, out error_message);
            // The activation key may sit under its own name with the suffix added, so both entries
            // are removed.
            DeleteFile(guid + ActivationKeyGuidSuffix, StoreKeysLocation, out error_message);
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
                DeleteRegistryKeys(guid, overrideKeyStoreRegistry, StoreKeysLocation, out error_message);
                DeleteRegistryKeys(guid + ActivationKeyGuidSuffix, overrideKeyStoreRegistry, StoreKeysLocation, out error_message);
            }
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = QlmCommonApplicationDataDirectory;
            string guid_str = QlmFileName;
            string error_message;
            DeleteFromFile(app_dir, guid_str, out error_message);
            guid_str = QlmFileName + ActivationKeyGuidSuffix;
            DeleteFromFile(app_dir, guid_str, out error_message);
        }
        // The web service checksum file is removed for every storage mode, always from
        // StoreKeysLocation.
        DeleteFile(guid + QlmLicenseWebServiceSuffix + FileExtensionChecksum, StoreKeysLocation, out _);
        string cleanup_error = null;
        // Cleanup runs only when the product is reported as installed; its error text is collected
        // but ignored.
        if (ProductInstalledChecker.IsInstalled(this))
        {
            LicenseCleaner.Clean(this, ref cleanup_error);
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
            result = DeleteFile(guid, StoreKeysLocation, out errorMessage);
            // With &=, one failed delete makes the result false, but errorMessage keeps only the
            // second call's text.
            result &= DeleteFile(guid + ActivationKeyGuidSuffix, StoreKeysLocation, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.ERegistry)
        {
            if (!QlmIO.QlmRegistry.CurrentUserAccessAllowed)
            {
                return false;
            }
            result = DeleteRegistryKeys(guid, overrideKeyStoreRegistry, StoreKeysLocation, out errorMessage);
            result &= DeleteRegistryKeys(guid + ActivationKeyGuidSuffix, overrideKeyStoreRegistry, StoreKeysLocation, out errorMessage);
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = QlmCommonApplicationDataDirectory;
            string file = QlmFileName;
            string guid_str = file;
            // Unlike the parameterless overload, only the main common data entry is removed here,
            // not the one with the activation key suffix.
            result = DeleteFromFile(app_dir, guid_str, out errorMessage);
        }
        // The checksum delete result does not affect the return value.
        DeleteFile(guid + QlmLicenseWebServiceSuffix + FileExtensionChecksum, StoreKeysLocation, out _);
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
                result = DeleteFile(guid, StoreKeysLocation, out errorMessage);
            }
            else
            if (deleteActivationKey || deleteComputerKey)
            {
                string activation_key = string.Empty;
                string computer_key = string.Empty;
                string key = string.Empty;
                // Keys are read back through ReadKeysFile whatever the storage mode, and are then
                // written back to the mode's own store.
                ReadKeysFile(this, out activation_key, out computer_key);
                // When both stored keys are empty nothing is rewritten and result stays false.
                if (!string.IsNullOrEmpty(activation_key) || !string.IsNullOrEmpty(computer_key))
                {
                    if (deleteActivationKey)
                    {
                        // Deleting the activation key keeps the computer key. The rewritten line
                        // pairs the kept key's value with the name of the key being deleted; the
                        // pattern is the same in the other branches.
                        key = QlmLicenseKeys.QlmConstants.ActivationKeyName + "=" + computer_key;
                    }
                    else
                    if (deleteComputerKey)
                    {
                        key = QlmLicenseKeys.QlmConstants.ComputerKeyName + "=" + activation_key;
                    }
                    // The rewritten entry goes back through StoreKeysFile unencrypted, unlike the
                    // registry and common data branches.
                    result = StoreKeysFile(guid, key, storeKeysOption, out _, out _, out errorMessage);
                }
            }
            if (deleteFloatingSettings)
            {
                // When no key delete ran, result is still false here, so the floating settings
                // delete cannot make the method return true.
                result &= DeleteFile(guid + FloatingKeyGuidSuffix, StoreKeysLocation, out errorMessage);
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
                result = DeleteRegistryKeys(guid, overrideKeyStoreRegistry, StoreKeysLocation, out errorMessage);
            }
            else
            if (deleteActivationKey || deleteComputerKey)
            {
                string activation_key = string.Empty;
                string computer_key = string.Empty;
                string key = string.Empty;
                ReadKeysFile(this, out activation_key, out computer_key);
                if (!string.IsNullOrEmpty(activation_key) || !string.IsNullOrEmpty(computer_key))
                {
                    if (deleteActivationKey)
                    {
                        key = QlmLicenseKeys.QlmConstants.ActivationKeyName + "=" + computer_key;
                    }
                    else
                    if (deleteComputerKey)
                    {
                        key = QlmLicenseKeys.QlmConstants.ComputerKeyName + "=" + activation_key;
                    }
                    if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        SelfHolder573.WriteTrace(4, 66, StringResolver.GetErrorMessage(37188), string.Format(StringResolver.GetErrorMessage(37233)));
                        // The kept key is encrypted again before the write, so the stored format
                        // matches what StoreKeysEx2 writes under Aes.
                        key = XmlEncryptor.Encrypt(wsUtils, key, EncryptionKeyProvider.GetEncryptionKey(wsUtils), encryptionEncoding);
                    }
                    result = StoreKeysRegistry(guid, key, storeKeysOption, write32bitRegistryEntries, overrideKeyStoreRegistry, out _, out _, out errorMessage);
                }
            }
            if (deleteFloatingSettings)
            {
                result &= DeleteRegistryKeys(guid + FloatingKeyGuidSuffix, overrideKeyStoreRegistry, StoreKeysLocation, out errorMessage);
            }
        }
        else
        if (storeKeysTo == EStoreKeysTo.EFileCommonData)
        {
            string app_dir = QlmCommonApplicationDataDirectory;
            string guid_str = QlmFileName;
            if (deleteActivationKey && deleteComputerKey)
            {
                result = DeleteFromFile(app_dir, guid_str, out errorMessage);
            }
            else
            if (deleteActivationKey || deleteComputerKey)
            {
                string activation_key = string.Empty;
                string computer_key = string.Empty;
                string key = string.Empty;
                ReadKeysFile(this, out activation_key, out computer_key);
                if (!string.IsNullOrEmpty(activation_key) || !string.IsNullOrEmpty(computer_key))
                {
                    if (deleteActivationKey)
                    {
                        key = QlmLicenseKeys.QlmConstants.ActivationKeyName + "=" + computer_key;
                    }
                    else
                    if (deleteComputerKey)
                    {
                        key = QlmLicenseKeys.QlmConstants.ComputerKeyName + "=" + activation_key;
                    }
                    if (encryptionAlgorithm == QlmEncryptionAlgorigthm.Aes)
                    {
                        SelfHolder573.WriteTrace(4, 66, StringResolver.GetErrorMessage(37188), string.Format(StringResolver.GetErrorMessage(37233)));
                        key = XmlEncryptor.Encrypt(wsUtils, key, EncryptionKeyProvider.GetEncryptionKey(wsUtils), encryptionEncoding);
                    }
                    result = StoreKeysFileCommonData(app_dir, guid_str, key, out errorMessage);
                }
            }
            if (deleteFloatingSettings)
            {
                // The floating settings entry sits next to the main file under the same name plus
                // FloatingKeyGuidSuffix.
                guid_str = QlmFileName + FloatingKeyGuidSuffix;
                result &= DeleteFromFile(app_dir, guid_str, out errorMessage);
            }
        }
        // Proxy settings are only the checksum file; its delete result and error do not change the
        // return value or errorMessage.
        if (deleteProxySettings)
        {
            DeleteFile(guid + QlmLicenseWebServiceSuffix + FileExtensionChecksum, StoreKeysLocation, out string error_message);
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
        bool result = ReadKeysFile(this, out activationKey, out computerKey, out s);
        return result;
    }

    #endregion IQlmLicense Members
}
