namespace DorveTo
{
    /// <summary>Interface of QlmOrganizationInfo: an organization.</summary>
    public interface IQlmOrganizationInfo
    {
        int OrganizationID { get; set; }
        string OrganizationName { get; set; }
        string OrganizationNotes { get; set; }
        /// <summary>
        /// Contact IDs are plain ints. An unset contact reads as 0.
        /// </summary>
        int PrimaryContactID { get; set; }
        int SecondaryContactID { get; set; }
        string UserGroupID { get; set; }
        /// <summary>
        /// All domains are held in one string. The format is left to the caller.
        /// </summary>
        string Domains { get; set; }
        /// <summary>
        /// A bool that starts false when not set.
        /// </summary>
        bool AllowOrganizationUsersToAcquireLicenses { get; set; }
    }
}
