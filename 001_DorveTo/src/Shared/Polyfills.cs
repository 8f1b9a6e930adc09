// net48 lacks two framework members that the sources use; these small polyfills stand for them.
using System;

namespace System.Runtime.Versioning
{
    /// <summary>Marks an API as supported on the named platform (informational on net48).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    internal sealed class SupportedOSPlatformAttribute : Attribute
    {
        public SupportedOSPlatformAttribute(string platformName)
        {
            PlatformName = platformName;
        }

        public string PlatformName { get; }
    }
}

/// <summary>OperatingSystem.IsWindows() of later frameworks.</summary>
internal static class OperatingSystem
{
    internal static bool IsWindows() => Environment.OSVersion.Platform == PlatformID.Win32NT;
}
