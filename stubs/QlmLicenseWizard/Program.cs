// Stand-in for the licence wizard (support\QlmLicenseWizard.exe), another program of the
// licensing product that is not part of this repository and is not rebuilt here. It reads the
// arguments that the program passes and reports what it was asked to do.
using System;

namespace QlmLicenseWizard
{
    static class Program
    {
        static int Main(string[] args)
        {
            string settings = null, computerID = null, activationKey = null;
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
            Console.WriteLine("Computer ID: " + computerID);
            Console.WriteLine("Activation key: " + activationKey);
            Console.WriteLine("Floating master: " + (floatingMaster ? "yes" : "no"));
            return 0;
        }
    }
}
