namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.license-vendor.example/qlmweb")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.license-vendor.example/qlmweb", IsNullable=false)]
    public partial class QlmSoapHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string cultureNameField;
        
        private string userField;
        
        private string passwordField;
        
        private int utcOffsetField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public string CultureName {
            get {
                return this.cultureNameField;
            }
            set {
                this.cultureNameField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public int UtcOffset {
            get {
                return this.utcOffsetField;
            }
            set {
                this.utcOffsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.license-vendor.example/qlmweb")]
    public partial class QlmOrganizationInfo {
        
        private int organizationIDField;
        
        private string organizationNameField;
        
        private string organizationNotesField;
        
        private int primaryContactIDField;
        
        private int secondaryContactIDField;
        
        private string userGroupIDField;
        
        private string domainsField;

        private bool allowOrganizationUsersToAcquireLicensesField;

        public int OrganizationID {
            get {
                return this.organizationIDField;
            }
            set {
                this.organizationIDField = value;
            }
        }
        
        public string OrganizationName {
            get {
                return this.organizationNameField;
            }
            set {
                this.organizationNameField = value;
            }
        }
        
        public string OrganizationNotes {
            get {
                return this.organizationNotesField;
            }
            set {
                this.organizationNotesField = value;
            }
        }
        
        public int PrimaryContactID {
            get {
                return this.primaryContactIDField;
            }
            set {
                this.primaryContactIDField = value;
            }
        }
        
        public int SecondaryContactID {
            get {
                return this.secondaryContactIDField;
            }
            set {
                this.secondaryContactIDField = value;
            }
        }
        
        public string UserGroupID {
            get {
                return this.userGroupIDField;
            }
            set {
                this.userGroupIDField = value;
            }
        }
        
        public string Domains {
            get {
                return this.domainsField;
            }
            set {
                this.domainsField = value;
            }
        }

        public bool AllowOrganizationUsersToAcquireLicenses {
            get {
                return this.allowOrganizationUsersToAcquireLicensesField;
            }
            set {
                this.allowOrganizationUsersToAcquireLicensesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.license-vendor.example/qlmweb")]
    public partial class QlmArgument {
        
        private string nameField;
        
        private string typeField;
        
        private string valueField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.license-vendor.example/qlmweb")]
    public partial class LicenseInfo {
        
        private string warningField;
        
        private string errorField;
        
        private string resultField;
        
        private string avkeyField;
        
        private string computerKeyField;
        
        private string registeredComputerNameField;
        
        private string registeredComputerKeyField;
        
        private string registeredComputerIDField;
        
        private string userFullNameField;
        
        private string userCompanyField;
        
        private string countryField;
        
        private string affiliateIDField;
        
        private string userEmailField;
        
        private string latestVersionField;
        
        private string eligibleVersionField;
        
        private string latestVersionUrlField;
        
        private string latestVersionNotesField;
        
        private ReturnStatus statusField;
        
        private int licenseStatusField;
        
        private int durationField;
        
        private string vendorIDField;

        private bool usesAdminEncryptionField;
        
        private string floatingLicenseLocationField;
        
        private int licenseIDField;
        
        private string featuresField;
        
        private string orderIDField;
        
        private string receiptIDField;
        
        private string subscriptionIDField;

        private ELicenseModel licenseModelField;
        
        private int productIDField;
        
        private int majorVersionField;
        
        private int minorVersionField;
        
        private int numLicensesField;
        
        private int floatingSeatsField;
        
        private string authorizationCodeField;
        
        private ELicenseEvent licenseEventField;
        
        private string userDataField;
        
        private EComputerType computerTypeField;
        
        private string newFeaturesField;
        
        private int newFloatingSeatsField;
        
        private string computerIDField;
        
        private string computerNameField;

        private EOrderStatus orderStatusField;
        
        private string commentField;
        
        private string legacyKeyField;
        
        private bool genericLicenseField;
        
        private int availableLicensesField;
        
        private bool disabledField;
        
        private int activationCountField;
        
        private string productPropertiesField;
        
        private string bundleIDField;
        
        private string productNameField;
        
        private int maxReleaseCountField;
        
        private int maxReleasePeriodInDaysField;

        private int organizationIDField;

        private string userOrganizationNameField;

        private string userAccountPwdField;

        private int userIDField;

        private int nonInstalledOrdersCountField;
        
        private string clientVersionField;
        
        private string ip_addressField;
        
        private int remainingDeactivationsField;
        
        private bool enableMaintenancePlanField;
        
        private string emailDistributionListField;
        
        private string serverDateField;
        
        private string expiryDateField;
        
        private string releaseDateField;
        
        private string activationDateField;
        
        private string maintenanceRenewalDateField;
        
        private int errorCodeField;
        
        private int resultCodeField;
        
        private string newExpiryDateField;
        
        private string orderDateField;
        
        private string offlineExpiryDateField;
        
        private string lastAccessedDateField;
        
        private string serverVersionField;
        
        private string keysField;
        
        private string pckeyField;
        
        private string activationEmailField;
        
        private string activationFullNameField;
        
        public string warning {
            get {
                return this.warningField;
            }
            set {
                this.warningField = value;
            }
        }
        
        public string error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        public string result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public string avkey {
            get {
                return this.avkeyField;
            }
            set {
                this.avkeyField = value;
            }
        }
        
        public string computerKey {
            get {
                return this.computerKeyField;
            }
            set {
                this.computerKeyField = value;
            }
        }
        
        public string registeredComputerName {
            get {
                return this.registeredComputerNameField;
            }
            set {
                this.registeredComputerNameField = value;
            }
        }
        
        public string registeredComputerKey {
            get {
                return this.registeredComputerKeyField;
            }
            set {
                this.registeredComputerKeyField = value;
            }
        }
        
        public string registeredComputerID {
            get {
                return this.registeredComputerIDField;
            }
            set {
                this.registeredComputerIDField = value;
            }
        }
        
        public string userFullName {
            get {
                return this.userFullNameField;
            }
            set {
                this.userFullNameField = value;
            }
        }
        
        public string userCompany {
            get {
                return this.userCompanyField;
            }
            set {
                this.userCompanyField = value;
            }
        }
        
        public string country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        public string affiliateID {
            get {
                return this.affiliateIDField;
            }
            set {
                this.affiliateIDField = value;
            }
        }
        
        public string userEmail {
            get {
                return this.userEmailField;
            }
            set {
                this.userEmailField = value;
            }
        }
        
        public string latestVersion {
            get {
                return this.latestVersionField;
            }
            set {
                this.latestVersionField = value;
            }
        }
        
        public string eligibleVersion {
            get {
                return this.eligibleVersionField;
            }
            set {
                this.eligibleVersionField = value;
            }
        }
        
        public string latestVersionUrl {
            get {
                return this.latestVersionUrlField;
            }
            set {
                this.latestVersionUrlField = value;
            }
        }
        
        public string latestVersionNotes {
            get {
                return this.latestVersionNotesField;
            }
            set {
                this.latestVersionNotesField = value;
            }
        }
        
        public ReturnStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int licenseStatus {
            get {
                return this.licenseStatusField;
            }
            set {
                this.licenseStatusField = value;
            }
        }
        
        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public string vendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        public bool usesAdminEncryption {
            get {
                return this.usesAdminEncryptionField;
            }
            set {
                this.usesAdminEncryptionField = value;
            }
        }
        
        public string floatingLicenseLocation {
            get {
                return this.floatingLicenseLocationField;
            }
            set {
                this.floatingLicenseLocationField = value;
            }
        }
        
        public int licenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        
        public string features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
            }
        }
        
        public string orderID {
            get {
                return this.orderIDField;
            }
            set {
                this.orderIDField = value;
            }
        }
        
        public string receiptID {
            get {
                return this.receiptIDField;
            }
            set {
                this.receiptIDField = value;
            }
        }
        
        public string subscriptionID {
            get {
                return this.subscriptionIDField;
            }
            set {
                this.subscriptionIDField = value;
            }
        }
        
        public ELicenseModel licenseModel {
            get {
                return this.licenseModelField;
            }
            set {
                this.licenseModelField = value;
            }
        }
        
        public int productID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public int majorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
            }
        }
        
        public int minorVersion {
            get {
                return this.minorVersionField;
            }
            set {
                this.minorVersionField = value;
            }
        }
        
        public int numLicenses {
            get {
                return this.numLicensesField;
            }
            set {
                this.numLicensesField = value;
            }
        }
        
        public int floatingSeats {
            get {
                return this.floatingSeatsField;
            }
            set {
                this.floatingSeatsField = value;
            }
        }
        
        public string authorizationCode {
            get {
                return this.authorizationCodeField;
            }
            set {
                this.authorizationCodeField = value;
            }
        }
        
        public ELicenseEvent licenseEvent {
            get {
                return this.licenseEventField;
            }
            set {
                this.licenseEventField = value;
            }
        }
        
        public string userData {
            get {
                return this.userDataField;
            }
            set {
                this.userDataField = value;
            }
        }
        
        public EComputerType computerType {
            get {
                return this.computerTypeField;
            }
            set {
                this.computerTypeField = value;
            }
        }
        
        public string newFeatures {
            get {
                return this.newFeaturesField;
            }
            set {
                this.newFeaturesField = value;
            }
        }
        
        public int newFloatingSeats {
            get {
                return this.newFloatingSeatsField;
            }
            set {
                this.newFloatingSeatsField = value;
            }
        }
        
        public string computerID {
            get {
                return this.computerIDField;
            }
            set {
                this.computerIDField = value;
            }
        }
        
        public string computerName {
            get {
                return this.computerNameField;
            }
            set {
                this.computerNameField = value;
            }
        }
        
        public EOrderStatus orderStatus {
            get {
                return this.orderStatusField;
            }
            set {
                this.orderStatusField = value;
            }
        }
        
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        public string legacyKey {
            get {
                return this.legacyKeyField;
            }
            set {
                this.legacyKeyField = value;
            }
        }
        
        public bool genericLicense {
            get {
                return this.genericLicenseField;
            }
            set {
                this.genericLicenseField = value;
            }
        }
        
        public int availableLicenses {
            get {
                return this.availableLicensesField;
            }
            set {
                this.availableLicensesField = value;
            }
        }
        
        public bool disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
        
        public int activationCount {
            get {
                return this.activationCountField;
            }
            set {
                this.activationCountField = value;
            }
        }
        
        public string productProperties {
            get {
                return this.productPropertiesField;
            }
            set {
                this.productPropertiesField = value;
            }
        }
        
        public string bundleID {
            get {
                return this.bundleIDField;
            }
            set {
                this.bundleIDField = value;
            }
        }
        
        public string productName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        public int maxReleaseCount {
            get {
                return this.maxReleaseCountField;
            }
            set {
                this.maxReleaseCountField = value;
            }
        }
        
        public int maxReleasePeriodInDays {
            get {
                return this.maxReleasePeriodInDaysField;
            }
            set {
                this.maxReleasePeriodInDaysField = value;
            }
        }

        public int organizationID {
            get {
                return this.organizationIDField;
            }
            set {
                this.organizationIDField = value;
            }
        }

        public string userOrganizationName {
            get {
                return this.userOrganizationNameField;
            }
            set {
                this.userOrganizationNameField = value;
            }
        }

        public string userAccountPwd {
            get {
                return this.userAccountPwdField;
            }
            set {
                this.userAccountPwdField = value;
            }
        }

        public int userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }

        public int nonInstalledOrdersCount {
            get {
                return this.nonInstalledOrdersCountField;
            }
            set {
                this.nonInstalledOrdersCountField = value;
            }
        }

        public string clientVersion {
            get {
                return this.clientVersionField;
            }
            set {
                this.clientVersionField = value;
            }
        }
        
        public string ip_address {
            get {
                return this.ip_addressField;
            }
            set {
                this.ip_addressField = value;
            }
        }
        
        public int remainingDeactivations {
            get {
                return this.remainingDeactivationsField;
            }
            set {
                this.remainingDeactivationsField = value;
            }
        }
        
        public bool enableMaintenancePlan {
            get {
                return this.enableMaintenancePlanField;
            }
            set {
                this.enableMaintenancePlanField = value;
            }
        }
        
        public string emailDistributionList {
            get {
                return this.emailDistributionListField;
            }
            set {
                this.emailDistributionListField = value;
            }
        }
        
        public string serverDate {
            get {
                return this.serverDateField;
            }
            set {
                this.serverDateField = value;
            }
        }
        
        public string expiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public string releaseDate {
            get {
                return this.releaseDateField;
            }
            set {
                this.releaseDateField = value;
            }
        }
        
        public string activationDate {
            get {
                return this.activationDateField;
            }
            set {
                this.activationDateField = value;
            }
        }
        
        public string maintenanceRenewalDate {
            get {
                return this.maintenanceRenewalDateField;
            }
            set {
                this.maintenanceRenewalDateField = value;
            }
        }
        
        public int errorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        public int resultCode {
            get {
                return this.resultCodeField;
            }
            set {
                this.resultCodeField = value;
            }
        }
        
        public string newExpiryDate {
            get {
                return this.newExpiryDateField;
            }
            set {
                this.newExpiryDateField = value;
            }
        }
        
        public string orderDate {
            get {
                return this.orderDateField;
            }
            set {
                this.orderDateField = value;
            }
        }
        
        public string offlineExpiryDate {
            get {
                return this.offlineExpiryDateField;
            }
            set {
                this.offlineExpiryDateField = value;
            }
        }
        
        public string lastAccessedDate {
            get {
                return this.lastAccessedDateField;
            }
            set {
                this.lastAccessedDateField = value;
            }
        }
        
        public string serverVersion {
            get {
                return this.serverVersionField;
            }
            set {
                this.serverVersionField = value;
            }
        }
        
        public string keys {
            get {
                return this.keysField;
            }
            set {
                this.keysField = value;
            }
        }
        
        public string pckey {
            get {
                return this.pckeyField;
            }
            set {
                this.pckeyField = value;
            }
        }
        
        public string ActivationEmail {
            get {
                return this.activationEmailField;
            }
            set {
                this.activationEmailField = value;
            }
        }
        
        public string ActivationFullName {
            get {
                return this.activationFullNameField;
            }
            set {
                this.activationFullNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.license-vendor.example/qlmweb")]
    public partial class AnalyticsInfo {
        
        private string warningMessageField;
        
        private string errorMessageField;
        
        private string infoMessageField;
        
        private string activationKeyField;
        
        private string computerKeyField;
        
        private System.DateTime expiryDateField;
        
        private System.DateTime installDateField;
        
        private System.DateTime uninstallDateField;
        
        private System.DateTime lastAccessedDateField;
        
        private string swVersionField;
        
        private string osVersionField;
        
        private string computerNameField;
        
        private string computerIDField;
        
        private bool trialField;
        
        private string productNameField;
        
        private int majorVersionField;
        
        private int minorVersionField;
        
        private string customData1Field;
        
        private string customData2Field;
        
        private string customData3Field;
        
        private string installIDField;
        
        private int idleDaysField;
        
        private int daysInstalledField;
        
        private int daysUsedField;
        
        private LicenseInfo licenseInfoField;
        
        public string WarningMessage {
            get {
                return this.warningMessageField;
            }
            set {
                this.warningMessageField = value;
            }
        }
        
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        public string InfoMessage {
            get {
                return this.infoMessageField;
            }
            set {
                this.infoMessageField = value;
            }
        }
        
        public string ActivationKey {
            get {
                return this.activationKeyField;
            }
            set {
                this.activationKeyField = value;
            }
        }
        
        public string ComputerKey {
            get {
                return this.computerKeyField;
            }
            set {
                this.computerKeyField = value;
            }
        }
        
        public System.DateTime ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public System.DateTime InstallDate {
            get {
                return this.installDateField;
            }
            set {
                this.installDateField = value;
            }
        }
        
        public System.DateTime UninstallDate {
            get {
                return this.uninstallDateField;
            }
            set {
                this.uninstallDateField = value;
            }
        }
        
        public System.DateTime LastAccessedDate {
            get {
                return this.lastAccessedDateField;
            }
            set {
                this.lastAccessedDateField = value;
            }
        }
        
        public string SwVersion {
            get {
                return this.swVersionField;
            }
            set {
                this.swVersionField = value;
            }
        }
        
        public string OsVersion {
            get {
                return this.osVersionField;
            }
            set {
                this.osVersionField = value;
            }
        }
        
        public string ComputerName {
            get {
                return this.computerNameField;
            }
            set {
                this.computerNameField = value;
            }
        }
        
        public string ComputerID {
            get {
                return this.computerIDField;
            }
            set {
                this.computerIDField = value;
            }
        }
        
        public bool Trial {
            get {
                return this.trialField;
            }
            set {
                this.trialField = value;
            }
        }
        
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        public int MajorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
            }
        }
        
        public int MinorVersion {
            get {
                return this.minorVersionField;
            }
            set {
                this.minorVersionField = value;
            }
        }
        
        public string CustomData1 {
            get {
                return this.customData1Field;
            }
            set {
                this.customData1Field = value;
            }
        }
        
        public string CustomData2 {
            get {
                return this.customData2Field;
            }
            set {
                this.customData2Field = value;
            }
        }
        
        public string CustomData3 {
            get {
                return this.customData3Field;
            }
            set {
                this.customData3Field = value;
            }
        }
        
        public string InstallID {
            get {
                return this.installIDField;
            }
            set {
                this.installIDField = value;
            }
        }
        
        public int IdleDays {
            get {
                return this.idleDaysField;
            }
            set {
                this.idleDaysField = value;
            }
        }
        
        public int DaysInstalled {
            get {
                return this.daysInstalledField;
            }
            set {
                this.daysInstalledField = value;
            }
        }
        
        public int DaysUsed {
            get {
                return this.daysUsedField;
            }
            set {
                this.daysUsedField = value;
            }
        }
        
        public LicenseInfo LicenseInfo {
            get {
                return this.licenseInfoField;
            }
            set {
                this.licenseInfoField = value;
            }
        }
    }
}
