/*
 * Wraps the Windows DPAPI functions CryptProtectData and CryptUnprotectData from crypt32 to turn a
 * string into Base64 cipher text and back, with a second string used as entropy. Clear text is
 * encoded as UTF-8 and entropy as ASCII, then copied into unmanaged buffers that DataBlob structs
 * describe. The native call fills an output blob, which is copied into a managed array and then
 * released with LocalFree. ProtectData and UnProtectData must be given the same entropy string.
 * Null or empty input, bad Base64 and a failed native call all return null instead of throwing.
 */
using System;

namespace DorveTo
{
    public class DPAPI
    {
        #region DPAPI
        // ProtectData Flags
        public const int PromptOnProtect = 0x2; // Prompts the user whenever protection is applied to the data.
        // UnprotectData Flags
        public const int PromptOnUnprotect = 0x01; // Prompts the user whenever the protected data is unprotected.
        /// <summary>
        /// The two-argument ProtectData passes 5, which is UIForbidden | LocalMachine.
        /// UnProtectData passes 1 | 4 | 0x40, which is UIForbidden | LocalMachine |
        /// VerifyProtection.
        /// </summary>
        public const int UIForbidden = 0x01; // Do not display any user interface even if it is required for successful completion.
        public const int LocalMachine = 4; // use LocalMachine store instead of user store
        public const int PromptStrong = 8;
        public const int Audit = 16;
        public const int VerifyProtection = 64;
        public const int CredSync = 8;
        public const int NoRecovery = 32;
        #endregion

        // encrypt data using DPAPI (LocalMachine)
        public static string ProtectData(string p_clearText, string p_entropy)
        {
            // The current local time is stored as the description text inside the blob. Flags 5
            // make the call fail rather than show UI, and tie the data to the machine rather than
            // to the user.
            string strCipherText = DPAPI.ProtectData(p_clearText, p_entropy, DateTime.Now.ToString(), 5, DPAPI.CipherFormat.Base64);
            return strCipherText;
        }

        // encypt data using DPAPI (LocalMachine or CurrentUser)
        public static string ProtectData(string p_clearText, string p_entropy, string p_description, int p_flags, DPAPI.CipherFormat p_format)
        {
            string strCipherText = string.Empty;
            // p_flags is passed unchanged to CryptProtectData, so callers choose machine or user
            // scope with the LocalMachine bit, for example 5 rather than 1.
            strCipherText = Dpapi_ProtectData(p_clearText, p_entropy, p_description, p_flags, p_format);
            return strCipherText;
        }

