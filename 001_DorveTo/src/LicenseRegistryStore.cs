/*
 * Stores, finds and removes a license key string kept as the default value of a registry key whose
 * path is a base prefix, then the license name, then a string-table suffix. Every public method
 * builds that path the same way, using either a string-table prefix or the caller's override.
 * SaveLicenseKey writes to the current-user and/or local-machine hive as selected by
 * EStoreKeysOptions flags. FindLicenseKey and ResolveLicenseKey read the key back in a chosen hive
 * and registry-view order, falling through to ReadRegistryLicenseValue via two thin wrappers.
 * Outcomes are reported through LogEvent with a distinct numeric event id per branch; most
 * exceptions are caught rather than thrown.
 */
using System;
using System.Runtime.Versioning;
using Microsoft.Win32;
using DorveTo;

[SupportedOSPlatform("windows")]
class LicenseRegistryStore
{
    private const string IsRegistryStore = "IsRegistryStore";
    private const string cIID_KeyPairFriendlyName = "Software\\Classes\\CLSID";
    private const string cElevation = "Elevation";
    /// <summary>
    /// Win32 access-denied error code. CheckLicenseKeyAccess treats only this status from
    /// RegistryInterop.DeleteKey as a failure, so any other returned status leaves its result
    /// unchanged.
    /// </summary>
    private const int ERROR_ACCESS_DENIED = 5;
    /// <summary>
    /// Predefined Win32 root handle value, passed as a raw nuint hive to RegistryInterop.DeleteKey
    /// in CheckLicenseKeyAccess; CurrentUserHive below is used the same way for the per-user hive.
    /// </summary>
    static public nuint LocalMachineHive = (nuint)0x80000002;  //  (HKEY)((ULONG_PTR)((LONG)0x80000002))
    static public nuint CurrentUserHive = (nuint)0x80000001;  // (HKEY)((ULONG_PTR)((LONG)0x80000001))

