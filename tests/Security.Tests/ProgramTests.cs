using System.Diagnostics;
using System.IO;
using Xunit;

namespace Security.Tests
{
    public class ProgramTests
    {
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
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                WorkingDirectory = Path.GetDirectoryName(exe),
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ProgramStartsTheWizardWithItsSettingsAndComputerID()
        {
            string exeDir = Path.Combine(RepoRoot(), "002_BonusToolsLicenceManager", "bin", "Debug", "net48");
            string output = RunMono(Path.Combine(exeDir, "BonusToolsLicenceManager.exe"));

            Assert.Contains("Settings file: " + exeDir + "\\support\\NORSAREL Bonus Tools 1.0.lw.xml", output);
            // No WMI under Mono: the volume serial falls back to its fixed value.
            Assert.Contains("Computer ID: 000ER0H0D0-000ER0M0A0", output);
            Assert.Contains("Activation key: \n", output.Replace("\r", ""));
            Assert.Contains("Floating master: yes", output);
        }
    }
}
