using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorveTo;



namespace DorveTo
{
    /// <summary>
    /// Exposed to COM under this ProgId and Guid, so changing either breaks clients that create or
    /// bind to it by those values.
    /// </summary>
    [ProgId("Bratelor.QlmProductInfo")]
    [Guid("AFAE6599-CC35-41B1-8B92-32B2ED222F10")]
    [ComVisible(true)]
    [System.ComponentModel.ToolboxItem(false)]
    public class QlmProductInfo : IQlmProductInfo
    {
        #region Instance fields

        private string gmb;
        private int gmc;
        private int gmd;
        private int gme;
        private DateTime gmf;
        private string gmg;
        private string gmh;
        private string gmi;

        private string gmj;
        private string gmk;

        #endregion Instance fields

        #region Constructor

        /// <summary>
        /// Parameterless constructor lets COM clients create the object; every field then keeps its
        /// default: null strings, zero numbers and DateTime.MinValue.
        /// </summary>
        public QlmProductInfo()
        {
        }

        /// <summary>
        /// Sets only name, id and version; release date, features, latest-version details and
        /// product data stay at their defaults until assigned.
        /// </summary>
        public QlmProductInfo(string productName, int productID, int majorVersion, int minorVersion)
        {
            ProductName = productName;
            ProductID = productID;
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// No property checks its value, so null, empty or negative values are stored as given.
        /// </summary>
        public string ProductName
        {
            get { return gmb; }
            set { gmb = value; }
        }

        public int ProductID
        {
            get { return gmc; }
            set { gmc = value; }
        }

        public int MajorVersion
        {
            get { return gmd; }
            set { gmd = value; }
        }

        public int MinorVersion
        {
            get { return gme; }
            set { gme = value; }
        }

        public DateTime ReleaseDate
        {
            get { return gmf; }
            set { gmf = value; }
        }

        public string Features
        {
            get { return gmg; }
            set { gmg = value; }
        }

        public string LatestVersion
        {
            get { return gmh; }
            set { gmh = value; }
        }

        public string LatestVersionUrl
        {
            get { return gmi; }
            set { gmi = value; }
        }

        public string LatestVersionNotes
        {
            get { return gmj; }
            set { gmj = value; }
        }

        public string ProductData
        {
            get { return gmk; }
            set { gmk = value; }
        }

        public string EncryptionKey { get; set; }

        public string Guid { get; set; }

        public string Filename { get; set; }

        public string Type { get; set; }

        public string ManufacturerVendorID { get; set; }

        public string PublisherVendorID { get; set; }

        public string VendorProductID { get; set; }

        public DateTime DemoExpirationDate { get; set; }

        /// <summary>
        /// The product's version as the server gives it; the static Version is the library's
        /// own.
        /// </summary>
        string IQlmProductInfo.Version { get; set; }

        string IQlmProductInfo.Name
        {
            get { return ProductName; }
            set { ProductName = value; }
        }

        #endregion Properties

        #region Static helpers

        /// <summary>
        /// The version of this library, written at the head of its trace lines.
        /// </summary>
        public static string Version
        {
            get { return typeof(QlmProductInfo).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Name of the web method that lists the products; it is sent encoded with the service
        /// key.
        /// </summary>
        internal const string DownloadProductsMethod = "DownloadProducts";

        public static bool IsWindows()
        {
            return OperatingSystem.IsWindows();
        }

        /// <summary>
        /// True inside a remote desktop session; always false off Windows.
        /// </summary>
        public static bool IsOnRdpSession()
        {
            return IsWindows() && SystemInformation.TerminalServerSession;
        }

        /// <summary>
        /// Key of the settings file's own encryption (QlmCrypto): this class's COM Guid. The licence
        /// viewer encrypts its settings with it too.
        /// </summary>
        public static string Key()
        {
            return typeof(QlmProductInfo).GUID.ToString("N");
        }

        /// <summary>
        /// No setting in these sources selects another mode, so the registry store is always
        /// read.
        /// </summary>
        internal static bool IsQlmEntAppsMode()
        {
            return true;
        }

        /// <summary>
        /// The file of the running program.
        /// </summary>
        internal static string GetAppExtractionFile()
        {
            return Application.ExecutablePath;
        }

        /// <summary>
        /// The error thrown when the settings that initialise a licence cannot be loaded.
        /// </summary>
        internal static Exception CreateInitOnlyException(string message)
        {
            return new Exception(message);
        }

        #endregion Static helpers
    }
}