    /// <summary>
    /// Helper method to write a license key at user and/or machine level
    /// </summary>
    /// <param name="name">Name of key to write</param>
    /// <param name="data">Value data to write</param>
    /// <param name="a">Registry key options to control user vs machine level</param>
    /// <param name="write32BitEntries">Write 32-bit reg key entries</param>
    /// <param name="overrideKeyStoreRegistry">Optional use of override registry path instead of the default one</param>
    /// <param name="userLevelResult">Return okay/failed status of user-level key writing</param>
    /// <param name="machineLevelResult">Return okay/failed status of machine-level key writing</param>
    /// <param name="errorMessage">Diagnostic information about failures</param>
    /// <returns>True if the key was written at user or machine level.</returns>
    public static bool SaveLicenseKey(string name, string data, EStoreKeysOptions a,
        bool write32BitEntries,
        string? overrideKeyStoreRegistry,
        out bool userLevelResult, out bool machineLevelResult, out string errorMessage)
    {
        // All three outputs start as failure or empty. A level's flag becomes true only after some
        // write at that level succeeds, and an exception caught by that level's outer handler sets
        // it back to false.
        userLevelResult = false;
        machineLevelResult = false;
        errorMessage = string.Empty;

        //  get the registry path  that all apps are supposed to stick to
        string baseKeyPath;
        // A null, empty or whitespace override selects the string-table prefix; otherwise the
        // override is used exactly as given. Concat inserts no separator, so the override must
        // already end with one, e.g. override "Root\" and name "App" give "Root\App" before the
        // suffix is added.
        if (string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
            baseKeyPath = string.Concat(StringTable.GetErrorMessage(29965), name);
        else
            baseKeyPath = string.Concat(overrideKeyStoreRegistry, name);

        // The same string-table suffix is appended whichever prefix was chosen, so the key that is
        // read or written always sits below the named key.
        baseKeyPath = string.Concat(baseKeyPath, StringTable.GetErrorMessage(29908));

        // Flags are tested by mask, so a value carrying both EStoreKeysPerUser and
        // EStoreKeysPerMachine runs both blocks, per-user first. A value with neither flag writes
        // nothing and returns false.
        if ((a & EStoreKeysOptions.EStoreKeysPerUser) == EStoreKeysOptions.EStoreKeysPerUser)
        {
            try
            {
                // First write goes through the managed Registry.CurrentUser root in the process's
                // default registry view. A failed write is only logged, and the interop write
                // below can still set userLevelResult.
                if (!IsRegistryKey.SetValue(Registry.CurrentUser, baseKeyPath, "", data))
                    LogEvent(StringTable.GetErrorMessage(29880), baseKeyPath, overrideKeyStoreRegistry, 230);
                else
                    userLevelResult = true;

                // Runs whatever the outcome of the write above. If it throws, the outer catch sets
                // userLevelResult back to false even when a write had already succeeded.
                Registry.CurrentUser.CreateSubKey(baseKeyPath);

                // On 64-bit Windows the extra write targets the 32-bit view and happens only when
                // write32BitEntries is set. On 32-bit Windows a write requesting the 64-bit view
                // is always attempted instead.
                if (Environment.Is64BitOperatingSystem)
                {
                    if (write32BitEntries)
                    {
                        string store1;
                        // Only an override path is rewritten for the 32-bit view, replacing every
                        // occurrence of one string-table fragment with another. The default path
                        // is reused unchanged.
                        if (!string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
                            store1 = baseKeyPath.Replace(
                                StringTable.GetErrorMessage(24748), StringTable.GetErrorMessage(24692));
                        else
                            store1 = baseKeyPath;
                        // Success sets the flag even if the managed write failed. Failure appends
                        // to errorMessage and logs, but never clears a success already recorded.
                        if (RegistryInterop.WriteStringValue(RegHive.HKEY_CURRENT_USER, store1,
                                 RegSAM.WOW64_32Key, "", data))
                            userLevelResult = true;
                        else
                        {
                            errorMessage = string.Concat(errorMessage,
                                string.Format(StringTable.GetErrorMessage(21123), store1, data));
                            LogEvent(errorMessage, store1, overrideKeyStoreRegistry, 235);
                        }
                    }
                }
                else
                {
                    // This try has its own catch, so an interop exception here is logged as event
                    // 241. It never reaches the outer catch and therefore keeps any success from
                    // the managed write.
                    try
                    {
                        if (!RegistryInterop.WriteStringValue(RegHive.HKEY_CURRENT_USER, baseKeyPath,
                           RegSAM.WOW64_64Key, "", data))
                        {
                            LogEvent(StringTable.GetErrorMessage(21015), baseKeyPath, overrideKeyStoreRegistry, 240);
                        }
                        else
                            userLevelResult = true;
                    }
                    catch (Exception ex)
                    {
                        LogEvent(string.Format(StringTable.GetErrorMessage(20959), ex.Message),
                            baseKeyPath, overrideKeyStoreRegistry, 241);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the managed write, CreateSubKey or the 32-bit branch throws.
                // Whatever was recorded at user level is discarded and the failure is added to
                // errorMessage.
                userLevelResult = false;
                errorMessage = string.Concat(errorMessage,
                    string.Format(StringTable.GetErrorMessage(20886), ex.Message));
                LogEvent(errorMessage, baseKeyPath, overrideKeyStoreRegistry, 245);
            }
        }

        if ((a & EStoreKeysOptions.EStoreKeysPerMachine) == EStoreKeysOptions.EStoreKeysPerMachine)
        {
            try
            {
                // Mirrors the per-user block against HKEY_LOCAL_MACHINE, with the same flag and
                // view rules and the same override rewrite. The only difference is that no
                // CreateSubKey call follows the managed write.
                if (!IsRegistryKey.SetValue(Registry.LocalMachine, baseKeyPath, "", data))
                    LogEvent(StringTable.GetErrorMessage(20567), baseKeyPath, overrideKeyStoreRegistry, 250);
                else
                    machineLevelResult = true;

                if (Environment.Is64BitOperatingSystem)
                {
                    if (write32BitEntries)
                    {
                        string store1;
                        if (!string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
                            store1 = baseKeyPath.Replace(
                                StringTable.GetErrorMessage(24748), StringTable.GetErrorMessage(24692));
                        else
                            store1 = baseKeyPath;

                        if (RegistryInterop.WriteStringValue(RegHive.HKEY_LOCAL_MACHINE, store1,
                                 RegSAM.WOW64_32Key, "", data))
                            machineLevelResult = true;
                        else
                        {
                            errorMessage = string.Concat(errorMessage,
                                string.Format(StringTable.GetErrorMessage(19005), baseKeyPath, data));
                            LogEvent(errorMessage, store1, overrideKeyStoreRegistry, 255);
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (RegistryInterop.WriteStringValue(RegHive.HKEY_LOCAL_MACHINE, baseKeyPath,
                           RegSAM.WOW64_64Key, "", data) == false)
                        {
                            LogEvent(StringTable.GetErrorMessage(18883), baseKeyPath, overrideKeyStoreRegistry, 260);
                        }
                        else
                            machineLevelResult = true;
                    }
                    catch (Exception ex)
                    {
                        LogEvent(string.Format(StringTable.GetErrorMessage(18824), ex.Message),
                            baseKeyPath, overrideKeyStoreRegistry, 261);
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = string.Concat(errorMessage,
                    string.Format(StringTable.GetErrorMessage(18802), ex.Message));
                LogEvent(errorMessage, baseKeyPath, overrideKeyStoreRegistry, 265);
                // Cleared after logging. As at user level, an exception anywhere in this try
                // discards an earlier machine-level success.
                machineLevelResult = false;
            }
        }

        // True when either level succeeded, so callers that need both levels must check the out
        // flags. For example, with both flags set, a user write that succeeds and a machine write
        // that throws return true with machineLevelResult false.
        return userLevelResult || machineLevelResult;
    }

    /// <summary>
    /// Builds the path from its own string-table entries, then at each selected level hands data to
    /// the managed SetValue helper and to an interop write in the 32-bit view. The return values of
    /// those calls are ignored, so only an exception marks a level as failed, and the method
    /// returns true unless something throws.
    /// </summary>
    public static bool TryDeleteLicenseKey(string name, string data, EStoreKeysOptions a,
        string? overrideKeyStoreRegistry,
        out bool userLevelResult, out bool machineLevelResult, out string errorMessage)
    {
        bool retVal = true;
        // Both flags start true, so a level not selected in a is reported as succeeded.
        userLevelResult = true;
        machineLevelResult = true;
        errorMessage = string.Empty;

        string baseKeyPath = string.Empty;
        if (string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
            baseKeyPath = string.Concat(StringTable.GetErrorMessage(17344), name);
        else
            baseKeyPath = string.Concat(overrideKeyStoreRegistry, name);

        baseKeyPath = string.Concat(baseKeyPath, StringTable.GetErrorMessage(17245));

        if ((a & EStoreKeysOptions.EStoreKeysPerUser) == EStoreKeysOptions.EStoreKeysPerUser)
        {
            try
            {
                IsRegistryKey.SetValue(Registry.CurrentUser, baseKeyPath, "", data);
                RegistryInterop.WriteStringValue(RegHive.HKEY_CURRENT_USER, baseKeyPath,
                   RegSAM.WOW64_32Key, "", data);
            }
            catch (Exception)
            {
                userLevelResult = false;
                retVal = false;
                errorMessage = string.Concat(errorMessage,
                    string.Format(StringTable.GetErrorMessage(17155)));
            }
        }

        if ((a & EStoreKeysOptions.EStoreKeysPerMachine) == EStoreKeysOptions.EStoreKeysPerMachine)
        {
            try
            {
                IsRegistryKey.SetValue(Registry.LocalMachine, baseKeyPath, "", data);
                RegistryInterop.WriteStringValue(RegHive.HKEY_LOCAL_MACHINE, baseKeyPath,
                   RegSAM.WOW64_32Key, "", data);
            }
            catch (Exception ex)
            {
                // Unlike the per-user catch, this one formats the exception message into the
                // accumulated errorMessage.
                errorMessage = string.Concat(errorMessage,
                    string.Format(StringTable.GetErrorMessage(17188), ex.Message));
                retVal = false;
                machineLevelResult = false;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Decides from the reported OS major version alone, without looking at the process token.
    /// Major 8 or higher gives false, lower gives true; e.g. a reported 6.1 returns true and 10.0
    /// returns false.
    /// </summary>
    private static bool IsElevated()
    {
        bool bOk = false;
        if (Environment.OSVersion.Version.Major >= 8)
        {
            bOk = false;
        }
        else
        {
            bOk = true;
        }
        return bOk;
    }

    /// <summary>
    /// Exact inverse of IsElevated: true when the reported OS major version is 8 or more.
    /// </summary>
    private static bool RequiresElevation()
    {
        bool bOK = false;
        if (Environment.OSVersion.Version.Major >= 8)
        {
            bOK = true;
        }
        else
        {
            bOK = false;
        }
        return bOK;
    }

    /// <summary>
    /// Every diagnostic in this class goes through here. msg and the path are merged by a
    /// string-table format string and passed to QlmLicense.LogEvent with the constant 4 and the
    /// caller's event id. The id tells the branches apart, e.g. 230 for a failed managed per-user
    /// write and 250 for the machine-level one.
    /// </summary>
    private static void LogEvent(string msg, string overrideKeyMsg, string overrideKeyStoreRegistry, int eventID)
    {
        QlmLicense.LogEvent(4, eventID, StringTable.GetErrorMessage(6443),
            string.Format(StringTable.GetErrorMessage(6388), msg, overrideKeyMsg));
    }

    /// <summary>
    /// User-first lookup: delegates to FindLicenseKey with favorMachineLevelLicenseKey false and
    /// returns its result unchanged.
    /// </summary>
    public static string ReadLicenseKeyValue(string name, string overrideKeyStoreRegistry)
    {
        string keyValue = FindLicenseKey(name, false, overrideKeyStoreRegistry);
        return keyValue;
    }

    /// <summary>
    /// Searches the preferred hive, then the other hive, trying several registry views in each. A
    /// 64-bit process on 64-bit Windows is covered by a final pass over the 64-bit views. The first
    /// non-blank value wins, and each step is logged with its own event id.
    /// </summary>
    public static string FindLicenseKey(string name, bool favorMachineLevelLicenseKey, string overrideKeyStoreRegistry)
    {
        string keyValue = string.Empty;

        try
        {
            string baseKeyPath = string.Empty;
            if (string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
                baseKeyPath = string.Concat(StringTable.GetErrorMessage(16754), name);
            else
                baseKeyPath = string.Concat(overrideKeyStoreRegistry, name);

            baseKeyPath = string.Concat(baseKeyPath, StringTable.GetErrorMessage(16608));
            // Machine-first order: managed HKEY_LOCAL_MACHINE read, then another view of the same
            // hive, then managed HKEY_CURRENT_USER, then another view of that hive.
            if (favorMachineLevelLicenseKey)
            {
                keyValue = IsRegistryKey.GetStringValue(Registry.LocalMachine, baseKeyPath, "");
                if (string.IsNullOrWhiteSpace(keyValue))
                {
                    LogEvent(StringTable.GetErrorMessage(16534), baseKeyPath, overrideKeyStoreRegistry, 5);
                    if (Environment.Is64BitOperatingSystem)
                    {
                        LogEvent(StringTable.GetErrorMessage(16551), baseKeyPath, overrideKeyStoreRegistry, 10);
                        // On 64-bit Windows the 32-bit view is tried next. ResolveUserLicenseKey
                        // passes read64 false, and the true argument keeps the read in
                        // HKEY_LOCAL_MACHINE.
                        keyValue = ResolveUserLicenseKey(name, true, overrideKeyStoreRegistry);
                    }
                    else
                    {
                        LogEvent(StringTable.GetErrorMessage(16414), baseKeyPath, overrideKeyStoreRegistry, 130);
                        // On 32-bit Windows ResolveMachineLicenseKey passes read64 true, asking
                        // for the 64-bit view of HKEY_LOCAL_MACHINE.
                        keyValue = ResolveMachineLicenseKey(name, true, overrideKeyStoreRegistry);
                    }

                    // Reached only when both machine-level attempts came back null, empty or
                    // whitespace; the same two-step search then runs against the current-user hive
                    // with false as the level argument.
                    if (string.IsNullOrWhiteSpace(keyValue))
                    {
                        keyValue = IsRegistryKey.GetStringValue(Registry.CurrentUser, baseKeyPath, "");
                        if (string.IsNullOrWhiteSpace(keyValue))
                        {
                            LogEvent(StringTable.GetErrorMessage(18367), baseKeyPath, overrideKeyStoreRegistry, 15);
                            if (Environment.Is64BitOperatingSystem)
                            {
                                LogEvent(StringTable.GetErrorMessage(16551), baseKeyPath, overrideKeyStoreRegistry, 20);
                                keyValue = ResolveUserLicenseKey(name, false, overrideKeyStoreRegistry);
                            }
                            else
                            {
                                LogEvent(StringTable.GetErrorMessage(16414), baseKeyPath, overrideKeyStoreRegistry, 130);
                                keyValue = ResolveMachineLicenseKey(name, false, overrideKeyStoreRegistry);
                            }
                        }
                        else
                            LogEvent(StringTable.GetErrorMessage(18206), baseKeyPath, overrideKeyStoreRegistry, 25);
                    }
                }
                else
                    LogEvent(StringTable.GetErrorMessage(18220), baseKeyPath, overrideKeyStoreRegistry, 30);
            }
            else
            {
                // User-first order is the mirror image: current user in the managed root and then
                // another view, followed by the local machine in the same two ways.
                keyValue = IsRegistryKey.GetStringValue(Registry.CurrentUser, baseKeyPath, "");
                if (string.IsNullOrWhiteSpace(keyValue))
                {
                    LogEvent(StringTable.GetErrorMessage(18367), baseKeyPath, overrideKeyStoreRegistry, 35);
                    if (Environment.Is64BitOperatingSystem)
                    {
                        LogEvent(StringTable.GetErrorMessage(16551), baseKeyPath, overrideKeyStoreRegistry, 40);
                        keyValue = ResolveUserLicenseKey(name, false, overrideKeyStoreRegistry);
                    }
                    else
                    {
                        LogEvent(StringTable.GetErrorMessage(16414), baseKeyPath, overrideKeyStoreRegistry, 135);
                        keyValue = ResolveMachineLicenseKey(name, false, overrideKeyStoreRegistry);
                    }

                    if (string.IsNullOrWhiteSpace(keyValue))
                    {
                        keyValue = IsRegistryKey.GetStringValue(Registry.LocalMachine, baseKeyPath, "");
                        if (string.IsNullOrWhiteSpace(keyValue))
                        {
                            LogEvent(StringTable.GetErrorMessage(16534), baseKeyPath, overrideKeyStoreRegistry, 45);
                            if (Environment.Is64BitOperatingSystem)
                            {
                                LogEvent(StringTable.GetErrorMessage(16551), baseKeyPath, overrideKeyStoreRegistry, 50);
                                keyValue = ResolveUserLicenseKey(name, true, overrideKeyStoreRegistry);
                            }
                            else
                            {
                                LogEvent(StringTable.GetErrorMessage(16414), baseKeyPath, overrideKeyStoreRegistry, 140);
                                keyValue = ResolveMachineLicenseKey(name, true, overrideKeyStoreRegistry);
                            }
                        }
                        else
                            LogEvent(StringTable.GetErrorMessage(17924), baseKeyPath, overrideKeyStoreRegistry, 185);
                    }
                }
                else
                    LogEvent(StringTable.GetErrorMessage(18206), baseKeyPath, overrideKeyStoreRegistry, 55);
            }
        }
        catch
        {
        }

        // Runs even after the try above swallowed an exception, so any failure there still gets
        // one more attempt. On 64-bit Windows ResolveLicenseKey reads the 64-bit views of both
        // hives in the same preference order. The path is logged as empty because baseKeyPath
        // exists only inside the try.
        if (string.IsNullOrWhiteSpace(keyValue) && Environment.Is64BitOperatingSystem)
        {
            LogEvent(StringTable.GetErrorMessage(16551), "", overrideKeyStoreRegistry, 66);
            keyValue = ResolveLicenseKey(name, favorMachineLevelLicenseKey, overrideKeyStoreRegistry);
        }
        return keyValue;
    }

    /// <summary>
    /// Reads only through GetStringValue64, preferred hive first, logging which hive supplied the
    /// value or that neither did. Every exception is swallowed and the method returns what had been
    /// read before it, starting from empty.
    /// </summary>
    public static string ResolveLicenseKey(string name, bool favorMachineLevelLicenseKey,
        string overrideKeyStoreRegistry)
    {
        string keyValue = string.Empty;

        try
        {
            string baseKeyPath = string.Empty;
            if (string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
                baseKeyPath = string.Concat(StringTable.GetErrorMessage(14990), name);
            else
                baseKeyPath = string.Concat(overrideKeyStoreRegistry, name);

            baseKeyPath = string.Concat(baseKeyPath, StringTable.GetErrorMessage(14890));
            if (favorMachineLevelLicenseKey)
            {
                // HKEY_LOCAL_MACHINE is read first; HKEY_CURRENT_USER is consulted only when this
                // comes back null, empty or whitespace.
                keyValue = RegistryInterop.GetStringValue64(RegHive.HKEY_LOCAL_MACHINE, baseKeyPath, "");
                if (string.IsNullOrWhiteSpace(keyValue))
                {
                    LogEvent(StringTable.GetErrorMessage(16152), baseKeyPath, overrideKeyStoreRegistry, 65);
                    keyValue = RegistryInterop.GetStringValue64(RegHive.HKEY_CURRENT_USER, baseKeyPath, "");
                    if (string.IsNullOrWhiteSpace(keyValue))
                        LogEvent(StringTable.GetErrorMessage(16161), baseKeyPath, overrideKeyStoreRegistry, 70);
                    else
                        LogEvent(StringTable.GetErrorMessage(15964), baseKeyPath, overrideKeyStoreRegistry, 75);
                }
                else
                    LogEvent(StringTable.GetErrorMessage(15856), baseKeyPath, overrideKeyStoreRegistry, 80);
            }
            else
            {
                // User-first mirror: HKEY_CURRENT_USER first, then HKEY_LOCAL_MACHINE when the
                // first value is blank.
                keyValue = RegistryInterop.GetStringValue64(RegHive.HKEY_CURRENT_USER, baseKeyPath, "");
                if (string.IsNullOrWhiteSpace(keyValue))
                {
                    LogEvent(StringTable.GetErrorMessage(14313), baseKeyPath, overrideKeyStoreRegistry, 85);
                    keyValue = RegistryInterop.GetStringValue64(RegHive.HKEY_LOCAL_MACHINE, baseKeyPath, "");
                    if (string.IsNullOrWhiteSpace(keyValue))
                        LogEvent(StringTable.GetErrorMessage(14159), baseKeyPath, overrideKeyStoreRegistry, 90);
                    else
                        LogEvent(StringTable.GetErrorMessage(15856), baseKeyPath, overrideKeyStoreRegistry, 95);
                }
                else
                    LogEvent(StringTable.GetErrorMessage(14086), baseKeyPath, overrideKeyStoreRegistry, 100);
            }
        }
        catch
        {
        }
        return keyValue;
    }

    /// <summary>
    /// machineLevelLicenseKey still chooses the hive; this wrapper only fixes read64 to true, so
    /// the 64-bit view is read.
    /// </summary>
    public static string ResolveMachineLicenseKey(string name, bool machineLevelLicenseKey, string overrideKeyStoreRegistry)
    {
        return ReadRegistryLicenseValue(name, machineLevelLicenseKey, overrideKeyStoreRegistry, true);
    }

    /// <summary>
    /// Fixes read64 to false, so the 32-bit view is read first. The hive is still chosen by
    /// machineLevelLicenseKey, which is why FindLicenseKey also calls this for machine-level reads.
    /// </summary>
    public static string ResolveUserLicenseKey(string name, bool machineLevelLicenseKey, string overrideKeyStoreRegistry)
    {
        return ReadRegistryLicenseValue(name, machineLevelLicenseKey, overrideKeyStoreRegistry, false);
    }

    /// <summary>
    /// Calls DeleteKey on the license key in each selected hive and registry view. Returns false
    /// when a checked call reports ERROR_ACCESS_DENIED or when a call throws; every such case is
    /// appended to errorMessage and logged.
    /// </summary>
    public static bool CheckLicenseKeyAccess(string name, string overrideKeyStoreRegistry,
        EStoreKeysOptions a, out string errorMessage)
    {
        // Starts true, so with no flag set in a, or with every call succeeding, the method reports
        // access.
        bool result = true;
        string baseKeyPath = string.Empty;
        string message = string.Empty;
        errorMessage = string.Empty;

        if (string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
            baseKeyPath = string.Concat(StringTable.GetErrorMessage(11154), name);
        else
            baseKeyPath = string.Concat(overrideKeyStoreRegistry, name);

        baseKeyPath = string.Concat(baseKeyPath, StringTable.GetErrorMessage(11189));

        if ((a & EStoreKeysOptions.EStoreKeysPerUser) == EStoreKeysOptions.EStoreKeysPerUser)
        {
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    long status = 0L;
                    try
                    {
                        // The status is compared only with ERROR_ACCESS_DENIED. Each view has its
                        // own try, so a failure in the 32-bit view still lets the 64-bit view run.
                        if ((status = RegistryInterop.DeleteKey(CurrentUserHive, baseKeyPath, RegSAM.WOW64_32Key)) == ERROR_ACCESS_DENIED)
                        {
                            message = string.Format(StringTable.GetErrorMessage(11179), (object)status);
                            errorMessage = string.Concat(errorMessage, message);
                            LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 205);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(11040), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 145);
                        result = false;
                    }

                    try
                    {
                        if ((status = RegistryInterop.DeleteKey(CurrentUserHive, baseKeyPath, RegSAM.WOW64_64Key)) == ERROR_ACCESS_DENIED)
                        {
                            message = string.Format(StringTable.GetErrorMessage(10924), (object)status);
                            errorMessage = string.Concat(errorMessage, message);
                            LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 210);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(10771), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 150);
                        result = false;
                    }
                }
                else
                {
                    try
                    {
                        // On 32-bit Windows the managed root handles the first deletion, and any
                        // exception counts as a failure; the interop call that follows still asks
                        // for the 64-bit view.
                        IsRegistryKey.DeleteKey(Registry.CurrentUser, baseKeyPath);
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(10561), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 155);
                        result = false;
                    }

                    try
                    {
                        long status = 0L;
                        if ((status = RegistryInterop.DeleteKey(CurrentUserHive, baseKeyPath, RegSAM.WOW64_64Key)) == ERROR_ACCESS_DENIED)
                        {
                            message = string.Format(StringTable.GetErrorMessage(9007), (object)status);
                            errorMessage = string.Concat(errorMessage, message);
                            LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 210);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(8935), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 190);
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch only logs and appends; it does not change result, whereas the
                // machine-level outer catch also sets it to false.
                message = string.Format(StringTable.GetErrorMessage(8775), ex.Message);
                errorMessage = string.Concat(errorMessage, message);
                LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 175);
            }
        }

        if ((a & EStoreKeysOptions.EStoreKeysPerMachine) == EStoreKeysOptions.EStoreKeysPerMachine)
        {
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    long status = 0L;
                    try
                    {
                        // Same pattern as the per-user block, using LocalMachineHive and event ids
                        // 215 and 220 for access-denied statuses.
                        if ((status = RegistryInterop.DeleteKey(LocalMachineHive, baseKeyPath, RegSAM.WOW64_32Key)) == ERROR_ACCESS_DENIED)
                        {
                            message = string.Format(StringTable.GetErrorMessage(8710), (object)status);
                            errorMessage = string.Concat(errorMessage, message);
                            LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 215);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(8699), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 160);
                        result = false;
                    }

                    try
                    {
                        if ((status = RegistryInterop.DeleteKey(LocalMachineHive, baseKeyPath, RegSAM.WOW64_64Key)) == ERROR_ACCESS_DENIED)
                        {
                            message = string.Format(StringTable.GetErrorMessage(10018), (object)status);
                            errorMessage = string.Concat(errorMessage, message);
                            LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 220);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(9918), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 165);
                        result = false;
                    }
                }
                else
                {
                    try
                    {
                        IsRegistryKey.DeleteKey(Registry.LocalMachine, baseKeyPath);
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(9789), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 170);
                        result = false;
                    }

                    try
                    {
                        // Unlike the per-user counterpart, the returned status is not checked
                        // here, so only an exception affects result.
                        RegistryInterop.DeleteKey(LocalMachineHive, baseKeyPath, RegSAM.WOW64_64Key);
                    }
                    catch (Exception ex)
                    {
                        message = string.Format(StringTable.GetErrorMessage(9918), ex.Message);
                        errorMessage = string.Concat(errorMessage, message);
                        LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 195);
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                message = string.Format(StringTable.GetErrorMessage(9699), ex.Message);
                errorMessage = string.Concat(errorMessage, message);
                LogEvent(message, baseKeyPath, overrideKeyStoreRegistry, 180);
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Single-hive read shared by both Resolve wrappers. machineLevelLicenseKey picks
    /// HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER, and read64 picks GetStringValue64 or
    /// GetStringValue32.
    /// </summary>
    public static string ReadRegistryLicenseValue(string name, bool machineLevelLicenseKey, string overrideKeyStoreRegistry, bool read64)
    {
        string keyValue = string.Empty;
        try
        {
            string baseKeyPath = string.Empty;
            if (string.IsNullOrWhiteSpace(overrideKeyStoreRegistry))
                baseKeyPath = string.Concat(StringTable.GetErrorMessage(13635), name);
            else
                baseKeyPath = string.Concat(overrideKeyStoreRegistry, name);

            baseKeyPath = string.Concat(baseKeyPath, StringTable.GetErrorMessage(13674));
            if (machineLevelLicenseKey)
            {
                if (read64 == true)
                {
                    keyValue = RegistryInterop.GetStringValue64(RegHive.HKEY_LOCAL_MACHINE, baseKeyPath, "");
                }
                else
                {
                    keyValue = RegistryInterop.GetStringValue32(RegHive.HKEY_LOCAL_MACHINE, baseKeyPath, "");
                }

                // The machine-level branch makes one attempt only; a blank value is logged and
                // returned as is.
                if (string.IsNullOrWhiteSpace(keyValue))
                    LogEvent(StringTable.GetErrorMessage(13664), baseKeyPath, overrideKeyStoreRegistry, 105);
                else
                    LogEvent(StringTable.GetErrorMessage(13609), baseKeyPath, overrideKeyStoreRegistry, 110);
            }
            else
            {
                if (read64 == true)
                {
                    keyValue = RegistryInterop.GetStringValue64(RegHive.HKEY_CURRENT_USER, baseKeyPath, "");
                }
                else
                {
                    keyValue = RegistryInterop.GetStringValue32(RegHive.HKEY_CURRENT_USER, baseKeyPath, "");
                }

                // Only the current-user branch retries, and always in the 32-bit view. When read64
                // was already false the same read is repeated; when it was true, a blank 64-bit
                // value leads to one 32-bit read of HKEY_CURRENT_USER.
                if (string.IsNullOrWhiteSpace(keyValue))
                    keyValue = RegistryInterop.GetStringValue32(RegHive.HKEY_CURRENT_USER, baseKeyPath, "");

                if (string.IsNullOrWhiteSpace(keyValue))
                    LogEvent(StringTable.GetErrorMessage(13567), baseKeyPath, overrideKeyStoreRegistry, 115);
                else
                    LogEvent(StringTable.GetErrorMessage(13444), baseKeyPath, overrideKeyStoreRegistry, 120);
            }
        }
        catch (Exception ex)
        {
            // Exceptions go to Trace rather than LogEvent, and the method returns whatever had
            // been read before the failure, starting from empty.
            System.Diagnostics.Trace.WriteLine(ex.Message);
        }
        return keyValue;
    }
}
