/*
 * Named status codes returned by a Windows trust verification call, stored as unsigned values so
 * the high-bit codes fit.
 */
using System;
using Security.WinTrust;
namespace Security.WinTrust
{
    internal enum WinVerifyTrustResult : uint
    {
        Success = (uint)0,
        ProviderUnknown = (uint)0x800B0001,
        ActionUnknown = (uint)0x800B0002,
        SubjectFormUnknown = (uint)0x800B0003,
        SubjectNotTrusted = (uint)0x800B0004
    }
}
