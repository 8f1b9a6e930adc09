using System;
using System.Data;

namespace DorveTo
{
    /// <summary>A customer as the server describes it.</summary>
    public class QlmCustomerInfo : IQlmCustomerInfo
    {
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string IpAddress { get; set; }
        public string Notes { get; set; }
        public string CreatedByAffiliate { get; set; }
        public string CustomerID { get; set; }
        public bool IncludeInMailList { get; set; }
        public bool PrivacyConsent { get; set; }
        public DateTime PrivacyConsentLastUpdate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// Created here so the full constructor can set OrganizationID without a null check. The
        /// copy constructor replaces it.
        /// </summary>
        public IQlmOrganizationInfo OrganizationInfo { get; set; } = new QlmOrganizationInfo();
        public string LoginName { get; set; }
        public string TransientData { get; set; }
        public string UserData1 { get; set; }
        public string ExternalID { get; set; }
        public string EmailDistributionList { get; set; }

        public QlmCustomerInfo()
        {
        }

        /// <summary>
        /// The parameter order is not the property order: after address2 come state, country,
        /// ipAddress, zip, city. All are strings, so a positional swap compiles and silently
        /// crosses fields. The dates and TransientData are not set here and keep their defaults.
        /// </summary>
        public QlmCustomerInfo(string fullName, string email, string phone, string fax, string mobile, string company,
            string address1, string address2, string state, string country, string ipAddress, string zip, string city,
            string notes, string createdByAffiliate, string customerID, bool includeInMailList, bool privacyConsent,
            int organizationID, string loginName, string userData1, string externalID, string emailDistributionList)
        {
            FullName = fullName; Email = email; Phone = phone; Fax = fax; Mobile = mobile; Company = company;
            Address1 = address1; Address2 = address2; State = state; Country = country; IpAddress = ipAddress;
            Zip = zip; City = city; Notes = notes; CreatedByAffiliate = createdByAffiliate; CustomerID = customerID;
            IncludeInMailList = includeInMailList; PrivacyConsent = privacyConsent;
            OrganizationInfo.OrganizationID = organizationID;
            LoginName = loginName; UserData1 = userData1; ExternalID = externalID; EmailDistributionList = emailDistributionList;
        }

        /// <summary>
        /// The -1 passed for organizationID never survives, because the body replaces
        /// OrganizationInfo with one built from source's. The dates and TransientData have no
        /// parameter, so they are copied afterwards. A null source throws before the body runs.
        /// </summary>
        public QlmCustomerInfo(IQlmCustomerInfo source)
            : this(source.FullName, source.Email, source.Phone, source.Fax, source.Mobile, source.Company,
                source.Address1, source.Address2, source.State, source.Country, source.IpAddress, source.Zip, source.City,
                source.Notes, source.CreatedByAffiliate, source.CustomerID, source.IncludeInMailList, source.PrivacyConsent,
                -1, source.LoginName, source.UserData1, source.ExternalID, source.EmailDistributionList)
        {
            OrganizationInfo = new QlmOrganizationInfo(source.OrganizationInfo);
            PrivacyConsentLastUpdate = source.PrivacyConsentLastUpdate;
            CreationDate = source.CreationDate;
            ModifiedDate = source.ModifiedDate;
            TransientData = source.TransientData;
        }

        /// <summary>The customer columns of a row (the same names as the server's customer table).</summary>
        public QlmCustomerInfo(DataRow row)
        {
            // Only these fields are read. Every other property keeps its default, and
            // OrganizationInfo stays the fresh empty one.
            FullName = Column(row, "FullName"); Email = Column(row, "Email"); Phone = Column(row, "Phone");
            Fax = Column(row, "Fax"); Mobile = Column(row, "Mobile"); Company = Column(row, "Company");
            Address1 = Column(row, "Address1"); Address2 = Column(row, "Address2"); City = Column(row, "City");
            State = Column(row, "State"); Zip = Column(row, "Zip"); Country = Column(row, "Country");
            IpAddress = Column(row, "IPAddress"); Notes = Column(row, "Notes"); CustomerID = Column(row, "CustomerID");
        }

        /// <summary>
        /// A missing column and a DBNull value both give an empty string, so a row from a narrower
        /// table still builds a customer.
        /// </summary>
        private static string Column(DataRow row, string name)
        {
            return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? row[name].ToString() : string.Empty;
        }
    }
}
