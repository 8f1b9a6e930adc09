using System;


namespace Bonus_Tools_Licence_Manager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Passing false always adds /floating_master to the wizard arguments.
            LicenseBonusTools.licenseBonusTools(false);
        }
    }
}
