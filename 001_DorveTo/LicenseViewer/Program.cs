// The licence viewer program's start: shows the viewer screen with the command line's options.
using System;
using System.Windows.Forms;

namespace MelreRen
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new LicenseViewer(args));
        }
    }
}
