using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DorveTo
{
    public partial class QlmFloatingLicenseMgr : QlmFloatingBase
    {

        /// <summary>
        /// Reads the computer name and loads the license settings when they are available.
        /// </summary>
        private void InitializeComputerInfo()
        {
            bool hasSettings;
            // The machine name is read every time this runs. The settings list is loaded only when
            // it exists; otherwise it is left null.
            computerName = Environment.MachineName;

            hasSettings = (LicenseSettings.LicenseSettingsList != null);
            if (hasSettings == true)
            {
                LicenseSettings.LicenseSettingsList.Load(string.Empty);
            }
        }

    }
}
