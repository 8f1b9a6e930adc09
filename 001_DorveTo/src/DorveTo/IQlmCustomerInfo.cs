using System;

namespace DorveTo
{
    /// <summary>Interface of QlmCustomerInfo: a customer.</summary>
    public interface IQlmCustomerInfo
    {
        /// <summary>
        /// All strings. Implementers decide whether empty or null means absent.
        /// </summary>
        string FullName { get; set; }
        string Email { get; set; }
        string Phone { get; set; }
        string Fax { get; set; }
        string Mobile { get; set; }
        string Company { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Zip { get; set; }
        string Country { get; set; }
        string IpAddress { get; set; }
        string Notes { get; set; }
        string CreatedByAffiliate { get; set; }
        /// <summary>
        /// CustomerID is a string, although the organisation's contact IDs are ints.
        /// </summary>
        string CustomerID { get; set; }
        /// <summary>
        /// Both bools start false, so a consent that was never set reads as no consent.
        /// </summary>
        bool IncludeInMailList { get; set; }
        bool PrivacyConsent { get; set; }
        /// <summary>
        /// A value type. An unset date is DateTime.MinValue, not null.
        /// </summary>
        DateTime PrivacyConsentLastUpdate { get; set; }
        DateTime CreationDate { get; set; }
        DateTime ModifiedDate { get; set; }
        /// <summary>
        /// A reference the holder may leave null, so check it before reading members through it.
        /// </summary>
        IQlmOrganizationInfo OrganizationInfo { get; set; }
        string LoginName { get; set; }
        string TransientData { get; set; }
        string UserData1 { get; set; }
        string ExternalID { get; set; }
        string EmailDistributionList { get; set; }
    }
}
