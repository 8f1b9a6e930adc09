// Stand-in for the DevExpress look-and-feel component (DefaultLookAndFeel), which is not served.
// Skins are drawn by DevExpress's own renderer, which is not rebuilt: the stand-in keeps the skin
// name that the program sets and reads, and draws with the plain WinForms look.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public class LookAndFeelSettings
    {
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
    }
}
