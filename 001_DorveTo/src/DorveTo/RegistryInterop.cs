/*
 * Reads, writes and deletes registry values through direct advapi32 calls, so a caller can choose
 * the 64-bit or 32-bit registry view explicitly. Each public operation ORs a RegSAM view flag into
 * a fixed access mask and opens or creates a key under a hive handle from RegHive. Any key handle
 * it opened is closed in a finally block. Reads go through QueryValue, which learns the data size
 * before fetching and converting the data, and ReadStringValue then turns that result into a
 * string or falls back to empty. Writes report success as a bool, and deletion returns the raw
 * Win32 status.
 */
using Microsoft.Win32;
using DorveTo;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace DorveTo
{
    public static class RegHive
    {
        /// <summary>
        /// Predefined hive handles passed straight to the native calls; only handles opened from
        /// them are closed by this code.
        /// </summary>
        public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
    }

    /// <summary>
    /// Registry view flags OR'd into the access mask: the 64-bit or the 32-bit view of a key.
    /// </summary>
    public enum RegSAM
    {
        WOW64_64Key = 0x0100,
        WOW64_32Key = 0x0200
    }
}

internal static class RegistryInterop
{
    [DllImport("Advapi32.dll", EntryPoint = "RegOpenKeyEx")]
    private static extern uint RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, int samDesired, out UIntPtr phkResult);

    [DllImport("advapi32.dll", EntryPoint = "RegDeleteKeyEx", SetLastError = true)]
    private static extern int RegDeleteKeyEx(UIntPtr hKey, string lpSubKey, int samDesired, uint Reserved);

    [DllImport("Advapi32.dll", EntryPoint = "RegCloseKey")]
    private static extern uint RegCloseKey(UIntPtr hKey);

    [DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern uint RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, ref RegistryValueKind lpType, IntPtr lpData, ref int lpcbData);

    [DllImport("advapi32.dll", EntryPoint = "RegSetValueEx", SetLastError = true)]
    private static extern int RegSetValueEx(UIntPtr hKey, [MarshalAs(UnmanagedType.LPStr)] string lpValueName, int Reserved, RegistryValueKind dwType, [MarshalAs(UnmanagedType.LPStr)] string lpData, int cbData);

    [DllImport("advapi32.dll", EntryPoint = "RegCreateKeyEx")]
    public static extern int RegCreateKeyEx(UIntPtr hKey, string lpSubKey, uint dwReserved, string lpClass, uint dwOptions, int samDesired, IntPtr lpSecurityAttributes, out UIntPtr phkResult, out KeyDisposition lpdwDisposition);

    [SupportedOSPlatform("windows")]
    public static string GetStringValue64(UIntPtr inHive, string inKeyName, string inPropertyName)
    {
        return RegistryInterop.ReadStringValue(inHive, inKeyName, RegSAM.WOW64_64Key, inPropertyName);
    }

    [SupportedOSPlatform("windows")]
    public static string GetStringValue32(UIntPtr inHive, string inKeyName, string inPropertyName)
    {
        return RegistryInterop.ReadStringValue(inHive, inKeyName, RegSAM.WOW64_32Key, inPropertyName);
    }

    [SupportedOSPlatform("windows")]
    public static string ReadStringValue(UIntPtr inHive, string inKeyName, RegSAM samDesired, string inPropertyName)
    {
        // Stays empty when the value is absent, has a kind QueryValue does not convert, or an
        // exception is thrown.
        string value = "";
        UIntPtr phkResult = UIntPtr.Zero;
        try
        {
            // Access 1 is query-value rights, so with the 64-bit view the mask becomes 0x101.
            RegOpenKeyEx(inHive, inKeyName, 0, 1 | ((int) samDesired), out phkResult);
            object data = QueryValue(phkResult, inPropertyName);
            if (data != null)
            {
                value = data.ToString();
            }
            return value;
        }
        catch (Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(exception.ToString());
            return value;
        }
        finally
        {
            // Closes only a handle that was actually opened, leaving the predefined hive handle
            // alone.
            if (UIntPtr.Zero != phkResult)
            {
                RegCloseKey(phkResult);
            }
        }
    }

    [SupportedOSPlatform("windows")]
    public static bool WriteStringValue(UIntPtr inHive, string inKeyName, RegSAM samDesired, string inPropertyName, string value)
    {
        bool written = false;
        UIntPtr phkResult = UIntPtr.Zero;
        try
        {
            KeyDisposition disposition;
            // 0x20006 is write access, meaning set-value and create-subkey rights, so with the
            // 32-bit view the mask becomes 0x20206. The key is created if it is missing, and a
            // nonzero status returns false before any value is set.
            if (0 != RegCreateKeyEx(inHive, inKeyName, 0, string.Empty, 0, 0x20006 | ((int) samDesired), IntPtr.Zero, out phkResult, out disposition))
            {
                return written;
            }
            int result = RegSetValueEx(phkResult, inPropertyName, 0, RegistryValueKind.String, value, value.Length + 1);
            // Success means RegSetValueEx returned 0; any other status leaves written false.
            written = result == 0;
        }
        finally
        {
            if (UIntPtr.Zero != phkResult)
            {
                RegCloseKey(phkResult);
            }
        }
        return written;
    }

    public static long DeleteKey(UIntPtr inHive, string inKeyName, RegSAM samDesired)
    {
        // 0xf003f is full key access combined with the view flag, and the raw Win32 status is
        // returned, with 0 meaning success.
        return RegDeleteKeyEx(inHive, inKeyName, 0xf003f | ((int) samDesired), 0);
    }

    [SupportedOSPlatform("windows")]
    private static object QueryValue(UIntPtr hKey, string valName)
    {
        RegistryValueKind valueKind = RegistryValueKind.Unknown;
        IntPtr buffer = IntPtr.Zero;
        int lpcbData = 0;
        try
        {
            lpcbData = 0;
            valueKind = RegistryValueKind.Unknown;
            // This first call passes no buffer and only learns the data size and type. A size of 0
            // means there is nothing to read, so null is returned.
            RegQueryValueEx(hKey, valName, 0, ref valueKind, IntPtr.Zero, ref lpcbData);
            if (lpcbData == 0)
            {
                return null;
            }
            buffer = Marshal.AllocHGlobal(lpcbData);
            if (RegQueryValueEx(hKey, valName, 0, ref valueKind, buffer, ref lpcbData) == 0)
            {
                // Only String, DWord and QWord are converted. Any other kind, or a nonzero status
                // from the second call, falls through to return null.
                switch (valueKind)
                {
                    case RegistryValueKind.String:
                        return Marshal.PtrToStringUni(buffer);

                    case RegistryValueKind.DWord:
                        return Marshal.ReadInt32(buffer);

                    case RegistryValueKind.QWord:
                        return Marshal.ReadInt64(buffer);
                }
            }
        }
        finally
        {
            // The unmanaged buffer is freed on every path, including the returns from inside the
            // switch.
            if (buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        return null;
    }

    /// <summary>
    /// Filled by RegCreateKeyEx to report whether the key was created or already existed;
    /// WriteStringValue discards it.
    /// </summary>
    [Flags]
    public enum KeyDisposition : uint
    {
        CreatedNew = 1,
        OpenedExisting = 2
    }
}