        #region DPAPI_ Direct calls to the crypt32 library
        // DPAPI -> Encrypt data
        // pszDataDescr: Description string stored with the encrypted data.
        // dwFlags: Bit field that can be zero or CRYPTPROTECT_LOCAL_MACHINE
        private static string Dpapi_ProtectData(string p_clearText, string p_entropy, string p_description, int p_flags, DPAPI.CipherFormat f)
        {
            string strCipherText = null;
            byte[] cipherText = null;
            DPAPI.NativeMethods.DataBlob plainTextBlob = new DPAPI.NativeMethods.DataBlob();
            DPAPI.NativeMethods.DataBlob cipherBlob = new DPAPI.NativeMethods.DataBlob();
            DPAPI.NativeMethods.DataBlob entropyBlob = new DPAPI.NativeMethods.DataBlob();
            DPAPI.NativeMethods.PromptStruct prompt = new DPAPI.NativeMethods.PromptStruct();
            try
            {
                byte[] clearText = null;
                // Null or empty clear text returns null before any unmanaged memory is allocated.
                if (p_clearText != null && p_clearText.Length > 0)
                {
                    // Text is encoded as UTF-8, which keeps ASCII text byte for byte. UnProtectData
                    // decodes with UTF-8 as well, and the two encodings must stay the same.
                    clearText = System.Text.Encoding.UTF8.GetBytes(p_clearText);
                }
                else
                {
                    return strCipherText;
                }
                byte[] entropy = null;
                // Entropy is ASCII-encoded, so a non-ASCII character such as 'é' becomes '?'.
                // UnProtectData must encode it the same way to produce identical bytes.
                if (p_entropy != null && p_entropy.Length > 0)
                {
                    entropy = System.Text.ASCIIEncoding.ASCII.GetBytes(p_entropy);
                }
                else
                {
                    return strCipherText;
                }

                // Each managed array is copied into its own AllocHGlobal buffer because DataBlob
                // holds only a byte count and a raw pointer; for example, "abc" gives DataSize 3.
                plainTextBlob.DataSize = clearText.Length;
                plainTextBlob.DataPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(plainTextBlob.DataSize);
                entropyBlob.DataSize = entropy.Length;
                entropyBlob.DataPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(entropyBlob.DataSize);
                System.Runtime.InteropServices.Marshal.Copy(clearText, 0, plainTextBlob.DataPointer, plainTextBlob.DataSize);
                System.Runtime.InteropServices.Marshal.Copy(entropy, 0, entropyBlob.DataPointer, entropyBlob.DataSize);
                // StructSize is taken from the marshalled size of PromptStruct. Flags 0, no parent
                // window and no text mean no prompt is requested.
                prompt.StructSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(DPAPI.NativeMethods.PromptStruct));
                prompt.PromptFlags = 0;
                prompt.ParentWindow = DPAPI.NativeMethods.NullHandle;
                prompt.PromptText = null;
            }
            catch
            {
                // An exception while the buffers are being built, such as a failed allocation,
                // returns null without calling crypt32.
                return strCipherText;
            }
            try
            {
                // CryptProtectData allocates cipherBlob's memory itself. On success its bytes are
                // copied out before the finally block frees that memory.
                bool success = DPAPI.NativeMethods.CryptProtectData(ref plainTextBlob, p_description, ref entropyBlob, DPAPI.NativeMethods.NullHandle, ref prompt, p_flags, ref cipherBlob);
                if (success)
                {
                    cipherText = new byte[cipherBlob.DataSize];
                    System.Runtime.InteropServices.Marshal.Copy(cipherBlob.DataPointer, cipherText, 0, cipherBlob.DataSize);
                }
            }
            finally
            {
                // The native output buffer is released here with LocalFree as crypt32 requires.
                // The buffers from AllocHGlobal for the plain text and the entropy are released
                // with FreeHGlobal.
                DPAPI.NativeMethods.LocalFree(cipherBlob.DataPointer);
                if (plainTextBlob.DataPointer != IntPtr.Zero) System.Runtime.InteropServices.Marshal.FreeHGlobal(plainTextBlob.DataPointer);
                if (entropyBlob.DataPointer != IntPtr.Zero) System.Runtime.InteropServices.Marshal.FreeHGlobal(entropyBlob.DataPointer);
            }
            // cipherText stays null when CryptProtectData returned false, so the method then
            // returns null.
            if (cipherText != null)
            {
                // Base64 lets the binary blob be stored as text; UnProtectData reverses it with
                // Convert.FromBase64String.
                strCipherText = Convert.ToBase64String(cipherText);
            }
            return strCipherText;
        }
        /// <summary>
        /// Reverses Dpapi_ProtectData: the Base64 text is decoded and passed with the ASCII entropy
        /// bytes to CryptUnprotectData, and the output bytes are read as UTF-8. A wrong entropy
        /// string or a damaged blob makes the native call return false, and the method then returns
        /// null.
        /// </summary>
        public static string UnProtectData(string p_cipherText, string p_entropy)
        {
            string strClearText = null;
            byte[] clearTextB = null;
            DPAPI.NativeMethods.DataBlob plainTextBlob = new DPAPI.NativeMethods.DataBlob();
            DPAPI.NativeMethods.DataBlob cipherBlob = new DPAPI.NativeMethods.DataBlob();
            DPAPI.NativeMethods.DataBlob entropyBlob = new DPAPI.NativeMethods.DataBlob();
            DPAPI.NativeMethods.PromptStruct prompt = new DPAPI.NativeMethods.PromptStruct();
            try
            {
                byte[] cipherText = null;
                if (p_cipherText != null && p_cipherText.Length > 0)
                {
                    // Text that is not valid Base64 throws FormatException here, and the catch
                    // below turns it into a null result.
                    cipherText = Convert.FromBase64String(p_cipherText);
                }
                else
                {
                    return strClearText;
                }
                byte[] entropy = null;
                if (p_entropy != null && p_entropy.Length > 0)
                {
                    entropy = System.Text.ASCIIEncoding.ASCII.GetBytes(p_entropy);
                }
                else
                {
                    return strClearText;
                }
                cipherBlob.DataSize = cipherText.Length;
                cipherBlob.DataPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(cipherBlob.DataSize);
                entropyBlob.DataSize = entropy.Length;
                entropyBlob.DataPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(entropyBlob.DataSize);
                System.Runtime.InteropServices.Marshal.Copy(cipherText, 0, cipherBlob.DataPointer, cipherBlob.DataSize);
                System.Runtime.InteropServices.Marshal.Copy(entropy, 0, entropyBlob.DataPointer, entropyBlob.DataSize);
                prompt.StructSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(DPAPI.NativeMethods.PromptStruct));
                prompt.PromptFlags = 0;
                prompt.ParentWindow = DPAPI.NativeMethods.NullHandle;
                prompt.PromptText = null;
            }
            catch { return strClearText; }
            try
            {
                // The flags are UIForbidden, LocalMachine and VerifyProtection from the constants
                // above. Passing null for the description means the stored description is not
                // returned.
                bool success = DPAPI.NativeMethods.CryptUnprotectData(ref cipherBlob, null, ref entropyBlob, DPAPI.NativeMethods.NullHandle, ref prompt, 1 | 4 | 0x40, ref plainTextBlob);
                if (success)
                {
                    clearTextB = new byte[plainTextBlob.DataSize];
                    System.Runtime.InteropServices.Marshal.Copy(plainTextBlob.DataPointer, clearTextB, 0, plainTextBlob.DataSize);
                }
            }
            finally
            {
                // LocalFree is called even when CryptUnprotectData fails and the pointer is still
                // zero. The input buffers from AllocHGlobal are released here with FreeHGlobal.
                DPAPI.NativeMethods.LocalFree(plainTextBlob.DataPointer);
                if (cipherBlob.DataPointer != IntPtr.Zero) System.Runtime.InteropServices.Marshal.FreeHGlobal(cipherBlob.DataPointer);
                if (entropyBlob.DataPointer != IntPtr.Zero) System.Runtime.InteropServices.Marshal.FreeHGlobal(entropyBlob.DataPointer);
            }
            // UTF-8 decoding mirrors the encoding in Dpapi_ProtectData, so non-ASCII clear text
            // comes back unchanged.
            if (clearTextB != null) strClearText = System.Text.Encoding.UTF8.GetString(clearTextB);
            return strClearText;
        }
        public enum CipherFormat
        {
            Base64 = 0,
            Binary = 1
        }
        /// <summary>
        /// Holds the P/Invoke declarations and the structs, laid out sequentially to match
        /// crypt32's DATA_BLOB and CRYPTPROTECT_PROMPTSTRUCT.
        /// </summary>
        internal class NativeMethods
        {
            /// <summary>
            /// Used for both the reserved pointer and the parent window. It is a writable static,
            /// so assigning it anywhere changes both calls.
            /// </summary>
            public static IntPtr NullHandle = IntPtr.Zero;

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public struct DataBlob
            {
                /// <summary>
                /// The field order must stay size then pointer to match DATA_BLOB; the size is a
                /// count of bytes.
                /// </summary>
                public int DataSize;
                public IntPtr DataPointer;
            }

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public struct PromptStruct
            {
                public int StructSize;
                public int PromptFlags;
                public IntPtr ParentWindow;
                /// <summary>
                /// Marshalled as a Unicode string pointer because of the CharSet on the layout
                /// attribute; null means no prompt text.
                /// </summary>
                public String PromptText;
            }

            /// <summary>
            /// SetLastError lets Marshal.GetLastWin32Error read the failure code after a false
            /// return.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("crypt32", EntryPoint = "CryptUnprotectData", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
            public static extern bool CryptUnprotectData(
                ref DataBlob pDataIn,
                System.Text.StringBuilder ppszDataDescr,
                ref DataBlob pOptionalEntropy,
                IntPtr pvReserved,
                ref PromptStruct pPromptStruct,
                int dwFlags,
                ref DataBlob pDataOut);

            [System.Runtime.InteropServices.DllImport("crypt32", EntryPoint = "CryptProtectData", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
            public static extern bool CryptProtectData(
                ref DataBlob pPlainText,
                String szDataDescr,
                ref DataBlob pOptionalEntropy,
                IntPtr pvReserved,
                ref PromptStruct pPromptStruct,
                int dwFlags,
                ref DataBlob pCipherText);

            /// <summary>
            /// Frees the output buffers that crypt32 allocates; callers ignore the returned handle.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "LocalFree")]
            public static extern IntPtr LocalFree(IntPtr hMem);
        }
        #endregion
    }
}
