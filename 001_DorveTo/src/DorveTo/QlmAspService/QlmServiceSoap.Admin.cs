// The operations of QlmServiceSoap that only QlmAdminLicense calls, with their client methods and
// messages (see QlmServiceSoap.cs for the wire form).
using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorveTo.QlmAspService {

    public partial interface QlmServiceSoap {
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseInfoSchema")]
        GetLicenseInfoSchemaResponse GetLicenseInfoSchema(GetLicenseInfoSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetCustomersSchema")]
        GetCustomersSchemaResponse GetCustomersSchema(GetCustomersSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationAttemptsSchema")]
        GetActivationAttemptsSchemaResponse GetActivationAttemptsSchema(GetActivationAttemptsSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetAnalyticsInstallsSchema")]
        GetAnalyticsInstallsSchemaResponse GetAnalyticsInstallsSchema(GetAnalyticsInstallsSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetAuditTrailSchema")]
        GetAuditTrailSchemaResponse GetAuditTrailSchema(GetAuditTrailSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseHistoryInfoSchema")]
        GetLicenseHistoryInfoSchemaResponse GetLicenseHistoryInfoSchema(GetLicenseHistoryInfoSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetIllegalComputersSchema")]
        GetIllegalComputersSchemaResponse GetIllegalComputersSchema(GetIllegalComputersSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationLogSchema")]
        GetActivationLogSchemaResponse GetActivationLogSchema(GetActivationLogSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetDataSetSchema")]
        GetDataSetSchemaResponse GetDataSetSchema(GetDataSetSchemaRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateEmailTemplates")]
        UpdateEmailTemplatesResponse UpdateEmailTemplates(UpdateEmailTemplatesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadEmailTemplates")]
        DownloadEmailTemplatesResponse DownloadEmailTemplates(DownloadEmailTemplatesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DownloadEmailTemplatesNames")]
        DownloadEmailTemplatesNamesResponse DownloadEmailTemplatesNames(DownloadEmailTemplatesNamesRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/SendMail")]
        SendMailResponse SendMail(SendMailRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseActivationsByUsername")]
        [return: MessageParameter(Name = "result")]
        string GetLicenseActivationsByUsername(string eUsername);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetTransactionData")]
        GetTransactionDataResponse GetTransactionData(GetTransactionDataRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetTransactionDataPOST")]
        GetTransactionDataPOSTResponse GetTransactionDataPOST(GetTransactionDataPOSTRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetAuditTrailInfo")]
        GetAuditTrailInfoResponse GetAuditTrailInfo(GetAuditTrailInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetLicenseHistoryInfo")]
        GetLicenseHistoryInfoResponse GetLicenseHistoryInfo(GetLicenseHistoryInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetIllegalComputersInfo")]
        GetIllegalComputersInfoResponse GetIllegalComputersInfo(GetIllegalComputersInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetActivationLogInfo")]
        GetActivationLogInfoResponse GetActivationLogInfo(GetActivationLogInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/LogLicenseEvent")]
        LogLicenseEventResponse LogLicenseEvent(LogLicenseEventRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetVersionInfo")]
        GetVersionInfoResponse GetVersionInfo(GetVersionInfoRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetIdentityColumnMaxValue")]
        GetIdentityColumnMaxValueResponse GetIdentityColumnMaxValue(GetIdentityColumnMaxValueRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetProductLicenseKeyCalculatorValue")]
        GetProductLicenseKeyCalculatorValueResponse GetProductLicenseKeyCalculatorValue(GetProductLicenseKeyCalculatorValueRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetProductLicenseKeyQueryResult")]
        GetProductLicenseKeyQueryResultResponse GetProductLicenseKeyQueryResult(GetProductLicenseKeyQueryResultRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetNumberOfPortalCALs")]
        GetNumberOfPortalCALsResponse GetNumberOfPortalCALs(GetNumberOfPortalCALsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetPortalLicenseKeyCalculatorValue")]
        GetPortalLicenseKeyCalculatorValueResponse GetPortalLicenseKeyCalculatorValue(GetPortalLicenseKeyCalculatorValueRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/GetPortalCALKeyCalculatorValue")]
        GetPortalCALKeyCalculatorValueResponse GetPortalCALKeyCalculatorValue(GetPortalCALKeyCalculatorValueRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivatePortalLicenseKey")]
        ActivatePortalLicenseKeyResponse ActivatePortalLicenseKey(ActivatePortalLicenseKeyRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivatePortalCALs")]
        ActivatePortalCALsResponse ActivatePortalCALs(ActivatePortalCALsRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ActivateExtensionLicense")]
        ActivateExtensionLicenseResponse ActivateExtensionLicense(ActivateExtensionLicenseRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/ValidateExtensionLicense")]
        ValidateExtensionLicenseResponse ValidateExtensionLicense(ValidateExtensionLicenseRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/AddLicenseSettingsTemplate")]
        AddLicenseSettingsTemplateResponse AddLicenseSettingsTemplate(AddLicenseSettingsTemplateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/UpdateLicenseSettingsTemplate")]
        UpdateLicenseSettingsTemplateResponse UpdateLicenseSettingsTemplate(UpdateLicenseSettingsTemplateRequest request);
        [OperationContract(Action = QlmServiceSoapClient.Namespace + "/DeleteLicenseSettingsTemplate")]
        DeleteLicenseSettingsTemplateResponse DeleteLicenseSettingsTemplate(DeleteLicenseSettingsTemplateRequest request);
    }

    public partial class QlmServiceSoapClient {
        public Task<GetLicenseInfoSchemaResponse> GetLicenseInfoSchemaAsync(GetLicenseInfoSchemaRequest request) => Call(c => c.GetLicenseInfoSchema(request));
        public Task<GetCustomersSchemaResponse> GetCustomersSchemaAsync(GetCustomersSchemaRequest request) => Call(c => c.GetCustomersSchema(request));
        public Task<GetActivationAttemptsSchemaResponse> GetActivationAttemptsSchemaAsync(GetActivationAttemptsSchemaRequest request) => Call(c => c.GetActivationAttemptsSchema(request));
        public Task<GetAnalyticsInstallsSchemaResponse> GetAnalyticsInstallsSchemaAsync(GetAnalyticsInstallsSchemaRequest request) => Call(c => c.GetAnalyticsInstallsSchema(request));
        public Task<GetAuditTrailSchemaResponse> GetAuditTrailSchemaAsync(GetAuditTrailSchemaRequest request) => Call(c => c.GetAuditTrailSchema(request));
        public Task<GetLicenseHistoryInfoSchemaResponse> GetLicenseHistoryInfoSchemaAsync(GetLicenseHistoryInfoSchemaRequest request) => Call(c => c.GetLicenseHistoryInfoSchema(request));
        public Task<GetIllegalComputersSchemaResponse> GetIllegalComputersSchemaAsync(GetIllegalComputersSchemaRequest request) => Call(c => c.GetIllegalComputersSchema(request));
        public Task<GetActivationLogSchemaResponse> GetActivationLogSchemaAsync(GetActivationLogSchemaRequest request) => Call(c => c.GetActivationLogSchema(request));
        public Task<GetDataSetSchemaResponse> GetDataSetSchemaAsync(GetDataSetSchemaRequest request) => Call(c => c.GetDataSetSchema(request));
        public Task<UpdateEmailTemplatesResponse> UpdateEmailTemplatesAsync(QlmSoapHeader soapExtension,
            string eVersion, byte[] emailTemplates) =>
            Call(c => c.UpdateEmailTemplates(new UpdateEmailTemplatesRequest(soapExtension, eVersion, emailTemplates)));
        public Task<DownloadEmailTemplatesResponse> DownloadEmailTemplatesAsync(DownloadEmailTemplatesRequest request) => Call(c => c.DownloadEmailTemplates(request));
        public Task<DownloadEmailTemplatesNamesResponse> DownloadEmailTemplatesNamesAsync(DownloadEmailTemplatesNamesRequest request) => Call(c => c.DownloadEmailTemplatesNames(request));
        public Task<SendMailResponse> SendMailAsync(QlmSoapHeader soapExtension, string eEmail,
            string emailTemplateName, string activationKey) =>
            Call(c => c.SendMail(new SendMailRequest(soapExtension, eEmail, emailTemplateName, activationKey)));
        public Task<string> GetLicenseActivationsByUsernameAsync(string eUsername) =>
            Call(c => c.GetLicenseActivationsByUsername(eUsername));
        public Task<GetTransactionDataResponse> GetTransactionDataAsync(QlmSoapHeader soapExtension, string version,
            int repairOption) =>
            Call(c => c.GetTransactionData(new GetTransactionDataRequest(soapExtension, version, repairOption)));
        public Task<GetTransactionDataPOSTResponse> GetTransactionDataPOSTAsync(QlmSoapHeader soapExtension,
            string version) =>
            Call(c => c.GetTransactionDataPOST(new GetTransactionDataPOSTRequest(soapExtension, version)));
        public Task<GetAuditTrailInfoResponse> GetAuditTrailInfoAsync(QlmSoapHeader soapExtension, string eFilter) =>
            Call(c => c.GetAuditTrailInfo(new GetAuditTrailInfoRequest(soapExtension, eFilter)));
        public Task<GetLicenseHistoryInfoResponse> GetLicenseHistoryInfoAsync(QlmSoapHeader soapExtension, string eID) =>
            Call(c => c.GetLicenseHistoryInfo(new GetLicenseHistoryInfoRequest(soapExtension, eID)));
        public Task<GetIllegalComputersInfoResponse> GetIllegalComputersInfoAsync(QlmSoapHeader soapExtension,
            string eFilter) =>
            Call(c => c.GetIllegalComputersInfo(new GetIllegalComputersInfoRequest(soapExtension, eFilter)));
        public Task<GetActivationLogInfoResponse> GetActivationLogInfoAsync(QlmSoapHeader soapExtension,
            string eFilter) =>
            Call(c => c.GetActivationLogInfo(new GetActivationLogInfoRequest(soapExtension, eFilter)));
        public Task<LogLicenseEventResponse> LogLicenseEventAsync(QlmSoapHeader soapExtension, string eEventCategory,
            string eventDescription, string eventOwner, int eventID) =>
            Call(c => c.LogLicenseEvent(new LogLicenseEventRequest(soapExtension, eEventCategory, eventDescription,
                eventOwner, eventID)));
        public Task<GetVersionInfoResponse> GetVersionInfoAsync(QlmSoapHeader soapExtension) =>
            Call(c => c.GetVersionInfo(new GetVersionInfoRequest(soapExtension)));
        public Task<GetIdentityColumnMaxValueResponse> GetIdentityColumnMaxValueAsync(QlmSoapHeader soapExtension) =>
            Call(c => c.GetIdentityColumnMaxValue(new GetIdentityColumnMaxValueRequest(soapExtension)));
        public Task<GetProductLicenseKeyCalculatorValueResponse> GetProductLicenseKeyCalculatorValueAsync(
            QlmSoapHeader soapExtension) =>
            Call(c => c.GetProductLicenseKeyCalculatorValue(new GetProductLicenseKeyCalculatorValueRequest(
                soapExtension)));
        public Task<GetProductLicenseKeyQueryResultResponse> GetProductLicenseKeyQueryResultAsync(
            QlmSoapHeader soapExtension, string eCommunicationEncryptionKey, string eAdminEncryptionKey) =>
            Call(c => c.GetProductLicenseKeyQueryResult(new GetProductLicenseKeyQueryResultRequest(soapExtension,
                eCommunicationEncryptionKey, eAdminEncryptionKey)));
        public Task<GetNumberOfPortalCALsResponse> GetNumberOfPortalCALsAsync(GetNumberOfPortalCALsRequest request) => Call(c => c.GetNumberOfPortalCALs(request));
        public Task<GetPortalLicenseKeyCalculatorValueResponse> GetPortalLicenseKeyCalculatorValueAsync(
            QlmSoapHeader soapExtension, string ePortalLicenseKey) =>
            Call(c => c.GetPortalLicenseKeyCalculatorValue(new GetPortalLicenseKeyCalculatorValueRequest(
                soapExtension, ePortalLicenseKey)));
        public Task<GetPortalCALKeyCalculatorValueResponse> GetPortalCALKeyCalculatorValueAsync(
            QlmSoapHeader soapExtension, string ePortalCAL) =>
            Call(c => c.GetPortalCALKeyCalculatorValue(new GetPortalCALKeyCalculatorValueRequest(soapExtension,
                ePortalCAL)));
        public Task<ActivatePortalLicenseKeyResponse> ActivatePortalLicenseKeyAsync(QlmSoapHeader soapExtension,
            string ePortalLicenseKey) =>
            Call(c => c.ActivatePortalLicenseKey(new ActivatePortalLicenseKeyRequest(soapExtension, ePortalLicenseKey)));
        public Task<ActivatePortalCALsResponse> ActivatePortalCALsAsync(QlmSoapHeader soapExtension,
            string ePortalLicenseKeys) =>
            Call(c => c.ActivatePortalCALs(new ActivatePortalCALsRequest(soapExtension, ePortalLicenseKeys)));
        public Task<ActivateExtensionLicenseResponse> ActivateExtensionLicenseAsync(QlmSoapHeader soapExtension,
            string eLicenseKey, string extensionName, int productID, int majorVersion, int minorVersion,
            string publicKey) =>
            Call(c => c.ActivateExtensionLicense(new ActivateExtensionLicenseRequest(soapExtension, eLicenseKey,
                extensionName, productID, majorVersion, minorVersion, publicKey)));
        public Task<ValidateExtensionLicenseResponse> ValidateExtensionLicenseAsync(QlmSoapHeader soapExtension,
            string eLicenseKey, string extensionName, int productID, int majorVersion, int minorVersion,
            string publicKey) =>
            Call(c => c.ValidateExtensionLicense(new ValidateExtensionLicenseRequest(soapExtension, eLicenseKey,
                extensionName, productID, majorVersion, minorVersion, publicKey)));
        public Task<AddLicenseSettingsTemplateResponse> AddLicenseSettingsTemplateAsync(QlmSoapHeader soapExtension,
            string eTemplateName, string templateCategory, string licenseInfoXml) =>
            Call(c => c.AddLicenseSettingsTemplate(new AddLicenseSettingsTemplateRequest(soapExtension, eTemplateName,
                templateCategory, licenseInfoXml)));
        public Task<UpdateLicenseSettingsTemplateResponse> UpdateLicenseSettingsTemplateAsync(
            QlmSoapHeader soapExtension, string eTemplateName, int templateID, string templateCategory,
            string licenseInfoXml) =>
            Call(c => c.UpdateLicenseSettingsTemplate(new UpdateLicenseSettingsTemplateRequest(soapExtension,
                eTemplateName, templateID, templateCategory, licenseInfoXml)));
        public Task<DeleteLicenseSettingsTemplateResponse> DeleteLicenseSettingsTemplateAsync(
            QlmSoapHeader soapExtension, string eTemplateName, int templateID) =>
            Call(c => c.DeleteLicenseSettingsTemplate(new DeleteLicenseSettingsTemplateRequest(soapExtension,
                eTemplateName, templateID)));
    }

    [MessageContract(WrapperName = "GetLicenseInfoSchema")]
    public class GetLicenseInfoSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetLicenseInfoSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetLicenseInfoSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetCustomersSchema")]
    public class GetCustomersSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetCustomersSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetCustomersSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetActivationAttemptsSchema")]
    public class GetActivationAttemptsSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetActivationAttemptsSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetActivationAttemptsSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetAnalyticsInstallsSchema")]
    public class GetAnalyticsInstallsSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetAnalyticsInstallsSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetAnalyticsInstallsSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetAuditTrailSchema")]
    public class GetAuditTrailSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetAuditTrailSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetAuditTrailSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetLicenseHistoryInfoSchema")]
    public class GetLicenseHistoryInfoSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetLicenseHistoryInfoSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetLicenseHistoryInfoSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetIllegalComputersSchema")]
    public class GetIllegalComputersSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetIllegalComputersSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetIllegalComputersSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetActivationLogSchema")]
    public class GetActivationLogSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dataSet;
        public GetActivationLogSchemaRequest(QlmSoapHeader soapExtension, string dataSet) {
            QlmSoapHeader = soapExtension; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetActivationLogSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "GetDataSetSchema")]
    public class GetDataSetSchemaRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eSql;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public GetDataSetSchemaRequest(QlmSoapHeader soapExtension, string eSql, string dataSet) {
            QlmSoapHeader = soapExtension; this.eSql = eSql; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetDataSetSchemaResponse : DataSetReply { }

    [MessageContract(WrapperName = "UpdateEmailTemplates")]
    public class UpdateEmailTemplatesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eVersion;
        [MessageBodyMember(Order = 1)] public byte[] emailTemplates;
        public UpdateEmailTemplatesRequest(QlmSoapHeader soapExtension, string eVersion, byte[] emailTemplates) {
            QlmSoapHeader = soapExtension; this.eVersion = eVersion; this.emailTemplates = emailTemplates;
        }
    }

    [MessageContract] public class UpdateEmailTemplatesResponse : ResultReply { }

    [MessageContract(WrapperName = "DownloadEmailTemplates")]
    public class DownloadEmailTemplatesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eVersion;
        [MessageBodyMember(Order = 1)] public byte[] emailTemplates;
        public DownloadEmailTemplatesRequest(QlmSoapHeader soapExtension, string eVersion, byte[] emailTemplates) {
            QlmSoapHeader = soapExtension; this.eVersion = eVersion; this.emailTemplates = emailTemplates;
        }
    }

    [MessageContract]
    public class DownloadEmailTemplatesResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public byte[] emailTemplates;
    }

    [MessageContract(WrapperName = "DownloadEmailTemplatesNames")]
    public class DownloadEmailTemplatesNamesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eVersion;
        [MessageBodyMember(Order = 1)] public string emailTemplatesNames;
        public DownloadEmailTemplatesNamesRequest(QlmSoapHeader soapExtension, string eVersion,
            string emailTemplatesNames) {
            QlmSoapHeader = soapExtension; this.eVersion = eVersion; this.emailTemplatesNames = emailTemplatesNames;
        }
    }

    [MessageContract]
    public class DownloadEmailTemplatesNamesResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string emailTemplatesNames;
    }

    [MessageContract(WrapperName = "SendMail")]
    public class SendMailRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public string emailTemplateName;
        [MessageBodyMember(Order = 2)] public string activationKey;
        public SendMailRequest(QlmSoapHeader soapExtension, string eEmail, string emailTemplateName,
            string activationKey) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.emailTemplateName = emailTemplateName;
            this.activationKey = activationKey;
        }
    }

    [MessageContract] public class SendMailResponse : ResultReply { }

    [MessageContract(WrapperName = "GetTransactionData")]
    public class GetTransactionDataRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string version;
        [MessageBodyMember(Order = 1)] public int repairOption;
        public GetTransactionDataRequest(QlmSoapHeader soapExtension, string version, int repairOption) {
            QlmSoapHeader = soapExtension; this.version = version; this.repairOption = repairOption;
        }
    }

    [MessageContract] public class GetTransactionDataResponse : ResponseReply { }

    [MessageContract(WrapperName = "GetTransactionDataPOST")]
    public class GetTransactionDataPOSTRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string version;
        public GetTransactionDataPOSTRequest(QlmSoapHeader soapExtension, string version) {
            QlmSoapHeader = soapExtension; this.version = version;
        }
    }

    [MessageContract] public class GetTransactionDataPOSTResponse : ResponseReply { }

    [MessageContract(WrapperName = "GetAuditTrailInfo")]
    public class GetAuditTrailInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public GetAuditTrailInfoRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class GetAuditTrailInfoResponse : ResponseReply { }

    [MessageContract(WrapperName = "GetLicenseHistoryInfo")]
    public class GetLicenseHistoryInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eID;
        public GetLicenseHistoryInfoRequest(QlmSoapHeader soapExtension, string eID) {
            QlmSoapHeader = soapExtension; this.eID = eID;
        }
    }

    [MessageContract] public class GetLicenseHistoryInfoResponse : ResponseReply { }

    [MessageContract(WrapperName = "GetIllegalComputersInfo")]
    public class GetIllegalComputersInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public GetIllegalComputersInfoRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class GetIllegalComputersInfoResponse : ResponseReply { }

    [MessageContract(WrapperName = "GetActivationLogInfo")]
    public class GetActivationLogInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public GetActivationLogInfoRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class GetActivationLogInfoResponse : ResponseReply { }

    [MessageContract(WrapperName = "LogLicenseEvent")]
    public class LogLicenseEventRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEventCategory;
        [MessageBodyMember(Order = 1)] public string eventDescription;
        [MessageBodyMember(Order = 2)] public string eventOwner;
        [MessageBodyMember(Order = 3)] public int eventID;
        public LogLicenseEventRequest(QlmSoapHeader soapExtension, string eEventCategory, string eventDescription,
            string eventOwner, int eventID) {
            QlmSoapHeader = soapExtension; this.eEventCategory = eEventCategory;
            this.eventDescription = eventDescription; this.eventOwner = eventOwner; this.eventID = eventID;
        }
    }

    [MessageContract] public class LogLicenseEventResponse : ResponseReply { }

    [MessageContract(WrapperName = "GetVersionInfo")]
    public class GetVersionInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        public GetVersionInfoRequest(QlmSoapHeader soapExtension) {
            QlmSoapHeader = soapExtension;
        }
    }

    [MessageContract] public class GetVersionInfoResponse : ResultsReply { }

    [MessageContract(WrapperName = "GetIdentityColumnMaxValue")]
    public class GetIdentityColumnMaxValueRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        public GetIdentityColumnMaxValueRequest(QlmSoapHeader soapExtension) {
            QlmSoapHeader = soapExtension;
        }
    }

    [MessageContract] public class GetIdentityColumnMaxValueResponse : ResultsReply { }

    [MessageContract(WrapperName = "GetProductLicenseKeyCalculatorValue")]
    public class GetProductLicenseKeyCalculatorValueRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        public GetProductLicenseKeyCalculatorValueRequest(QlmSoapHeader soapExtension) {
            QlmSoapHeader = soapExtension;
        }
    }

    [MessageContract] public class GetProductLicenseKeyCalculatorValueResponse : ResultsReply { }

    [MessageContract(WrapperName = "GetProductLicenseKeyQueryResult")]
    public class GetProductLicenseKeyQueryResultRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eCommunicationEncryptionKey;
        [MessageBodyMember(Order = 1)] public string eAdminEncryptionKey;
        public GetProductLicenseKeyQueryResultRequest(QlmSoapHeader soapExtension, string eCommunicationEncryptionKey,
            string eAdminEncryptionKey) {
            QlmSoapHeader = soapExtension; this.eCommunicationEncryptionKey = eCommunicationEncryptionKey;
            this.eAdminEncryptionKey = eAdminEncryptionKey;
        }
    }

    [MessageContract] public class GetProductLicenseKeyQueryResultResponse : ResultsReply { }

    [MessageContract(WrapperName = "GetNumberOfPortalCALs")]
    public class GetNumberOfPortalCALsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequestor;
        [MessageBodyMember(Order = 1)] public int numberOfPortalCALs;
        public GetNumberOfPortalCALsRequest(QlmSoapHeader soapExtension, string eRequestor, int numberOfPortalCALs) {
            QlmSoapHeader = soapExtension; this.eRequestor = eRequestor;
            this.numberOfPortalCALs = numberOfPortalCALs;
        }
    }

    [MessageContract]
    public class GetNumberOfPortalCALsResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public int numberOfPortalCALs;
    }

    [MessageContract(WrapperName = "GetPortalLicenseKeyCalculatorValue")]
    public class GetPortalLicenseKeyCalculatorValueRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePortalLicenseKey;
        public GetPortalLicenseKeyCalculatorValueRequest(QlmSoapHeader soapExtension, string ePortalLicenseKey) {
            QlmSoapHeader = soapExtension; this.ePortalLicenseKey = ePortalLicenseKey;
        }
    }

    [MessageContract] public class GetPortalLicenseKeyCalculatorValueResponse : ResultReply { }

    [MessageContract(WrapperName = "GetPortalCALKeyCalculatorValue")]
    public class GetPortalCALKeyCalculatorValueRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePortalCAL;
        public GetPortalCALKeyCalculatorValueRequest(QlmSoapHeader soapExtension, string ePortalCAL) {
            QlmSoapHeader = soapExtension; this.ePortalCAL = ePortalCAL;
        }
    }

    [MessageContract] public class GetPortalCALKeyCalculatorValueResponse : ResultReply { }

    [MessageContract(WrapperName = "ActivatePortalLicenseKey")]
    public class ActivatePortalLicenseKeyRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePortalLicenseKey;
        public ActivatePortalLicenseKeyRequest(QlmSoapHeader soapExtension, string ePortalLicenseKey) {
            QlmSoapHeader = soapExtension; this.ePortalLicenseKey = ePortalLicenseKey;
        }
    }

    [MessageContract] public class ActivatePortalLicenseKeyResponse : ResultReply { }

    [MessageContract(WrapperName = "ActivatePortalCALs")]
    public class ActivatePortalCALsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePortalLicenseKeys;
        public ActivatePortalCALsRequest(QlmSoapHeader soapExtension, string ePortalLicenseKeys) {
            QlmSoapHeader = soapExtension; this.ePortalLicenseKeys = ePortalLicenseKeys;
        }
    }

    [MessageContract] public class ActivatePortalCALsResponse : ResultReply { }

    [MessageContract(WrapperName = "ActivateExtensionLicense")]
    public class ActivateExtensionLicenseRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eLicenseKey;
        [MessageBodyMember(Order = 1)] public string extensionName;
        [MessageBodyMember(Order = 2)] public int productID;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        [MessageBodyMember(Order = 5)] public string publicKey;
        public ActivateExtensionLicenseRequest(QlmSoapHeader soapExtension, string eLicenseKey, string extensionName,
            int productID, int majorVersion, int minorVersion, string publicKey) {
            QlmSoapHeader = soapExtension; this.eLicenseKey = eLicenseKey; this.extensionName = extensionName;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.publicKey = publicKey;
        }
    }

    [MessageContract] public class ActivateExtensionLicenseResponse : ResultReply { }

    [MessageContract(WrapperName = "ValidateExtensionLicense")]
    public class ValidateExtensionLicenseRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eLicenseKey;
        [MessageBodyMember(Order = 1)] public string extensionName;
        [MessageBodyMember(Order = 2)] public int productID;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        [MessageBodyMember(Order = 5)] public string publicKey;
        public ValidateExtensionLicenseRequest(QlmSoapHeader soapExtension, string eLicenseKey, string extensionName,
            int productID, int majorVersion, int minorVersion, string publicKey) {
            QlmSoapHeader = soapExtension; this.eLicenseKey = eLicenseKey; this.extensionName = extensionName;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.publicKey = publicKey;
        }
    }

    [MessageContract] public class ValidateExtensionLicenseResponse : ResultReply { }

    [MessageContract(WrapperName = "AddLicenseSettingsTemplate")]
    public class AddLicenseSettingsTemplateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTemplateName;
        [MessageBodyMember(Order = 1)] public string templateCategory;
        [MessageBodyMember(Order = 2)] public string licenseInfoXml;
        public AddLicenseSettingsTemplateRequest(QlmSoapHeader soapExtension, string eTemplateName,
            string templateCategory, string licenseInfoXml) {
            QlmSoapHeader = soapExtension; this.eTemplateName = eTemplateName;
            this.templateCategory = templateCategory; this.licenseInfoXml = licenseInfoXml;
        }
    }

    [MessageContract] public class AddLicenseSettingsTemplateResponse : ResponseReply { }

    [MessageContract(WrapperName = "UpdateLicenseSettingsTemplate")]
    public class UpdateLicenseSettingsTemplateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTemplateName;
        [MessageBodyMember(Order = 1)] public int templateID;
        [MessageBodyMember(Order = 2)] public string templateCategory;
        [MessageBodyMember(Order = 3)] public string licenseInfoXml;
        public UpdateLicenseSettingsTemplateRequest(QlmSoapHeader soapExtension, string eTemplateName, int templateID,
            string templateCategory, string licenseInfoXml) {
            QlmSoapHeader = soapExtension; this.eTemplateName = eTemplateName; this.templateID = templateID;
            this.templateCategory = templateCategory; this.licenseInfoXml = licenseInfoXml;
        }
    }

    [MessageContract] public class UpdateLicenseSettingsTemplateResponse : ResponseReply { }

    [MessageContract(WrapperName = "DeleteLicenseSettingsTemplate")]
    public class DeleteLicenseSettingsTemplateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTemplateName;
        [MessageBodyMember(Order = 1)] public int templateID;
        public DeleteLicenseSettingsTemplateRequest(QlmSoapHeader soapExtension, string eTemplateName, int templateID) {
            QlmSoapHeader = soapExtension; this.eTemplateName = eTemplateName; this.templateID = templateID;
        }
    }

    [MessageContract] public class DeleteLicenseSettingsTemplateResponse : ResponseReply { }
}
