/*
 * Builds a machine identifier from the C: volume serial number and a fixed network part. It then
 * runs the license wizard executable found in the support folder beside the running assembly,
 * passing it a settings file, that identifier and an empty activation key. The call waits for the
 * wizard to close, and any failure to start it is silently swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;

namespace Bonus_Tools_Licence_Manager
{
    class LicenseBonusTools
    {
        public static void licenseBonusTools(bool standalone)
        {

            // Joined with a hyphen, so a serial of 1A2B3C4D gives 1A2B3C4D-000ER0M0A0.
            string computerID = GetHDSerial() + "-" + GetNetworkID();

            var assemblyFile = Assembly.GetExecutingAssembly().Location;
            string moduleName = Path.GetDirectoryName(assemblyFile);


            try
            {
                String Params;
                if(standalone)                
                {
                    Params = "/settings \"" + moduleName + "\\support\\NORSAREL Bonus Tools 1.0.lw.xml\" /computerID \"" + computerID + "\" /activationKey \"\"";
                }
                else
                {
                    // Main passes false, so this form with /floating_master is the one used.
                    Params = "/settings \"" + moduleName + "\\support\\NORSAREL Bonus Tools 1.0.lw.xml\" /computerID \"" + computerID + "\" /activationKey \"\" /floating_master ";
                }

                ProcessStartInfo startInfo = new ProcessStartInfo(moduleName + "\\support\\QlmLicenseWizard.exe", Params);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                Process process = new Process();
                process.StartInfo = startInfo;
                process.Start();
                // Blocks the caller until the wizard exits; its exit code is not read.
                process.WaitForExit();
            }
            catch
            {

            }


        }

        public static string GetHDSerial()
        {
            try
            {
                ManagementObject dsk = new ManagementObject(@"win32_logicaldisk.deviceid=""C:""");
                PropertyData sn = dsk.Properties["VolumeSerialNumber"];
                string HDSerial = sn.Value.ToString();
                // An empty serial and any WMI error both yield the same fallback string.
                if (HDSerial == "")
                {
                    return "000ER0H0D0";
                }
                else
                {
                    return HDSerial;
                }
            }
            catch
            {
                return "000ER0H0D0";
            }
        }

        public static string GetNetworkID()
        {
            return "000ER0M0A0";
        }
    }
}
