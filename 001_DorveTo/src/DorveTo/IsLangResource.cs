/*
 * Encrypts and decrypts byte arrays with AES under a key and IV supplied by the caller, and
 * converts between SecureString and plain strings. The byte overload of GetResource encrypts.
 * SetResource decrypts by calling SetResourceToMS and copying its stream into an array. The string
 * overload of GetResource turns the SecureString password into plain text before passing it to
 * QlmCrypto.EncryptString.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
namespace DorveTo;

public class IsLangResource
{
    /// <summary>
    /// Uses the default mode and padding of Aes.Create. Key must be 16, 24 or 32 bytes and IV 16
    /// bytes, or the setters throw.
    /// </summary>
    public static byte[] GetResource(byte[] clearData, byte[] Key, byte[] IV)
    {
        MemoryStream memoryStream = null;
        Aes aes = null;
        CryptoStream cryptoStream = null;
        byte[] array = null;
        memoryStream = new MemoryStream();
        aes = Aes.Create();
        aes.Key = Key;
        aes.IV = IV;
        cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write);
        cryptoStream.Write(clearData, 0, clearData.Length);
        // Closing the CryptoStream writes the final padded block, so calling ToArray before this
        // would lose the last block.
        cryptoStream.Close();
        array = memoryStream.ToArray();
        return array;
    }

    public static byte[] SetResource(byte[] cipherData, byte[] Key, byte[] IV)
    {
        byte[] array = null;
        MemoryStream memoryStream = SetResourceToMS(cipherData, Key, IV);
        array = memoryStream.ToArray();
        byte[] result = array;
        return result;
    }

    public static MemoryStream SetResourceToMS(byte[] cipherData, byte[] Key, byte[] IV)
    {
        MemoryStream memoryStream = null;
        Aes aes = null;
        CryptoStream cryptoStream = null;
        MemoryStream result = default(MemoryStream);
        memoryStream = new MemoryStream();
        aes = Aes.Create();
        aes.Key = Key;
        aes.IV = IV;
        // Padding is checked and removed on Close, which can throw when the key, IV or data do not
        // match.
        cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write);
        cryptoStream.Write(cipherData, 0, cipherData.Length);
        cryptoStream.Close();
        // Closing the CryptoStream also closes memoryStream, so callers can still call ToArray but
        // cannot read from or write to the stream.
        result = memoryStream;
        return result;
    }

    public static string GetResource(string clearText, SecureString Password, Encoding encoding)
    {
        string result = default(string);
        result = QlmCrypto.EncryptString(clearText, SecureStringToString(Password), encoding);
        return result;
    }

    public static string SecureStringToString(SecureString ss)
    {
        // A null input gives an empty string instead of throwing, and a failed copy also gives an
        // empty string.
        if (ss == null)
        {
            return string.Empty;
        }
        string text = string.Empty;
        IntPtr intPtr = IntPtr.Zero;
        try
        {
            intPtr = Marshal.SecureStringToGlobalAllocUnicode(ss);
            text = Marshal.PtrToStringUni(intPtr);
        }
        catch
        {
            text = "";
        }
        finally
        {
            // The unmanaged copy is zeroed and freed whenever it was allocated, even when the
            // conversion failed.
            if (intPtr != IntPtr.Zero)
            {
                Marshal.ZeroFreeGlobalAllocUnicode(intPtr);
            }
        }
        return text;
    }

    public static SecureString StringToSecureString(string s)
    {
        SecureString secureStr = new SecureString();
        // A null string throws here.
        char[] array = s.ToCharArray();
        for (int num = 0; num < array.Length; num++)
        {
            char c = array[num];
            secureStr.AppendChar(c);
        }
        return secureStr;
    }
}
