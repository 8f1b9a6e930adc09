/*
 * Builds a SecureString secret on first request and keeps it, turns a SecureString into a managed
 * string through unmanaged memory that is zeroed afterwards, supplies three fixed SecureStrings
 * built one character at a time, and offers helpers that reinterpret memory as another element
 * type. The cache is a static field filled lazily without locking, so concurrent first calls may
 * each build a value; later calls return the stored instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal class SecretCredentialCache
{
    /// <summary>
    /// Null until the first GetCachedSecret call, which is the only place it is assigned.
    /// </summary>
    private static SecureString cachedSecret;

    internal static SecureString GetCachedSecret()
    {
        if (cachedSecret == null)
        {
            cachedSecret = SelfHolder562.jxb(StringTable.GetErrorMessage(29387), ComputerKeyFormatter.hzs(jt.icq(SelfHolder559.jwv()), jt.icq(SelfHolder560.jwx()), jt.icq(SelfHolder561.jwz())), ClockProvider.ics());
        }

        return cachedSecret;
    }

    internal static string SecureStringToString(SecureString value)
    {
        IntPtr unmanagedStr = IntPtr.Zero;
        try
        {
            // The secret is copied into unmanaged Unicode memory; the finally block zeroes and
            // frees that memory even when reading it back throws.
            unmanagedStr = Marshal.SecureStringToGlobalAllocUnicode(value);
            return Marshal.PtrToStringUni(unmanagedStr);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedStr);
        }

    }
}

internal class FirstSecureText
{
    internal static SecureString GetFirstSecret()
    {
        // Each call returns a new writable SecureString, so the caller owns it and may dispose it.
        SecureString secret = new SecureString();
        secret.AppendChar('C');
        secret.AppendChar('a');
        secret.AppendChar('n');
        secret.AppendChar('a');
        secret.AppendChar('d');
        secret.AppendChar('a');
        return secret;
    }
}

internal class SecondSecureText
{
    internal static SecureString GetSecondSecret()
    {
        SecureString secret = new SecureString();
        secret.AppendChar('E');
        secret.AppendChar('n');
        secret.AppendChar('g');
        secret.AppendChar('l');
        secret.AppendChar('i');
        secret.AppendChar('s');
        secret.AppendChar('h');
        return secret;
    }
}

internal class ThirdSecureText
{
    internal static SecureString GetThirdSecret()
    {
        SecureString secret = new SecureString();
        secret.AppendChar('E');
        secret.AppendChar('n');
        secret.AppendChar('c');
        secret.AppendChar('o');
        secret.AppendChar('d');
        secret.AppendChar('i');
        secret.AppendChar('n');
        secret.AppendChar('g');
        return secret;
    }
}

internal sealed class UnsafeMemoryHelper
{
    internal static ReadOnlySpan<T1> AsReadOnlySpan<T0, T1>(in T0 source, int length)
    {
        // Views the bytes of source as length elements of T1 without copying; length counts T1
        // elements, so for an int source viewed as bytes, 4 stays within it.
        return MemoryMarshal.CreateReadOnlySpan(ref Unsafe.As<T0, T1>(ref Unsafe.AsRef(in source)), length);
    }

    internal static ref T1 GetRefAt<T0, T1>(ref T0 source, int index)
    {
        // Returns a reference to the index-th T1 from the start of source, with no bounds check;
        // for example, index 2 with T1 short lands 4 bytes in.
        return ref Unsafe.Add(ref Unsafe.As<T0, T1>(ref source), index);
    }
}
