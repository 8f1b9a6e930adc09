namespace DorveTo.QlmAspService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QlmServiceSoap", Namespace="http://www.license-vendor.example/qlmweb")]
    public partial class QlmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private QlmSoapHeader soapHeader;
        
        private System.Threading.SendOrPostCallback downloadUserAccountsCompletedCallback;
        
        private System.Threading.SendOrPostCallback downloadQueriesCompletedCallback;
        
        private System.Threading.SendOrPostCallback getVendorIDCompletedCallback;
        
        private System.Threading.SendOrPostCallback getServerPropertyCompletedCallback;
        
        private System.Threading.SendOrPostCallback getServerPropertyExCompletedCallback;
        
        private System.Threading.SendOrPostCallback downloadVendorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback downloadECommerceProvidersOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadProductsEx2OperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadProductsExOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback downloadServerPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadServerPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadServerPropertiesExOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServerPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadUserAccountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback unlockUserAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback createUserAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateUserAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteUserAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadAffiliatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadOrganizationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadVendorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadECommerceProvidersOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteLicenseFromHistoryTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteLicenseFromHistoryTableExOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteMultipleActivationsKeyLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteSingleActivationKeyLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteMultipleActivationsKeyLicenseExOperationCompleted;
        
        private System.Threading.SendOrPostCallback resolveIllegalComputerOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteIllegalComputerOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableGenericOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseKeyInformationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseInfoCompleted;
        
        private System.Threading.SendOrPostCallback getActivationLogLicenseInfoCompleted;
        
        private System.Threading.SendOrPostCallback getAnalyticsInfoCompleted;
        
        private System.Threading.SendOrPostCallback getCustomersInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCustomerInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserDataFromActivationLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserDataInActivationLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProductPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback setProductPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback upgradeProductPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadEmailTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback downloadEmailTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCompressedDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCompressedDataSetExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataSetExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataSetEx2OperationCompleted;
        
        private System.Threading.SendOrPostCallback getProductByVendorProductIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProductInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateDataSetExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCustomersEmailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDashboardInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDashboardInfoExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDashboardLicenseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDashboardLicenseInfoExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseInfoSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCustomersSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataSetSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateDbConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateQlmDllOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateProductsXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateQlmProvidersOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateEncryptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback upgradeDatabaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback upgradeDatabaseExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerInfoExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerInfoEx2OperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerInfoEx3OperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerInfoEx4OperationCompleted;
        
        private System.Threading.SendOrPostCallback getNumberOfPortalCALsOperationCompleted;
        
        private System.Threading.SendOrPostCallback activateExtensionLicenseCallback;
        
        private System.Threading.SendOrPostCallback activatePortalLicenseKeyCallback;
        
        private System.Threading.SendOrPostCallback releasePortalLicenseKeyCallback;
        
        private System.Threading.SendOrPostCallback activatePortalCALsCallback;
        
        private System.Threading.SendOrPostCallback releasePortalCALCallback;
        
        private System.Threading.SendOrPostCallback updateLoggingLevelCallback;
        
        private System.Threading.SendOrPostCallback deleteEventsCallback;
        
        private System.Threading.SendOrPostCallback deleteAuditTrailCallback;
        
        private System.Threading.SendOrPostCallback deleteActivationAttemptsCallback;
        
        private System.Threading.SendOrPostCallback deleteActivationAttemptCallback;
        
        private System.Threading.SendOrPostCallback logInCallback;
        
        private System.Threading.SendOrPostCallback pingHttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback pingOperationCompleted;
        
        private System.Threading.SendOrPostCallback isIllegalComputerOperationCompleted;
        
        private System.Threading.SendOrPostCallback isIllegalComputerExOperationCompleted;
        
        private System.Threading.SendOrPostCallback isIllegalComputerEx2OperationCompleted;
        
        private System.Threading.SendOrPostCallback usesAdminEncryptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFloatingLicenseLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setFloatingLicenseLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback archiveLicensesOperationCompleted;
        
        private System.Threading.SendOrPostCallback unacrhiveLicensesOperationCompleted;
        
        private System.Threading.SendOrPostCallback downloadComputerPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadComputerPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNonInstalledOrdersCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkOutForOfflineUsageOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivationKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivationKeyWithExpiryDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback requestAuthorizationCodeForActivationHttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback activateKeyByAuthorizationCodeHttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback issueActivationKeyCallback;
        
        private System.Threading.SendOrPostCallback issueActivationKeyExCallback;
        
        private System.Threading.SendOrPostCallback issueActivationKeyEx2Callback;
        
        private System.Threading.SendOrPostCallback issueEx3OperationCompleted;
        
        private System.Threading.SendOrPostCallback issueEx4OperationCompleted;
        
        private System.Threading.SendOrPostCallback issueEx5OperationCompleted;
        
        private System.Threading.SendOrPostCallback updateUserExCallback;
        
        private System.Threading.SendOrPostCallback updateUserEx2Callback;
        
        private System.Threading.SendOrPostCallback updateUserEx2OperationCompleted;
        
        private System.Threading.SendOrPostCallback updateUserEx3OperationCompleted;
        
        private System.Threading.SendOrPostCallback updateUserEx4OperationCompleted;
        
        private System.Threading.SendOrPostCallback updateUserInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback subscribeToMailListHttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback disableMaintenancePlanNotificationCallback;
        
        private System.Threading.SendOrPostCallback upgradeLicenseCallback;
        
        private System.Threading.SendOrPostCallback updateLicenseHttpCallback;
        
        private System.Threading.SendOrPostCallback validateLicenseKeyCallback;
        
        private System.Threading.SendOrPostCallback validateLicenseKeyExOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateLicenseHttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseFileHttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback activateKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback renewSubscriptionCallback;
        
        private System.Threading.SendOrPostCallback renewSubscriptionExCallback;
        
        private System.Threading.SendOrPostCallback renewSubscriptionHttpCallback;
        
        private System.Threading.SendOrPostCallback renewMaintenancePlanCallback;
        
        private System.Threading.SendOrPostCallback qlmWebHookHandlerCallback;
        
        private System.Threading.SendOrPostCallback enableMaintenancePlanCallback;
        
        private System.Threading.SendOrPostCallback releaseLicenseHttpCallback;
        
        private System.Threading.SendOrPostCallback revokeLicenseHttpCallback;
        
        private System.Threading.SendOrPostCallback getLatestVersionHttpCallback;
        
        private System.Threading.SendOrPostCallback getRecentOrdersHttpCallback;
        
        private System.Threading.SendOrPostCallback getLicensesHttpCallback;
        
        private System.Threading.SendOrPostCallback getActivationLogSimpleOperationCompleted;
        
        private System.Threading.SendOrPostCallback retrieveActivationKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivationLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivatedSystemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getGenericEmailProvidersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBannedEmailProvidersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivationKeyFromOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivationKeyFromUserDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActivationKeyFromLegacyKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLatestEligibleVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLatestVersionOperationCompletedCallback;
        
        private System.Threading.SendOrPostCallback getProductFeaturesOperationCompletedCallback;
        
        private System.Threading.SendOrPostCallback releaseKeyOperationCompletedCallback;
        
        private System.Threading.SendOrPostCallback releaseKeyExOperationCompletedCallback;
        
        private System.Threading.SendOrPostCallback releaseKeyEx2Callback;
        
        private System.Threading.SendOrPostCallback releaseKeyEx3Callback;
        
        private System.Threading.SendOrPostCallback releaseKeyEx4Callback;
        
        private System.Threading.SendOrPostCallback renewMaintenancePlanExCallback;
        
        private System.Threading.SendOrPostCallback subscribeToMailListCallback;
        
        private System.Threading.SendOrPostCallback analyticsAddInstallHttpCallback;
        
        private System.Threading.SendOrPostCallback analyticsUpdateInstallHttpCallback;
        
        private System.Threading.SendOrPostCallback analyticsUpdateLastAccessedDateHttpCallback;
        
        private System.Threading.SendOrPostCallback analyticsRemoveInstallHttpCallback;
        
        private System.Threading.SendOrPostCallback addInstallCallback;
        
        private System.Threading.SendOrPostCallback analyticsAddInstallCallback;
        
        private System.Threading.SendOrPostCallback analyticsAddInstallExCallback;
        
        private System.Threading.SendOrPostCallback analyticsUpdateInstallCallback;
        
        private System.Threading.SendOrPostCallback analyticsUpdateInstallExCallback;
        
        private System.Threading.SendOrPostCallback removeInstallCallback;
        
        private System.Threading.SendOrPostCallback analyticsUpdateLastAccessedDateCallback;
        
        private System.Threading.SendOrPostCallback analyticsRemoveInstallCallback;
        
        private System.Threading.SendOrPostCallback analyticsGetAllInstallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback analyticsGetInstallsByDayOperationCompleted;
        
        private System.Threading.SendOrPostCallback analyticsGetUsersPerDayOperationCompleted;
        
        private System.Threading.SendOrPostCallback analyticsDeleteInstallOperationCompleted;
        
        private System.Threading.SendOrPostCallback analyticsDeleteInstallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback remoteLogEventCallback;
        
        private System.Threading.SendOrPostCallback testUrlCallback;
        
        private System.Threading.SendOrPostCallback createActivationKeyCallback;
        
        private System.Threading.SendOrPostCallback createOrderDelegate;
        
        private System.Threading.SendOrPostCallback createComputerBoundTrialKeyDelegate;
        
        private System.Threading.SendOrPostCallback createActivationKeyWithExpiryDateEx4Delegate;
        
        private System.Threading.SendOrPostCallback createActivationKeyWithExpiryDateEx3OperationCompleted;
        
        private System.Threading.SendOrPostCallback createActivationKeyWithExpiryDateEx2OperationCompleted;
        
        private System.Threading.SendOrPostCallback createActivationKeyWithExpiryDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserCompletedCallback;
        
        private System.Threading.SendOrPostCallback addUserEx4Callback;
        
        private System.Threading.SendOrPostCallback addUserEx3Callback;
        
        private System.Threading.SendOrPostCallback addUserEx2Callback;
        
        private System.Threading.SendOrPostCallback addUserExOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback updatePrivacyConsentCompleted;
        
        private System.Threading.SendOrPostCallback updatePrivacyConsentHttpCompleted;
        
        private System.Threading.SendOrPostCallback upgradeLicenseExCompleted;
        
        private System.Threading.SendOrPostCallback activateKeyExCompleted;
        
        private System.Threading.SendOrPostCallback activateKeyForUserCompletedCallback;
        
        private System.Threading.SendOrPostCallback activateKeyForUserExCompletedCallback;
        
        private System.Threading.SendOrPostCallback activateKeyForUserEx2CompletedCallback;
        
        private System.Threading.SendOrPostCallback activateKeyForUserEx3Callback;
        
        private System.Threading.SendOrPostCallback activateKeyForUserEx4Callback;
        
        private System.Threading.SendOrPostCallback reactivateLicenseCallback;
        
        private System.Threading.SendOrPostCallback reactivateLicenseExCallback;
        
        private System.Threading.SendOrPostCallback reactivateLicenseEx2Callback;
        
        private System.Threading.SendOrPostCallback activateKeyByFieldCallback;
        
        private System.Threading.SendOrPostCallback activateKeyByEmailCallback;
        
        private System.Threading.SendOrPostCallback requestAuthorizationCodeCallback;
        
        private System.Threading.SendOrPostCallback requestAuthorizationCodeExCallback;
        
        private System.Threading.SendOrPostCallback activateKeyByAuthorizationCodeCallback;
        
        private System.Threading.SendOrPostCallback activateKeyByAuthorizationCodeExDelegate;
        
        private System.Threading.SendOrPostCallback activateKeyByAuthorizationCodeEx2Delegate;
        
        private System.Threading.SendOrPostCallback isLicenseKeyValidDelegate;
        
        private System.Threading.SendOrPostCallback isLicenseKeyActivatedDelegate;
        
        private System.Threading.SendOrPostCallback getRemainingActivationsDelegate;
        
        private System.Threading.SendOrPostCallback getOrderStatusCallback;
        
        private System.Threading.SendOrPostCallback isOperationEnabledCallback;
        
        private System.Threading.SendOrPostCallback updateLicenseInfoCallback;
        
        private System.Threading.SendOrPostCallback getMaintenancePlanRenewalDateCallback;
        
        private System.Threading.SendOrPostCallback getMaintenancePlanRenewalDateByComputerKeyCompletedDelegate;
        
        private System.Threading.SendOrPostCallback setMaintenancePlanRenewalDateCompletedDelegate;
        
        private System.Threading.SendOrPostCallback cancelMaintenancePlanCompletedDelegate;
        
        private System.Threading.SendOrPostCallback cancelMaintenancePlanByFilterCompletedDelegate;
        
        private System.Threading.SendOrPostCallback getSubscriptionExpiryDateCompletedDelegate;
        
        private System.Threading.SendOrPostCallback downloadProductsCallback;
        
        private System.Threading.SendOrPostCallback downloadAffiliatesCallback;
        
        private System.Threading.SendOrPostCallback downloadOrganizationsCallback;
        
        private System.Threading.SendOrPostCallback getOrganizationsCallback;
        
        private System.Threading.SendOrPostCallback updateCustomersOrganizationByDomainCallback;
        
        private System.Threading.SendOrPostCallback updateCustomerOrganizationCallback;
        
        private System.Threading.SendOrPostCallback updateOrganizationContactsCallback;
        
        private DownloadUserAccountsCompletedEventHandler downloadUserAccountsCompletedHandler;
        
        private DownloadQueriesCompletedEventHandler downloadQueriesCompletedHandler;
        
        private GetVendorIDCompletedEventHandler getVendorIDCompletedHandler;
        
        private GetServerPropertyCompletedEventHandler getServerPropertyCompletedHandler;
        
        private GetServerPropertyExCompletedEventHandler getServerPropertyExCompletedHandler;
        
        private DownloadVendorsCompletedEventHandler downloadVendorsCompleted;
        
        private DownloadECommerceProvidersCompletedEventHandler downloadECommerceProvidersCompleted;
        
        private UploadProductsEx2CompletedEventHandler uploadProductsEx2Completed;
        
        private UploadProductsExCompletedEventHandler uploadProductsExCompleted;
        
        private UploadProductsCompletedEventHandler uploadProductsCompleted;
        
        private DownloadServerPropertiesCompletedEventHandler downloadServerPropertiesCompleted;
        
        private UploadServerPropertiesCompletedEventHandler uploadServerPropertiesCompleted;
        
        private UploadServerPropertiesExCompletedEventHandler uploadServerPropertiesExCompleted;
        
        private SetServerPropertiesCompletedEventHandler setServerPropertiesCompleted;
        
        private UploadUserAccountsCompletedEventHandler uploadUserAccountsHandler;
        
        private UnlockUserAccountCompletedEventHandler unlockUserAccountHandler;
        
        private CreateUserAccountCompletedEventHandler createUserAccountHandler;
        
        private UpdateUserAccountCompletedEventHandler updateUserAccountHandler;
        
        private DeleteUserAccountCompletedEventHandler deleteUserAccountHandler;
        
        private UploadAffiliatesCompletedEventHandler uploadAffiliatesHandler;
        
        private UploadOrganizationsCompletedEventHandler uploadOrganizationsHandler;
        
        private UploadVendorsCompletedEventHandler uploadVendorsHandler;
        
        private UploadECommerceProvidersCompletedEventHandler uploadECommerceProvidersHandler;
        
        private DeleteLicenseCompletedEventHandler deleteLicenseHandler;
        
        private DeleteLicenseFromHistoryTableCompletedEventHandler deleteLicenseFromHistoryTableCompletedHandler;
        
        private DeleteLicenseFromHistoryTableExCompletedHandler deleteLicenseFromHistoryTableExCompletedHandler;
        
        private DeleteMultipleActivationsKeyLicenseCompletedEventHandler deleteMultiActivationKeyHandler;
        
        private DeleteSingleActivationKeyLicenseCompletedEventHandler deleteSingleActivationKeyHandler;
        
        private DeleteMultipleActivationsKeyLicenseExCompletedEventHandler deleteMultiActivationKeyExHandler;
        
        private ResolveIllegalComputerCompletedEventHandler resolveIllegalComputerHandler;
        
        private DeleteIllegalComputerCompletedEventHandler deleteIllegalComputerHandler;
        
        private EnableGenericCompletedEventHandler enableGenericHandler;
        
        private GetLicenseKeyInformationCompletedEventHandler getLicenseKeyInfoHandler;
        
        private GetLicenseInfoCompletedEventHandler getLicenseInfoHandler;
        
        private GetActivationLogLicenseInfoCompletedEventHandler activationLogLicenseInfoHandler;
        
        private GetAnalyticsInfoCompletedEventHandler analyticsInfoHandler;
        
        private GetCustomersInfoCompletedEventHandler getCustomersInfoCompletedHandler;
        
        private GetCustomerInfoCompletedEventHandler getCustomerInfoCompletedDelegate;
        
        private GetUserDataCompletedEventHandler getUserDataCompletedDelegate;
        
        private GetUserDataFromActivationLogCompletedEventHandler getUserDataFromActivationLogCompletedDelegate;
        
        private GetOrderCompletedEventHandler getOrderCompleted;
        
        private SetUserDataInActivationLogCompletedEventHandler setUserDataInActivationLogCompleted;
        
        private GetProductPropertiesCompletedEventHandler getProductPropertiesCompleted;
        
        private SetProductPropertiesCompletedEventHandler setProductPropertiesCompleted;
        
        private UpgradeProductPropertiesCompletedEventHandler upgradeProductPropertiesCompleted;
        
        private GetOrderCompletedEventHandler getOrderCompletedDelegate;
        
        private UploadEmailTemplatesCompletedEventHandler uploadEmailTemplatesCompletedDelegate;
        
        private DownloadEmailTemplatesCompletedEventHandler downloadEmailTemplatesCompletedDelegate;
        
        private GetCompressedDataSetCompletedEventHandler getCompressedDataSetCompletedDelegate;
        
        private GetCompressedDataSetExCompletedEventHandler compressedDataSetExCompletedHandler;
        
        private GetDataSetCompletedEventHandler dataSetCompletedHandler;
        
        private GetDataSetExCompletedEventHandler dataSetExCompletedHandler;
        
        private GetDataSetEx2CompletedEventHandler dataSetEx2CompletedHandler;
        
        private GetProductByVendorProductIDCompletedEventHandler productByVendorProductIdCompletedHandler;
        
        private GetProductInfoCompletedEventHandler productInfoCompletedHandler;
        
        private UpdateDataSetCompletedEventHandler updateDataSetCompletedHandler;
        
        private UpdateDataSetExCompletedEventHandler updateDataSetExCompletedHandler;
        
        private GetCustomersEmailsCompletedEventHandler customersEmailsCompletedHandler;
        
        private GetDashboardInfoCompletedEventHandler dashboardInfoCompletedHandler;
        
        private GetDashboardInfoExCompletedEventHandler dashboardInfoExCompletedHandler;
        
        private GetDashboardLicenseInfoCompletedEventHandler dashboardLicenseInfoCompletedHandler;
        
        private GetDashboardLicenseInfoExCompletedEventHandler dashboardLicenseInfoExHandler;
        
        private GetLicenseInfoSchemaCompletedEventHandler getLicenseInfoSchemaCompletedHandler;
        
        private GetCustomersSchemaCompletedEventHandler customersSchemaHandler;
        
        private GetDataSetSchemaCompletedEventHandler dataSetSchemaHandler;
        
        private ValidateDbConnectionCompletedEventHandler validateDbConnectionCompletedHandler;
        
        private ValidateQlmDllCompletedEventHandler validateQlmDllCompletedHandler;
        
        private ValidateProductsXmlCompletedEventHandler validateProductsXmlHandler;
        
        private ValidateQlmProvidersCompletedEventHandler validateQlmProvidersHandler;
        
        private ValidateEncryptionCompletedEventHandler validateEncryptionHandler;
        
        private UpgradeDatabaseCompletedEventHandler upgradeDatabaseHandler;
        
        private UpgradeDatabaseExCompletedEventHandler upgradeDatabaseExHandler;
        
        private GetServerInfoCompletedEventHandler serverInfoHandler;
        
        private GetServerInfoExCompletedEventHandler getServerInfoExHandler;
        
        private GetServerInfoEx2CompletedEventHandler getServerInfoEx2Handler;
        
        private GetServerInfoEx3CompletedEventHandler getServerInfoEx3Handler;
        
        private GetServerInfoEx4CompletedEventHandler getServerInfoEx4Handler;
        
        private GetNumberOfPortalCALsCompletedEventHandler getNumberOfPortalCALsHandler;
        
        private ActivateExtensionLicenseCompletedEventHandler activateExtensionLicenseCompletedHandler;
        
        private ActivatePortalLicenseKeyCompletedEventHandler activatePortalLicenseKeyCompletedHandler;
        
        private ReleasePortalLicenseKeyCompletedEventHandler releasePortalLicenseKeyCompletedHandler;
        
        private ActivatePortalCALsCompletedEventHandler activatePortalCALsCompletedHandler;
        
        private ReleasePortalCALCompletedEventHandler releasePortalCALCompletedHandler;
        
        private ResultCompletedEventHandler resultCompletedHandler;
        
        private DeleteEventsCompletedEventHandler deleteEventsCompletedHandler;
        
        private DeleteAuditTrailCompletedEventHandler deleteAuditTrailCallback2;
        
        private DeleteActivationAttemptsCompletedEventHandler deleteActivationAttemptsCallback2;
        
        private DeleteActivationAttemptCompletedEventHandler deleteActivationAttemptCallback2;
        
        private LogInCompletedEventHandler logInCallback2;
        
        private PingHttpCompletedEventHandler pingHttpCallback;
        
        private PingCompletedEventHandler pingCallback;
        
        private IsIllegalComputerCompletedEventHandler isIllegalComputerCallback;
        
        private IsIllegalComputerExCompletedEventHandler isIllegalComputerExCallback;
        
        private IsIllegalComputerEx2CompletedEventHandler isIllegalComputerEx2Callback;
        
        private UsesAdminEncryptionCompletedEventHandler usesAdminEncryptionCallback;
        
        private GetFloatingLicenseLocationCompletedEventHandler getFloatingLicenseLocationCallback;
        
        private SetFloatingLicenseLocationCompletedEventHandler setFloatingLicenseLocationCallback;
        
        private ArchiveLicensesCompletedEventHandler archiveLicensesCallback;
        
        private UnacrhiveLicensesCompletedEventHandler unacrhiveLicensesCompletedHandler;
        
        private DownloadComputerPropertiesCompletedEventHandler downloadComputerPropertiesCompletedHandler;
        
        private UploadComputerPropertiesCompletedEventHandler uploadComputerPropertiesCompletedHandler;
        
        private GetNonInstalledOrdersCountCompletedEventHandler getNonInstalledOrdersCountCompletedHandler;
        
        private CheckOutForOfflineUsageCompletedHandler checkOutOfflineHandler;
        
        private GetActivationKeyCompletedHandler getActivationKeyHandler;
        
        private GetActivationKeyWithExpiryDateCompletedHandler getActivationKeyWithExpiryHandler;
        
        private RequestAuthorizationCodeForActivationHttpCompletedHandler authorizationCodeHttpHandler;
        
        private ActivateKeyByAuthorizationCodeHttpCompletedHandler activateByAuthorizationCodeHttpHandler;
        
        private IssueActivationKeyCompletedHandler issueActivationKeyCompletedHandler;
        
        private IssueActivationKeyExCompletedHandler issueActivationKeyExCompletedHandler;
        
        private IssueActivationKeyEx2CompletedHandler issueActivationKeyEx2CompletedHandler;
        
        private IssueActivationKeyEx3CompletedEventHandler issueActivationKeyEx3Handler;
        
        private IssueActivationKeyEx4CompletedEventHandler issueActivationKeyEx4Handler;
        
        private IssueActivationKeyEx5CompletedEventHandler issueActivationKeyEx5Handler;
        
        private UpdateUserCompletedEventHandler updateUserExCompletedHandler;
        
        private UpdateUserEx2CompletedEventHandler updateUserEx2CompletedHandler;
        
        private UpdateUserEx2CompletedEventHandler updateUserEx2Handler;
        
        private UpdateUserEx3CompletedEventHandler updateUserEx3Handler;
        
        private UpdateUserEx4CompletedEventHandler updateUserEx4Handler;
        
        private UpdateUserInformationCompletedEventHandler updateUserInformationHandler;
        
        private SubscribeToMailListHttpCompletedEventHandler subscribeToMailListHttpHandler;
        
        private DisableMaintenancePlanNotificationCompletedEventHandler disableMaintenancePlanNotificationCompleted;
        
        private UpgradeLicenseCompletedEventHandler upgradeLicenseCompleted;
        
        private UpdateLicenseCompletedEventHandler updateLicenseHandler;
        
        private ValidateLicenseKeyCompletedEventHandler validateLicenseKeyCompleted;
        
        private ValidateLicenseKeyExCompletedEventHandler validateLicenseKeyExCompleted;
        
        private GetLicenseFileCompletedEventHandler getLicenseFileCompleted;
        
        private ValidateLicenseHttpCompletedEventHandler validateLicenseHttpCompleted;
        
        private ValidateLicenseCompletedEventHandler validateLicenseCompleted;
        
        private GetLicenseFileHttpCompletedEventHandler getLicenseFileHttpCompleted;
        
        private ActivateKeyCompletedEventHandler activateKeyHandler;
        
        private RenewSubscriptionCompletedEventHandler renewSubscriptionHandler;
        
        private RenewSubscriptionExCompletedEventHandler renewSubscriptionExHandler;
        
        private RenewSubscriptionHttpCompletedEventHandler renewSubscriptionHttpCompletion;
        
        private RenewMaintenancePlanCompletedEventHandler renewMaintenancePlanCompletion;
        
        private QlmWebHookCompletedHandler qlmWebHookCompletion;
        
        private EnableMaintenancePlanCompletedEventHandler enableMaintenancePlanCompletedDelegate;
        
        private ReleaseLicenseHttpCompletedEventHandler releaseLicenseHttpCompletedDelegate;
        
        private RevokeLicenseHttpCompletedEventHandler revokeLicenseHttpCompletedDelegate;
        
        private GetLatestVersionHttpCompletedEventHandler getLatestVersionHttpCompletedDelegate;
        
        private GetRecentOrdersHttpCompletedEventHandler getRecentOrdersHttpCompletedDelegate;
        
        private GetLicensesHttpCompletedEventHandler getLicensesHttpCompletedDelegate;
        
        private GetActivationLogHttpCompletedEventHandler getActivationLogHttpCompletedHandler;
        
        private RetrieveActivationKeyCompletedEventHandler retrieveActivationKeyCompleted;
        
        private GetActivationLogCompletedEventHandler getActivationLogCompleted;
        
        private GetActivatedSystemsCompletedEventHandler getActivatedSystemsCompleted;
        
        private GetGenericEmailProvidersCompletedEventHandler getGenericEmailProvidersCompletedHandler;
        
        private GetBannedEmailProvidersCompletedEventHandler getBannedEmailProvidersCompletedHandler;
        
        private GetActivationKeyFromOrderCompletedEventHandler activationKeyFromOrderHandler;
        
        private GetActivationKeyFromUserDataCompletedEventHandler activationKeyFromUserDataHandler;
        
        private GetActivationKeyFromLegacyKeyCompletedEventHandler activationKeyFromLegacyKeyHandler;
        
        private GetLatestEligibleVersionCompletedEventHandler getLatestEligibleVersionCompletedHandler;
        
        private GetLatestVersionCompletedEventHandler getLatestVersionCompletedHandler;
        
        private GetProductFeaturesCompletedEventHandler getProductFeaturesCompletedHandler;
        
        private ReleaseKeyCompletedEventHandler releaseKeyCompletedHandler;
        
        private ReleaseKeyExCompletedEventHandler releaseKeyExCompletedHandler;
        
        private ReleaseKeyEx2CompletedEventHandler releaseKeyEx2Completed;
        
        private ReleaseKeyEx3CompletedEventHandler releaseKeyEx3Completed;
        
        private ReleaseKeyEx4CompletedEventHandler releaseKeyEx4Completed;
        
        private RenewMaintenancePlanExCompletedEventHandler renewMaintenancePlanExCompleted;
        
        private SubscribeToMailListCompletedEventHandler subscribeToMailListCompletedHandler;
        
        private AnalyticsAddInstallHttpCompletedEventHandler analyticsAddInstallHttpCompletedHandler;
        
        private AnalyticsUpdateInstallHttpCompletedEventHandler analyticsUpdateInstallHttpCompletedHandler;
        
        private AnalyticsUpdateLastAccessedDateHttpCompletedEventHandler analyticsUpdateLastAccessedDateHttpCompletedHandler;
        
        private AnalyticsRemoveInstallHttpCompletedEventHandler analyticsRemoveInstallHttpCompletedHandler;
        
        private AddInstallCompletedEventHandler addInstallCompletedHandler;
        
        private AnalyticsAddInstallCompletedEventHandler analyticsAddInstallCompletedHandler;
        
        private AnalyticsAddInstallExCompletedEventHandler analyticsAddInstallExCompletedHandler;
        
        private AnalyticsGetAllInstallsCompletedEventHandler analyticsGetAllInstallsCompletedHandler;
        
        private AnalyticsUpdateInstallExCompletedEventHandler analyticsUpdateInstallExCompletedHandler;
        
        private RemoveInstallCompletedEventHandler removeInstallCompletedHandler;
        
        private AnalyticsUpdateLastAccessedDateCompletedEventHandler analyticsUpdateLastAccessedDateCompletedHandler;
        
        private AnalyticsRemoveInstallCompletedEventHandler analyticsRemoveInstallCompletedHandler;
        
        private AnalyticsGetAllInstallsCompletedEventHandler analyticsGetAllInstallsCompletedHandler2;
        
        private AnalyticsGetInstallsByDayCompletedEventHandler analyticsGetInstallsByDayCompletedHandler;
        
        private AnalyticsGetUsersPerDayCompletedEventHandler analyticsGetUsersPerDayCompletedHandler;
        
        private AnalyticsDeleteInstallCompletedEventHandler analyticsDeleteInstallCompletedHandler;
        
        private AnalyticsDeleteInstallsCompletedEventHandler analyticsDeleteInstallsCompletedHandler;
        
        private RemoteLogEventCompletedEventHandler remoteLogEventCompleted;
        
        private TestUrlCompletedEventHandler testUrlCompleted;
        
        private CreateActivationKeyCompletedEventHandler createActivationKeyCompleted;
        
        private CreateOrderCompletedEventHandler createOrderCompletedHandler;
        
        private CreateComputerBoundTrialKeyCompletedEventHandler createComputerBoundTrialKeyCompletedHandler;
        
        private CreateActivationKeyWithExpiryDateEx4CompletedEventHandler createActivationKeyWithExpiryDateEx4CompletedHandler;
        
        private CreateActivationKeyWithExpiryDateEx3CompletedEventHandler createActivationKeyWithExpiryDateEx3CompletedHandler;
        
        private CreateActivationKeyWithExpiryDateEx2CompletedEventHandler createActivationKeyWithExpiryDateEx2CompletedHandler;
        
        private CreateActivationKeyWithExpiryDateCompletedEventHandler createActivationKeyWithExpiryDateCompletedHandler;
        
        private AddUserCompletedEventHandler addUserCompletedHandler;
        
        private AddUserEx4CompletedEventHandler addUserEx4CompletedHandler;
        
        private AddUserEx3CompletedEventHandler addUserEx3CompletedHandler;
        
        private AddUserEx2CompletedEventHandler addUserEx2CompletedHandler;
        
        private AddUserExCompletedEventHandler addUserExCompletedHandler;
        
        private AddUserCompletedEventHandler addUserCompletedHandler2;
        
        private DeleteUserCompletedEventHandler deleteUserCompletedHandler;
        
        private UpdatePrivacyConsentCompletedEventHandler updatePrivacyConsentCompletedHandler;
        
        private UpdatePrivacyConsentHttpCompletedEventHandler updatePrivacyConsentHttpCompletedHandler;
        
        private UpgradeLicenseExCompletedEventHandler upgradeLicenseExCompletedHandler;
        
        private ActivateKeyExCompletedEventHandler activateKeyExCompletedHandler;
        
        private ActivateKeyForUserCompletedEventHandler activateKeyForUserHandler;
        
        private ActivateKeyForUserExCompletedEventHandler activateKeyForUserExHandler;
        
        private ActivateKeyForUserEx2CompletedEventHandler activateKeyForUserEx2Handler;
        
        private ActivateKeyForUserEx3CompletedEventHandler activateKeyForUserEx3Handler;
        
        private ActivateKeyForUserEx4CompletedEventHandler activateKeyForUserEx4Handler;
        
        private ReactivateLicenseCompletedEventHandler reactivateLicenseHandler;
        
        private ReactivateLicenseExCompletedEventHandler reactivateLicenseExHandler;
        
        private ReactivateLicenseEx2CompletedEventHandler reactivateLicenseEx2CompletedHandler;
        
        private ActivateKeyByFieldCompletedEventHandler activateKeyByFieldCompletedHandler;
        
        private ActivateKeyByEmailCompletedEventHandler activateKeyByEmailCompletedHandler;
        
        private RequestAuthorizationCodeCompletedEventHandler requestAuthorizationCodeCompletedHandler;
        
        private RequestAuthorizationCodeExCompletedEventHandler requestAuthorizationCodeExCompletedHandler;
        
        private ActivateKeyByAuthorizationCodeCompletedEventHandler activateKeyByAuthorizationCodeCompletedHandler;
        
        private ActivateKeyByAuthorizationCodeExCompletedEventHandler activateKeyByAuthorizationCodeExCompletedHandler;
        
        private ActivateKeyByAuthorizationCodeEx2CompletedEventHandler activateKeyByAuthorizationCodeEx2CompletedHandler;
        
        private IsLicenseKeyValidCompletedEventHandler isLicenseKeyValidCompletedHandler;
        
        private IsLicenseKeyActivatedCompletedEventHandler isLicenseKeyActivatedCompletedHandler;
        
        private GetRemainingActivationsCompletedEventHandler getMaintenancePlanRenewalDateByComputerKeyCompletedHandler;
        
        private GetOrderStatusCompletedEventHandler getOrderStatusCompletedHandler;
        
        private IsOperationEnabledCompletedEventHandler isOperationEnabledCompletedHandler;
        
        private UpdateLicenseInfoCompletedEventHandler updateLicenseInfoCompletedHandler;
        
        private GetMaintenancePlanRenewalDateCompletedEventHandler getMaintenancePlanRenewalDateCompletedHandler;
        
        private GetRenewalDateByKeyCompletedHandler getMaintenancePlanRenewalDateByComputerKeyHandler;
        
        private SetMaintenancePlanRenewalDateCompletedEventHandler setMaintenancePlanRenewalDateHandler;
        
        private CancelMaintenancePlanCompletedEventHandler cancelMaintenancePlanHandler;
        
        private CancelMaintenancePlanByFilterCompletedEventHandler cancelByFilterHandler;
        
        private GetSubscriptionExpiryDateCompletedEventHandler getSubscriptionExpiryDateHandler;
        
        private DownloadProductsCompletedEventHandler downloadProductsHandler;
        
        private DownloadAffiliatesCompletedEventHandler downloadAffiliatesHandler;
        
        private DownloadOrganizationsCompletedEventHandler downloadOrganizationsHandler;
        
        private GetOrganizationsCompletedEventHandler getOrganizationsHandler;
        
        private UpdateCustomersOrganizationByDomainCompletedEventHandler updateCustomersOrganizationByDomainCompleted;
        
        private UpdateCustomerOrganizationCompletedEventHandler updateCustomerOrganizationCompleted;
        
        private UpdateOrganizationContactsCompletedEventHandler updateOrganizationContactsCompleted;

        [System.NonSerializedAttribute()]
        internal static MethodNameResolver methodNameResolver;
    }
}
