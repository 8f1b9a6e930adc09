// The licence server's web-service contract as the library calls it: one synchronous operation for
// each call the library makes, in the SOAP 1.1 document/literal form of the server (action
// "<Namespace>/<Operation>", body <Operation> with one element per parameter, reply
// <OperationResponse> with the return element first and then the ref and out values).
// QlmServiceSoapClient runs them.
using System.ServiceModel;

namespace DorveTo.QlmAspService {

    [ServiceContract(Namespace = QlmServiceSoapClient.Namespace, ConfigurationName = "QlmAspService.QlmServiceSoap")]
    [XmlSerializerFormat]
    public partial interface QlmServiceSoap {
        /// <summary>
        /// Every operation here sends the SOAP 1.1 action Namespace + "/" + its name, and the
        /// server picks the operation by that string alone. The text must stay exactly as the
        /// server spells it, case included, whatever the C# method is called. Under
        /// XmlSerializerFormat the request and response types lay out the body of these operations,
        /// so their element names and order define what goes on the wire, not the method signature.
        /// ConfigurationName, not the interface name, is what a configured endpoint names as its
        /// contract. Renaming the interface leaves configuration working, but changing that string
        /// does not.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateKeyForUserEx5")]
        ActivateKeyForUserEx5Response ActivateKeyForUserEx5(ActivateKeyForUserEx5Request request);
        /// <summary>
        /// ActivateKeyForUserEx4 and ActivateKeyForUserEx5 are two distinct server operations with
        /// their own actions and message types, not overloads of one call. The same holds for every
        /// numbered or Ex suffix below. WCF refuses a contract with two operations of the same
        /// name, so a further server variant needs a new method name rather than a second signature
        /// under an existing one.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateKeyForUserEx4")]
        ActivateKeyForUserEx4Response ActivateKeyForUserEx4(ActivateKeyForUserEx4Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateKeyForUser")]
        ActivateKeyForUserResponse ActivateKeyForUser(ActivateKeyForUserRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateKeyByField")]
        ActivateKeyByFieldResponse ActivateKeyByField(ActivateKeyByFieldRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateKeyByAuthorizationCodeEx2")]
        ActivateKeyByAuthorizationCodeEx2Response ActivateKeyByAuthorizationCodeEx2(ActivateKeyByAuthorizationCodeEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateKeyByBasicAuthentication")]
        ActivateKeyByBasicAuthenticationResponse ActivateKeyByBasicAuthentication(ActivateKeyByBasicAuthenticationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AuthenticateUser")]
        AuthenticateUserResponse AuthenticateUser(AuthenticateUserRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RequestAuthorizationCodeForActivation")]
        RequestAuthorizationCodeForActivationResponse RequestAuthorizationCodeForActivation(RequestAuthorizationCodeForActivationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RequestAuthorizationCodeForActivationEx")]
        RequestAuthorizationCodeForActivationExResponse RequestAuthorizationCodeForActivationEx(RequestAuthorizationCodeForActivationExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ReactivateLicense")]
        ReactivateLicenseResponse ReactivateLicense(ReactivateLicenseRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ReactivateLicenseEx")]
        ReactivateLicenseExResponse ReactivateLicenseEx(ReactivateLicenseExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ReleaseKeyEx2")]
        ReleaseKeyEx2Response ReleaseKeyEx2(ReleaseKeyEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ReleaseKeyEx4")]
        ReleaseKeyEx4Response ReleaseKeyEx4(ReleaseKeyEx4Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteLicense")]
        DeleteLicenseResponse DeleteLicense(DeleteLicenseRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteMultipleActivationsKeyLicenseEx")]
        DeleteMultipleActivationsKeyLicenseExResponse DeleteMultipleActivationsKeyLicenseEx(DeleteMultipleActivationsKeyLicenseExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteLicenseFromHistoryTable")]
        DeleteLicenseFromHistoryTableResponse DeleteLicenseFromHistoryTable(DeleteLicenseFromHistoryTableRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteLicenseFromHistoryTableEx")]
        DeleteLicenseFromHistoryTableExResponse DeleteLicenseFromHistoryTableEx(DeleteLicenseFromHistoryTableExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteIllegalComputer")]
        DeleteIllegalComputerResponse DeleteIllegalComputer(DeleteIllegalComputerRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ResolveIllegalComputer")]
        ResolveIllegalComputerResponse ResolveIllegalComputer(ResolveIllegalComputerRequest request);
        /// <summary>
        /// IsIllegalComputer and its three Ex variants are four separate operations. Switching a
        /// caller from one to another changes both the action sent and the request type that has to
        /// be filled in.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsIllegalComputer")]
        IsIllegalComputerResponse IsIllegalComputer(IsIllegalComputerRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsIllegalComputerEx")]
        IsIllegalComputerExResponse IsIllegalComputerEx(IsIllegalComputerExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsIllegalComputerEx2")]
        IsIllegalComputerEx2Response IsIllegalComputerEx2(IsIllegalComputerEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsIllegalComputerEx3")]
        IsIllegalComputerEx3Response IsIllegalComputerEx3(IsIllegalComputerEx3Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsLicenseKeyValid")]
        IsLicenseKeyValidResponse IsLicenseKeyValid(IsLicenseKeyValidRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsLicenseKeyActivated")]
        IsLicenseKeyActivatedResponse IsLicenseKeyActivated(IsLicenseKeyActivatedRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetRemainingActivations")]
        GetRemainingActivationsResponse GetRemainingActivations(GetRemainingActivationsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CheckOutForOfflineUsage")]
        CheckOutForOfflineUsageResponse CheckOutForOfflineUsage(CheckOutForOfflineUsageRequest request);
        /// <summary>
        /// The five CreateActivationKey operations and CreateActivationKeyFromArgs each have their
        /// own request type. A value set on one request type has no counterpart in another unless
        /// that type declares it too.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateActivationKey")]
        CreateActivationKeyResponse CreateActivationKey(CreateActivationKeyRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateActivationKeyWithExpiryDate")]
        CreateActivationKeyWithExpiryDateResponse CreateActivationKeyWithExpiryDate(CreateActivationKeyWithExpiryDateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateActivationKeyWithExpiryDateEx2")]
        CreateActivationKeyWithExpiryDateEx2Response CreateActivationKeyWithExpiryDateEx2(CreateActivationKeyWithExpiryDateEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateActivationKeyWithExpiryDateEx3")]
        CreateActivationKeyWithExpiryDateEx3Response CreateActivationKeyWithExpiryDateEx3(CreateActivationKeyWithExpiryDateEx3Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateActivationKeyWithExpiryDateEx4")]
        CreateActivationKeyWithExpiryDateEx4Response CreateActivationKeyWithExpiryDateEx4(CreateActivationKeyWithExpiryDateEx4Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateActivationKeyFromArgs")]
        CreateActivationKeyFromArgsResponse CreateActivationKeyFromArgs(CreateActivationKeyFromArgsRequest request);
        /// <summary>
        /// IssueActivationKeyEx3, Ex4 and Ex5 follow the same rule as the activation calls: one
        /// action and one message pair apiece, chosen only by which method is called.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IssueActivationKeyEx3")]
        IssueActivationKeyEx3Response IssueActivationKeyEx3(IssueActivationKeyEx3Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IssueActivationKeyEx4")]
        IssueActivationKeyEx4Response IssueActivationKeyEx4(IssueActivationKeyEx4Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IssueActivationKeyEx5")]
        IssueActivationKeyEx5Response IssueActivationKeyEx5(IssueActivationKeyEx5Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateOrder")]
        CreateOrderResponse CreateOrder(CreateOrderRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateComputerBoundTrialKeyEx")]
        CreateComputerBoundTrialKeyExResponse CreateComputerBoundTrialKeyEx(CreateComputerBoundTrialKeyExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetProductFeatures")]
        GetProductFeaturesResponse GetProductFeatures(GetProductFeaturesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetProductInfo")]
        GetProductInfoResponse GetProductInfo(GetProductInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetProductByVendorProductID")]
        GetProductByVendorProductIDResponse GetProductByVendorProductID(GetProductByVendorProductIDRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RenewSubscriptionEx")]
        RenewSubscriptionExResponse RenewSubscriptionEx(RenewSubscriptionExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RenewSubscriptionEx2")]
        RenewSubscriptionEx2Response RenewSubscriptionEx2(RenewSubscriptionEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RenewMaintenancePlanEx")]
        RenewMaintenancePlanExResponse RenewMaintenancePlanEx(RenewMaintenancePlanExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CancelMaintenancePlan")]
        CancelMaintenancePlanResponse CancelMaintenancePlan(CancelMaintenancePlanRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CancelMaintenancePlanByFilter")]
        CancelMaintenancePlanByFilterResponse CancelMaintenancePlanByFilter(CancelMaintenancePlanByFilterRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetMaintenancePlanRenewalDate")]
        GetMaintenancePlanRenewalDateResponse GetMaintenancePlanRenewalDate(GetMaintenancePlanRenewalDateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetMaintenancePlanRenewalDateByComputerKey")]
        GetMaintenancePlanRenewalDateByComputerKeyResponse GetMaintenancePlanRenewalDateByComputerKey(GetMaintenancePlanRenewalDateByComputerKeyRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetMaintenancePlanRenewalDate")]
        SetMaintenancePlanRenewalDateResponse SetMaintenancePlanRenewalDate(SetMaintenancePlanRenewalDateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetSubscriptionExpiryDate")]
        GetSubscriptionExpiryDateResponse GetSubscriptionExpiryDate(GetSubscriptionExpiryDateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpgradeLicense")]
        UpgradeLicenseResponse UpgradeLicense(UpgradeLicenseRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpgradeLicenseEx")]
        UpgradeLicenseExResponse UpgradeLicenseEx(UpgradeLicenseExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateLicenseInfo")]
        UpdateLicenseInfoResponse UpdateLicenseInfo(UpdateLicenseInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateLicenseInfoEx")]
        UpdateLicenseInfoExResponse UpdateLicenseInfoEx(UpdateLicenseInfoExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateLicenseInfoEx2")]
        UpdateLicenseInfoEx2Response UpdateLicenseInfoEx2(UpdateLicenseInfoEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateOrderStatus")]
        UpdateOrderStatusResponse UpdateOrderStatus(UpdateOrderStatusRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateLoggingLevel")]
        UpdateLoggingLevelResponse UpdateLoggingLevel(UpdateLoggingLevelRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ArchiveLicenses")]
        ArchiveLicensesResponse ArchiveLicenses(ArchiveLicensesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UnarchiveLicenses")]
        UnarchiveLicensesResponse UnarchiveLicenses(UnarchiveLicensesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/EnableGeneric")]
        EnableGenericResponse EnableGeneric(EnableGenericRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseInfo")]
        GetLicenseInfoResponse GetLicenseInfo(GetLicenseInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseKeyInformationEx")]
        GetLicenseKeyInformationExResponse GetLicenseKeyInformationEx(GetLicenseKeyInformationExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationLog")]
        GetActivationLogResponse GetActivationLog(GetActivationLogRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationLogLicenseInfo")]
        GetActivationLogLicenseInfoResponse GetActivationLogLicenseInfo(GetActivationLogLicenseInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivatedSystems")]
        GetActivatedSystemsResponse GetActivatedSystems(GetActivatedSystemsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDashboardInfo")]
        GetDashboardInfoResponse GetDashboardInfo(GetDashboardInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDashboardInfoEx")]
        GetDashboardInfoExResponse GetDashboardInfoEx(GetDashboardInfoExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDashboardLicenseInfo")]
        GetDashboardLicenseInfoResponse GetDashboardLicenseInfo(GetDashboardLicenseInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetFloatingLicenseLocation")]
        GetFloatingLicenseLocationResponse GetFloatingLicenseLocation(GetFloatingLicenseLocationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetFloatingLicenseLocation")]
        SetFloatingLicenseLocationResponse SetFloatingLicenseLocation(SetFloatingLicenseLocationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetUserData")]
        SetUserDataResponse SetUserData(SetUserDataRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetUserDataInActivationLog")]
        SetUserDataInActivationLogResponse SetUserDataInActivationLog(SetUserDataInActivationLogRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetUserDataFromActivationLog")]
        GetUserDataFromActivationLogResponse GetUserDataFromActivationLog(GetUserDataFromActivationLogRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetProductProperties")]
        GetProductPropertiesResponse GetProductProperties(GetProductPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetProductProperties")]
        SetProductPropertiesResponse SetProductProperties(SetProductPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpgradeProductProperties")]
        UpgradeProductPropertiesResponse UpgradeProductProperties(UpgradeProductPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLatestVersion")]
        GetLatestVersionResponse GetLatestVersion(GetLatestVersionRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLatestEligibleVersion")]
        GetLatestEligibleVersionResponse GetLatestEligibleVersion(GetLatestEligibleVersionRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetEligibleVersion")]
        GetEligibleVersionResponse GetEligibleVersion(GetEligibleVersionRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AddUserEx2")]
        AddUserEx2Response AddUserEx2(AddUserEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AddUserEx5")]
        AddUserEx5Response AddUserEx5(AddUserEx5Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateUserEx2")]
        UpdateUserEx2Response UpdateUserEx2(UpdateUserEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateUserEx3")]
        UpdateUserEx3Response UpdateUserEx3(UpdateUserEx3Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateUserEx4")]
        UpdateUserEx4Response UpdateUserEx4(UpdateUserEx4Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteUser")]
        DeleteUserResponse DeleteUser(DeleteUserRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdatePrivacyConsent")]
        UpdatePrivacyConsentResponse UpdatePrivacyConsent(UpdatePrivacyConsentRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SubscribeToMailList")]
        SubscribeToMailListResponse SubscribeToMailList(SubscribeToMailListRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCustomerInfo")]
        GetCustomerInfoResponse GetCustomerInfo(GetCustomerInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCustomersInfo")]
        GetCustomersInfoResponse GetCustomersInfo(GetCustomersInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCustomerInfoFromActivationKey")]
        GetCustomerInfoFromActivationKeyResponse GetCustomerInfoFromActivationKey(GetCustomerInfoFromActivationKeyRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCustomersEmails")]
        GetCustomersEmailsResponse GetCustomersEmails(GetCustomersEmailsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetUserData")]
        GetUserDataResponse GetUserData(GetUserDataRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetOrder")]
        GetOrderResponse GetOrder(GetOrderRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AddOrganization")]
        AddOrganizationResponse AddOrganization(AddOrganizationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateOrganization")]
        UpdateOrganizationResponse UpdateOrganization(UpdateOrganizationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteOrganization")]
        DeleteOrganizationResponse DeleteOrganization(DeleteOrganizationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetOrganization")]
        GetOrganizationResponse GetOrganization(GetOrganizationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetOrganizations")]
        GetOrganizationsResponse GetOrganizations(GetOrganizationsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateCustomerOrganization")]
        UpdateCustomerOrganizationResponse UpdateCustomerOrganization(UpdateCustomerOrganizationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateCustomersOrganizationByDomain")]
        UpdateCustomersOrganizationByDomainResponse UpdateCustomersOrganizationByDomain(UpdateCustomersOrganizationByDomainRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateOrganizationContacts")]
        UpdateOrganizationContactsResponse UpdateOrganizationContacts(UpdateOrganizationContactsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetUserGroup")]
        GetUserGroupResponse GetUserGroup(GetUserGroupRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/CreateUserAccount")]
        CreateUserAccountResponse CreateUserAccount(CreateUserAccountRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateUserAccount")]
        UpdateUserAccountResponse UpdateUserAccount(UpdateUserAccountRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteUserAccount")]
        DeleteUserAccountResponse DeleteUserAccount(DeleteUserAccountRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UnlockUserAccount")]
        UnlockUserAccountResponse UnlockUserAccount(UnlockUserAccountRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadUserAccounts")]
        UploadUserAccountsResponse UploadUserAccounts(UploadUserAccountsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadUserAccounts")]
        DownloadUserAccountsResponse DownloadUserAccounts(DownloadUserAccountsRequest request);
        /// <summary>
        /// All operations are synchronous, so a call blocks the calling thread until the reply
        /// arrives or the binding's send timeout runs out. On a channel created from this contract,
        /// a transport failure faults that channel, and later calls on it throw until a new one is
        /// opened. A SOAP fault returned by the server surfaces as a FaultException instead.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/Ping")]
        PingResponse Ping(PingRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/IsOperationEnabled")]
        IsOperationEnabledResponse IsOperationEnabled(IsOperationEnabledRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UsesAdminEncryption")]
        UsesAdminEncryptionResponse UsesAdminEncryption(UsesAdminEncryptionRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetVendorID")]
        GetVendorIDResponse GetVendorID(GetVendorIDRequest request);
        /// <summary>
        /// This reply element is named "result" instead of WCF's default of the operation name
        /// followed by "Result". It has to match what the server writes, or the string is not read
        /// from the reply. With no parameters, the request body is the operation's wrapper element
        /// with nothing inside it.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetWebServiceVersion")]
        [return: MessageParameter(Name = "result")]
        string GetWebServiceVersion();
        /// <summary>
        /// GetServerInfoEx, Ex2, Ex3 and Ex5 are separate actions, each with its own request and
        /// reply types. Nothing in this contract falls back from one to another, so a server
        /// without the named operation answers that call with a fault.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetServerInfoEx")]
        GetServerInfoExResponse GetServerInfoEx(GetServerInfoExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetServerInfoEx2")]
        GetServerInfoEx2Response GetServerInfoEx2(GetServerInfoEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetServerInfoEx3")]
        GetServerInfoEx3Response GetServerInfoEx3(GetServerInfoEx3Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetServerInfoEx5")]
        GetServerInfoEx5Response GetServerInfoEx5(GetServerInfoEx5Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetServerPropertyEx")]
        GetServerPropertyExResponse GetServerPropertyEx(GetServerPropertyExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetServerProperty")]
        SetServerPropertyResponse SetServerProperty(SetServerPropertyRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SetServerProperties")]
        SetServerPropertiesResponse SetServerProperties(SetServerPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadServerProperties")]
        DownloadServerPropertiesResponse DownloadServerProperties(DownloadServerPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadServerProperties")]
        UploadServerPropertiesResponse UploadServerProperties(UploadServerPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadServerPropertiesEx")]
        UploadServerPropertiesExResponse UploadServerPropertiesEx(UploadServerPropertiesExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadProducts")]
        DownloadProductsResponse DownloadProducts(DownloadProductsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadProducts")]
        UploadProductsResponse UploadProducts(UploadProductsRequest request);
        /// <summary>
        /// The underscore stays in both the action text and the message type names. The server
        /// matches the action exactly, so this cannot be brought into line with the Ex naming of
        /// the other operations.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadProducts_v2")]
        UploadProducts_v2Response UploadProducts_v2(UploadProducts_v2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateProductLatestVersionInformation")]
        UpdateProductLatestVersionInformationResponse UpdateProductLatestVersionInformation(UpdateProductLatestVersionInformationRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadAffiliates")]
        DownloadAffiliatesResponse DownloadAffiliates(DownloadAffiliatesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadAffiliates")]
        UploadAffiliatesResponse UploadAffiliates(UploadAffiliatesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadOrganizations")]
        DownloadOrganizationsResponse DownloadOrganizations(DownloadOrganizationsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadOrganizations")]
        UploadOrganizationsResponse UploadOrganizations(UploadOrganizationsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadVendors")]
        DownloadVendorsResponse DownloadVendors(DownloadVendorsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadVendors")]
        UploadVendorsResponse UploadVendors(UploadVendorsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadQueries")]
        DownloadQueriesResponse DownloadQueries(DownloadQueriesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadQueriesEx")]
        DownloadQueriesExResponse DownloadQueriesEx(DownloadQueriesExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadQueries")]
        UploadQueriesResponse UploadQueries(UploadQueriesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadECommerceProviders")]
        DownloadECommerceProvidersResponse DownloadECommerceProviders(DownloadECommerceProvidersRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadECommerceProviders")]
        UploadECommerceProvidersResponse UploadECommerceProviders(UploadECommerceProvidersRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadComputerProperties")]
        DownloadComputerPropertiesResponse DownloadComputerProperties(DownloadComputerPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UploadComputerProperties")]
        UploadComputerPropertiesResponse UploadComputerProperties(UploadComputerPropertiesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationKeyFromOrder")]
        GetActivationKeyFromOrderResponse GetActivationKeyFromOrder(GetActivationKeyFromOrderRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationKeyFromUserData")]
        GetActivationKeyFromUserDataResponse GetActivationKeyFromUserData(GetActivationKeyFromUserDataRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationKeyFromLegacyKey")]
        GetActivationKeyFromLegacyKeyResponse GetActivationKeyFromLegacyKey(GetActivationKeyFromLegacyKeyRequest request);
        /// <summary>
        /// GetDataSet, its Ex2 and feature variants, and the two compressed variants are
        /// independent operations with distinct reply types. Code reading one reply cannot assume
        /// the shape of another.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDataSet")]
        GetDataSetResponse GetDataSet(GetDataSetRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDataSetEx2")]
        GetDataSetEx2Response GetDataSetEx2(GetDataSetEx2Request request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDataSetFromFeatures")]
        GetDataSetFromFeaturesResponse GetDataSetFromFeatures(GetDataSetFromFeaturesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCompressedDataSet")]
        GetCompressedDataSetResponse GetCompressedDataSet(GetCompressedDataSetRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCompressedDataSetEx")]
        GetCompressedDataSetExResponse GetCompressedDataSetEx(GetCompressedDataSetExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetTableDataForBackup")]
        GetTableDataForBackupResponse GetTableDataForBackup(GetTableDataForBackupRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateDataSetWithZip")]
        UpdateDataSetWithZipResponse UpdateDataSetWithZip(UpdateDataSetWithZipRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateWithHighLevelCommand")]
        UpdateWithHighLevelCommandResponse UpdateWithHighLevelCommand(UpdateWithHighLevelCommandRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetGenericEmailProviders")]
        GetGenericEmailProvidersResponse GetGenericEmailProviders(GetGenericEmailProvidersRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetBannedEmailProviders")]
        GetBannedEmailProvidersResponse GetBannedEmailProviders(GetBannedEmailProvidersRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetNonInstalledOrdersCount")]
        GetNonInstalledOrdersCountResponse GetNonInstalledOrdersCount(GetNonInstalledOrdersCountRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetNonInstalledOrdersCountEx")]
        GetNonInstalledOrdersCountExResponse GetNonInstalledOrdersCountEx(GetNonInstalledOrdersCountExRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RemoteLogEvent")]
        RemoteLogEventResponse RemoteLogEvent(RemoteLogEventRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AddInstall")]
        AddInstallResponse AddInstall(AddInstallRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateInstall")]
        UpdateInstallResponse UpdateInstall(UpdateInstallRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateLastAccessedDate")]
        UpdateLastAccessedDateResponse UpdateLastAccessedDate(UpdateLastAccessedDateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/RemoveInstall")]
        RemoveInstallResponse RemoveInstall(RemoveInstallRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteInstall")]
        DeleteInstallResponse DeleteInstall(DeleteInstallRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteInstalls")]
        DeleteInstallsResponse DeleteInstalls(DeleteInstallsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AnalyticsGetAllInstalls")]
        AnalyticsGetAllInstallsResponse AnalyticsGetAllInstalls(AnalyticsGetAllInstallsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AnalyticsGetInstallsByDay")]
        AnalyticsGetInstallsByDayResponse AnalyticsGetInstallsByDay(AnalyticsGetInstallsByDayRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AnalyticsGetUsersPerDay")]
        AnalyticsGetUsersPerDayResponse AnalyticsGetUsersPerDay(AnalyticsGetUsersPerDayRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetAnalyticsInfo")]
        GetAnalyticsInfoResponse GetAnalyticsInfo(GetAnalyticsInfoRequest request);
        /// <summary>
        /// The operations from here on take plain parameters instead of request and response types.
        /// Each parameter's C# name becomes its element name in the body, and its position fixes
        /// the element order. Renaming or reordering one therefore changes what the server receives
        /// even though every caller still compiles. The reply element is named "result", as in
        /// GetWebServiceVersion.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/Login")]
        [return: MessageParameter(Name = "result")]
        string Login(string userName, string ePassword);
        /// <summary>
        /// MobileAppLogin and MobileAppVerifySession send their first four parameters under the
        /// same names and in the same order. Only MobileAppLogin adds forceLogin, written as an XML
        /// Schema boolean, "true" or "false".
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/MobileAppLogin")]
        [return: MessageParameter(Name = "result")]
        string MobileAppLogin(string userName, string ePassword, string deviceId, string deviceName, bool forceLogin);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/MobileAppVerifySession")]
        [return: MessageParameter(Name = "result")]
        string MobileAppVerifySession(string userName, string ePassword, string deviceId, string deviceName);
        /// <summary>
        /// The first parameter is named eUserName here but userName in the other login calls.
        /// Element names differ between these operations on the wire, so the parameter names must
        /// not be made consistent with one another.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/MobileAppLogout")]
        [return: MessageParameter(Name = "result")]
        string MobileAppLogout(string eUserName, string deviceId, string sessionToken);
        /// <summary>
        /// These three calls name their return element "response", not "result" as the login calls
        /// do. Copying the attribute from a neighbouring operation would leave the reply unread.
        /// The int and bool parameters are value types, so they are always written: a productID of
        /// 0 or a false flag is sent as an actual value, never left out.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ValidateLicenseKeyEx")]
        [return: MessageParameter(Name = "response")]
        string ValidateLicenseKeyEx(string activationKey, string computerKey, string computerID, string computerName,
            string qlmVersion, string userData1, string affiliateID, string email, int productID, int majorVersion,
            int minorVersion, bool oaep, bool sign);
        /// <summary>
        /// This takes the same parameters as ValidateLicenseKeyEx, with aLogUserData1 inserted
        /// between userData1 and affiliateID. Because the server reads the elements in sequence, a
        /// new argument must go at the position the server's operation declares, not simply at the
        /// end of the list.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ValidateLicenseKeyEx2")]
        [return: MessageParameter(Name = "response")]
        string ValidateLicenseKeyEx2(string activationKey, string computerKey, string computerID, string computerName,
            string qlmVersion, string userData1, string aLogUserData1, string affiliateID, string email, int productID,
            int majorVersion, int minorVersion, bool oaep, bool sign);
        /// <summary>
        /// The productID, majorVersion and minorVersion parameters, followed by oaep and sign, come
        /// in the same order and under the same names as in the validate calls above. This holds
        /// even though activationKey and computerKey are the only other values sent.
        /// </summary>
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseFile")]
        [return: MessageParameter(Name = "response")]
        string GetLicenseFile(string activationKey, string computerKey, string computerID, int productID,
            int majorVersion, int minorVersion, bool oaep, bool sign);
    }
}
