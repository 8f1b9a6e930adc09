/*
 * Saves node settings by writing the navigator's current node and everything under it to the file
 * at dbPath, indented.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {
        #region "private methods"


        private void SaveNodeSettings(System.Xml.XPath.XPathNavigator nav)
        {
            System.Xml.XmlWriterSettings wsettings = new System.Xml.XmlWriterSettings();

            wsettings.Indent = true;

            // Creating the writer from a path replaces any existing file there, and the using
            // block closes the file even if writing fails.
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(dbPath, wsettings))
            {
                nav.WriteSubtree(writer);
                writer.Flush();
            }
        }

        #endregion
    }
}
