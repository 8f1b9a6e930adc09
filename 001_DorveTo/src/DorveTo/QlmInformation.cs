/*
 * Loads database and product version details from a serialized XML dataset into an existing
 * DbInfo. InitFromXml deserializes into a fresh NewDataSet wrapper, then Init copies every field
 * of the resulting DbInfo onto the current instance, so callers holding this object see the
 * update.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace DorveTo
{
    public class NewDataSet
    {
        /// <summary>
        /// Binds the child element named DbInfo; if it is absent, DbInfo stays null.
        /// </summary>
        [XmlElement("DbInfo")]
        public DbInfo DbInfo { get; set; }
    }

    public class DbInfo
    {
        public string DbVersion, ProductVersion;
        public DateTime LastDbUpdate, LastProductUpdate, LastAffiliatesUpdate;
        public string LicenseKey, PortalLicenseKey, WebServiceVersion, PortalLicenseKeys, DbVersionHistory;

        public DateTime LastCustomersUpdate, LastOrganizationsUpdate, LastEmailTemplatesUpdate, LastSearchesUpdate;
        /// <summary>
        /// Copies field by field so this instance is updated in place; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public void Init(DbInfo si)
        {
            this.LastAffiliatesUpdate = si.LastAffiliatesUpdate;
            this.LastCustomersUpdate = si.LastCustomersUpdate;
            this.LastDbUpdate = si.LastDbUpdate;
            this.LastEmailTemplatesUpdate = si.LastEmailTemplatesUpdate;
            this.LastOrganizationsUpdate = si.LastOrganizationsUpdate;
            this.LastProductUpdate = si.LastProductUpdate;
            this.LastSearchesUpdate = si.LastSearchesUpdate;

            this.DbVersion = si.DbVersion;
            this.DbVersionHistory = si.DbVersionHistory;
            this.PortalLicenseKeys = si.PortalLicenseKeys;
            this.ProductVersion = si.ProductVersion;
            this.ProductVersion = si.ProductVersion;
            this.WebServiceVersion = si.WebServiceVersion;
            this.LicenseKey = si.LicenseKey;
            this.PortalLicenseKey = si.PortalLicenseKey;
        }
        public void InitFromXml(string xml)
        {
            // The serializer expects the root element to be named after the wrapper type,
            // NewDataSet.
            XmlSerializer x = new XmlSerializer(typeof(NewDataSet));

            DbInfo newInfo;
            using (var sr = new StringReader(xml) )
            {
                // Malformed XML or a wrong root makes Deserialize throw InvalidOperationException,
                // before any field of this instance changes.
                NewDataSet set = (NewDataSet)x.Deserialize(sr);
                newInfo = set.DbInfo;
            }
            // A reply without a DbInfo element passes null here, and Init then throws.
            Init(newInfo);
        }
    }
}
