using System;
using Microsoft.Win32;

namespace QlmIO
{
    public static class QlmRegistry
    {
        /// <summary>
        /// True when the current user's registry can be written (HKCU\Software opens for writing).
        /// </summary>
        public static bool CurrentUserAccessAllowed
        {
            get
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software"))
                    {
                        return key != null;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
