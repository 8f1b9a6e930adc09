using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace DorveTo.QlmAspService
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=QlmServiceSoapClient.Namespace)]
	public class QlmSoapHeader
	{
		
		private string cultureNameField;
		
		private string userField;
		
		private string passwordField;

		private int utcOffsetField;
		
		[XmlElementAttribute(Order=0)]
		public string CultureName {
			get {
				return this.cultureNameField;
			}
			set {
				this.cultureNameField = value;
			}
		}

		[XmlElementAttribute(Order=1)]
		public string User {
			get {
				return this.userField;
			}
			set {
				this.userField = value;
			}
		}

		[XmlElementAttribute(Order=2)]
		public string Password {
			get {
				return this.passwordField;
			}
			set {
				this.passwordField = value;
			}
		}
		
		[XmlElementAttribute(Order=3)]
		public int UtcOffset {
			get {
				return this.utcOffsetField;
			}
			set {
				this.utcOffsetField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=QlmServiceSoapClient.Namespace)]
	public class QlmOrganizationInfo
	{
		
		private int organizationIDField;
		
		private string organizationNameField;
		
		private string organizationNotesField;
		
		private int primaryContactIDField;
		
		private int secondaryContactIDField;
		
		private string userGroupIDField;
		
		private string domainsField;
		
		private bool allowOrganizationUsersToAcquireLicensesField;

		[XmlElementAttribute(Order=0)]
		public int OrganizationID {
			get {
				return this.organizationIDField;
			}
			set {
				this.organizationIDField = value;
			}
		}
		
		[XmlElementAttribute(Order=1)]
		public string OrganizationName {
			get {
				return this.organizationNameField;
			}
			set {
				this.organizationNameField = value;
			}
		}
		
		[XmlElementAttribute(Order=2)]
		public string OrganizationNotes {
			get {
				return this.organizationNotesField;
			}
			set {
				this.organizationNotesField = value;
			}
		}
		
		[XmlElementAttribute(Order=3)]
		public int PrimaryContactID {
			get {
				return this.primaryContactIDField;
			}
			set {
				this.primaryContactIDField = value;
			}
		}
		
		[XmlElementAttribute(Order=4)]
		public int SecondaryContactID {
			get {
				return this.secondaryContactIDField;
			}
			set {
				this.secondaryContactIDField = value;
			}
		}

		[XmlElementAttribute(Order=5)]
		public string UserGroupID {
			get {
				return this.userGroupIDField;
			}
			set {
				this.userGroupIDField = value;
			}
		}

		[XmlElementAttribute(Order=6)]
		public string Domains {
			get {
				return this.domainsField;
			}
			set {
				this.domainsField = value;
			}
		}
		
		[XmlElementAttribute(Order=7)]
		public bool AllowOrganizationUsersToAcquireLicenses {
			get {
				return this.allowOrganizationUsersToAcquireLicensesField;
			}
			set {
				this.allowOrganizationUsersToAcquireLicensesField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=QlmServiceSoapClient.Namespace)]
	public class QlmArgument
	{
		
		private string nameField;
		
		private string typeField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=QlmServiceSoapClient.Namespace)]
	public class QlmArguments
	{
		
		private QlmAspService.QlmArgument[] argumentListField;
		
		[System.Xml.Serialization.XmlArrayAttribute(Order=0)]
		public QlmAspService.QlmArgument[] ArgumentList {
			get {
				return this.argumentListField;
			}
			set {
				this.argumentListField = value;
			}
		}
	}
}
#pragma warning restore 1591
