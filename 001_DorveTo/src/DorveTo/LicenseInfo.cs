using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace DorveTo
{
    /// <summary>Licence information read from a server reply.</summary>
    public class LicenseInfo : ILicenseInfo
    {
        /// <summary>
        /// Starts at NotSet, so an object that was never filled can be told apart from one filled
        /// from a reply.
        /// </summary>
        public ReturnStatus Status { get; set; } = ReturnStatus.NotSet;
        public EServerErrorCode ServerErrorCode { get; set; }
        /// <summary>
        /// These strings start empty rather than null, so callers can read Length without a null
        /// check.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        public string InfoMessage { get; set; } = string.Empty;
        public string WarningMessage { get; set; } = string.Empty;
        public string ActivationKey { get; set; } = string.Empty;
        public string ComputerKey { get; set; } = string.Empty;
        public int LicenseStatus { get; set; }
        public string Features { get; set; } = string.Empty;
        public string NewFeatures { get; set; } = string.Empty;
        public DateTime ExpiryDate { get; set; }
        public DateTime NewExpiryDate { get; set; }
        public DateTime ActivationDate { get; set; }
        public DateTime MaintenanceRenewalDate { get; set; }
        public DateTime ServerDate { get; set; }
        public DateTime OrderDate { get; set; }
        public int Duration { get; set; }
        public int NumLicenses { get; set; }
        public int AvailableLicenses { get; set; }
        public int ActivationCount { get; set; }
        public int FloatingSeats { get; set; }
        /// <summary>
        /// Starts at -1 rather than 0, so an unset value differs from a count of zero seats.
        /// </summary>
        public int NewFloatingSeats { get; set; } = -1;
        public int ProductID { get; set; }
        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public string ProductName { get; set; }
        public string ProductProperties { get; set; }
        public string BundleID { get; set; }
        public ELicenseModel LicenseModel { get; set; }
        public EOrderStatus OrderStatus { get; set; }
        public EComputerType ComputerType { get; set; }
        public string LatestVersion { get; set; }
        public string LatestVersionUrl { get; set; }
        public string LatestVersionNotes { get; set; }
        public string EligibleVersion { get; set; }
        public string FloatingLicenseLocation { get; set; }
        public string RegisteredComputerName { get; set; }
        public string RegisteredComputerKey { get; set; }
        public string RegisteredComputerID { get; set; }
        public string ComputerID { get; set; }
        public string ComputerName { get; set; }
        public string AuthorizationCode { get; set; }
        public string VendorID { get; set; }
        public bool UsesAdminEncryption { get; set; }
        public string FullName { get; set; }
        public string Company { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string OrganizationName { get; set; }
        public int OrganizationID { get; set; }
        public string OrderID { get; set; }
        public string ReceiptID { get; set; }
        public string AffiliateID { get; set; }
        public int UserID { get; set; }
        public string UserData { get; set; }
        public string UserAccountPwd { get; set; }
        public string Comment { get; set; }
        public string LegacyKey { get; set; }
        public bool GenericLicense { get; set; }
        public bool RevokedLicense { get; set; }
        public int MaxReleaseCount { get; set; }
        public int MaxReleasePeriodInDays { get; set; }
        public int NonInstalledOrdersCount { get; set; }
        public int RemainingDeactivations { get; set; }

        /// <summary>
        /// Reads a licence file: the server's licence reply, signed, read by the reply parser.
        /// </summary>
        public void LoadLicenseXml(string licenseXml, string computerID)
        {
            // The parser takes its target by ref. The local lets it write into this object. If it
            // swaps in another object, that object is dropped and this one keeps only what was
            // written to it first.
            ILicenseInfo info = this;
            string message = string.Empty;
            new QlmLicense(false).ParseResults(licenseXml, ref info, ref message);
            // Set after parsing, so the argument wins over any ComputerID the parser wrote.
            ComputerID = computerID;
        }

        /// <summary>Fills the fields from a licence row whose columns carry the field names.</summary>
        public void Initialize(DataRow dataRow)
        {
            // Column returns the current value when the column is missing or DBNull. Fields the
            // row does not carry keep their prior values, so one row can top up a partly filled
            // object.
            ActivationKey = Column(dataRow, "ActivationKey", ActivationKey);
            ComputerKey = Column(dataRow, "ComputerKey", ComputerKey);
            ComputerID = Column(dataRow, "ComputerID", ComputerID);
            ComputerName = Column(dataRow, "ComputerName", ComputerName);
            Features = Column(dataRow, "Features", Features);
            // Numeric columns go through Convert.ChangeType. A non-numeric string throws
            // FormatException and an out-of-range value throws OverflowException. Neither is
            // caught here.
            ProductID = Column(dataRow, "ProductID", ProductID);
            MajorVersion = Column(dataRow, "MajorVersion", MajorVersion);
            MinorVersion = Column(dataRow, "MinorVersion", MinorVersion);
            NumLicenses = Column(dataRow, "NumLicenses", NumLicenses);
            FloatingSeats = Column(dataRow, "FloatingSeats", FloatingSeats);
            // A date held as text is parsed with the invariant culture. For example "2024-01-31"
            // reads the same on any machine, but a locale-specific form such as "31.01.2024"
            // fails.
            ExpiryDate = Column(dataRow, "ExpiryDate", ExpiryDate);
            ActivationDate = Column(dataRow, "ActivationDate", ActivationDate);
            ActivationCount = Column(dataRow, "ActivationCount", ActivationCount);
            FullName = Column(dataRow, "FullName", FullName);
            Company = Column(dataRow, "Company", Company);
            Email = Column(dataRow, "Email", Email);
            OrderID = Column(dataRow, "OrderID", OrderID);
            UserData = Column(dataRow, "UserData", UserData);
        }

        /// <summary>Fills the fields from a row of the activation log.</summary>
        public void InitializeFromActivationLog(DataRow dataRow)
        {
            // Unlike Initialize, every field listed here is overwritten from the log, even when
            // the log holds an empty value.
            ActivationLog log = new ActivationLog(dataRow);
            ActivationKey = log.ActivationKey;
            ComputerKey = log.ComputerKey;
            ComputerID = log.ComputerID;
            ComputerName = log.ComputerName;
            ActivationDate = log.ActivationDate;
            ActivationCount = log.ActivationCount;
            ComputerType = log.ComputerType;
            // Maps differing names: UserData from UserData1, and Email and FullName from the
            // ActivationEmail and ActivationFullName entries.
            UserData = log.UserData1;
            UserID = log.UserID;
            Email = log.ActivationEmail;
            FullName = log.ActivationFullName;
        }

        /// <summary>
        /// Writes every public read/write property through XmlSerializer. The type needs its
        /// implicit parameterless constructor for this. The declaration says utf-16 because
        /// StringWriter reports UTF-16.
        /// </summary>
        public string SerializeToXml()
        {
            using (StringWriter writer = new StringWriter())
            {
                // A new serializer is built on every call.
                new XmlSerializer(typeof(LicenseInfo)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>One LicenseInfo per row of the first table of a data set sent as XML.</summary>
        public static List<ILicenseInfo> LoadLicenseInfoListFromDataset(string dataSet, out string errorMessage)
        {
            // An empty message means no exception was caught, even when the list comes back empty.
            errorMessage = string.Empty;
            List<ILicenseInfo> list = new List<ILicenseInfo>();
            try
            {
                DataSet ds = QlmXmlUtils.LoadDataSetFromXml(dataSet);
                // A null data set, or one with no tables, yields an empty list and leaves the
                // message empty.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Only the first table is read. Any other tables are ignored.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // A fresh object per row, so values never carry over between rows.
                        LicenseInfo li = new LicenseInfo();
                        li.Initialize(row);
                        list.Add(li);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows converted before the failure stay in the list. The caller gets a partial
                // list together with the message.
                errorMessage = ex.Message;
            }
            return list;
        }

        /// <summary>
        /// Returns defaultValue for a missing column or DBNull. Otherwise the value is converted
        /// with the invariant culture, so a string "42" becomes 42 for T int. A Nullable T throws
        /// InvalidCastException here.
        /// </summary>
        private static T Column<T>(DataRow row, string name, T defaultValue)
        {
            if (!row.Table.Columns.Contains(name) || row[name] == DBNull.Value)
                return defaultValue;
            return (T)Convert.ChangeType(row[name], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
