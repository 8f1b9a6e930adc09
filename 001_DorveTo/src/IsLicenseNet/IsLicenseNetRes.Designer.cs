using System.ComponentModel;
using System.Globalization;

namespace IsLicenseNet
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class IsLicenseNetRes
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal IsLicenseNetRes()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager(StringTable.GetErrorMessage(31549), typeof(IsLicenseNetRes).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string LocalizedText01
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(29279), resourceCulture); }
        }

        internal static string LocalizedText02
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(29300), resourceCulture); }
        }

        internal static string LocalizedText03
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(29097), resourceCulture); }
        }

        internal static string LocalizedText04
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28997), resourceCulture); }
        }

        internal static string LocalizedText05
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(29045), resourceCulture); }
        }

        internal static string LocalizedText06
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28959), resourceCulture); }
        }

        internal static string LocalizedText07
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28930), resourceCulture); }
        }

        internal static string LocalizedText08
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28869), resourceCulture); }
        }

        internal static string LocalizedText09
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28913), resourceCulture); }
        }

        internal static string LocalizedText10
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28897), resourceCulture); }
        }

        internal static string LocalizedText11
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28802), resourceCulture); }
        }

        internal static string LocalizedText12
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28853), resourceCulture); }
        }

        internal static string LocalizedText13
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28746), resourceCulture); }
        }

        internal static string LocalizedText14
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28789), resourceCulture); }
        }

        internal static string LocalizedText15
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28696), resourceCulture); }
        }

        internal static string LocalizedText16
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28674), resourceCulture); }
        }

        internal static string LocalizedText17
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(28712), resourceCulture); }
        }

        internal static string LocalizedText18
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(30668), resourceCulture); }
        }

        internal static string LocalizedText19
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(30706), resourceCulture); }
        }

        internal static string LocalizedText20
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(30689), resourceCulture); }
        }

        internal static string LocalizedText21
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(30609), resourceCulture); }
        }

        internal static string LocalizedText22
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(30595), resourceCulture); }
        }

        internal static string LocalizedText23
        {
            get { return ResourceManager.GetString(StringTable.GetErrorMessage(30638), resourceCulture); }
        }
    }
}
