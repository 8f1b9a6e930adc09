using System;

namespace DorveTo
{
	///<summary>
	/// Organization information descriptor.
	///</summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.ToolboxItem(false)]
	[System.Runtime.InteropServices.Guid("1892D4AD-888D-4A2F-A8AE-6C37AF3EDDD2")]
	[System.Runtime.InteropServices.ProgId("Bratelor.QlmOrganizationInfo")]
	public class QlmOrganizationInfo : IQlmOrganizationInfo
	{
		private int organizationID;
		private string organizationName;
		private string organizationNotes;
		private string domains;

		private int primaryContactID;
		private int secondaryContactID;
		private string userGroupID;
		/// <summary>
		/// This is false unless it is set explicitly or copied from a source, so organization users
		/// cannot acquire licenses from the portal by default.
		/// </summary>
		private bool allowOrganizationUsersToAcquireLicenses = false;

		/// <summary>
		/// Creates a new instance of the QlmOrganizationInfo class.
		/// </summary>
		public QlmOrganizationInfo()
		{
			// A new organization starts with ID -1, and all other fields keep their type defaults.
			organizationID = -1;
		}

		/// <summary>
		/// Creates a new instance of the QlmOrganizationInfo class.
		/// </summary>
		/// <param name="source">The source instance to clone the organization information from.</param>
		public QlmOrganizationInfo(IQlmOrganizationInfo source)
		{
			// A null source gives the same state as the parameterless constructor rather than
			// throwing.
			if (source == null)
			{
				organizationID = -1;
			}
			else
			{
				// Copies every property exposed by IQlmOrganizationInfo. The strings are shared
				// references, which is harmless because .NET strings are immutable.
				organizationID = source.OrganizationID;
				organizationName = source.OrganizationName;
				organizationNotes = source.OrganizationNotes;
				domains = source.Domains;
				primaryContactID = source.PrimaryContactID;
				secondaryContactID = source.SecondaryContactID;
				userGroupID = source.UserGroupID;
				allowOrganizationUsersToAcquireLicenses = source.AllowOrganizationUsersToAcquireLicenses;
			}
		}
		/// <summary>
		/// Gets or sets the organization ID for the organization.
		/// </summary>
		public int OrganizationID
		{
			get { return organizationID; }
			set { organizationID = value; }
		}
		/// <summary>
		/// Gets or sets the organization name..
		/// </summary>
		public string OrganizationName
		{
			get { return organizationName; }
			set { organizationName = value; }
		}
		/// <summary>
		/// Gets or sets the notes for the organization.
		/// </summary>
		public string OrganizationNotes
		{
			get { return organizationNotes; }
			set { organizationNotes = value; }
		}
		/// <summary>
		/// Gets or sets the Primary contact ID for the organization.
		/// </summary>
		public int PrimaryContactID
		{
			get { return primaryContactID; }
			set { primaryContactID = value; }
		}
		/// <summary>
		/// Gets or sets the Secondary contact ID for the organization.
		/// </summary>
		public int SecondaryContactID
		{
			get { return secondaryContactID; }
			set { secondaryContactID = value; }
		}
		/// <summary>
		/// Gets or sets the Primary user group ID for the organization.
		/// </summary>
		public string UserGroupID
		{
			get { return userGroupID; }
			set { userGroupID = value; }
		}
		/// <summary>
		/// Contains a comma (;) separated list of domain names which the organization uses.
		/// </summary>
		public string Domains
		{
			// The value is stored exactly as given. Nothing here splits it into separate domains
			// or checks it.
			get { return domains; }
			set { domains = value; }
		}
		/// <summary>
		/// Gets or sets whether members of the organization are able to acquire licenses from the license portal or not.
		/// </summary>
		public bool AllowOrganizationUsersToAcquireLicenses
		{
			get { return allowOrganizationUsersToAcquireLicenses; }
			set { allowOrganizationUsersToAcquireLicenses = value; }
		}
	}
}
