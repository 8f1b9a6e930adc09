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

        #endregion Properties
    }
}
