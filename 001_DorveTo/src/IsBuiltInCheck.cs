/*
 * Builds the Unicode, sequential-layout structures that WinVerifyTrust reads for a file check.
 * WINTRUST_DATA's constructor fills in fixed settings: no UI, no revocation checks, and the file
 * union choice. It then allocates unmanaged memory and copies a WINTRUST_FILE_INFO for the path
 * into that memory. Each enum holds only the single value these constructors assign.
 */
using System;
using System.Runtime.InteropServices;
using DorveTo;
using Microsoft.Win32.SafeHandles;

[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
class WINTRUST_FILE_INFO
{
  /// <summary>
  /// Field order and types follow the native layout, so fields must not be reordered, added or
  /// removed.
  /// </summary>
  private uint cbStruct;
  private IntPtr pszFilePath;
  private IntPtr hFile;
  private IntPtr pgKnownSubject;

  public WINTRUST_FILE_INFO(String _filePath)
  {
    // The native side reads cbStruct as the structure size, so it holds the marshaled size of this
    // class.
    cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
    hFile = new IntPtr(0);
    pgKnownSubject = new IntPtr(0);
    // The path is copied into COM task memory as a native string, and pszFilePath points there.
    pszFilePath = Marshal.StringToCoTaskMemAuto(_filePath);
  }
}

[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
class WINTRUST_DATA
{
  private uint cbStruct;
  private IntPtr pPolicyCallbackData;
  private IntPtr pSIPClientData;
  private WinTDUIChoice dwUIChoice;
  private WinTrustFlags fdwRevocationChecks;
  private WinTDUnionChoice dwUnionChoice;
  /// <summary>
  /// Points to the unmanaged WINTRUST_FILE_INFO copy set up in the constructor, matching the file
  /// union choice.
  /// </summary>
  private IntPtr pFile;
  private WinTDStateAction dwStateAction;
  private IntPtr hWVTStateData;
  private string pwszURLReference;
  private WinTDProvFlags dwProvFlags;
  private WinTdUIContxt dwUIContext;

  public WINTRUST_DATA(String _fileName)
  {
    cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
    pPolicyCallbackData = IntPtr.Zero;
    pSIPClientData = IntPtr.Zero;

    dwUIChoice = WinTDUIChoice.WTD_UI_NONE;
    fdwRevocationChecks = WinTrustFlags.WTD_REVOKE_NONE;
    dwUnionChoice = WinTDUnionChoice.WTD_CHOICE_FILE;
    dwProvFlags = WinTDProvFlags.WTD_SAFER_FLAG;
    dwStateAction = WinTDStateAction.WTD_STATEACTION_IGNORE;
    hWVTStateData = IntPtr.Zero;
    pwszURLReference = null;
    dwUIContext = WinTdUIContxt.WTD_UICONTEXT_EXECUTE;

    // The block must exist before StructureToPtr writes into it. False is passed because the new
    // block holds no earlier structure to clean up.
    pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));

    var wfi = new WINTRUST_FILE_INFO(_fileName);
    Marshal.StructureToPtr(wfi, pFile, false);
  }
}

// Values of the WinVerifyTrust API (wintrust.h) that WINTRUST_DATA sets.
enum WinTDUIChoice : uint
{
  WTD_UI_NONE = 2,
}

enum WinTrustFlags : uint
{
  WTD_REVOKE_NONE = 0,
}

enum WinTDUnionChoice : uint
{
  WTD_CHOICE_FILE = 1,
}

enum WinTDStateAction : uint
{
  WTD_STATEACTION_IGNORE = 0,
}

enum WinTDProvFlags : uint
{
  WTD_SAFER_FLAG = 0x100,
}

enum WinTdUIContxt : uint
{
  WTD_UICONTEXT_EXECUTE = 0,
}
