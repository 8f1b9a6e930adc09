using System;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class HardwareTests
    {
        [Fact]
        public void IdentifiersFallBackToTheMachineNameOffWindows()
        {
            var hardware = new QlmHardware();

            // No WMI off Windows: every hardware source is empty and the machine name is the last resort.
            Assert.Equal(string.Empty, hardware.GetFirstMACAddress());
            Assert.Equal(Environment.MachineName, hardware.GetUniqueSystemIdentifier1());
            Assert.Equal(Environment.MachineName, hardware.GetUniqueSystemIdentifier2());
            Assert.Equal(Environment.MachineName, hardware.GetUniqueSystemIdentifierEx2(out string log));
            Assert.Contains("Motherboard SN rejected", log);
            Assert.Contains("First MAC address rejected", log);

            // Without the machine name among the sources nothing is left.
            Assert.Equal(string.Empty, hardware.GetUniqueSystemIdentifierEx3(ECombinedLicenseBinding.MacAddress | ECombinedLicenseBinding.VolumeSerialNumber, out log));
        }
    }
}
