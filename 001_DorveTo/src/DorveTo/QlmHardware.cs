/*
 * Collects hardware and environment identifiers on Windows, mostly through WMI queries and also
 * through the registry, Active Directory, the process token and environment variables, and turns
 * them into a machine identifier chosen by license-binding bit flags. Most lookups first check
 * QlmProductInfo.IsWindows, run one query, read properties through GetStringData, and turn any
 * failure into an empty result or an error message instead of throwing. IsValidIdentifier1 and
 * IsValidIdentifier2 reject placeholder values using prefix, substring and exact-match lists that
 * the constructor fills, plus an optional exception list set through
 * UniqueSystemIdentifierExceptions. GetUniqueSystemIdentifier1 and GetUniqueSystemIdentifierEx3
 * try sources in a fixed priority order and return the first accepted one, while
 * GetUniqueCombinedSystemIdentifier joins every selected source that passes. Helpers for subnet
 * membership and an HTTP geolocation lookup sit alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Principal;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.Win32;

namespace DorveTo
{
    [Serializable]
    [ProgId("Bratelor.QlmHardware")]
    [Guid("81E3115F-9F8C-47C8-9AB6-2DA6F317CF01")]
    [ComVisible(true)]
    public partial class QlmHardware : IQlmHardware
    {
        /// <summary>
        /// WQL namespace, query text and property names shared by the WMI lookups below; the
        /// property names go to GetStringData, which turns a missing or non-string property into an
        /// empty string rather than an exception.
        /// </summary>
        private const string WQL_ROOT_CIMV2 = @"root\CIMV2";
        private const string WQL_SELECT_COMPUTER_SYSTEM = "SELECT * FROM Win32_ComputerSystem";
        private const string WQL_SELECT_OPERATING_SYSTEM = "SELECT * FROM Win32_OperatingSystem";
        private const string WQL_MANUFACTURER = "Manufacturer";
        private const string WQL_MICROSOFT = "microsoft";
        private const string WQL_VMWARE = "vmware";
        private const string WQL_MODEL = "Model";
        private const string WQL_VIRTUALBOX = "virtualbox";
        private const string WQL_SELECT_PROCESSOR = "Select * FROM WIN32_Processor";
        private const string WQL_PROCESSOR_ID = "ProcessorId";
        private const string WQL_LOGICAL_DISK = "Win32_LogicalDisk";
        private const string WQL_COMPUTER_SYSTEM_PRODUCT = "ComputerSystemProduct ";
        private const string WQL_NAME = "Name";
        private const string WQL_VOLUME_SERIAL_NUMBER = "VolumeSerialNumber";
        private const string WQL_MAC_ADDRESS = "MACAddress";

        private const string WQL_SELECT_BIOS = "Select * FROM Win32_BIOS";
        private const string WQL_SERIAL_NUMBER = "SerialNumber";

        private const string WQL_SELECT_BASEBOARD = "Select * FROM Win32_Baseboard";

        /// <summary>
        /// The WHERE clause keeps only adapters that report a NetConnectionStatus.
        /// GetNetworkAdapters queues them in the order WMI returns them, and GetFirstMACAddress
        /// simply takes the first one with a MAC, so that order decides which adapter wins.
        /// </summary>
        private const string WQL_SELECT_NETWORK_ADAPTER = "select * from Win32_NetworkAdapter where NetConnectionStatus <> null";

        /// <summary>
        /// First-stage rejection lists read by IsValidIdentifier1. Their entries are compared
        /// against the identifier after it is lowercased and trimmed.
        /// </summary>
        List<string> invalidUniqueSystemIdentifiersStartsWith1;
        List<string> invalidUniqueSystemIdentifiersContains1;
        List<string> invalidUniqueSystemIdentifiersExactMatch1;

        /// <summary>
        /// Second-stage lists read only by IsValidIdentifier2, after the first stage has already
        /// passed. The prefix and substring checks run against the identifier as the caller passed
        /// it, while the exact-match check ignores case.
        /// </summary>
        List<string> invalidUniqueSystemIdentifiersStartsWith2;
        List<string> invalidUniqueSystemIdentifiersContains2;
        List<string> invalidUniqueSystemIdentifiersExactMatch2;

        /// <summary>
        /// Lowercased prefixes built by the UniqueSystemIdentifierExceptions setter. The field
        /// stays null until that setter receives a non-empty value, and
        /// IsValidUniqueSystemIdentifierException checks for null before it loops.
        /// </summary>
        List<string> exceptionsUniqueSystemIdentifiers;

        /// <summary>
        /// Raw comma-separated text from the last non-empty assignment to
        /// UniqueSystemIdentifierExceptions, returned unchanged by its getter.
        /// </summary>
        string exceptionsUniqueSystemIdentifiersCsv;

        /// <summary>
        /// Fills the rejection lists once per instance. AddInvalidUniqueSystemIdentifiers can later
        /// append to the first prefix list, so each QlmHardware object carries its own lists and
        /// changes made through one instance do not affect another.
        /// </summary>
        public QlmHardware()
        {
            invalidUniqueSystemIdentifiersStartsWith1 = new List<string>();
            invalidUniqueSystemIdentifiersStartsWith1.Add("base");
            invalidUniqueSystemIdentifiersStartsWith1.Add("none");
            invalidUniqueSystemIdentifiersStartsWith1.Add("not");
            invalidUniqueSystemIdentifiersStartsWith1.Add("invalid");
            invalidUniqueSystemIdentifiersStartsWith1.Add("to be filled");
            invalidUniqueSystemIdentifiersStartsWith1.Add("type2");
            invalidUniqueSystemIdentifiersStartsWith1.Add("default");
            invalidUniqueSystemIdentifiersStartsWith1.Add("tobefilled");

            invalidUniqueSystemIdentifiersContains1 = new List<string>();
            invalidUniqueSystemIdentifiersContains1.Add("12345678");
            invalidUniqueSystemIdentifiersContains1.Add("XXXXXXXX");
            invalidUniqueSystemIdentifiersContains1.Add("NULL");

            // Left empty here, so the exact-match loop in IsValidIdentifier1 rejects nothing
            // unless entries are added to this list.
            invalidUniqueSystemIdentifiersExactMatch1 = new List<string>();


            invalidUniqueSystemIdentifiersStartsWith2 = new List<string>();
            invalidUniqueSystemIdentifiersStartsWith2.Add("n/a");
            invalidUniqueSystemIdentifiersStartsWith2.Add("oemchassisserialnumber");
            invalidUniqueSystemIdentifiersStartsWith2.Add("00000000");
            invalidUniqueSystemIdentifiersStartsWith2.Add("xxxxxxxx");

            invalidUniqueSystemIdentifiersContains2 = new List<string>();
            invalidUniqueSystemIdentifiersContains2.Add("xxxxxxxx");
            invalidUniqueSystemIdentifiersContains2.Add("null");
            invalidUniqueSystemIdentifiersContains2.Add("defaultstring");

            invalidUniqueSystemIdentifiersExactMatch2 = new List<string>();
            invalidUniqueSystemIdentifiersExactMatch2.Add("oem");
            invalidUniqueSystemIdentifiersExactMatch2.Add("chassisserialnumber");
            invalidUniqueSystemIdentifiersExactMatch2.Add("serial#");
            invalidUniqueSystemIdentifiersExactMatch2.Add("0");
        }

        /// <summary>
        /// Reports true when any Win32_ComputerSystem instance matches one of four
        /// manufacturer/model rules. These are the same tests that RunningOnHyperV,
        /// RunningOnVMWare, RunningOnVirtualBox and RunningOnKVM make one at a time. The result is
        /// false off Windows, when the WMI query throws, or when nothing matches.
        /// </summary>
        public bool RunningOnVM()
        {
            var running = false;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    // The loop ends at the first instance that satisfies any rule; later instances
                    // are not read.
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(WQL_ROOT_CIMV2, WQL_SELECT_COMPUTER_SYSTEM);
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        // GetStringData never returns null, so ToLower can run here even when the
                        // property is missing. Both values are lowercased so the Contains tests
                        // below ignore case.
                        string maker = GetStringData(mo, WQL_MANUFACTURER).ToLower();
                        string model = GetStringData(mo, WQL_MODEL).ToLower();

                        // Example: maker "microsoft corporation" with model "virtual machine"
                        // matches. A Microsoft maker whose model lacks "virtual" falls through to
                        // the later rules.
                        if ((!string.IsNullOrEmpty(maker)) && maker.Contains(WQL_MICROSOFT) && model.Contains("virtual"))
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }

                        if ((!string.IsNullOrEmpty(maker)) && maker.Contains(WQL_VMWARE))
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }

                        // Unlike the VMware rule, this one looks at the model string, not the
                        // manufacturer.
                        if ((!string.IsNullOrEmpty(model)) && model.Contains(WQL_VIRTUALBOX))
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }

                        // Both strings must be non-empty, and KVM is recognised only as a "red
                        // hat" maker together with a model containing "kvm".
                        if (    !string.IsNullOrEmpty(maker) 
                            &&  !string.IsNullOrEmpty(model))
                        {
                            if(maker.Contains("red hat")
                                && model.Contains("kvm"))
                            {
                                running = true;
                                if (running)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return running;
        }

        /// <summary>
        /// Manufacturer-only test: any instance whose manufacturer contains "vmware" in any letter
        /// case returns true. WMI failures and non-Windows hosts give false.
        /// </summary>
        public bool RunningOnVMWare()
        {
            var running = false;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(WQL_ROOT_CIMV2, WQL_SELECT_COMPUTER_SYSTEM);
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        var manufacturer = GetStringData(mo, WQL_MANUFACTURER);
                        bool isVMWareVM = manufacturer.ToLower().Contains(WQL_VMWARE);
                        if (isVMWareVM)
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }
                    }
                }
                catch  {}
            }
            return running;
        }

        /// <summary>
        /// True when the manufacturer contains "microsoft" and the model contains "virtual", after
        /// both are lowercased. Errors and non-Windows hosts give false.
        /// </summary>
        public bool RunningOnHyperV()
        {
            var running = false;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(WQL_ROOT_CIMV2, WQL_SELECT_COMPUTER_SYSTEM);
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        string maker = GetStringData(mo, WQL_MANUFACTURER).ToLower();
                        string model = GetStringData(mo, WQL_MODEL).ToLower();

                        if ((!string.IsNullOrEmpty(maker)) && maker.Contains(WQL_MICROSOFT) && model.Contains("virtual"))
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
            return running;
        }


        /// <summary>
        /// Model-only test: true when the lowercased model contains "virtualbox". The manufacturer
        /// is not read.
        /// </summary>
        public bool RunningOnVirtualBox()
        {
            var running = false;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(WQL_ROOT_CIMV2, WQL_SELECT_COMPUTER_SYSTEM);
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        string model = GetStringData(mo, WQL_MODEL).ToLower();
                        bool isVirtualBoxVM = model.Contains(WQL_VIRTUALBOX);
                        if (isVirtualBoxVM)
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }
                    }
                }
                catch {}
            }
            return running;
        }

        /// <summary>
        /// True only when both strings are present and the maker mentions "red hat" while the model
        /// mentions "kvm". Other KVM-based hosts with different strings are not detected here.
        /// </summary>
        public bool RunningOnKVM()
        {
            var running = false;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(WQL_ROOT_CIMV2, WQL_SELECT_COMPUTER_SYSTEM);
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        string maker = GetStringData(mo, WQL_MANUFACTURER).ToLower();
                        string model = GetStringData(mo, WQL_MODEL).ToLower();

                        if (!string.IsNullOrEmpty(maker) 
                            && !string.IsNullOrEmpty(model)
                            && maker.Contains("red hat")
                            && model.Contains("kvm"))
                        {
                            running = true;
                            if (running)
                            {
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
            return running;
        }

        /// <summary>
        /// Wraps QlmProductInfo.IsOnRdpSession so that any exception from it becomes false instead
        /// of reaching the caller.
        /// </summary>
        public bool RunningOnTerminalServer()
        {
            bool result = false;
            try
            {
                result = QlmProductInfo.IsOnRdpSession();
            }
            catch
            {
            }
            return result;
        }

        public string GetLoggedInUser(out string errorMessage)
        {
            var user = string.Empty;
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                WindowsPrincipal wi = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                if (wi != null)
                {
                    user = wi.Identity.Name;
                }
                bool isEmpty = string.IsNullOrEmpty(user);
                if (isEmpty)
                {
                    errorMessage = QlmLicense.GetLastErrorMessage();
                }
                return user;
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Builds a per-session key only inside an RDP session; outside one it returns an empty
        /// string. The parts are the process session id, Environment.UserDomainName and, on
        /// Windows, the token user name.
        /// </summary>
        public string GetTerminalServerUniqueIdentifier()
        {
            string result = string.Empty;
            var isOnRdpSession = QlmProductInfo.IsOnRdpSession();
            if (isOnRdpSession)
            {
                var isWindows = QlmProductInfo.IsWindows();
                var sessionId = Process.GetCurrentProcess().SessionId;
                var domainName = Environment.UserDomainName;
                var loggedInUser = string.Empty;

                if (isWindows)
                {
                    WindowsPrincipal wi = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    loggedInUser = wi.Identity.Name;
                }

                result = $"{sessionId}_{domainName}_{loggedInUser}"; 
            }
            return result;
        }

        /// <summary>
        /// Returns the ProcessorId of the first WIN32_Processor instance that has one. It returns
        /// an empty string when none has an id, when the query throws, or when not on Windows.
        /// </summary>
        public string GetFirstCPUID_Obsolete()
        {
            if (QlmProductInfo.IsWindows())
            {
                var productId = string.Empty;
                try
                {
                    ObjectQuery cpuId = new ObjectQuery(WQL_SELECT_PROCESSOR);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(cpuId);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        productId = GetStringData(mo, WQL_PROCESSOR_ID);
                        bool isProcessIdBreak = !string.IsNullOrEmpty(productId);
                        if (isProcessIdBreak)
                        {
                            return productId;
                        }
                    }
                }
                catch
                {
                }
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Joins the ProcessorId of every processor that has one, in query order. Processors
        /// without an id are skipped instead of leaving an empty slot.
        /// </summary>
        public string GetCPUIDs_Obsolete()
        {
            if (QlmProductInfo.IsWindows())
            {
                var productIds = string.Empty;
                var productId = string.Empty;
                try
                {
                    ObjectQuery cpuId = new ObjectQuery(WQL_SELECT_PROCESSOR);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(cpuId);
                    ManagementObjectCollection collection = searcher.Get();  // .Get() runs the query and returns results.
                    foreach (ManagementObject mo in collection)
                    {
                        productId = GetStringData(mo, WQL_PROCESSOR_ID);
                        var hasProductId = !string.IsNullOrEmpty(productId);
                        if (hasProductId)
                        {
                            // A ";" goes before every id except the first. Two processors
                            // reporting A and B therefore produce "A;B", with no trailing
                            // separator.
                            var isProcessIdOk = !string.IsNullOrEmpty(productIds);
                            if (isProcessIdOk)
                            {
                                productIds += ";";
                            }

                            productIds += productId;
                        }
                    }
                }
                catch
                {
                }
                return productIds;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the trimmed VolumeSerialNumber of the first logical disk of the listed drive
        /// types that has both a Name and a serial number. The scan runs against the localhost
        /// CIMV2 scope.
        /// </summary>
        public string GetFirstVolumeSerialNumber()
        {
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ManagementScope sc = new ManagementScope(@"\\localhost\ROOT\CIMV2");

                    ObjectQuery logicalDiskState = new ObjectQuery("SELECT * FROM Win32_LogicalDisk Where DriveType = 0 or DriveType = 1 or DriveType = 3 Or DriveType = 5");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(sc, logicalDiskState);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        // This per-disk try means a disk whose properties cannot be read is
                        // skipped, and the scan goes on to the next disk.
                        try
                        {
                            var volumeName = GetStringData(mo, WQL_NAME);
                            var breakLoop = !string.IsNullOrEmpty(volumeName);
                            if (breakLoop)
                            {
                                var serialNumber = GetStringData(mo, WQL_VOLUME_SERIAL_NUMBER);
                                var hasSerialNumber = !string.IsNullOrEmpty(serialNumber);
                                if (hasSerialNumber)
                                {
                                    return serialNumber.Trim();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same first-match rule as GetFirstVolumeSerialNumber, but it enumerates every
        /// Win32_LogicalDisk instance with no drive-type filter, and it returns the serial without
        /// trimming.
        /// </summary>
        string XLogicalDiskState()
        {
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    const string win32logicalDisk = "Win32_LogicalDisk";
                    ManagementClass mgmtClass = new ManagementClass(win32logicalDisk);
                    ManagementObjectCollection collection = mgmtClass.GetInstances();
                    foreach (ManagementObject mo in collection)
                    {
                        var volumeName = GetStringData(mo, WQL_NAME);
                        var breakLoop = !string.IsNullOrEmpty(volumeName);
                        if (breakLoop)
                        {
                            var serialNumber = GetStringData(mo, WQL_VOLUME_SERIAL_NUMBER);
                            var hasSerialNumber = !string.IsNullOrEmpty(serialNumber);
                            if (hasSerialNumber)
                            {
                                return serialNumber;
                            }
                        }
                    }

                }
                catch
                {
                }

                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Looks up one logical disk by name and returns its VolumeSerialNumber. Any failure, or no
        /// matching disk, gives an empty string.
        /// </summary>
        public string GetVolumeSerialNumber(string volumeName)
        {
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    const string win32logicalDisk = "Win32_LogicalDisk";
                    ManagementClass mgmtClass = new ManagementClass(win32logicalDisk);
                    ManagementObjectCollection collection = mgmtClass.GetInstances();
                    foreach (ManagementObject mo in collection)
                    {
                        var name = GetStringData(mo, WQL_NAME);
                        // The comparison ignores case, so "c:" matches a disk named "C:". The
                        // first match returns its serial even when that serial is empty; later
                        // disks are not checked.
                        bool eq = string.Compare(name, volumeName, true) == 0;
                        if (eq)
                        {
                            var serialNumber = GetStringData(mo, WQL_VOLUME_SERIAL_NUMBER);
                            return serialNumber;
                        }
                    }
                }
                catch
                {
                }
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the UUID of Win32_ComputerSystemProduct through an explicitly connected localhost
        /// scope. GetUniqueSystemIdentifier1, GetUniqueSystemIdentifierEx3 and
        /// GetUniqueCombinedSystemIdentifier use this value as their virtual-machine source.
        /// </summary>
        public string GetSMBiosUUID()
        {
            var uuid = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    string computerName = "localhost";

                    var scrSearcher = new ManagementScope(
                        string.Format("\\\\{0}\\root\\CIMV2", computerName), null);
                    // Connect is called before the search so that a connection failure lands in
                    // the catch block, and the method then returns an empty string.
                    scrSearcher.Connect();
                    var query2 = new ObjectQuery("SELECT UUID FROM Win32_ComputerSystemProduct");
                    var searcher2 = new ManagementObjectSearcher(scrSearcher, query2);
                    foreach (ManagementObject share in searcher2.Get())
                    {
                        // Each instance overwrites uuid, so the last one wins. A null UUID throws
                        // from ToString, the catch handles it, and uuid keeps whatever it held
                        // before.
                        uuid = share.GetPropertyValue("UUID").ToString();
                    }
                }
                catch
                {
                }
                return uuid.Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same as GetFirstMACAddress(false): the address keeps its separators.
        /// </summary>
        public string GetFirstMACAddress()
        {
            var firstMacAddress = GetFirstMACAddress(false);
            return firstMacAddress;
        }

        /// <summary>
        /// Takes the MACAddress of the first queued adapter that reports one. When stripSeparator
        /// is true, every ":" and "-" is removed from it. Failures on one adapter are skipped, and
        /// the result is empty when no adapter has a MAC.
        /// </summary>
        public string GetFirstMACAddress(bool stripSeparator)
        {
            if (QlmProductInfo.IsWindows())
            {
                string mac = string.Empty;
                var separators = new[] { ":", "-" };
                try
                {
                    var queue = GetNetworkAdapters();

                    foreach (ManagementObject mo in queue)
                    {
                        try
                        {
                            string macAddress = GetStringData(mo, WQL_MAC_ADDRESS);
                            bool hasMac = !string.IsNullOrEmpty(macAddress);
                            if (hasMac)
                            {
                                if (stripSeparator)
                                {
                                    // With separators removed, the six hex pairs join into a
                                    // single 12-character string, so addresses written with ":"
                                    // and addresses written with "-" end up in the same form.
                                    macAddress = ReplaceAll(macAddress, separators);
                                }

                                mac = macAddress;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                return mac;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes each string in toRemove from input, one after another. Any exception returns
        /// input as it stood at that moment, with only the earlier replacements applied.
        /// </summary>
        private string ReplaceAll(string input, string[] toRemove)
        {
            try
            {
                for (int i = 0; i < toRemove.Length; i++)
                {
                    var c = toRemove[i];
                    input = input.Replace(c, "");
                }
            }
            catch
            {
            }
            return input;
        }

        public string GetMACAddresses()
        {
            if (QlmProductInfo.IsWindows())
            {
                var mac = GetMACAddresses(false);
                return mac;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Joins the MAC of every queued adapter that has one, separated by ";". Each address is
        /// stripped first when stripSeparator is true. Two adapters A and B give "A;B".
        /// </summary>
        public string GetMACAddresses(bool stripSeparator)
        {
            if (QlmProductInfo.IsWindows())
            {
                var mac = string.Empty;
                try
                {
                    var queue = GetNetworkAdapters();
                    var separators = new[] { ":", "-" };

                    foreach (ManagementObject mo in queue)
                    {
                        try
                        {
                            string macAddress = GetStringData(mo, WQL_MAC_ADDRESS);
                            bool hasMac = !string.IsNullOrEmpty(macAddress);
                            if (hasMac)
                            {
                                // The separator is added only once mac already holds an address,
                                // so the result never starts or ends with ";".
                                if (!string.IsNullOrEmpty(mac))
                                {
                                    mac += ";";
                                }
                                if (stripSeparator)
                                {
                                    macAddress = ReplaceAll(macAddress, separators);
                                }
                                mac += macAddress;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                return mac;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the trimmed SerialNumber of the first Win32_BIOS instance whose value is
        /// non-empty. Unlike GetBIOSSerialNumberEx, it keeps inner spaces and reports no error
        /// message.
        /// </summary>
        public string GetBiosUuid()
        {
            var uuid = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ObjectQuery biosSN = new ObjectQuery(WQL_SELECT_BIOS);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(biosSN);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        uuid = GetStringData(mo, WQL_SERIAL_NUMBER);
                        var breakLoop = !string.IsNullOrEmpty(uuid);
                        if (breakLoop)
                        {
                            break;
                        }
                    }
                }
                catch
                {
                }
                return uuid.Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same as GetMotherBoardSerialNumberEx, with the error message dropped.
        /// </summary>
        public string GetMotherBoardSerialNumber()
        {
            string errorMessage = string.Empty;
            string serialNumber = GetMotherBoardSerialNumberEx(out errorMessage);
            return serialNumber;
        }

        /// <summary>
        /// Reads SerialNumber from Win32_Baseboard. The first non-empty value is trimmed and has
        /// every space removed. errorMessage carries the exception text on failure, or a fixed text
        /// when not on Windows. If no instance has a value, the result is empty and errorMessage
        /// stays empty.
        /// </summary>
        public string GetMotherBoardSerialNumberEx(out string errorMessage)
        {
            var serialNumber = string.Empty;
            var ResourceGetText_Message_1 = "GetMotherBoardSerialNumber: Unsupported operating system.";
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ObjectQuery baseBoardState = new ObjectQuery(WQL_SELECT_BASEBOARD);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(baseBoardState);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        serialNumber = GetStringData(mo, WQL_SERIAL_NUMBER);
                        bool breakLoop = !string.IsNullOrEmpty(serialNumber);
                        if (breakLoop)
                        {
                            // Example: " AB 12 34 " becomes "AB1234" after the trim and the space
                            // removal.
                            serialNumber = serialNumber.Trim();
                            serialNumber = serialNumber.Replace(" ", string.Empty);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = ResourceGetText_Message_1;
                return string.Empty;
            }
            return serialNumber;
        }

        /// <summary>
        /// Same as GetSystemEnclosureSerialNumberEx, with the error message dropped.
        /// </summary>
        public string GetSystemEnclosureSerialNumber()
        {
            string errorMessage = string.Empty;
            string serialNumber = GetSystemEnclosureSerialNumberEx(out errorMessage);
            return serialNumber;
        }

        /// <summary>
        /// Same pattern as the motherboard lookup, applied to Win32_SystemEnclosure: the first
        /// non-empty SerialNumber has its spaces removed.
        /// </summary>
        public string GetSystemEnclosureSerialNumberEx(out string errorMessage)
        {
            var serialNumber = string.Empty;
            var ResourceGetText_Message_1 = "GetSystemEnclosureSerialNumberEx: operating system not sipported. ";
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ObjectQuery sysEnclosureState = new ObjectQuery("Select * FROM Win32_SystemEnclosure");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(sysEnclosureState);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        serialNumber = GetStringData(mo, WQL_SERIAL_NUMBER);
                        var breakLoop = !string.IsNullOrEmpty(serialNumber);
                        if (breakLoop)
                        {
                            // Removing spaces before trimming gives the same result as the reverse
                            // order, except for other whitespace such as tabs, which only Trim
                            // removes.
                            serialNumber = serialNumber.Replace(" ", string.Empty);
                            serialNumber = serialNumber.Trim();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = ResourceGetText_Message_1;
                return string.Empty;
            }
            return serialNumber;
        }

        /// <summary>
        /// Same as GetBIOSSerialNumberEx, with the error message dropped.
        /// </summary>
        public string GetBIOSSerialNumber()
        {
            string errorMessage = string.Empty;
            string serialNumber = GetBIOSSerialNumberEx(out errorMessage);
            return serialNumber;
        }

        /// <summary>
        /// Reads the first non-empty SerialNumber from Win32_BIOS, then trims it and removes
        /// spaces. Errors and non-Windows hosts are reported through errorMessage.
        /// </summary>
        public string GetBIOSSerialNumberEx(out string errorMessage)
        {
            var serialNumber = string.Empty;
            var ResourceGetText_Message_1 = "GetBIOSSerialNumberEx: operating system not supported. ";
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    ObjectQuery biosSN = new ObjectQuery(WQL_SELECT_BIOS);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(biosSN);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        serialNumber = GetStringData(mo, WQL_SERIAL_NUMBER);
                        var breakLoop = !string.IsNullOrEmpty(serialNumber);
                        if (breakLoop)
                        {
                            serialNumber = serialNumber.Trim();
                            serialNumber = serialNumber.Replace(" ", string.Empty);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = ResourceGetText_Message_1;
                return string.Empty;
            }
            return serialNumber;
        }

        public string GetComputerSystemSerialNumber()
        {
            string errorMessage = string.Empty;
            string serialNumber = GetComputerSystemSerialNumberEx(out errorMessage);
            return serialNumber;
        }

        /// <summary>
        /// Reads Win32_ComputerSystemProduct and returns the first non-empty IdentifyingNumber,
        /// trimmed and without spaces. errorMessage carries the exception text or the fixed
        /// non-Windows text.
        /// </summary>
        public string GetComputerSystemSerialNumberEx(out string errorMessage)
        {
            var serialNumber = string.Empty;
            var ResourceGetText_Message_1 = "GetComputerSystemSerialNumberEx: operating system not supported. ";
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    string serialNumber1 = "Select * FROM Win32_ComputerSystemProduct";
                    ObjectQuery compSysState = new ObjectQuery(serialNumber1);
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(compSysState);
                    ManagementObjectCollection collection = searcher.Get();
                    foreach (ManagementObject mo in collection)
                    {
                        serialNumber = GetStringData(mo, "IdentifyingNumber");
                        var breakLoop = !string.IsNullOrEmpty(serialNumber);
                        if (breakLoop)
                        {
                            serialNumber = serialNumber.Trim();
                            serialNumber = serialNumber.Replace(" ", string.Empty);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
            }
            else
            {
                errorMessage = ResourceGetText_Message_1;
                return string.Empty;
            }
            return serialNumber;
        }

        /// <summary>
        /// Returns the name of the Active Directory domain the computer belongs to. When the lookup
        /// throws, the exception text goes to errorMessage and the result is empty.
        /// </summary>
        public string GetActiveDirectoryComputerDomain(out string errorMessage)
        {
            var appDomain = string.Empty;
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                bool isInScope;
                try
                {
                    Domain domain = Domain.GetComputerDomain();
                    isInScope = domain != null;
                    if (isInScope)
                    {
                        appDomain = domain.Name;
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
                return appDomain;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Like GetActiveDirectoryComputerDomain, but it asks Domain.GetCurrentDomain, which
        /// resolves the domain of the current user context rather than the machine.
        /// </summary>
        public string GetActiveDirectoryAppDomain(out string errorMessage)
        {
            bool isInScope;
            errorMessage = string.Empty;
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    Domain domain = Domain.GetCurrentDomain();
                    isInScope = domain != null;
                    if (isInScope)
                    {
                        return domain.Name;
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Machine name from Environment; the identifier methods use it as their last fallback
        /// source.
        /// </summary>
        public string GetMachineName()
        {
            var result = System.Environment.MachineName;
            return result;
        }

        /// <summary>
        /// Reports whether the current process is 64-bit; GetOperatingSystem uses this to choose a
        /// registry path.
        /// </summary>
        private static bool IsWin32On64()
        {
            var result = System.Environment.Is64BitProcess;
            return result;
        }

        /// <summary>
        /// Returns the Caption of the first Win32_OperatingSystem instance that has one. If WMI
        /// gives nothing, it falls back to the productName value under the Windows NT
        /// CurrentVersion registry key.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public string GetOperatingSystem()
        {
            var reg = false;
            var result = string.Empty;
            if (!QlmProductInfo.IsWindows())
            {
                return string.Empty;
            }
            // Read before the WMI query because the registry fallback below branches on it.
            reg = QlmHardware.IsWin32On64();
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(WQL_ROOT_CIMV2, WQL_SELECT_OPERATING_SYSTEM);
                foreach (ManagementObject mo in searcher.Get())
                {
                    result = GetStringData(mo, "Caption");
                    if (!string.IsNullOrEmpty(result))
                    {
                        break;
                    }
                }
            }
            catch { }
            // The registry is consulted only when WMI produced no caption.
            bool isEmpty = string.IsNullOrEmpty(result);
            if (isEmpty)
            {
                try
                {
                    if (reg)
                    {
                        // A 64-bit process reads through RegistryInterop.GetStringValue64.
                        result = RegistryInterop.GetStringValue64(RegHive.HKEY_LOCAL_MACHINE, @"Software\Microsoft\Windows NT\CurrentVersion", "productName").ToString();
                    }
                    isEmpty = string.IsNullOrEmpty(result);
                    // The Microsoft.Win32 registry path runs only for a process that is not
                    // 64-bit. A 64-bit process that gets nothing from RegistryInterop returns
                    // empty. An exception in either path, such as a missing key, leaves result as
                    // it was.
                    if (isEmpty && !reg)
                    {
                        RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
                        result = (string)key.GetValue("productName");
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the StartName (logon account) of the Win32_Service whose name matches
        /// serviceName. It returns empty when there is no match or on error, and null when not on
        /// Windows.
        /// </summary>
        public string GetServiceLogonInfo(string serviceName)
        {
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    // Backslashes are doubled and single quotes escaped so the name fits inside
                    // the quoted WQL literal. Example: a'b becomes a\'b. A null serviceName is
                    // treated as an empty string.
                    var escapedServiceName = (serviceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
                    string query = string.Format("select name, startname from Win32_Service where name = '{0}'", escapedServiceName);
                    SelectQuery sQuery = new SelectQuery(query);
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(sQuery))
                    {
                        foreach (ManagementObject queryObj in searcher.Get())
                        {
                            // The first matching service returns immediately; service names are
                            // unique, so at most one row is expected.
                            return Convert.ToString(queryObj["startname"]);
                        }
                    }
                }
                catch
                {
                }
                return string.Empty;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the directory of the calling assembly's file, so the result depends on which drive
        /// the calling assembly was loaded from.
        /// </summary>
        public string GetUSBSerialNumber()
        {
            var assembly = System.Reflection.Assembly.GetCallingAssembly();
            var info = Path.GetDirectoryName(assembly.Location);
            return GetUSBSerialNumber(info);
        }

        /// <summary>
        /// Finds the USB disk drive holding the root of path and returns the SerialNumber of its
        /// Win32_PhysicalMedia entry. It returns empty when no USB drive matches or on error, and
        /// null when not on Windows.
        /// </summary>
        public string GetUSBSerialNumber(string path)
        {
            if (QlmProductInfo.IsWindows())
            {
                try
                {
                    // Example: "E:\\apps\\tool" gives the root "E:\\", whose first character is
                    // compared below.
                    var driveName = Path.GetPathRoot(path);
                    var query0 = new ObjectQuery("SELECT * FROM Win32_DiskDrive WHERE InterfaceType='USB'");
                    var searcher0 = new ManagementObjectSearcher(query0);
                    foreach (ManagementObject share0 in searcher0.Get())
                    {
                        // The physical media object is keyed by the disk's DeviceID; its
                        // SerialNumber is read only when this disk turns out to hold the target
                        // drive.
                        var physicalMedia = new ManagementObject("Win32_PhysicalMedia.Tag='" + (((share0[@"DeviceID"] == null)) ? null : Convert.ToString(share0[@"DeviceID"])) + @"'");
                        var logicalDiskName = GetHardDiskInfo02(share0);
                        // Only the first character of each name is compared, ignoring case. A
                        // logical disk "E:" therefore matches the root "e:\\".
                        var sameDrive = string.Compare(logicalDiskName, 0, driveName, 0, 1, true) == 0;
                        if (sameDrive)
                        {
                            return Convert.ToString(physicalMedia[QlmHardware.WQL_SERIAL_NUMBER]);
                        }
                    }
                }
                catch
                {
                }
                return string.Empty;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Walks from a disk drive to its partitions, and from each partition to its logical disks,
        /// using two WQL associator queries. It returns the Name of the first logical disk found,
        /// such as "E:", or empty when none is found or a query fails.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private string GetHardDiskInfo02(ManagementObject mobDisk)
        {
            try
            {
                var queryString = "Associators of {Win32_DiskDrive.DeviceID='" + Convert.ToString(mobDisk["DeviceID"]) + "'}where AssocClass=Win32_DiskDriveToDiskPartition";
                var query2 = new ObjectQuery(queryString);
                var search2 = new ManagementObjectSearcher(query2);
                // Infinite timeouts make both searches wait as long as WMI takes instead of giving
                // up.
                search2.Options.Timeout = ManagementOptions.InfiniteTimeout;
                foreach (ManagementObject mobDiskPartition in search2.Get())
                {
                    // Writes each partition's DeviceID and BootPartition to the console as the
                    // walk proceeds.
                    Console.WriteLine("DeviceID: {0}  BootPartition: {1}", Convert.ToString(mobDiskPartition["DeviceID"]), Convert.ToString(mobDiskPartition["BootPartition"]));

                    var query3 =
                        new ObjectQuery(
                            "Associators of {Win32_DiskPartition.DeviceID='ParaDeviceID'} where AssocClass=Win32_LogicalDiskToPartition");
                    // The placeholder in the query text is replaced with the partition's DeviceID
                    // to form the second associator query.
                    query3.QueryString = query3.QueryString.Replace("ParaDeviceID",
                        Convert.ToString(
                            mobDiskPartition["DeviceID"]));

                    var search3 = new ManagementObjectSearcher(query3);
                    search3.Options.Timeout = ManagementOptions.InfiniteTimeout;
                    foreach (ManagementObject mobLogicalDisk in search3.Get())
                    {
                        return Convert.ToString(mobLogicalDisk["Name"]);
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs the adapter query and returns the results in a Queue, in query order. Failures give
        /// an empty queue, or a partial one if the enumeration throws midway. Disposing the
        /// searcher leaves the queued objects for the callers to read.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private Queue GetNetworkAdapters()
        {
            var queue = new Queue();
            try
            {
                var queryString = WQL_SELECT_NETWORK_ADAPTER;
                var query = new SelectQuery(queryString);
                using (var search = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject mo in search.Get())
                    {
                        queue.Enqueue(mo);
                    }
                }
            }
            catch
            {
            }
            return queue;
        }

        /// <summary>
        /// Returns the named property as bool. It returns false for a null object, a missing or
        /// null property, or a value that is not a bool.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private bool GetBoolData(ManagementObject mgmtObject, string property)
        {
            object propertyValue = null;
            bool result = false;
            try
            {
                var hasObject = mgmtObject != null;
                if (hasObject)
                {
                    propertyValue = mgmtObject[property];
                    bool hasProperty = propertyValue != null;
                    if (hasProperty)
                    {
                        result = (bool)propertyValue;
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Returns the named property as uint. It returns 0 for a null object, a missing or null
        /// property, or a value whose type fails the unboxing cast.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private uint GetUIntData(ManagementObject mgmtObject, string property)
        {
            object propertyValue = null;
            uint result = 0;
            try
            {
                var hasObject = mgmtObject != null;
                if (hasObject)
                {
                    propertyValue = mgmtObject[property];
                    bool hasProperty = propertyValue != null;
                    if (hasProperty)
                    {
                        result = (uint)propertyValue;
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Returns the named property as a string, and never returns null. A null object, missing
        /// property, null value, or non-string value that fails the cast all give an empty string.
        /// This is why callers can call ToLower or Trim on the result directly.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private string GetStringData(ManagementObject mgmtObject, string property)
        {
            object propertyValue = null;
            var result = string.Empty;
            try
            {
                var hasObject = mgmtObject != null;
                if (hasObject)
                {
                    propertyValue = mgmtObject[property];
                    bool hasProperty = propertyValue != null;
                    if (hasProperty)
                    {
                        result = (string)propertyValue;
                    }
                }
            }
            catch
            {
                result = string.Empty;
            }
            bool isNull = result == null;
            if (isNull)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// First-stage filter for identifier values. It rejects empty values, values of two
        /// characters or fewer after trimming, values matching any first-stage list, and values
        /// starting with a caller-supplied exception prefix.
        /// </summary>
        public bool IsValidIdentifier1(string identifier)
        {
            try
            {
                bool isEmpty = string.IsNullOrEmpty(identifier);
                if (isEmpty)
                {
                    return false;
                }
                // Lowercasing and trimming happen before the length and list checks. Example: "
                // None " becomes "none" and fails the "none" prefix test.
                identifier = identifier.ToLower().Trim();
                // Example: "0" or "ab" is rejected here, before any list is consulted.
                bool isShort = identifier.Length <= 2;
                if (isShort)
                {
                    return false;
                }
                // Example: "to be filled by o.e.m." starts with "to be filled" and is rejected.
                foreach(var start in invalidUniqueSystemIdentifiersStartsWith1)
                {
                    var isMatch = identifier.StartsWith(start);
                    if (isMatch)
                    {
                        return false;
                    }
                }

                foreach(var contains in invalidUniqueSystemIdentifiersContains1)
                {
                    var isMatch = identifier.Contains(contains);
                    if (isMatch)
                    {
                        return false;
                    }
                }

                foreach (var exact in invalidUniqueSystemIdentifiersExactMatch1)
                {
                    var isMatch = string.Compare(exact, identifier, true) == 0;
                    if(isMatch)
                    {
                        return false;
                    }
                }
            }
            catch
            {
            }
            // The exception list is applied to the lowercased, trimmed value. Any value starting
            // with one of its items is rejected, even when it passed every list above.
            var isException = !this.IsValidUniqueSystemIdentifierException(identifier);
            if (isException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Second-stage filter: a value must pass IsValidIdentifier1 first, and is then checked
        /// against the second-stage lists. The second-stage prefix and substring tests use the
        /// value as passed in, so they depend on its case.
        /// </summary>
        public bool IsValidIdentifier2(string identifier)
        {
            try
            {
                bool hasIdentifier = this.IsValidIdentifier1(identifier);
                if (!hasIdentifier)
                {
                    return false;
                }
                foreach(var start in invalidUniqueSystemIdentifiersStartsWith2)
                {
                    bool isMatch = identifier.StartsWith(start);
                    if (isMatch)
                    {
                        return false;
                    }
                }
                foreach(var contains in invalidUniqueSystemIdentifiersContains2)
                {
                    bool isMatch = identifier.Contains(contains);
                    if (isMatch)
                    {
                        return false;
                    }
                }
                // Example: "ChassisSerialNumber" passes the first stage but matches
                // "chassisserialnumber" here, ignoring case, so it is rejected; "OEM" is rejected
                // in the same way.
                foreach(var exact in invalidUniqueSystemIdentifiersExactMatch2)
                {
                    var isMatch = string.Compare(exact, identifier, true) == 0;
                    if(isMatch)
                    {
                        return false;
                    }
                }

            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Returns false when identifier starts with any configured exception prefix, and true
        /// otherwise. It also returns true when no exceptions were ever set.
        /// </summary>
        private bool IsValidUniqueSystemIdentifierException(string identifier)
        {
            try
            {
                if (exceptionsUniqueSystemIdentifiers != null)
                {
                    foreach(var item in exceptionsUniqueSystemIdentifiers)
                    {
                        var isMatch = identifier.StartsWith(item);
                        if (isMatch)
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
            }
            return true;
        }
        /// <summary>
        /// Comma-separated prefixes added to the rejection rules. Assigning null or empty keeps the
        /// previous list.
        /// </summary>
        public string UniqueSystemIdentifierExceptions
        {
            get
            {
                return exceptionsUniqueSystemIdentifiersCsv;
            }
            set
            {
                bool hasValue = !string.IsNullOrEmpty(value);
                if (hasValue)
                {
                    exceptionsUniqueSystemIdentifiersCsv = value;
                    exceptionsUniqueSystemIdentifiers = new List<string>();
                    // Items are split on commas and lowercased but not trimmed, so "a, b" yields
                    // "a" and " b". An empty item, as from "a,,b", is a prefix of every string and
                    // would reject every identifier.
                    var items = value.Split(new char[] { ','}, StringSplitOptions.None);
                    foreach(var item in items)
                    {
                        exceptionsUniqueSystemIdentifiers.Add(item.ToLower());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first acceptable identifier in a fixed order: machine name when in a
        /// container; SMBIOS UUID when on a VM; then motherboard, enclosure, BIOS and
        /// computer-system serials; then first volume serial and first MAC. The machine name is the
        /// final fallback. Every candidate is checked with IsValidIdentifier1.
        /// </summary>
        public string GetUniqueSystemIdentifier1()
        {
            string result = string.Empty;
            bool hasResult;
            // The container check reads only the QLM_RUNNING_IN_DOCKER_CONTAINER environment
            // variable, and any non-empty machine name is returned without validation.
            var isInsideContainer = this.RunningInDockerContainer();
            if (isInsideContainer)
            {
                result = GetMachineName();
                hasResult = !string.IsNullOrEmpty(result);
                if (hasResult)
                {
                    return result;
                }
            }

            // The SMBIOS UUID is tried only when RunningOnVM detects a known hypervisor; on
            // physical machines this step is skipped.
            var isRunningOnAvm = this.RunningOnVM();
            if (isRunningOnAvm)
            {
                result = GetSMBiosUUID();
                var hasValidIdentifier = this.IsValidIdentifier1(result);
                if (hasValidIdentifier)
                {
                    return result;
                }
            }

            result = GetMotherBoardSerialNumber();
            if (this.IsValidIdentifier1(result))
            {
                return result;
            }

            result = GetSystemEnclosureSerialNumber();
            if (this.IsValidIdentifier1(result))
            {
                return result;
            }

            result = GetBIOSSerialNumber();
            if (this.IsValidIdentifier1(result))
            {
                return result;
            }

            result = GetComputerSystemSerialNumber();
            if (this.IsValidIdentifier1(result))
            {
                return result;
            }

            result = GetFirstVolumeSerialNumber();
            if (this.IsValidIdentifier1(result))
            {
                return result.Trim();
            }

            // If the first MAC is rejected, the machine name is returned without being validated,
            // so the method yields a value even when every other source fails.
            result = GetFirstMACAddress();
            if (!this.IsValidIdentifier1(result))
            {
                result = GetMachineName();
            }
            return result.Trim();
        }

        /// <summary>
        /// Appends every selected source that passes validation, each followed by "::", in the
        /// fixed order UUID, motherboard, enclosure, BIOS, computer system, volume, MAC, machine
        /// name. The bits tested are 16, 8, 64, 128, 256, 4, 2 and 1.
        /// </summary>
        public string GetUniqueCombinedSystemIdentifier(int licenseBinding)
        {
            var result = string.Empty;
            var separator = "::";
            var guid = string.Empty;
            bool isLicenseBindingSet;

            // virtual machine
            isLicenseBindingSet = (licenseBinding & 16) == 16;
            if (isLicenseBindingSet)
            {
                // The SMBIOS UUID is included whenever bit 16 is set; RunningOnVM is not consulted
                // here.
                guid = GetSMBiosUUID();
                bool isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // motherboard
            isLicenseBindingSet = (licenseBinding & 8) == 8;
            if (isLicenseBindingSet)
            {
                guid = GetMotherBoardSerialNumber();
                // The motherboard serial is the only source in this method checked with the
                // first-stage IsValidIdentifier1; all the others use IsValidIdentifier2.
                var isOk = IsValidIdentifier1(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // system enclosure
            isLicenseBindingSet = (licenseBinding & 64) == 64;
            if (isLicenseBindingSet)
            {
                guid = GetSystemEnclosureSerialNumber();
                var isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // BIOS
            isLicenseBindingSet = (licenseBinding & 128) == 128;
            if (isLicenseBindingSet)
            {
                guid = GetBIOSSerialNumber();
                var isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // computer system
            isLicenseBindingSet = (licenseBinding & 256) == 256;
            if (isLicenseBindingSet)
            {
                guid = GetComputerSystemSerialNumber();
                var isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // first hard disk
            isLicenseBindingSet = (licenseBinding & 4) == 4;
            if (isLicenseBindingSet)
            {
                guid = GetFirstVolumeSerialNumber();
                bool isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // MAC address
            isLicenseBindingSet = (licenseBinding & 2) == 2;
            if (isLicenseBindingSet)
            {
                guid = GetFirstMACAddress();
                bool isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }

            // machine name
            isLicenseBindingSet = (licenseBinding & 1) == 1;
            if (isLicenseBindingSet)
            {
                guid = GetMachineName();
                bool isOk = IsValidIdentifier2(guid);
                if (isOk)
                {
                    result = result + guid;
                    result = result + separator;
                }
            }
            // Trim removes whitespace only, so the trailing "::" stays. Example: binding 9 (8 plus
            // 1) with motherboard ABC123 and machine HOST01 gives "ABC123::HOST01::". A rejected
            // or empty source is left out entirely, and a binding of 0 gives an empty string.
            result = result.Trim();
            return result;
        }

        /// <summary>
        /// Same as GetUniqueSystemIdentifierEx2 with the decision log dropped.
        /// </summary>
        public string GetUniqueSystemIdentifier2()
        {
            string decisionLog = string.Empty;
            string result = GetUniqueSystemIdentifierEx2(out decisionLog);
            return result;
        }

        /// <summary>
        /// Runs GetUniqueSystemIdentifierEx3 with ECombinedLicenseBinding.All.
        /// </summary>
        public string GetUniqueSystemIdentifierEx2(out string decisionLog)
        {
            var result = string.Empty;
            result = GetUniqueSystemIdentifierEx3(ECombinedLicenseBinding.All, out decisionLog);
            return result;
        }

        /// <summary>
        /// Tries each source enabled in combinedLicenseBinding in priority order: container (512),
        /// VM (16), motherboard (8), enclosure (64), BIOS (128), computer system (256), volume (4),
        /// MAC (2), machine name (1). It returns the first value passing IsValidIdentifier2, and
        /// records each step in decisionLog.
        /// </summary>
        public string GetUniqueSystemIdentifierEx3(ECombinedLicenseBinding combinedLicenseBinding, out string decisionLog)
        {
            string result = string.Empty;
            decisionLog = string.Empty;
            var sb = new StringBuilder();
            int binding = (int)combinedLicenseBinding;
            try
            {
                // container
                if ((binding & 512) == 512)
                {
                    // Inside a container, any non-empty machine name is returned without
                    // validation.
                    var isInsideContainer = this.RunningInDockerContainer();
                    if (isInsideContainer)
                    {
                        result = GetMachineName();
                        var hasResult = !string.IsNullOrEmpty(result);
                        if (hasResult)
                        {
                            sb.AppendFormat("GetUniqueSystemIdentifier2: Using DockerContainer SN: {0}. ", result);
                            return result;
                        }
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Not running in DockerContainer. ");
                    }
                }

                // virtual machine
                if ((binding & 16) == 16)
                {
                    var isVM = this.RunningOnVM();
                    if (isVM)
                    {
                        // The SMBIOS UUID is tried only when RunningOnVM is true; otherwise the
                        // log notes the skip and the motherboard step runs next.
                        result = GetSMBiosUUID();
                        var isOk = IsValidIdentifier2(result);
                        if (!isOk)
                        {
                            sb.AppendFormat("GetUniqueSystemIdentifier2: VM BIOS UUID rejected: {0}. ", result);
                        }
                        else
                        {
                            sb.AppendFormat("GetUniqueSystemIdentifier2: Detected VM - Extracted BiosUUID: {0}. ", result);
                            return result;
                        }
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Not running in VM. ");
                    }
                }

                // motherboard
                if ((binding & 8) == 8)
                {
                    // The Ex variants are used here so their error text can go into the log
                    // whenever the value is rejected.
                    result = GetMotherBoardSerialNumberEx(out string message1);
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Motherboard SN rejected: {0}. Error: {1}", result, message1);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted Motherboard SN: {0}.", result);
                        return result;
                    }
                }

                // system enclosure
                if ((binding & 64) == 64)
                {
                    result = GetSystemEnclosureSerialNumberEx(out string message2);
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: System Enclosure SN rejected: {0}. Error: {1}", result, message2);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted System Enclosure SN: {0}. ", result);
                        return result;
                    }
                }

                // BIOS
                if ((binding & 128) == 128)
                {
                    result = GetBIOSSerialNumberEx(out string message3);
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: BIOD SN rejected: {0}. Error: {1}", result, message3);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted BIOS SN: {0}. ", result);
                        return result;
                    }
                }

                // computer system
                if ((binding & 256) == 256)
                {
                    result = GetComputerSystemSerialNumberEx(out string message4);
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Computer System SN rejected: {0}. Error: {1} ", result, message4);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted Computer System SN: {0}. ", result);
                        return result;
                    }
                }

                // first hard disk
                if ((binding & 4) == 4)
                {
                    result = GetFirstVolumeSerialNumber();
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: First Volume SN rejected: {0}. ", result);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted First Volume SN: {0}. ", result);
                        return result.Trim();
                    }
                }

                // MAC address
                if ((binding & 2) == 2)
                {
                    result = GetFirstMACAddress();
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: First MAC address rejected: {0}. ", result);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted First Mac Address: {0}. ", result);
                        return result.Trim();
                    }
                }

                // machine name
                if ((binding & 1) == 1)
                {
                    // On acceptance this step logs but does not return early; control falls
                    // through to the shared return below.
                    result = GetMachineName();
                    var isOk = IsValidIdentifier2(result);
                    if (!isOk)
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Computer Name rejected: {0}. ", result);
                    }
                    else
                    {
                        sb.AppendFormat("GetUniqueSystemIdentifier2: Extracted Computer Name: {0}. ", result);
                    }
                }

                // Reached when no enabled step returned early. result then holds whatever the last
                // enabled step read, the accepted or rejected machine name when bit 1 is set, or
                // empty when no step stored anything.
                return result.Trim();
            }
            finally
            {
                // finally runs on every return path, including the early returns above, so
                // decisionLog always receives the log built up to that point.
                decisionLog = sb.ToString();
            }
        }

        /// <summary>
        /// Returns false unconditionally.
        /// </summary>
        public bool IsRunningAsUwp()
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Encodes the version as major + minor / 10 and compares it with 6.1. Example: 6.1 gives
        /// 6.1 and is true; 6.2 gives 6.2 and is false; 10.0 gives 10.0 and is false.
        /// </summary>
        private bool IsWindows7OrEarlier
        {
            get
            {
                int majorVersion = Environment.OSVersion.Version.Major;
                int minorVersion = Environment.OSVersion.Version.Minor;
                double windowsVersion = majorVersion + minorVersion / 10d;
                bool isWindows7OrEarlier = windowsVersion <= 6.1;
                return isWindows7OrEarlier;
            }
        }

        /// <summary>
        /// Appends a prefix to the first-stage prefix list for this instance only.
        /// IsValidIdentifier1 compares against a lowercased identifier, so an added prefix matches
        /// only if it is written in lowercase.
        /// </summary>
        public void AddInvalidUniqueSystemIdentifiers(string identifier)
        {
            bool hasValue = !string.IsNullOrEmpty(identifier);
            if (hasValue)
            {
                try
                {
                    invalidUniqueSystemIdentifiersStartsWith1.Add(identifier);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Decides container status only from the QLM_RUNNING_IN_DOCKER_CONTAINER environment
        /// variable.
        /// </summary>
        public bool RunningInDockerContainer()
        {
            bool isInDocker = false;
            var s = Environment.GetEnvironmentVariable("QLM_RUNNING_IN_DOCKER_CONTAINER");
            bool isValidString = !string.IsNullOrEmpty(s);
            if (isValidString)
            {
                try
                {
                    // bool.Parse accepts "true" or "false" in any letter case; any other text
                    // throws, the catch handles it, and the result is false.
                    isInDocker = bool.Parse(s);
                }
                catch
                {
                }
            }
            return isInDocker;
        }

        /// <summary>
        /// checks an IP address to see if it is a member of a subnet.
        /// </summary>
        /// <param name="ipAddress">ipaddress to check</param>
        /// <param name="subnetMask">the subnet in CIDR notation, i.e. network address and prefix length separated by '/'</param>
        /// <returns>true if ip belongs to subnet otherwise false.</returns>
        public bool IsInSubnet(string ipAddress, string subnetMask)
        {
            bool result = false;
            try
            {
                IPAddress address = IPAddress.Parse(ipAddress);
                // The text after the first "/" is the prefix length. A mask with no "/" throws on
                // arr[1], and the catch returns false.
                var arr = subnetMask.Split(new char[] { '/' }, StringSplitOptions.None);
                byte OCTET_SIZE = 8;
                int cidr = int.Parse(arr[1]);
                IPAddress ipMask = IPAddress.Parse(arr[0]);
                byte[] octetAddress = address.GetAddressBytes();
                byte[] octetMask = ipMask.GetAddressBytes();

                var sameLength = octetAddress.Length == octetMask.Length;
                if (!sameLength)
                {
                    // Mixing an IPv4 and an IPv6 value gives byte arrays of different lengths; the
                    // throw is caught and the method returns false.
                    throw new Exception("Length of IP address and subnet mask do not match.");
                }

                // Example: with prefix 20, octetNumberCIDR is 2 and totalBitsUsed is 4. The first
                // two bytes must be equal, and the third byte is compared under a mask.
                int octetNumberCIDR = cidr / OCTET_SIZE;
                int totalBitsUsed = cidr % OCTET_SIZE;
                int i = 0;
                while (i < octetNumberCIDR)
                {
                    if (octetAddress[i] != octetMask[i])
                    {
                        return false;
                    }
                    ++i;
                }
                if (totalBitsUsed > 0)
                {
                    // With 4 bits left, the mask is 0xFF shifted left by 4, and its low byte is
                    // 0xF0. Third bytes 37 and 32 both give 32 under it and match, while 48 would
                    // not.
                    int byteMask = 0xFF << (8 - totalBitsUsed);
                    if ((octetAddress[octetNumberCIDR] & byteMask) != (octetMask[octetNumberCIDR] & byteMask))
                    {
                        return false;
                    }
                }
                result = true;
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Downloads the response body at url as a string with WebClient. Any failure returns an
        /// empty string instead of throwing.
        /// </summary>
        private string GetDataFromUrl(string url)
        {
            try
            {
                using (var client = new WebClient())
                using (Stream data = client.OpenRead(url))
                using (StreamReader reader = new StreamReader(data))
                {
                    var s = reader.ReadToEnd();
                    return s;
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
        /// <summary>
        /// Queries a geolocation service for ipAddress and returns its country_code when the JSON
        /// reply has success set to true. json always receives the raw body, even when parsing
        /// fails. The result is empty when serviceUrl or ipAddress is empty, or on any error.
        /// </summary>
        public string GetGeographicLocation(string serviceUrl, string ipAddress, string apiKey, out string json)
        {
            string result = string.Empty;
            var url = string.Empty;
            var hasValue = !string.IsNullOrEmpty(serviceUrl) && !string.IsNullOrEmpty(ipAddress);
            json = string.Empty;
            if (hasValue)
            {
                try
                {
                    // Builds serviceUrl/ipAddress?access_key=apiKey; the parts are inserted as
                    // given, without URL encoding.
                    url = string.Format("{0}/{1}?access_key={2}", serviceUrl, ipAddress, apiKey);
                    var str = GetDataFromUrl(url);
                    json = str;

                    hasValue = !string.IsNullOrEmpty(json);
                    if (hasValue)
                    {
                        var data = JsonNode.Parse(json);
                        bool hasString = data != null;
                        // Both success and country_code must be present. A missing field makes the
                        // conversion throw, and the catch leaves result empty.
                        if (hasString && (bool)data["success"])
                        {
                            var country = data["country_code"].ToString();
                            result = country;
                        }
                    }
                }
                catch(Exception)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Private enum with seven members, Slot0 to Slot6, numbered 0 to 6.
        /// </summary>
        private enum HardwareSlot : int
        {
            Slot0 = 0,
            Slot1 = 1,
            Slot2 = 2,
            Slot3 = 3,
            Slot4 = 4,
            Slot5 = 5,
            Slot6 = 6,
        }
    }
}
