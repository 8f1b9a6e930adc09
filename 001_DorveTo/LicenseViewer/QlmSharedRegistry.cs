// Values that the licensing programs of a computer share in the registry
// (HKEY_LOCAL_MACHINE\Software\DorveTo; under Mono, the registry that the runtime keeps).
using DorveTo;
using Microsoft.Win32;

namespace MelreRen
{
    internal static class QlmSharedRegistry
    {
        /// <summary>
        /// Where the floating store of the type is (the seat file for DbXml, else a connection
        /// string): the value named after the type; empty when none is set.
        /// </summary>
        internal static string GetFloatingDbConnectionStringFileForDbType(FloatingDbType dbType)
        {
            return IsRegistryKey.GetStringValue(Registry.LocalMachine, @"Software\DorveTo", dbType.ToString());
        }
    }
}
