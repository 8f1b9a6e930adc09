using System.Diagnostics;
using System.IO;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The walk goes up from the test binary's folder. If no Security.sln lies above it, the
        /// walk reaches the root, GetDirectoryName returns null and Path.Combine throws.
        /// </summary>
        internal static string RepoRoot()
        {
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Security.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Runs a managed exe under mono, as the README's start command does, and returns its output.</summary>
        internal static string RunMono(string exe, string arguments = "", string input = "")
        {
            // Only the exe path is quoted, so it may contain spaces. The arguments are passed on
            // as written.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                WorkingDirectory = Path.GetDirectoryName(exe),
            };
            // MONO_IOMAP=all asks Mono to map backslashes and letter case in the program's file
            // paths.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                // Closing stdin ends the input once the given text is used up. A prompt the
                // program reaches after that reads end of input instead of waiting.
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit. Otherwise a child that fills the
                // pipe would block while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        readonly string exeDir = Path.Combine(RepoRoot(), "002_BonusToolsLicenceManager", "bin", "Debug", "net48");

        /// <summary>
        /// xUnit builds a new instance for every test, so every test starts with no stored keys.
        /// </summary>
        public ProgramTests()
        {
            // The wizard asks for a key only when none is stored for the product.
            var license = new QlmLicense(false);
            license.LoadSettings(Path.Combine(exeDir, "support", "NORSAREL Bonus Tools 1.0.lw.xml"));
            license.DeleteKeys(out _);
        }

        [Fact]
        public void ProgramStartsTheWizardWithItsSettingsAndComputerID()
        {
            string output = RunMono(Path.Combine(exeDir, "BonusToolsLicenceManager.exe"));

            // The program prints the settings path with backslashes, whatever separator exeDir
            // itself uses.
            Assert.Contains("Settings file: " + exeDir + "\\support\\NORSAREL Bonus Tools 1.0.lw.xml", output);
            // No WMI under Mono: the volume serial falls back to its fixed value.
            Assert.Contains("Computer ID: 000ER0H0D0-000ER0M0A0", output);
            Assert.Contains("Floating master: yes", output);
            // The program gives no activation key: the wizard asks for one, and an empty line ends the run.
            Assert.EndsWith("Activation key: ", output);
        }

        [Fact]
        public void AKeyTypedAtTheWizardsPromptIsRefusedByTheLicenceServerOfTheSettings()
        {
            string exe = Path.Combine(RepoRoot(), "stubs", "LicenseServer", "bin", "Debug", "net48", "LicenseServer.exe");
            using (var server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 8731") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output;
                try
                {
                    // The server prints a first line once it listens. Null means it has already
                    // exited.
                    Assert.True(server.StandardOutput.ReadLine() != null, "Port 8731 (the settings' DefaultWebServiceUrl) is taken: the licence server stand-in cannot listen on it.");
                    output = RunMono(Path.Combine(exeDir, "BonusToolsLicenceManager.exe"), input: "ABCD-EFGH-IJKL\n");
                }
                finally
                {
                    // Kill throws on a process that has already exited, so it is only called on a
                    // live server.
                    if (!server.HasExited)
                        server.Kill();
                }

                // These checks run after the server is gone. The program's output was captured
                // while it ran.
                Assert.Contains("Product: NORSAREL Bonus Tools (ID 1), version 1.0", output);
                Assert.Contains("Computer ID: 000ER0H0D0-000ER0M0A0", output);
                Assert.Contains("Licence server (http://127.0.0.1:8731/qlmservice.asmx): The licence server refuses this request.", output);
                Assert.Contains("Not activated", output);
            }
        }
        [Fact]
        public void StoredKeysAreValidatedStoredAndRegisteredInTheSeatFileAsFloatingMaster()
        {
            var license = new QlmLicense(false);
            license.LoadSettings(Path.Combine(exeDir, "support", "NORSAREL Bonus Tools 1.0.lw.xml"));
            // FloatingLicenseDbPath is taken relative to the support folder.
            string seats = Path.Combine(exeDir, "support", license.FloatingLicenseDbPath);
            // The seat file is removed first, so the MachineName check below only sees this run's
            // registration.
            File.Delete(seats);
            license.StoreKeys("AK-STORED", "CK-STORED");
            try
            {
                string output = RunMono(Path.Combine(exeDir, "BonusToolsLicenceManager.exe"));

                Assert.Contains("Activation key: AK-STORED", output);
                Assert.Contains("Licence status: ", output);
                Assert.Contains("Keys stored (EFileCommonData).", output);
                Assert.Contains("Floating seat file " + seats + ": keys registered;", output);
                Assert.Contains(System.Environment.MachineName, File.ReadAllText(seats));
            }
            finally
            {
                // Clearing the keys and the seat file keeps them from reaching the other tests,
                // which expect no key.
                license.DeleteKeys(out _);
                File.Delete(seats);
            }
        }
    }
}
