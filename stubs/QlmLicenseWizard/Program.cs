// Stand-in for the licence wizard (support\QlmLicenseWizard.exe), another program of the
// licensing product that is not part of this repository and is not rebuilt here. It reads the
// arguments that the program passes and does the host's part with the library's own calls: it
// loads the product's settings, takes the activation key (the argument, the stored keys, or the
// key typed at its prompt), activates it with the licence server named in the settings, then
// validates and stores the keys, registers them in the floating seat file as floating master, and
// reports each step.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using DorveTo;

namespace QlmLicenseWizard
{
    static class Program
    {
        static int Main(string[] args)
        {
            // The program starts the wizard by a path with backslashes, which Mono does not split
            // into folders: the libraries beside the wizard are then looked up in this folder.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            return Run(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int Run(string[] args)
        {
            string settings = null, computerID = null, activationKey = null, computerKey = null;
            bool floatingMaster = false;
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i].ToLowerInvariant();
                string value = i + 1 < args.Length ? args[i + 1] : string.Empty;
                switch (name)
                {
                    case "/settings": settings = value; i++; break;
                    case "/computerid": computerID = value; i++; break;
                    case "/activationkey": activationKey = value; i++; break;
                    case "/floating_master": floatingMaster = true; break;
                }
            }
            Console.WriteLine("Licence wizard");
            Console.WriteLine("Settings file: " + settings);
            Console.WriteLine("Floating master: " + (floatingMaster ? "yes" : "no"));
            try
            {
                var license = new QlmLicense(false);
                license.LoadSettings(settings);
                Console.WriteLine("Product: {0} (ID {1}), version {2}.{3}", license.ProductName, license.ProductID, license.MajorVersion, license.MinorVersion);
                Console.WriteLine("Computer ID: " + computerID);

                // The key given, else the stored keys, else the key the user types (an empty line ends the run).
                if (string.IsNullOrEmpty(activationKey) && !license.ReadKeys(ref activationKey, ref computerKey))
                {
                    Console.Write("Activation key: ");
                    activationKey = Console.ReadLine();
                }
                else
                {
                    Console.WriteLine("Activation key: " + activationKey);
                }
                if (string.IsNullOrEmpty(activationKey))
                {
                    return 0;
                }

                if (string.IsNullOrEmpty(computerKey))
                {
                    license.ActivateLicense(license.DefaultWebServiceUrl, activationKey, computerID, Environment.MachineName, QlmProductInfo.Version, string.Empty, out string response);
                    ILicenseInfo info = new LicenseInfo();
                    string message = string.Empty;
                    license.ParseResults(response, ref info, ref message);
                    Console.WriteLine("Licence server ({0}): {1}", license.DefaultWebServiceUrl, string.IsNullOrWhiteSpace(message) ? response : message.Trim());
                    computerKey = info.ComputerKey;
                    if (string.IsNullOrEmpty(computerKey))
                    {
                        Console.WriteLine("Not activated: the server gave no computer key.");
                        return 1;
                    }
                }

                string validation = license.ValidateLicenseEx(computerKey, computerID);
                Console.WriteLine("Licence status: {0} {1}", license.LicenseStatus, validation);
                license.StoreKeys(activationKey, computerKey);
                Console.WriteLine("Keys stored ({0}).", license.StoreKeysLocation);

                if (floatingMaster)
                {
                    // The seat file the settings name, beside the settings file unless its path is rooted.
                    string seats = Path.Combine(Path.GetDirectoryName(settings.Replace('\\', '/')), license.FloatingLicenseDbPath);
                    var manager = new QlmFloatingLicenseMgr(Environment.MachineName, license);
                    if (!File.Exists(seats))
                    {
                        manager.CreateFloatingLicenseFile(seats);
                    }
                    bool registered = manager.InitializeDb(seats, string.Empty, true, out _, out string error)
                        && manager.RegisterLicense(activationKey, computerKey, computerID);
                    manager.ValidateLicense(out int total, out int active, out string seatMessage);
                    Console.WriteLine("Floating seat file {0}: {1}; seats {2}, activated {3}. {4}", seats, registered ? "keys registered" : error, total, active, seatMessage);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                return 1;
            }
        }
    }
}
