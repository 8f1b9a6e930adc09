/*
 * Checks a file's Authenticode trust by building WINTRUST_DATA for the path and calling
 * WinVerifyTrust in wintrust.dll with the generic verify action GUID. The native result code is
 * returned unchanged. The private constructor keeps the class from being instantiated.
 */
using System;
using System.Runtime.InteropServices;
using DorveTo;
using Security.WinTrust;



internal sealed class IsWinVerifyTrust
{
  private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

  [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true)]
  static extern WinVerifyTrustResult WinVerifyTrust([In] IntPtr hwnd, [In][MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, [In] WINTRUST_DATA p2);

  public static WinVerifyTrustResult VerifyFile(String fileName)
  {
    var WinTrustData = new WINTRUST_DATA(fileName);
    var actionGuid = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);

    return WinVerifyTrust(INVALID_HANDLE_VALUE, actionGuid, WinTrustData);
  }

  private IsWinVerifyTrust()
  {
  }

  static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
}
