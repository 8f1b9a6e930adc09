// The request and response messages of QlmServiceSoap. A request carries the QlmSoapHeader and
// one body element per parameter; a response carries the return element first, then the ref and
// out values, under the field names the callers read. Most responses hold just one of the
// replies below.
using System;
using System.ServiceModel;

namespace DorveTo.QlmAspService {

    /// <summary>
    /// Base for replies whose single return element is named "result". The field name is the
    /// element name, so renaming the field breaks reading the reply.
    /// </summary>
    [MessageContract]
    public class ResultReply {
        /// <summary>
        /// Order 0 keeps the return element first. DataSetReply appends its own member after it.
        /// </summary>
        [MessageBodyMember(Order = 0)] public string result;
    }

    /// <summary>
    /// Reply with "result" first and then "dataSet". Derived replies inherit this order.
    /// </summary>
    [MessageContract]
    public class DataSetReply : ResultReply {
        [MessageBodyMember(Order = 1)] public string dataSet;
    }

    /// <summary>
    /// Base for replies whose return element is named "response". The name differs from
    /// ResultReply's, and the two are not interchangeable.
    /// </summary>
    [MessageContract]
    public class ResponseReply {
        [MessageBodyMember(Order = 0)] public string response;
    }

    /// <summary>
    /// Base for replies whose return element is named "results", in the plural. It holds one string
    /// like ResultReply but reads a different element.
    /// </summary>
    [MessageContract]
    public class ResultsReply {
        [MessageBodyMember(Order = 0)] public string results;
    }

    /// <summary>
    /// WrapperName selects the operation on the server. The Order values fix the body sequence from
    /// 0 to 14. The constructor's soapExtension becomes the header.
    /// </summary>
    [MessageContract(WrapperName = "ActivateKeyForUserEx5")]
    public class ActivateKeyForUserEx5Request {
        /// <summary>
        /// Sent as a SOAP header, not as a body element, so it has no Order.
        /// </summary>
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string email;
        [MessageBodyMember(Order = 2)] public string pcid;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public int productID;
        [MessageBodyMember(Order = 5)] public int majorVersion;
        [MessageBodyMember(Order = 6)] public int minorVersion;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string userData1;
        [MessageBodyMember(Order = 9)] public string affiliateID;
        /// <summary>
        /// Sent as an int, not an enum, so any value passes through.
        /// </summary>
        [MessageBodyMember(Order = 10)] public int computerType;
        [MessageBodyMember(Order = 11)] public bool privacyConsent;
        [MessageBodyMember(Order = 12)] public string clientVersion;
        [MessageBodyMember(Order = 13)] public bool incrementActivationCount;
        /// <summary>
        /// The only member Ex5 adds to Ex4, placed last at Order 14.
        /// </summary>
        [MessageBodyMember(Order = 14)] public string enforceProductProperties;
        public ActivateKeyForUserEx5Request(QlmSoapHeader soapExtension, string eActivationKey, string email,
            string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion,
            string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion,
            bool incrementActivationCount, string enforceProductProperties) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.email = email;
            this.pcid = pcid; this.computerName = computerName; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.qlmVersion = qlmVersion;
            this.userData1 = userData1; this.affiliateID = affiliateID; this.computerType = computerType;
            this.privacyConsent = privacyConsent; this.clientVersion = clientVersion;
            this.incrementActivationCount = incrementActivationCount;
            this.enforceProductProperties = enforceProductProperties;
        }
    }

    /// <summary>
    /// The reply is read from the "response" element.
    /// </summary>
    [MessageContract] public class ActivateKeyForUserEx5Response : ResponseReply { }

    /// <summary>
    /// Same members and Orders as Ex5 from 0 to 13, without enforceProductProperties.
    /// </summary>
    [MessageContract(WrapperName = "ActivateKeyForUserEx4")]
    public class ActivateKeyForUserEx4Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string email;
        [MessageBodyMember(Order = 2)] public string pcid;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public int productID;
        [MessageBodyMember(Order = 5)] public int majorVersion;
        [MessageBodyMember(Order = 6)] public int minorVersion;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string userData1;
        [MessageBodyMember(Order = 9)] public string affiliateID;
        [MessageBodyMember(Order = 10)] public int computerType;
        [MessageBodyMember(Order = 11)] public bool privacyConsent;
        [MessageBodyMember(Order = 12)] public string clientVersion;
        [MessageBodyMember(Order = 13)] public bool incrementActivationCount;
        public ActivateKeyForUserEx4Request(QlmSoapHeader soapExtension, string eActivationKey, string email,
            string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion,
            string userData1, string affiliateID, int computerType, bool privacyConsent, string clientVersion,
            bool incrementActivationCount) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.email = email;
            this.pcid = pcid; this.computerName = computerName; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.qlmVersion = qlmVersion;
            this.userData1 = userData1; this.affiliateID = affiliateID; this.computerType = computerType;
            this.privacyConsent = privacyConsent; this.clientVersion = clientVersion;
            this.incrementActivationCount = incrementActivationCount;
        }
    }

    [MessageContract] public class ActivateKeyForUserEx4Response : ResponseReply { }

    /// <summary>
    /// The plain form ends at affiliateID, Order 9. It sends no computerType, privacyConsent,
    /// clientVersion or activation-count flag.
    /// </summary>
    [MessageContract(WrapperName = "ActivateKeyForUser")]
    public class ActivateKeyForUserRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string email;
        [MessageBodyMember(Order = 2)] public string pcid;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public int productID;
        [MessageBodyMember(Order = 5)] public int majorVersion;
        [MessageBodyMember(Order = 6)] public int minorVersion;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string userData1;
        [MessageBodyMember(Order = 9)] public string affiliateID;
        public ActivateKeyForUserRequest(QlmSoapHeader soapExtension, string eActivationKey, string email,
            string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion,
            string userData1, string affiliateID) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.email = email;
            this.pcid = pcid; this.computerName = computerName; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.qlmVersion = qlmVersion;
            this.userData1 = userData1; this.affiliateID = affiliateID;
        }
    }

    [MessageContract] public class ActivateKeyForUserResponse : ResponseReply { }

    /// <summary>
    /// eFieldName and fieldValue take Orders 0 and 1 where ActivateKeyForUser has the key. This
    /// moves email to 2 and every later member one step down.
    /// </summary>
    [MessageContract(WrapperName = "ActivateKeyByField")]
    public class ActivateKeyByFieldRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFieldName;
        [MessageBodyMember(Order = 1)] public string fieldValue;
        [MessageBodyMember(Order = 2)] public string email;
        [MessageBodyMember(Order = 3)] public string pcid;
        [MessageBodyMember(Order = 4)] public string computerName;
        [MessageBodyMember(Order = 5)] public int productID;
        [MessageBodyMember(Order = 6)] public int majorVersion;
        [MessageBodyMember(Order = 7)] public int minorVersion;
        [MessageBodyMember(Order = 8)] public string qlmVersion;
        [MessageBodyMember(Order = 9)] public string userData1;
        [MessageBodyMember(Order = 10)] public string affiliateID;
        [MessageBodyMember(Order = 11)] public int computerType;
        public ActivateKeyByFieldRequest(QlmSoapHeader soapExtension, string eFieldName, string fieldValue,
            string email, string pcid, string computerName, int productID, int majorVersion, int minorVersion,
            string qlmVersion, string userData1, string affiliateID, int computerType) {
            QlmSoapHeader = soapExtension; this.eFieldName = eFieldName; this.fieldValue = fieldValue;
            this.email = email; this.pcid = pcid; this.computerName = computerName; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.qlmVersion = qlmVersion;
            this.userData1 = userData1; this.affiliateID = affiliateID; this.computerType = computerType;
        }
    }

    [MessageContract] public class ActivateKeyByFieldResponse : ResponseReply { }

    /// <summary>
    /// Here email comes late, at Order 10 after computerType, whereas the ActivateKeyForUser family
    /// puts it at 1.
    /// </summary>
    [MessageContract(WrapperName = "ActivateKeyByAuthorizationCodeEx2")]
    public class ActivateKeyByAuthorizationCodeEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eAuthCode;
        [MessageBodyMember(Order = 1)] public string pcid;
        [MessageBodyMember(Order = 2)] public string computerName;
        [MessageBodyMember(Order = 3)] public int productID;
        [MessageBodyMember(Order = 4)] public int majorVersion;
        [MessageBodyMember(Order = 5)] public int minorVersion;
        [MessageBodyMember(Order = 6)] public string qlmVersion;
        [MessageBodyMember(Order = 7)] public string userData1;
        [MessageBodyMember(Order = 8)] public string affiliateID;
        [MessageBodyMember(Order = 9)] public int computerType;
        [MessageBodyMember(Order = 10)] public string email;
        [MessageBodyMember(Order = 11)] public string appVersion;
        [MessageBodyMember(Order = 12)] public bool incrementActivationCount;
        public ActivateKeyByAuthorizationCodeEx2Request(QlmSoapHeader soapExtension, string eAuthCode, string pcid,
            string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion,
            string userData1, string affiliateID, int computerType, string email, string appVersion,
            bool incrementActivationCount) {
            QlmSoapHeader = soapExtension; this.eAuthCode = eAuthCode; this.pcid = pcid;
            this.computerName = computerName; this.productID = productID; this.majorVersion = majorVersion;
            this.minorVersion = minorVersion; this.qlmVersion = qlmVersion; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.computerType = computerType; this.email = email;
            this.appVersion = appVersion; this.incrementActivationCount = incrementActivationCount;
        }
    }

    [MessageContract] public class ActivateKeyByAuthorizationCodeEx2Response : ResponseReply { }

    /// <summary>
    /// username and ePwd lead. This request has no email member.
    /// </summary>
    [MessageContract(WrapperName = "ActivateKeyByBasicAuthentication")]
    public class ActivateKeyByBasicAuthenticationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string username;
        [MessageBodyMember(Order = 1)] public string ePwd;
        [MessageBodyMember(Order = 2)] public string pcid;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public int productID;
        [MessageBodyMember(Order = 5)] public int majorVersion;
        [MessageBodyMember(Order = 6)] public int minorVersion;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string userData1;
        [MessageBodyMember(Order = 9)] public string affiliateID;
        [MessageBodyMember(Order = 10)] public int computerType;
        [MessageBodyMember(Order = 11)] public string appVersion;
        [MessageBodyMember(Order = 12)] public bool incrementActivationCount;
        public ActivateKeyByBasicAuthenticationRequest(QlmSoapHeader soapExtension, string username, string ePwd,
            string pcid, string computerName, int productID, int majorVersion, int minorVersion, string qlmVersion,
            string userData1, string affiliateID, int computerType, string appVersion, bool incrementActivationCount) {
            QlmSoapHeader = soapExtension; this.username = username; this.ePwd = ePwd; this.pcid = pcid;
            this.computerName = computerName; this.productID = productID; this.majorVersion = majorVersion;
            this.minorVersion = minorVersion; this.qlmVersion = qlmVersion; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.computerType = computerType; this.appVersion = appVersion;
            this.incrementActivationCount = incrementActivationCount;
        }
    }

    [MessageContract] public class ActivateKeyByBasicAuthenticationResponse : ResponseReply { }

    /// <summary>
    /// Two body members after the header. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "AuthenticateUser")]
    public class AuthenticateUserRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string username;
        [MessageBodyMember(Order = 1)] public string ePwd;
        public AuthenticateUserRequest(QlmSoapHeader soapExtension, string username, string ePwd) {
            QlmSoapHeader = soapExtension; this.username = username; this.ePwd = ePwd;
        }
    }

    [MessageContract] public class AuthenticateUserResponse : ResponseReply { }

    /// <summary>
    /// Five members. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "RequestAuthorizationCodeForActivation")]
    public class RequestAuthorizationCodeForActivationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public string pcid;
        [MessageBodyMember(Order = 2)] public int productID;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        public RequestAuthorizationCodeForActivationRequest(QlmSoapHeader soapExtension, string eEmail, string pcid,
            int productID, int majorVersion, int minorVersion) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.pcid = pcid; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion;
        }
    }

    [MessageContract] public class RequestAuthorizationCodeForActivationResponse : ResponseReply { }

    /// <summary>
    /// mobile is inserted at Order 1, which moves pcid and every later member one step down from
    /// the plain form. authProvider is a plain int.
    /// </summary>
    [MessageContract(WrapperName = "RequestAuthorizationCodeForActivationEx")]
    public class RequestAuthorizationCodeForActivationExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public string mobile;
        [MessageBodyMember(Order = 2)] public string pcid;
        [MessageBodyMember(Order = 3)] public int productID;
        [MessageBodyMember(Order = 4)] public int majorVersion;
        [MessageBodyMember(Order = 5)] public int minorVersion;
        [MessageBodyMember(Order = 6)] public int authProvider;
        [MessageBodyMember(Order = 7)] public string accessToken;
        public RequestAuthorizationCodeForActivationExRequest(QlmSoapHeader soapExtension, string eEmail,
            string mobile, string pcid, int productID, int majorVersion, int minorVersion, int authProvider,
            string accessToken) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.mobile = mobile; this.pcid = pcid;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.authProvider = authProvider; this.accessToken = accessToken;
        }
    }

    [MessageContract] public class RequestAuthorizationCodeForActivationExResponse : ResponseReply { }

    /// <summary>
    /// Six members. clientVersion is last.
    /// </summary>
    [MessageContract(WrapperName = "ReactivateLicense")]
    public class ReactivateLicenseRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string pcid;
        [MessageBodyMember(Order = 2)] public int productID;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        [MessageBodyMember(Order = 5)] public string clientVersion;
        public ReactivateLicenseRequest(QlmSoapHeader soapExtension, string eActivationKey, string pcid,
            int productID, int majorVersion, int minorVersion, string clientVersion) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.pcid = pcid;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.clientVersion = clientVersion;
        }
    }

    [MessageContract] public class ReactivateLicenseResponse : ResponseReply { }

    /// <summary>
    /// computerName is inserted at Order 2, and qlmVersion is added at 7 after clientVersion.
    /// </summary>
    [MessageContract(WrapperName = "ReactivateLicenseEx")]
    public class ReactivateLicenseExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string pcid;
        [MessageBodyMember(Order = 2)] public string computerName;
        [MessageBodyMember(Order = 3)] public int productID;
        [MessageBodyMember(Order = 4)] public int majorVersion;
        [MessageBodyMember(Order = 5)] public int minorVersion;
        [MessageBodyMember(Order = 6)] public string clientVersion;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        public ReactivateLicenseExRequest(QlmSoapHeader soapExtension, string eActivationKey, string pcid,
            string computerName, int productID, int majorVersion, int minorVersion, string clientVersion,
            string qlmVersion) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.pcid = pcid;
            this.computerName = computerName; this.productID = productID; this.majorVersion = majorVersion;
            this.minorVersion = minorVersion; this.clientVersion = clientVersion; this.qlmVersion = qlmVersion;
        }
    }

    [MessageContract] public class ReactivateLicenseExResponse : ResponseReply { }

    /// <summary>
    /// fieldName and eFieldValue travel as separate elements, in that order.
    /// </summary>
    [MessageContract(WrapperName = "ReleaseKeyEx2")]
    public class ReleaseKeyEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string fieldName;
        [MessageBodyMember(Order = 1)] public string eFieldValue;
        [MessageBodyMember(Order = 2)] public string computerID;
        [MessageBodyMember(Order = 3)] public string computerKey;
        [MessageBodyMember(Order = 4)] public bool logRelease;
        public ReleaseKeyEx2Request(QlmSoapHeader soapExtension, string fieldName, string eFieldValue,
            string computerID, string computerKey, bool logRelease) {
            QlmSoapHeader = soapExtension; this.fieldName = fieldName; this.eFieldValue = eFieldValue;
            this.computerID = computerID; this.computerKey = computerKey; this.logRelease = logRelease;
        }
    }

    /// <summary>
    /// Release replies are read from "result", unlike the activation calls, which use "response".
    /// </summary>
    [MessageContract] public class ReleaseKeyEx2Response : ResultReply { }

    /// <summary>
    /// Same as ReleaseKeyEx2 from 0 to 4, with useActivationCount and adminMode added at 5 and 6.
    /// </summary>
    [MessageContract(WrapperName = "ReleaseKeyEx4")]
    public class ReleaseKeyEx4Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string fieldName;
        [MessageBodyMember(Order = 1)] public string eFieldValue;
        [MessageBodyMember(Order = 2)] public string computerID;
        [MessageBodyMember(Order = 3)] public string computerKey;
        [MessageBodyMember(Order = 4)] public bool logRelease;
        [MessageBodyMember(Order = 5)] public bool useActivationCount;
        [MessageBodyMember(Order = 6)] public bool adminMode;
        public ReleaseKeyEx4Request(QlmSoapHeader soapExtension, string fieldName, string eFieldValue,
            string computerID, string computerKey, bool logRelease, bool useActivationCount, bool adminMode) {
            QlmSoapHeader = soapExtension; this.fieldName = fieldName; this.eFieldValue = eFieldValue;
            this.computerID = computerID; this.computerKey = computerKey; this.logRelease = logRelease;
            this.useActivationCount = useActivationCount; this.adminMode = adminMode;
        }
    }

    [MessageContract] public class ReleaseKeyEx4Response : ResultReply { }

    /// <summary>
    /// historyTable is a bool sent at Order 2.
    /// </summary>
    [MessageContract(WrapperName = "DeleteLicense")]
    public class DeleteLicenseRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string fieldName;
        [MessageBodyMember(Order = 1)] public string eFieldValue;
        [MessageBodyMember(Order = 2)] public bool historyTable;
        public DeleteLicenseRequest(QlmSoapHeader soapExtension, string fieldName, string eFieldValue,
            bool historyTable) {
            QlmSoapHeader = soapExtension; this.fieldName = fieldName; this.eFieldValue = eFieldValue;
            this.historyTable = historyTable;
        }
    }

    [MessageContract] public class DeleteLicenseResponse : ResultReply { }

    /// <summary>
    /// The field is computerId with a lower-case d, so the element name differs from the computerID
    /// used elsewhere.
    /// </summary>
    [MessageContract(WrapperName = "DeleteMultipleActivationsKeyLicenseEx")]
    public class DeleteMultipleActivationsKeyLicenseExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string fieldName;
        [MessageBodyMember(Order = 1)] public string eFieldValue;
        [MessageBodyMember(Order = 2)] public string computerId;
        [MessageBodyMember(Order = 3)] public string computerKey;
        [MessageBodyMember(Order = 4)] public bool historyTable;
        public DeleteMultipleActivationsKeyLicenseExRequest(QlmSoapHeader soapExtension, string fieldName,
            string eFieldValue, string computerId, string computerKey, bool historyTable) {
            QlmSoapHeader = soapExtension; this.fieldName = fieldName; this.eFieldValue = eFieldValue;
            this.computerId = computerId; this.computerKey = computerKey; this.historyTable = historyTable;
        }
    }

    [MessageContract] public class DeleteMultipleActivationsKeyLicenseExResponse : ResultReply { }

    /// <summary>
    /// Two members. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "DeleteLicenseFromHistoryTable")]
    public class DeleteLicenseFromHistoryTableRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        public DeleteLicenseFromHistoryTableRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string computerID) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
        }
    }

    [MessageContract] public class DeleteLicenseFromHistoryTableResponse : ResultReply { }

    /// <summary>
    /// Same as the plain form, with licenseID added at Order 2 as an int.
    /// </summary>
    [MessageContract(WrapperName = "DeleteLicenseFromHistoryTableEx")]
    public class DeleteLicenseFromHistoryTableExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        [MessageBodyMember(Order = 2)] public int licenseID;
        public DeleteLicenseFromHistoryTableExRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string computerID, int licenseID) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
            this.licenseID = licenseID;
        }
    }

    [MessageContract] public class DeleteLicenseFromHistoryTableExResponse : ResultReply { }

    /// <summary>
    /// One body member. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "DeleteIllegalComputer")]
    public class DeleteIllegalComputerRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eId;
        public DeleteIllegalComputerRequest(QlmSoapHeader soapExtension, string eId) {
            QlmSoapHeader = soapExtension; this.eId = eId;
        }
    }

    [MessageContract] public class DeleteIllegalComputerResponse : ResultReply { }

    /// <summary>
    /// Key and computer key, in that order.
    /// </summary>
    [MessageContract(WrapperName = "ResolveIllegalComputer")]
    public class ResolveIllegalComputerRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        public ResolveIllegalComputerRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerKey = computerKey;
        }
    }

    [MessageContract] public class ResolveIllegalComputerResponse : ResultReply { }

    /// <summary>
    /// Five members. The reply is read from "results", in the plural.
    /// </summary>
    [MessageContract(WrapperName = "IsIllegalComputer")]
    public class IsIllegalComputerRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public string computerID;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public string qlmVersion;
        public IsIllegalComputerRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerKey,
            string computerID, string computerName, string qlmVersion) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerKey = computerKey;
            this.computerID = computerID; this.computerName = computerName; this.qlmVersion = qlmVersion;
        }
    }

    [MessageContract] public class IsIllegalComputerResponse : ResultsReply { }

    /// <summary>
    /// Adds autoActivate at Order 5. All earlier Orders match IsIllegalComputer.
    /// </summary>
    [MessageContract(WrapperName = "IsIllegalComputerEx")]
    public class IsIllegalComputerExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public string computerID;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public string qlmVersion;
        [MessageBodyMember(Order = 5)] public bool autoActivate;
        public IsIllegalComputerExRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerKey,
            string computerID, string computerName, string qlmVersion, bool autoActivate) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerKey = computerKey;
            this.computerID = computerID; this.computerName = computerName; this.qlmVersion = qlmVersion;
            this.autoActivate = autoActivate;
        }
    }

    [MessageContract] public class IsIllegalComputerExResponse : ResultsReply { }

    /// <summary>
    /// Adds computerType as an int at Order 6. Everything before it matches Ex.
    /// </summary>
    [MessageContract(WrapperName = "IsIllegalComputerEx2")]
    public class IsIllegalComputerEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public string computerID;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public string qlmVersion;
        [MessageBodyMember(Order = 5)] public bool autoActivate;
        [MessageBodyMember(Order = 6)] public int computerType;
        public IsIllegalComputerEx2Request(QlmSoapHeader soapExtension, string eActivationKey, string computerKey,
            string computerID, string computerName, string qlmVersion, bool autoActivate, int computerType) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerKey = computerKey;
            this.computerID = computerID; this.computerName = computerName; this.qlmVersion = qlmVersion;
            this.autoActivate = autoActivate; this.computerType = computerType;
        }
    }

    [MessageContract] public class IsIllegalComputerEx2Response : ResultsReply { }

    /// <summary>
    /// Adds applicationVersion at Order 7. Everything before it matches Ex2.
    /// </summary>
    [MessageContract(WrapperName = "IsIllegalComputerEx3")]
    public class IsIllegalComputerEx3Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public string computerID;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public string qlmVersion;
        [MessageBodyMember(Order = 5)] public bool autoActivate;
        [MessageBodyMember(Order = 6)] public int computerType;
        [MessageBodyMember(Order = 7)] public string applicationVersion;
        public IsIllegalComputerEx3Request(QlmSoapHeader soapExtension, string eActivationKey, string computerKey,
            string computerID, string computerName, string qlmVersion, bool autoActivate, int computerType,
            string applicationVersion) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerKey = computerKey;
            this.computerID = computerID; this.computerName = computerName; this.qlmVersion = qlmVersion;
            this.autoActivate = autoActivate; this.computerType = computerType;
            this.applicationVersion = applicationVersion;
        }
    }

    [MessageContract] public class IsIllegalComputerEx3Response : ResultsReply { }

    /// <summary>
    /// One key member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "IsLicenseKeyValid")]
    public class IsLicenseKeyValidRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        public IsLicenseKeyValidRequest(QlmSoapHeader soapExtension, string eActivationKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
        }
    }

    [MessageContract] public class IsLicenseKeyValidResponse : ResponseReply { }

    /// <summary>
    /// Key then computerID. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "IsLicenseKeyActivated")]
    public class IsLicenseKeyActivatedRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        public IsLicenseKeyActivatedRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerID) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
        }
    }

    [MessageContract] public class IsLicenseKeyActivatedResponse : ResponseReply { }

    /// <summary>
    /// One key member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "GetRemainingActivations")]
    public class GetRemainingActivationsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        public GetRemainingActivationsRequest(QlmSoapHeader soapExtension, string eActivationKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
        }
    }

    [MessageContract] public class GetRemainingActivationsResponse : ResponseReply { }

    /// <summary>
    /// offlineExpiryDate is a DateTime, so passing default sends DateTime.MinValue.
    /// </summary>
    [MessageContract(WrapperName = "CheckOutForOfflineUsage")]
    public class CheckOutForOfflineUsageRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        [MessageBodyMember(Order = 2)] public DateTime offlineExpiryDate;
        public CheckOutForOfflineUsageRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerID,
            DateTime offlineExpiryDate) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
            this.offlineExpiryDate = offlineExpiryDate;
        }
    }

    [MessageContract] public class CheckOutForOfflineUsageResponse : ResponseReply { }

    /// <summary>
    /// features is an int array here. The later Ex2 to Ex4 forms send it as a single string.
    /// </summary>
    [MessageContract(WrapperName = "CreateActivationKey")]
    public class CreateActivationKeyRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public int[] features;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public bool useMultipleActivationsKey;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string vendor;
        [MessageBodyMember(Order = 9)] public string userData1;
        [MessageBodyMember(Order = 10)] public string affiliateID;
        public CreateActivationKeyRequest(QlmSoapHeader soapExtension, string eEmail, int productId, int majorVersion,
            int minorVersion, int[] features, int numSeats, bool useMultipleActivationsKey, string qlmVersion,
            string vendor, string userData1, string affiliateID) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.features = features;
            this.numSeats = numSeats; this.useMultipleActivationsKey = useMultipleActivationsKey;
            this.qlmVersion = qlmVersion; this.vendor = vendor; this.userData1 = userData1;
            this.affiliateID = affiliateID;
        }
    }

    [MessageContract] public class CreateActivationKeyResponse : ResponseReply { }

    /// <summary>
    /// Same members as CreateActivationKey from 0 to 10, with expiryDate and expiryDuration added
    /// at 11 and 12.
    /// </summary>
    [MessageContract(WrapperName = "CreateActivationKeyWithExpiryDate")]
    public class CreateActivationKeyWithExpiryDateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public int[] features;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public bool useMultipleActivationsKey;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string vendor;
        [MessageBodyMember(Order = 9)] public string userData1;
        [MessageBodyMember(Order = 10)] public string affiliateID;
        [MessageBodyMember(Order = 11)] public DateTime expiryDate;
        [MessageBodyMember(Order = 12)] public int expiryDuration;
        public CreateActivationKeyWithExpiryDateRequest(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, int[] features, int numSeats, bool useMultipleActivationsKey,
            string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.features = features;
            this.numSeats = numSeats; this.useMultipleActivationsKey = useMultipleActivationsKey;
            this.qlmVersion = qlmVersion; this.vendor = vendor; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.expiryDate = expiryDate; this.expiryDuration = expiryDuration;
        }
    }

    [MessageContract] public class CreateActivationKeyWithExpiryDateResponse : ResponseReply { }

    /// <summary>
    /// Orders match WithExpiryDate, but features is a string rather than an int array.
    /// </summary>
    [MessageContract(WrapperName = "CreateActivationKeyWithExpiryDateEx2")]
    public class CreateActivationKeyWithExpiryDateEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public string features;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public bool useMultipleActivationsKey;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string vendor;
        [MessageBodyMember(Order = 9)] public string userData1;
        [MessageBodyMember(Order = 10)] public string affiliateID;
        [MessageBodyMember(Order = 11)] public DateTime expiryDate;
        [MessageBodyMember(Order = 12)] public int expiryDuration;
        public CreateActivationKeyWithExpiryDateEx2Request(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, string features, int numSeats, bool useMultipleActivationsKey,
            string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.features = features;
            this.numSeats = numSeats; this.useMultipleActivationsKey = useMultipleActivationsKey;
            this.qlmVersion = qlmVersion; this.vendor = vendor; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.expiryDate = expiryDate; this.expiryDuration = expiryDuration;
        }
    }

    [MessageContract] public class CreateActivationKeyWithExpiryDateEx2Response : ResponseReply { }

    /// <summary>
    /// numKeysToCreate at 5 and numFloatingSeats at 7 are new. They push useMultipleActivationsKey
    /// to 8 and every later member two steps down from Ex2. maintenance and generic are added at
    /// the end.
    /// </summary>
    [MessageContract(WrapperName = "CreateActivationKeyWithExpiryDateEx3")]
    public class CreateActivationKeyWithExpiryDateEx3Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public string features;
        [MessageBodyMember(Order = 5)] public int numKeysToCreate;
        [MessageBodyMember(Order = 6)] public int numSeats;
        [MessageBodyMember(Order = 7)] public int numFloatingSeats;
        [MessageBodyMember(Order = 8)] public bool useMultipleActivationsKey;
        [MessageBodyMember(Order = 9)] public string qlmVersion;
        [MessageBodyMember(Order = 10)] public string vendor;
        [MessageBodyMember(Order = 11)] public string userData1;
        [MessageBodyMember(Order = 12)] public string affiliateID;
        [MessageBodyMember(Order = 13)] public DateTime expiryDate;
        [MessageBodyMember(Order = 14)] public int expiryDuration;
        [MessageBodyMember(Order = 15)] public bool maintenance;
        [MessageBodyMember(Order = 16)] public bool generic;
        public CreateActivationKeyWithExpiryDateEx3Request(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, string features, int numKeysToCreate, int numSeats,
            int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1,
            string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool generic) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.features = features;
            this.numKeysToCreate = numKeysToCreate; this.numSeats = numSeats;
            this.numFloatingSeats = numFloatingSeats; this.useMultipleActivationsKey = useMultipleActivationsKey;
            this.qlmVersion = qlmVersion; this.vendor = vendor; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.expiryDate = expiryDate; this.expiryDuration = expiryDuration;
            this.maintenance = maintenance; this.generic = generic;
        }
    }

    [MessageContract] public class CreateActivationKeyWithExpiryDateEx3Response : ResponseReply { }

    /// <summary>
    /// Same as Ex3, with licenseModel added as an int at Order 17.
    /// </summary>
    [MessageContract(WrapperName = "CreateActivationKeyWithExpiryDateEx4")]
    public class CreateActivationKeyWithExpiryDateEx4Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public string features;
        [MessageBodyMember(Order = 5)] public int numKeysToCreate;
        [MessageBodyMember(Order = 6)] public int numSeats;
        [MessageBodyMember(Order = 7)] public int numFloatingSeats;
        [MessageBodyMember(Order = 8)] public bool useMultipleActivationsKey;
        [MessageBodyMember(Order = 9)] public string qlmVersion;
        [MessageBodyMember(Order = 10)] public string vendor;
        [MessageBodyMember(Order = 11)] public string userData1;
        [MessageBodyMember(Order = 12)] public string affiliateID;
        [MessageBodyMember(Order = 13)] public DateTime expiryDate;
        [MessageBodyMember(Order = 14)] public int expiryDuration;
        [MessageBodyMember(Order = 15)] public bool maintenance;
        [MessageBodyMember(Order = 16)] public bool generic;
        [MessageBodyMember(Order = 17)] public int licenseModel;
        public CreateActivationKeyWithExpiryDateEx4Request(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, string features, int numKeysToCreate, int numSeats,
            int numFloatingSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1,
            string affiliateID, DateTime expiryDate, int expiryDuration, bool maintenance, bool generic,
            int licenseModel) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.features = features;
            this.numKeysToCreate = numKeysToCreate; this.numSeats = numSeats;
            this.numFloatingSeats = numFloatingSeats; this.useMultipleActivationsKey = useMultipleActivationsKey;
            this.qlmVersion = qlmVersion; this.vendor = vendor; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.expiryDate = expiryDate; this.expiryDuration = expiryDuration;
            this.maintenance = maintenance; this.generic = generic; this.licenseModel = licenseModel;
        }
    }

    [MessageContract] public class CreateActivationKeyWithExpiryDateEx4Response : ResponseReply { }

    /// <summary>
    /// QlmArguments travels as one body element after the email.
    /// </summary>
    [MessageContract(WrapperName = "CreateActivationKeyFromArgs")]
    public class CreateActivationKeyFromArgsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public QlmArguments args;
        public CreateActivationKeyFromArgsRequest(QlmSoapHeader soapExtension, string eEmail, QlmArguments args) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.args = args;
        }
    }

    [MessageContract] public class CreateActivationKeyFromArgsResponse : ResponseReply { }

    /// <summary>
    /// The member order differs from the CreateActivationKey family: counts and flags come before
    /// qlmVersion, and features is an int array at 11. The reply is read from "results".
    /// </summary>
    [MessageContract(WrapperName = "IssueActivationKeyEx3")]
    public class IssueActivationKeyEx3Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public int numKeysToIssue;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public int numFloatingSeats;
        [MessageBodyMember(Order = 7)] public bool maintenance;
        [MessageBodyMember(Order = 8)] public bool generic;
        [MessageBodyMember(Order = 9)] public bool multipleActivationsKey;
        [MessageBodyMember(Order = 10)] public string qlmVersion;
        [MessageBodyMember(Order = 11)] public int[] features;
        [MessageBodyMember(Order = 12)] public string userData1;
        [MessageBodyMember(Order = 13)] public string affiliateID;
        [MessageBodyMember(Order = 14)] public DateTime expiryDate;
        [MessageBodyMember(Order = 15)] public int expiryDuration;
        [MessageBodyMember(Order = 16)] public string orderID;
        [MessageBodyMember(Order = 17)] public int orderStatus;
        [MessageBodyMember(Order = 18)] public string comment;
        [MessageBodyMember(Order = 19)] public int licenseModel;
        public IssueActivationKeyEx3Request(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats,
            bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, string orderID,
            int orderStatus, string comment, int licenseModel) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.numKeysToIssue = numKeysToIssue; this.numSeats = numSeats;
            this.numFloatingSeats = numFloatingSeats; this.maintenance = maintenance; this.generic = generic;
            this.multipleActivationsKey = multipleActivationsKey; this.qlmVersion = qlmVersion;
            this.features = features; this.userData1 = userData1; this.affiliateID = affiliateID;
            this.expiryDate = expiryDate; this.expiryDuration = expiryDuration; this.orderID = orderID;
            this.orderStatus = orderStatus; this.comment = comment; this.licenseModel = licenseModel;
        }
    }

    [MessageContract] public class IssueActivationKeyEx3Response : ResultsReply { }

    /// <summary>
    /// Same as Ex3, with productProperties added at Order 20.
    /// </summary>
    [MessageContract(WrapperName = "IssueActivationKeyEx4")]
    public class IssueActivationKeyEx4Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public int numKeysToIssue;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public int numFloatingSeats;
        [MessageBodyMember(Order = 7)] public bool maintenance;
        [MessageBodyMember(Order = 8)] public bool generic;
        [MessageBodyMember(Order = 9)] public bool multipleActivationsKey;
        [MessageBodyMember(Order = 10)] public string qlmVersion;
        [MessageBodyMember(Order = 11)] public int[] features;
        [MessageBodyMember(Order = 12)] public string userData1;
        [MessageBodyMember(Order = 13)] public string affiliateID;
        [MessageBodyMember(Order = 14)] public DateTime expiryDate;
        [MessageBodyMember(Order = 15)] public int expiryDuration;
        [MessageBodyMember(Order = 16)] public string orderID;
        [MessageBodyMember(Order = 17)] public int orderStatus;
        [MessageBodyMember(Order = 18)] public string comment;
        [MessageBodyMember(Order = 19)] public int licenseModel;
        [MessageBodyMember(Order = 20)] public string productProperties;
        public IssueActivationKeyEx4Request(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats,
            bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion, int[] features,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration, string orderID,
            int orderStatus, string comment, int licenseModel, string productProperties) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.numKeysToIssue = numKeysToIssue; this.numSeats = numSeats;
            this.numFloatingSeats = numFloatingSeats; this.maintenance = maintenance; this.generic = generic;
            this.multipleActivationsKey = multipleActivationsKey; this.qlmVersion = qlmVersion;
            this.features = features; this.userData1 = userData1; this.affiliateID = affiliateID;
            this.expiryDate = expiryDate; this.expiryDuration = expiryDuration; this.orderID = orderID;
            this.orderStatus = orderStatus; this.comment = comment; this.licenseModel = licenseModel;
            this.productProperties = productProperties;
        }
    }

    [MessageContract] public class IssueActivationKeyEx4Response : ResultsReply { }

    /// <summary>
    /// Same as Ex4, except that Order 7 holds a DateTime maintenancePlanExpiryDate where Ex4 has
    /// the bool maintenance.
    /// </summary>
    [MessageContract(WrapperName = "IssueActivationKeyEx5")]
    public class IssueActivationKeyEx5Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public int numKeysToIssue;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public int numFloatingSeats;
        [MessageBodyMember(Order = 7)] public DateTime maintenancePlanExpiryDate;
        [MessageBodyMember(Order = 8)] public bool generic;
        [MessageBodyMember(Order = 9)] public bool multipleActivationsKey;
        [MessageBodyMember(Order = 10)] public string qlmVersion;
        [MessageBodyMember(Order = 11)] public int[] features;
        [MessageBodyMember(Order = 12)] public string userData1;
        [MessageBodyMember(Order = 13)] public string affiliateID;
        [MessageBodyMember(Order = 14)] public DateTime expiryDate;
        [MessageBodyMember(Order = 15)] public int expiryDuration;
        [MessageBodyMember(Order = 16)] public string orderID;
        [MessageBodyMember(Order = 17)] public int orderStatus;
        [MessageBodyMember(Order = 18)] public string comment;
        [MessageBodyMember(Order = 19)] public int licenseModel;
        [MessageBodyMember(Order = 20)] public string productProperties;
        public IssueActivationKeyEx5Request(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, int numKeysToIssue, int numSeats, int numFloatingSeats,
            DateTime maintenancePlanExpiryDate, bool generic, bool multipleActivationsKey, string qlmVersion,
            int[] features, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration,
            string orderID, int orderStatus, string comment, int licenseModel, string productProperties) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.numKeysToIssue = numKeysToIssue; this.numSeats = numSeats;
            this.numFloatingSeats = numFloatingSeats; this.maintenancePlanExpiryDate = maintenancePlanExpiryDate;
            this.generic = generic; this.multipleActivationsKey = multipleActivationsKey;
            this.qlmVersion = qlmVersion; this.features = features; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.expiryDate = expiryDate; this.expiryDuration = expiryDuration;
            this.orderID = orderID; this.orderStatus = orderStatus; this.comment = comment;
            this.licenseModel = licenseModel; this.productProperties = productProperties;
        }
    }

    [MessageContract] public class IssueActivationKeyEx5Response : ResultsReply { }

    /// <summary>
    /// The WithExpiryDate members from 0 to 12, with orderID and orderStatus added at 13 and 14.
    /// </summary>
    [MessageContract(WrapperName = "CreateOrder")]
    public class CreateOrderRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eEmail;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public int[] features;
        [MessageBodyMember(Order = 5)] public int numSeats;
        [MessageBodyMember(Order = 6)] public bool useMultipleActivationsKey;
        [MessageBodyMember(Order = 7)] public string qlmVersion;
        [MessageBodyMember(Order = 8)] public string vendor;
        [MessageBodyMember(Order = 9)] public string userData1;
        [MessageBodyMember(Order = 10)] public string affiliateID;
        [MessageBodyMember(Order = 11)] public DateTime expiryDate;
        [MessageBodyMember(Order = 12)] public int expiryDuration;
        [MessageBodyMember(Order = 13)] public string orderID;
        [MessageBodyMember(Order = 14)] public int orderStatus;
        public CreateOrderRequest(QlmSoapHeader soapExtension, string eEmail, int productId, int majorVersion,
            int minorVersion, int[] features, int numSeats, bool useMultipleActivationsKey, string qlmVersion,
            string vendor, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration,
            string orderID, int orderStatus) {
            QlmSoapHeader = soapExtension; this.eEmail = eEmail; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.features = features;
            this.numSeats = numSeats; this.useMultipleActivationsKey = useMultipleActivationsKey;
            this.qlmVersion = qlmVersion; this.vendor = vendor; this.userData1 = userData1;
            this.affiliateID = affiliateID; this.expiryDate = expiryDate; this.expiryDuration = expiryDuration;
            this.orderID = orderID; this.orderStatus = orderStatus;
        }
    }

    [MessageContract] public class CreateOrderResponse : ResponseReply { }

    /// <summary>
    /// eComputerId comes first. features is a string.
    /// </summary>
    [MessageContract(WrapperName = "CreateComputerBoundTrialKeyEx")]
    public class CreateComputerBoundTrialKeyExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eComputerId;
        [MessageBodyMember(Order = 1)] public string computerName;
        [MessageBodyMember(Order = 2)] public int productId;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        [MessageBodyMember(Order = 5)] public string email;
        [MessageBodyMember(Order = 6)] public string features;
        [MessageBodyMember(Order = 7)] public string affiliateID;
        [MessageBodyMember(Order = 8)] public string userData1;
        [MessageBodyMember(Order = 9)] public string qlmVersion;
        public CreateComputerBoundTrialKeyExRequest(QlmSoapHeader soapExtension, string eComputerId,
            string computerName, int productId, int majorVersion, int minorVersion, string email, string features,
            string affiliateID, string userData1, string qlmVersion) {
            QlmSoapHeader = soapExtension; this.eComputerId = eComputerId; this.computerName = computerName;
            this.productId = productId; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.email = email; this.features = features; this.affiliateID = affiliateID;
            this.userData1 = userData1; this.qlmVersion = qlmVersion;
        }
    }

    [MessageContract] public class CreateComputerBoundTrialKeyExResponse : ResponseReply { }

    /// <summary>
    /// Four members. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "GetProductFeatures")]
    public class GetProductFeaturesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eProductName;
        [MessageBodyMember(Order = 1)] public int productId;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        public GetProductFeaturesRequest(QlmSoapHeader soapExtension, string eProductName, int productId,
            int majorVersion, int minorVersion) {
            QlmSoapHeader = soapExtension; this.eProductName = eProductName; this.productId = productId;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion;
        }
    }

    [MessageContract] public class GetProductFeaturesResponse : ResultReply { }

    /// <summary>
    /// Uses the names major and minor rather than majorVersion and minorVersion, and the element
    /// names follow.
    /// </summary>
    [MessageContract(WrapperName = "GetProductInfo")]
    public class GetProductInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eProductName;
        [MessageBodyMember(Order = 1)] public int productID;
        [MessageBodyMember(Order = 2)] public int major;
        [MessageBodyMember(Order = 3)] public int minor;
        public GetProductInfoRequest(QlmSoapHeader soapExtension, string eProductName, int productID, int major,
            int minor) {
            QlmSoapHeader = soapExtension; this.eProductName = eProductName; this.productID = productID;
            this.major = major; this.minor = minor;
        }
    }

    [MessageContract] public class GetProductInfoResponse : ResultReply { }

    [MessageContract(WrapperName = "GetProductByVendorProductID")]
    public class GetProductByVendorProductIDRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string vendorProductID;
        public GetProductByVendorProductIDRequest(QlmSoapHeader soapExtension, string vendorProductID) {
            QlmSoapHeader = soapExtension; this.vendorProductID = vendorProductID;
        }
    }

    /// <summary>
    /// The reply has four members: result first, then productID, major and minor.
    /// </summary>
    [MessageContract]
    public class GetProductByVendorProductIDResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public int productID;
        [MessageBodyMember(Order = 2)] public int major;
        [MessageBodyMember(Order = 3)] public int minor;
    }

    /// <summary>
    /// quantity is an int and floating a bool, in that order.
    /// </summary>
    [MessageContract(WrapperName = "RenewSubscriptionEx")]
    public class RenewSubscriptionExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public DateTime expiryDate;
        [MessageBodyMember(Order = 2)] public int quantity;
        [MessageBodyMember(Order = 3)] public bool floating;
        [MessageBodyMember(Order = 4)] public string productProperties;
        public RenewSubscriptionExRequest(QlmSoapHeader soapExtension, string eActivationKey, DateTime expiryDate,
            int quantity, bool floating, string productProperties) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.expiryDate = expiryDate;
            this.quantity = quantity; this.floating = floating; this.productProperties = productProperties;
        }
    }

    [MessageContract] public class RenewSubscriptionExResponse : ResponseReply { }

    /// <summary>
    /// Same as RenewSubscriptionEx, with qlmVersion added at Order 5.
    /// </summary>
    [MessageContract(WrapperName = "RenewSubscriptionEx2")]
    public class RenewSubscriptionEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public DateTime expiryDate;
        [MessageBodyMember(Order = 2)] public int quantity;
        [MessageBodyMember(Order = 3)] public bool floating;
        [MessageBodyMember(Order = 4)] public string productProperties;
        [MessageBodyMember(Order = 5)] public string qlmVersion;
        public RenewSubscriptionEx2Request(QlmSoapHeader soapExtension, string eActivationKey, DateTime expiryDate,
            int quantity, bool floating, string productProperties, string qlmVersion) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.expiryDate = expiryDate;
            this.quantity = quantity; this.floating = floating; this.productProperties = productProperties;
            this.qlmVersion = qlmVersion;
        }
    }

    [MessageContract] public class RenewSubscriptionEx2Response : ResponseReply { }

    /// <summary>
    /// Key then renewalDate. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "RenewMaintenancePlanEx")]
    public class RenewMaintenancePlanExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public DateTime renewalDate;
        public RenewMaintenancePlanExRequest(QlmSoapHeader soapExtension, string eActivationKey, DateTime renewalDate) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.renewalDate = renewalDate;
        }
    }

    [MessageContract] public class RenewMaintenancePlanExResponse : ResponseReply { }

    /// <summary>
    /// One key member. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "CancelMaintenancePlan")]
    public class CancelMaintenancePlanRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        public CancelMaintenancePlanRequest(QlmSoapHeader soapExtension, string eActivationKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
        }
    }

    [MessageContract] public class CancelMaintenancePlanResponse : ResultReply { }

    /// <summary>
    /// One filter member. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "CancelMaintenancePlanByFilter")]
    public class CancelMaintenancePlanByFilterRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public CancelMaintenancePlanByFilterRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class CancelMaintenancePlanByFilterResponse : ResultReply { }

    /// <summary>
    /// One key member.
    /// </summary>
    [MessageContract(WrapperName = "GetMaintenancePlanRenewalDate")]
    public class GetMaintenancePlanRenewalDateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        public GetMaintenancePlanRenewalDateRequest(QlmSoapHeader soapExtension, string eActivationKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
        }
    }

    /// <summary>
    /// The date is at Order 0 and the response string follows at 1.
    /// </summary>
    [MessageContract]
    public class GetMaintenancePlanRenewalDateResponse {
        [MessageBodyMember(Order = 0)] public DateTime maintenanceRenewalDate;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// One computer key member.
    /// </summary>
    [MessageContract(WrapperName = "GetMaintenancePlanRenewalDateByComputerKey")]
    public class GetMaintenancePlanRenewalDateByComputerKeyRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eComputerKey;
        public GetMaintenancePlanRenewalDateByComputerKeyRequest(QlmSoapHeader soapExtension, string eComputerKey) {
            QlmSoapHeader = soapExtension; this.eComputerKey = eComputerKey;
        }
    }

    /// <summary>
    /// The date is at Order 0 and the response string follows at 1.
    /// </summary>
    [MessageContract]
    public class GetMaintenancePlanRenewalDateByComputerKeyResponse {
        [MessageBodyMember(Order = 0)] public DateTime maintenanceRenewalDate;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// Key then the new date.
    /// </summary>
    [MessageContract(WrapperName = "SetMaintenancePlanRenewalDate")]
    public class SetMaintenancePlanRenewalDateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public DateTime maintenanceRenewalDate;
        public SetMaintenancePlanRenewalDateRequest(QlmSoapHeader soapExtension, string eActivationKey,
            DateTime maintenanceRenewalDate) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
            this.maintenanceRenewalDate = maintenanceRenewalDate;
        }
    }

    [MessageContract] public class SetMaintenancePlanRenewalDateResponse : ResponseReply { }

    /// <summary>
    /// Two members. Both names carry the e prefix.
    /// </summary>
    [MessageContract(WrapperName = "GetSubscriptionExpiryDate")]
    public class GetSubscriptionExpiryDateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string eComputerKey;
        public GetSubscriptionExpiryDateRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string eComputerKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.eComputerKey = eComputerKey;
        }
    }

    /// <summary>
    /// The date is at Order 0 and the response string follows at 1.
    /// </summary>
    [MessageContract]
    public class GetSubscriptionExpiryDateResponse {
        [MessageBodyMember(Order = 0)] public DateTime subscriptionExpiryDate;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// features is an int array at Order 5, followed by dtExpiry.
    /// </summary>
    [MessageContract(WrapperName = "UpgradeLicense")]
    public class UpgradeLicenseRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public int productID;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public string qlmVersion;
        [MessageBodyMember(Order = 5)] public int[] features;
        [MessageBodyMember(Order = 6)] public DateTime dtExpiry;
        [MessageBodyMember(Order = 7)] public int expiryDuration;
        [MessageBodyMember(Order = 8)] public string comment;
        public UpgradeLicenseRequest(QlmSoapHeader soapExtension, string eActivationKey, int productID,
            int majorVersion, int minorVersion, string qlmVersion, int[] features, DateTime dtExpiry,
            int expiryDuration, string comment) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.qlmVersion = qlmVersion;
            this.features = features; this.dtExpiry = dtExpiry; this.expiryDuration = expiryDuration;
            this.comment = comment;
        }
    }

    [MessageContract] public class UpgradeLicenseResponse : ResponseReply { }

    /// <summary>
    /// Members and Orders are identical to UpgradeLicense. Only WrapperName differs, and it selects
    /// the operation.
    /// </summary>
    [MessageContract(WrapperName = "UpgradeLicenseEx")]
    public class UpgradeLicenseExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public int productID;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        [MessageBodyMember(Order = 4)] public string qlmVersion;
        [MessageBodyMember(Order = 5)] public int[] features;
        [MessageBodyMember(Order = 6)] public DateTime dtExpiry;
        [MessageBodyMember(Order = 7)] public int expiryDuration;
        [MessageBodyMember(Order = 8)] public string comment;
        public UpgradeLicenseExRequest(QlmSoapHeader soapExtension, string eActivationKey, int productID,
            int majorVersion, int minorVersion, string qlmVersion, int[] features, DateTime dtExpiry,
            int expiryDuration, string comment) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.productID = productID;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.qlmVersion = qlmVersion;
            this.features = features; this.dtExpiry = dtExpiry; this.expiryDuration = expiryDuration;
            this.comment = comment;
        }
    }

    [MessageContract] public class UpgradeLicenseExResponse : ResponseReply { }

    /// <summary>
    /// Four members in this order: key, xmlData, tableName, filter.
    /// </summary>
    [MessageContract(WrapperName = "UpdateLicenseInfo")]
    public class UpdateLicenseInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string xmlData;
        [MessageBodyMember(Order = 2)] public string tableName;
        [MessageBodyMember(Order = 3)] public string filter;
        public UpdateLicenseInfoRequest(QlmSoapHeader soapExtension, string eActivationKey, string xmlData,
            string tableName, string filter) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.xmlData = xmlData;
            this.tableName = tableName; this.filter = filter;
        }
    }

    [MessageContract] public class UpdateLicenseInfoResponse : ResponseReply { }

    /// <summary>
    /// Same as UpdateLicenseInfo, with version added at Order 4.
    /// </summary>
    [MessageContract(WrapperName = "UpdateLicenseInfoEx")]
    public class UpdateLicenseInfoExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string xmlData;
        [MessageBodyMember(Order = 2)] public string tableName;
        [MessageBodyMember(Order = 3)] public string filter;
        [MessageBodyMember(Order = 4)] public string version;
        public UpdateLicenseInfoExRequest(QlmSoapHeader soapExtension, string eActivationKey, string xmlData,
            string tableName, string filter, string version) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.xmlData = xmlData;
            this.tableName = tableName; this.filter = filter; this.version = version;
        }
    }

    [MessageContract] public class UpdateLicenseInfoExResponse : ResponseReply { }

    /// <summary>
    /// Same as Ex, with dataSet added at Order 5.
    /// </summary>
    [MessageContract(WrapperName = "UpdateLicenseInfoEx2")]
    public class UpdateLicenseInfoEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string xmlData;
        [MessageBodyMember(Order = 2)] public string tableName;
        [MessageBodyMember(Order = 3)] public string filter;
        [MessageBodyMember(Order = 4)] public string version;
        [MessageBodyMember(Order = 5)] public string dataSet;
        public UpdateLicenseInfoEx2Request(QlmSoapHeader soapExtension, string eActivationKey, string xmlData,
            string tableName, string filter, string version, string dataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.xmlData = xmlData;
            this.tableName = tableName; this.filter = filter; this.version = version; this.dataSet = dataSet;
        }
    }

    /// <summary>
    /// response at 0, then dataSet at 1.
    /// </summary>
    [MessageContract]
    public class UpdateLicenseInfoEx2Response {
        [MessageBodyMember(Order = 0)] public string response;
        [MessageBodyMember(Order = 1)] public string dataSet;
    }

    /// <summary>
    /// orderStatus is sent as an int.
    /// </summary>
    [MessageContract(WrapperName = "UpdateOrderStatus")]
    public class UpdateOrderStatusRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eOrderID;
        [MessageBodyMember(Order = 1)] public int orderStatus;
        public UpdateOrderStatusRequest(QlmSoapHeader soapExtension, string eOrderID, int orderStatus) {
            QlmSoapHeader = soapExtension; this.eOrderID = eOrderID; this.orderStatus = orderStatus;
        }
    }

    [MessageContract] public class UpdateOrderStatusResponse : ResponseReply { }

    /// <summary>
    /// loggingLevel is sent as an int.
    /// </summary>
    [MessageContract(WrapperName = "UpdateLoggingLevel")]
    public class UpdateLoggingLevelRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public int loggingLevel;
        public UpdateLoggingLevelRequest(QlmSoapHeader soapExtension, int loggingLevel) {
            QlmSoapHeader = soapExtension; this.loggingLevel = loggingLevel;
        }
    }

    [MessageContract] public class UpdateLoggingLevelResponse : ResultReply { }

    /// <summary>
    /// from and to are DateTime values, so they cannot be left out; defaults are sent as
    /// DateTime.MinValue.
    /// </summary>
    [MessageContract(WrapperName = "ArchiveLicenses")]
    public class ArchiveLicensesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKeys;
        [MessageBodyMember(Order = 1)] public bool revoked;
        [MessageBodyMember(Order = 2)] public bool expiredTrials;
        [MessageBodyMember(Order = 3)] public int expiredDays;
        [MessageBodyMember(Order = 4)] public DateTime from;
        [MessageBodyMember(Order = 5)] public DateTime to;
        [MessageBodyMember(Order = 6)] public bool simulate;
        public ArchiveLicensesRequest(QlmSoapHeader soapExtension, string eActivationKeys, bool revoked,
            bool expiredTrials, int expiredDays, DateTime from, DateTime to, bool simulate) {
            QlmSoapHeader = soapExtension; this.eActivationKeys = eActivationKeys; this.revoked = revoked;
            this.expiredTrials = expiredTrials; this.expiredDays = expiredDays; this.from = from; this.to = to;
            this.simulate = simulate;
        }
    }

    [MessageContract] public class ArchiveLicensesResponse : ResultReply { }

    /// <summary>
    /// One member. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "UnarchiveLicenses")]
    public class UnarchiveLicensesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKeys;
        public UnarchiveLicensesRequest(QlmSoapHeader soapExtension, string eActivationKeys) {
            QlmSoapHeader = soapExtension; this.eActivationKeys = eActivationKeys;
        }
    }

    [MessageContract] public class UnarchiveLicensesResponse : ResultReply { }

    /// <summary>
    /// enable is a bool at Order 2.
    /// </summary>
    [MessageContract(WrapperName = "EnableGeneric")]
    public class EnableGenericRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string fieldName;
        [MessageBodyMember(Order = 1)] public string eFieldValue;
        [MessageBodyMember(Order = 2)] public bool enable;
        public EnableGenericRequest(QlmSoapHeader soapExtension, string fieldName, string eFieldValue, bool enable) {
            QlmSoapHeader = soapExtension; this.fieldName = fieldName; this.eFieldValue = eFieldValue;
            this.enable = enable;
        }
    }

    [MessageContract] public class EnableGenericResponse : ResultReply { }

    /// <summary>
    /// The request sends a dataSet string, and the reply returns one under the same element name.
    /// </summary>
    [MessageContract(WrapperName = "GetLicenseInfo")]
    public class GetLicenseInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string fieldName;
        [MessageBodyMember(Order = 1)] public string fieldOperator;
        [MessageBodyMember(Order = 2)] public string fieldValue;
        [MessageBodyMember(Order = 3)] public bool historyTable;
        [MessageBodyMember(Order = 4)] public string dataSet;
        public GetLicenseInfoRequest(QlmSoapHeader soapExtension, string fieldName, string fieldOperator,
            string fieldValue, bool historyTable, string dataSet) {
            QlmSoapHeader = soapExtension; this.fieldName = fieldName; this.fieldOperator = fieldOperator;
            this.fieldValue = fieldValue; this.historyTable = historyTable; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetLicenseInfoResponse : DataSetReply { }

    /// <summary>
    /// extendedInformation is an int rather than a bool.
    /// </summary>
    [MessageContract(WrapperName = "GetLicenseKeyInformationEx")]
    public class GetLicenseKeyInformationExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        [MessageBodyMember(Order = 2)] public int extendedInformation;
        [MessageBodyMember(Order = 3)] public string dataSet;
        public GetLicenseKeyInformationExRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string computerID, int extendedInformation, string dataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
            this.extendedInformation = extendedInformation; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetLicenseKeyInformationExResponse : DataSetReply { }

    /// <summary>
    /// Key and dataSet. The reply is a DataSetReply.
    /// </summary>
    [MessageContract(WrapperName = "GetActivationLog")]
    public class GetActivationLogRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public GetActivationLogRequest(QlmSoapHeader soapExtension, string eActivationKey, string dataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetActivationLogResponse : DataSetReply { }

    /// <summary>
    /// Key, computerID and dataSet. The reply is a DataSetReply.
    /// </summary>
    [MessageContract(WrapperName = "GetActivationLogLicenseInfo")]
    public class GetActivationLogLicenseInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        [MessageBodyMember(Order = 2)] public string dataSet;
        public GetActivationLogLicenseInfoRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string computerID, string dataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
            this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetActivationLogLicenseInfoResponse : DataSetReply { }

    /// <summary>
    /// Key and dataSet. The reply is a DataSetReply.
    /// </summary>
    [MessageContract(WrapperName = "GetActivatedSystems")]
    public class GetActivatedSystemsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public GetActivatedSystemsRequest(QlmSoapHeader soapExtension, string eActivationKey, string dataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetActivatedSystemsResponse : DataSetReply { }

    /// <summary>
    /// Both periods are ints. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "GetDashboardInfo")]
    public class GetDashboardInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eCustomSearch;
        [MessageBodyMember(Order = 1)] public int recentOrdersPeriod;
        [MessageBodyMember(Order = 2)] public int upcomingRenewalsPeriod;
        public GetDashboardInfoRequest(QlmSoapHeader soapExtension, string eCustomSearch, int recentOrdersPeriod,
            int upcomingRenewalsPeriod) {
            QlmSoapHeader = soapExtension; this.eCustomSearch = eCustomSearch;
            this.recentOrdersPeriod = recentOrdersPeriod; this.upcomingRenewalsPeriod = upcomingRenewalsPeriod;
        }
    }

    [MessageContract] public class GetDashboardInfoResponse : ResultReply { }

    /// <summary>
    /// Same as GetDashboardInfo, with affiliateID added at Order 3.
    /// </summary>
    [MessageContract(WrapperName = "GetDashboardInfoEx")]
    public class GetDashboardInfoExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eCustomSearch;
        [MessageBodyMember(Order = 1)] public int recentOrdersPeriod;
        [MessageBodyMember(Order = 2)] public int upcomingRenewalsPeriod;
        [MessageBodyMember(Order = 3)] public string affiliateID;
        public GetDashboardInfoExRequest(QlmSoapHeader soapExtension, string eCustomSearch, int recentOrdersPeriod,
            int upcomingRenewalsPeriod, string affiliateID) {
            QlmSoapHeader = soapExtension; this.eCustomSearch = eCustomSearch;
            this.recentOrdersPeriod = recentOrdersPeriod; this.upcomingRenewalsPeriod = upcomingRenewalsPeriod;
            this.affiliateID = affiliateID;
        }
    }

    [MessageContract] public class GetDashboardInfoExResponse : ResultReply { }

    /// <summary>
    /// Key, computerKey and computerID, in that order.
    /// </summary>
    [MessageContract(WrapperName = "GetDashboardLicenseInfo")]
    public class GetDashboardLicenseInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public string computerID;
        public GetDashboardLicenseInfoRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerKey,
            string computerID) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerKey = computerKey;
            this.computerID = computerID;
        }
    }

    [MessageContract] public class GetDashboardLicenseInfoResponse : ResultReply { }

    /// <summary>
    /// One key member. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "GetFloatingLicenseLocation")]
    public class GetFloatingLicenseLocationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        public GetFloatingLicenseLocationRequest(QlmSoapHeader soapExtension, string eActivationKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
        }
    }

    [MessageContract] public class GetFloatingLicenseLocationResponse : ResultReply { }

    /// <summary>
    /// Key then location.
    /// </summary>
    [MessageContract(WrapperName = "SetFloatingLicenseLocation")]
    public class SetFloatingLicenseLocationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string location;
        public SetFloatingLicenseLocationRequest(QlmSoapHeader soapExtension, string eActivationKey, string location) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.location = location;
        }
    }

    [MessageContract] public class SetFloatingLicenseLocationResponse : ResultReply { }

    /// <summary>
    /// Key then userData. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "SetUserData")]
    public class SetUserDataRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string userData;
        public SetUserDataRequest(QlmSoapHeader soapExtension, string eActivationKey, string userData) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.userData = userData;
        }
    }

    [MessageContract] public class SetUserDataResponse : ResponseReply { }

    /// <summary>
    /// computerID sits between the key and userData.
    /// </summary>
    [MessageContract(WrapperName = "SetUserDataInActivationLog")]
    public class SetUserDataInActivationLogRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        [MessageBodyMember(Order = 2)] public string userData;
        public SetUserDataInActivationLogRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string computerID, string userData) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
            this.userData = userData;
        }
    }

    [MessageContract] public class SetUserDataInActivationLogResponse : ResponseReply { }

    /// <summary>
    /// This request has no QlmSoapHeader member. Its constructor takes only the filter.
    /// </summary>
    [MessageContract(WrapperName = "GetUserDataFromActivationLog")]
    public class GetUserDataFromActivationLogRequest {
        [MessageBodyMember(Order = 0)] public string eFilter;
        public GetUserDataFromActivationLogRequest(string eFilter) {
            this.eFilter = eFilter;
        }
    }

    [MessageContract] public class GetUserDataFromActivationLogResponse : DataSetReply { }

    /// <summary>
    /// One key member.
    /// </summary>
    [MessageContract(WrapperName = "GetProductProperties")]
    public class GetProductPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        public GetProductPropertiesRequest(QlmSoapHeader soapExtension, string eActivationKey) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
        }
    }

    /// <summary>
    /// productProperties is at Order 0 and response follows at 1.
    /// </summary>
    [MessageContract]
    public class GetProductPropertiesResponse {
        [MessageBodyMember(Order = 0)] public string productProperties;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// Key then productProperties.
    /// </summary>
    [MessageContract(WrapperName = "SetProductProperties")]
    public class SetProductPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string productProperties;
        public SetProductPropertiesRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string productProperties) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey;
            this.productProperties = productProperties;
        }
    }

    [MessageContract] public class SetProductPropertiesResponse : ResponseReply { }

    /// <summary>
    /// One filter member.
    /// </summary>
    [MessageContract(WrapperName = "UpgradeProductProperties")]
    public class UpgradeProductPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public UpgradeProductPropertiesRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class UpgradeProductPropertiesResponse : ResponseReply { }

    /// <summary>
    /// Three ints. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "GetLatestVersion")]
    public class GetLatestVersionRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public int productID;
        [MessageBodyMember(Order = 1)] public int majorVersion;
        [MessageBodyMember(Order = 2)] public int minorVersion;
        public GetLatestVersionRequest(QlmSoapHeader soapExtension, int productID, int majorVersion, int minorVersion) {
            QlmSoapHeader = soapExtension; this.productID = productID; this.majorVersion = majorVersion;
            this.minorVersion = minorVersion;
        }
    }

    [MessageContract] public class GetLatestVersionResponse : ResultReply { }

    /// <summary>
    /// activationKey and computerKey carry no e prefix, and the element names follow.
    /// </summary>
    [MessageContract(WrapperName = "GetLatestEligibleVersion")]
    public class GetLatestEligibleVersionRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string activationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public int productID;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        public GetLatestEligibleVersionRequest(QlmSoapHeader soapExtension, string activationKey, string computerKey,
            int productID, int majorVersion, int minorVersion) {
            QlmSoapHeader = soapExtension; this.activationKey = activationKey; this.computerKey = computerKey;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
        }
    }

    [MessageContract] public class GetLatestEligibleVersionResponse : ResultReply { }

    /// <summary>
    /// Members and Orders are identical to GetLatestEligibleVersion. Only WrapperName differs.
    /// </summary>
    [MessageContract(WrapperName = "GetEligibleVersion")]
    public class GetEligibleVersionRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string activationKey;
        [MessageBodyMember(Order = 1)] public string computerKey;
        [MessageBodyMember(Order = 2)] public int productID;
        [MessageBodyMember(Order = 3)] public int majorVersion;
        [MessageBodyMember(Order = 4)] public int minorVersion;
        public GetEligibleVersionRequest(QlmSoapHeader soapExtension, string activationKey, string computerKey,
            int productID, int majorVersion, int minorVersion) {
            QlmSoapHeader = soapExtension; this.activationKey = activationKey; this.computerKey = computerKey;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
        }
    }

    [MessageContract] public class GetEligibleVersionResponse : ResultReply { }

    /// <summary>
    /// Eighteen members from name to privacyConsent. updateIfExists comes at 16, before
    /// privacyConsent.
    /// </summary>
    [MessageContract(WrapperName = "AddUserEx2")]
    public class AddUserEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string customerName;
        [MessageBodyMember(Order = 1)] public string eCustomerEmail;
        [MessageBodyMember(Order = 2)] public string customerPhone;
        [MessageBodyMember(Order = 3)] public string customerFax;
        [MessageBodyMember(Order = 4)] public string customerMobile;
        [MessageBodyMember(Order = 5)] public string customerCompany;
        [MessageBodyMember(Order = 6)] public string customerAddress1;
        [MessageBodyMember(Order = 7)] public string customerAddress2;
        [MessageBodyMember(Order = 8)] public string customerCity;
        [MessageBodyMember(Order = 9)] public string customerState;
        [MessageBodyMember(Order = 10)] public string customerZip;
        [MessageBodyMember(Order = 11)] public string customerCountry;
        [MessageBodyMember(Order = 12)] public string customerIP;
        [MessageBodyMember(Order = 13)] public string customerNotes;
        [MessageBodyMember(Order = 14)] public bool includeInMailList;
        [MessageBodyMember(Order = 15)] public string affiliateID;
        [MessageBodyMember(Order = 16)] public bool updateIfExists;
        [MessageBodyMember(Order = 17)] public bool privacyConsent;
        public AddUserEx2Request(QlmSoapHeader soapExtension, string customerName, string eCustomerEmail,
            string customerPhone, string customerFax, string customerMobile, string customerCompany,
            string customerAddress1, string customerAddress2, string customerCity, string customerState,
            string customerZip, string customerCountry, string customerIP, string customerNotes,
            bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent) {
            QlmSoapHeader = soapExtension; this.customerName = customerName; this.eCustomerEmail = eCustomerEmail;
            this.customerPhone = customerPhone; this.customerFax = customerFax;
            this.customerMobile = customerMobile; this.customerCompany = customerCompany;
            this.customerAddress1 = customerAddress1; this.customerAddress2 = customerAddress2;
            this.customerCity = customerCity; this.customerState = customerState; this.customerZip = customerZip;
            this.customerCountry = customerCountry; this.customerIP = customerIP;
            this.customerNotes = customerNotes; this.includeInMailList = includeInMailList;
            this.affiliateID = affiliateID; this.updateIfExists = updateIfExists;
            this.privacyConsent = privacyConsent;
        }
    }

    [MessageContract] public class AddUserEx2Response : ResponseReply { }

    /// <summary>
    /// The customer travels as one QlmCustomerInfo element, followed by two flags.
    /// </summary>
    [MessageContract(WrapperName = "AddUserEx5")]
    public class AddUserEx5Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public QlmCustomerInfo customerInfo;
        [MessageBodyMember(Order = 1)] public bool updateIfExists;
        [MessageBodyMember(Order = 2)] public bool createUserAccount;
        public AddUserEx5Request(QlmSoapHeader soapExtension, QlmCustomerInfo customerInfo, bool updateIfExists,
            bool createUserAccount) {
            QlmSoapHeader = soapExtension; this.customerInfo = customerInfo; this.updateIfExists = updateIfExists;
            this.createUserAccount = createUserAccount;
        }
    }

    [MessageContract] public class AddUserEx5Response : ResponseReply { }

    /// <summary>
    /// ePreviousEmail at 0 comes before customerEmail at 2, so the two must not be swapped.
    /// </summary>
    [MessageContract(WrapperName = "UpdateUserEx2")]
    public class UpdateUserEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePreviousEmail;
        [MessageBodyMember(Order = 1)] public string customerName;
        [MessageBodyMember(Order = 2)] public string customerEmail;
        [MessageBodyMember(Order = 3)] public string customerPhone;
        [MessageBodyMember(Order = 4)] public string customerFax;
        [MessageBodyMember(Order = 5)] public string customerMobile;
        [MessageBodyMember(Order = 6)] public string customerCompany;
        [MessageBodyMember(Order = 7)] public string customerAddress1;
        [MessageBodyMember(Order = 8)] public string customerAddress2;
        [MessageBodyMember(Order = 9)] public string customerCity;
        [MessageBodyMember(Order = 10)] public string customerState;
        [MessageBodyMember(Order = 11)] public string customerZip;
        [MessageBodyMember(Order = 12)] public string customerCountry;
        [MessageBodyMember(Order = 13)] public string customerIP;
        [MessageBodyMember(Order = 14)] public string customerNotes;
        [MessageBodyMember(Order = 15)] public bool includeInMailList;
        [MessageBodyMember(Order = 16)] public string affiliateID;
        [MessageBodyMember(Order = 17)] public bool privacyConsent;
        public UpdateUserEx2Request(QlmSoapHeader soapExtension, string ePreviousEmail, string customerName,
            string customerEmail, string customerPhone, string customerFax, string customerMobile,
            string customerCompany, string customerAddress1, string customerAddress2, string customerCity,
            string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes,
            bool includeInMailList, string affiliateID, bool privacyConsent) {
            QlmSoapHeader = soapExtension; this.ePreviousEmail = ePreviousEmail; this.customerName = customerName;
            this.customerEmail = customerEmail; this.customerPhone = customerPhone; this.customerFax = customerFax;
            this.customerMobile = customerMobile; this.customerCompany = customerCompany;
            this.customerAddress1 = customerAddress1; this.customerAddress2 = customerAddress2;
            this.customerCity = customerCity; this.customerState = customerState; this.customerZip = customerZip;
            this.customerCountry = customerCountry; this.customerIP = customerIP;
            this.customerNotes = customerNotes; this.includeInMailList = includeInMailList;
            this.affiliateID = affiliateID; this.privacyConsent = privacyConsent;
        }
    }

    [MessageContract] public class UpdateUserEx2Response : ResponseReply { }

    /// <summary>
    /// Same as Ex2, with organizationID added as an int at Order 18.
    /// </summary>
    [MessageContract(WrapperName = "UpdateUserEx3")]
    public class UpdateUserEx3Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePreviousEmail;
        [MessageBodyMember(Order = 1)] public string customerName;
        [MessageBodyMember(Order = 2)] public string customerEmail;
        [MessageBodyMember(Order = 3)] public string customerPhone;
        [MessageBodyMember(Order = 4)] public string customerFax;
        [MessageBodyMember(Order = 5)] public string customerMobile;
        [MessageBodyMember(Order = 6)] public string customerCompany;
        [MessageBodyMember(Order = 7)] public string customerAddress1;
        [MessageBodyMember(Order = 8)] public string customerAddress2;
        [MessageBodyMember(Order = 9)] public string customerCity;
        [MessageBodyMember(Order = 10)] public string customerState;
        [MessageBodyMember(Order = 11)] public string customerZip;
        [MessageBodyMember(Order = 12)] public string customerCountry;
        [MessageBodyMember(Order = 13)] public string customerIP;
        [MessageBodyMember(Order = 14)] public string customerNotes;
        [MessageBodyMember(Order = 15)] public bool includeInMailList;
        [MessageBodyMember(Order = 16)] public string affiliateID;
        [MessageBodyMember(Order = 17)] public bool privacyConsent;
        [MessageBodyMember(Order = 18)] public int organizationID;
        public UpdateUserEx3Request(QlmSoapHeader soapExtension, string ePreviousEmail, string customerName,
            string customerEmail, string customerPhone, string customerFax, string customerMobile,
            string customerCompany, string customerAddress1, string customerAddress2, string customerCity,
            string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes,
            bool includeInMailList, string affiliateID, bool privacyConsent, int organizationID) {
            QlmSoapHeader = soapExtension; this.ePreviousEmail = ePreviousEmail; this.customerName = customerName;
            this.customerEmail = customerEmail; this.customerPhone = customerPhone; this.customerFax = customerFax;
            this.customerMobile = customerMobile; this.customerCompany = customerCompany;
            this.customerAddress1 = customerAddress1; this.customerAddress2 = customerAddress2;
            this.customerCity = customerCity; this.customerState = customerState; this.customerZip = customerZip;
            this.customerCountry = customerCountry; this.customerIP = customerIP;
            this.customerNotes = customerNotes; this.includeInMailList = includeInMailList;
            this.affiliateID = affiliateID; this.privacyConsent = privacyConsent;
            this.organizationID = organizationID;
        }
    }

    [MessageContract] public class UpdateUserEx3Response : ResponseReply { }

    /// <summary>
    /// ePreviousEmail first, then the whole QlmCustomerInfo.
    /// </summary>
    [MessageContract(WrapperName = "UpdateUserEx4")]
    public class UpdateUserEx4Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePreviousEmail;
        [MessageBodyMember(Order = 1)] public QlmCustomerInfo customerInfo;
        public UpdateUserEx4Request(QlmSoapHeader soapExtension, string ePreviousEmail, QlmCustomerInfo customerInfo) {
            QlmSoapHeader = soapExtension; this.ePreviousEmail = ePreviousEmail; this.customerInfo = customerInfo;
        }
    }

    [MessageContract] public class UpdateUserEx4Response : ResponseReply { }

    /// <summary>
    /// deleteUserAccount is a bool at Order 1.
    /// </summary>
    [MessageContract(WrapperName = "DeleteUser")]
    public class DeleteUserRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eCustomerEmail;
        [MessageBodyMember(Order = 1)] public bool deleteUserAccount;
        public DeleteUserRequest(QlmSoapHeader soapExtension, string eCustomerEmail, bool deleteUserAccount) {
            QlmSoapHeader = soapExtension; this.eCustomerEmail = eCustomerEmail;
            this.deleteUserAccount = deleteUserAccount;
        }
    }

    [MessageContract] public class DeleteUserResponse : ResultReply { }

    /// <summary>
    /// consent is a bool. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "UpdatePrivacyConsent")]
    public class UpdatePrivacyConsentRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eCustomerEmail;
        [MessageBodyMember(Order = 1)] public bool consent;
        public UpdatePrivacyConsentRequest(QlmSoapHeader soapExtension, string eCustomerEmail, bool consent) {
            QlmSoapHeader = soapExtension; this.eCustomerEmail = eCustomerEmail; this.consent = consent;
        }
    }

    [MessageContract] public class UpdatePrivacyConsentResponse : ResultReply { }

    /// <summary>
    /// A bool flag after the email. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "SubscribeToMailList")]
    public class SubscribeToMailListRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eCustomerEmail;
        [MessageBodyMember(Order = 1)] public bool includeInMailList;
        public SubscribeToMailListRequest(QlmSoapHeader soapExtension, string eCustomerEmail, bool includeInMailList) {
            QlmSoapHeader = soapExtension; this.eCustomerEmail = eCustomerEmail;
            this.includeInMailList = includeInMailList;
        }
    }

    [MessageContract] public class SubscribeToMailListResponse : ResponseReply { }

    /// <summary>
    /// The field name, an operator string and a value, followed by dataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetCustomerInfo")]
    public class GetCustomerInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFieldName;
        [MessageBodyMember(Order = 1)] public string fieldOperator;
        [MessageBodyMember(Order = 2)] public string fieldValue;
        [MessageBodyMember(Order = 3)] public string dataSet;
        public GetCustomerInfoRequest(QlmSoapHeader soapExtension, string eFieldName, string fieldOperator,
            string fieldValue, string dataSet) {
            QlmSoapHeader = soapExtension; this.eFieldName = eFieldName; this.fieldOperator = fieldOperator;
            this.fieldValue = fieldValue; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetCustomerInfoResponse : DataSetReply { }

    /// <summary>
    /// Members and Orders are identical to GetCustomerInfo. Only WrapperName differs.
    /// </summary>
    [MessageContract(WrapperName = "GetCustomersInfo")]
    public class GetCustomersInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFieldName;
        [MessageBodyMember(Order = 1)] public string fieldOperator;
        [MessageBodyMember(Order = 2)] public string fieldValue;
        [MessageBodyMember(Order = 3)] public string dataSet;
        public GetCustomersInfoRequest(QlmSoapHeader soapExtension, string eFieldName, string fieldOperator,
            string fieldValue, string dataSet) {
            QlmSoapHeader = soapExtension; this.eFieldName = eFieldName; this.fieldOperator = fieldOperator;
            this.fieldValue = fieldValue; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetCustomersInfoResponse : DataSetReply { }

    /// <summary>
    /// Key then dataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetCustomerInfoFromActivationKey")]
    public class GetCustomerInfoFromActivationKeyRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public GetCustomerInfoFromActivationKeyRequest(QlmSoapHeader soapExtension, string eActivationKey,
            string dataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetCustomerInfoFromActivationKeyResponse : DataSetReply { }

    /// <summary>
    /// eTable then filter. The reply is a DataSetReply.
    /// </summary>
    [MessageContract(WrapperName = "GetCustomersEmails")]
    public class GetCustomersEmailsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public string filter;
        public GetCustomersEmailsRequest(QlmSoapHeader soapExtension, string eTable, string filter) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.filter = filter;
        }
    }

    [MessageContract] public class GetCustomersEmailsResponse : DataSetReply { }

    /// <summary>
    /// Filter then dataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetUserData")]
    public class GetUserDataRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public GetUserDataRequest(QlmSoapHeader soapExtension, string eFilter, string dataSet) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetUserDataResponse : DataSetReply { }

    /// <summary>
    /// This request has no QlmSoapHeader member. Only the filter and dataSet are sent.
    /// </summary>
    [MessageContract(WrapperName = "GetOrder")]
    public class GetOrderRequest {
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public GetOrderRequest(string eFilter, string dataSet) {
            this.eFilter = eFilter; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetOrderResponse : DataSetReply { }

    /// <summary>
    /// Add, Update and Delete Organization each send one QlmOrganizationInfo element.
    /// </summary>
    [MessageContract(WrapperName = "AddOrganization")]
    public class AddOrganizationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public QlmOrganizationInfo organizationInfo;
        public AddOrganizationRequest(QlmSoapHeader soapExtension, QlmOrganizationInfo organizationInfo) {
            QlmSoapHeader = soapExtension; this.organizationInfo = organizationInfo;
        }
    }

    [MessageContract] public class AddOrganizationResponse : ResponseReply { }

    [MessageContract(WrapperName = "UpdateOrganization")]
    public class UpdateOrganizationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public QlmOrganizationInfo organizationInfo;
        public UpdateOrganizationRequest(QlmSoapHeader soapExtension, QlmOrganizationInfo organizationInfo) {
            QlmSoapHeader = soapExtension; this.organizationInfo = organizationInfo;
        }
    }

    [MessageContract] public class UpdateOrganizationResponse : ResponseReply { }

    [MessageContract(WrapperName = "DeleteOrganization")]
    public class DeleteOrganizationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public QlmOrganizationInfo organizationInfo;
        public DeleteOrganizationRequest(QlmSoapHeader soapExtension, QlmOrganizationInfo organizationInfo) {
            QlmSoapHeader = soapExtension; this.organizationInfo = organizationInfo;
        }
    }

    [MessageContract] public class DeleteOrganizationResponse : ResponseReply { }

    /// <summary>
    /// Both the ID and the name are sent, in that order.
    /// </summary>
    [MessageContract(WrapperName = "GetOrganization")]
    public class GetOrganizationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public int organizationID;
        [MessageBodyMember(Order = 1)] public string eOrganizationName;
        public GetOrganizationRequest(QlmSoapHeader soapExtension, int organizationID, string eOrganizationName) {
            QlmSoapHeader = soapExtension; this.organizationID = organizationID;
            this.eOrganizationName = eOrganizationName;
        }
    }

    /// <summary>
    /// response at 0, then the organisation object at 1.
    /// </summary>
    [MessageContract]
    public class GetOrganizationResponse {
        [MessageBodyMember(Order = 0)] public string response;
        [MessageBodyMember(Order = 1)] public QlmOrganizationInfo organizationInfo;
    }

    /// <summary>
    /// The data set member is named eDataSet here, not dataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetOrganizations")]
    public class GetOrganizationsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string eDataSet;
        public GetOrganizationsRequest(QlmSoapHeader soapExtension, string eFilter, string eDataSet) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter; this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then eDataSet.
    /// </summary>
    [MessageContract]
    public class GetOrganizationsResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string eDataSet;
    }

    /// <summary>
    /// Matches the UpdateCustomerOrganization call in QlmService: eOrganization then customerEmail.
    /// </summary>
    [MessageContract(WrapperName = "UpdateCustomerOrganization")]
    public class UpdateCustomerOrganizationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eOrganization;
        [MessageBodyMember(Order = 1)] public string customerEmail;
        public UpdateCustomerOrganizationRequest(QlmSoapHeader soapExtension, string eOrganization,
            string customerEmail) {
            QlmSoapHeader = soapExtension; this.eOrganization = eOrganization; this.customerEmail = customerEmail;
        }
    }

    [MessageContract] public class UpdateCustomerOrganizationResponse : ResultReply { }

    /// <summary>
    /// One member. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "UpdateCustomersOrganizationByDomain")]
    public class UpdateCustomersOrganizationByDomainRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eOrganization;
        public UpdateCustomersOrganizationByDomainRequest(QlmSoapHeader soapExtension, string eOrganization) {
            QlmSoapHeader = soapExtension; this.eOrganization = eOrganization;
        }
    }

    [MessageContract] public class UpdateCustomersOrganizationByDomainResponse : ResultReply { }

    /// <summary>
    /// The contact IDs are ints at Orders 1 and 2, primary first.
    /// </summary>
    [MessageContract(WrapperName = "UpdateOrganizationContacts")]
    public class UpdateOrganizationContactsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eOrganization;
        [MessageBodyMember(Order = 1)] public int primaryContactID;
        [MessageBodyMember(Order = 2)] public int secondaryContactID;
        public UpdateOrganizationContactsRequest(QlmSoapHeader soapExtension, string eOrganization,
            int primaryContactID, int secondaryContactID) {
            QlmSoapHeader = soapExtension; this.eOrganization = eOrganization;
            this.primaryContactID = primaryContactID; this.secondaryContactID = secondaryContactID;
        }
    }

    [MessageContract] public class UpdateOrganizationContactsResponse : ResultReply { }

    /// <summary>
    /// Username then eDataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetUserGroup")]
    public class GetUserGroupRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eUsername;
        [MessageBodyMember(Order = 1)] public string eDataSet;
        public GetUserGroupRequest(QlmSoapHeader soapExtension, string eUsername, string eDataSet) {
            QlmSoapHeader = soapExtension; this.eUsername = eUsername; this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then eDataSet.
    /// </summary>
    [MessageContract]
    public class GetUserGroupResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string eDataSet;
    }

    /// <summary>
    /// Account name and a QlmUserAccount object, in that order.
    /// </summary>
    [MessageContract(WrapperName = "CreateUserAccount")]
    public class CreateUserAccountRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eUserAccount;
        [MessageBodyMember(Order = 1)] public QlmUserAccount ua;
        public CreateUserAccountRequest(QlmSoapHeader soapExtension, string eUserAccount, QlmUserAccount ua) {
            QlmSoapHeader = soapExtension; this.eUserAccount = eUserAccount; this.ua = ua;
        }
    }

    [MessageContract] public class CreateUserAccountResponse : ResultReply { }

    /// <summary>
    /// Same shape as CreateUserAccount. WrapperName selects the operation.
    /// </summary>
    [MessageContract(WrapperName = "UpdateUserAccount")]
    public class UpdateUserAccountRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eUserAccount;
        [MessageBodyMember(Order = 1)] public QlmUserAccount ua;
        public UpdateUserAccountRequest(QlmSoapHeader soapExtension, string eUserAccount, QlmUserAccount ua) {
            QlmSoapHeader = soapExtension; this.eUserAccount = eUserAccount; this.ua = ua;
        }
    }

    [MessageContract] public class UpdateUserAccountResponse : ResultReply { }

    [MessageContract(WrapperName = "DeleteUserAccount")]
    public class DeleteUserAccountRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eUserAccount;
        public DeleteUserAccountRequest(QlmSoapHeader soapExtension, string eUserAccount) {
            QlmSoapHeader = soapExtension; this.eUserAccount = eUserAccount;
        }
    }

    [MessageContract] public class DeleteUserAccountResponse : ResultReply { }

    /// <summary>
    /// userAccount carries no e prefix, unlike the other account calls.
    /// </summary>
    [MessageContract(WrapperName = "UnlockUserAccount")]
    public class UnlockUserAccountRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string userAccount;
        public UnlockUserAccountRequest(QlmSoapHeader soapExtension, string userAccount) {
            QlmSoapHeader = soapExtension; this.userAccount = userAccount;
        }
    }

    [MessageContract] public class UnlockUserAccountResponse : ResultReply { }

    /// <summary>
    /// One XML string member.
    /// </summary>
    [MessageContract(WrapperName = "UploadUserAccounts")]
    public class UploadUserAccountsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eUserAccountsXml;
        public UploadUserAccountsRequest(QlmSoapHeader soapExtension, string eUserAccountsXml) {
            QlmSoapHeader = soapExtension; this.eUserAccountsXml = eUserAccountsXml;
        }
    }

    [MessageContract] public class UploadUserAccountsResponse : ResultReply { }

    /// <summary>
    /// One request string member.
    /// </summary>
    [MessageContract(WrapperName = "DownloadUserAccounts")]
    public class DownloadUserAccountsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequestData;
        public DownloadUserAccountsRequest(QlmSoapHeader soapExtension, string eRequestData) {
            QlmSoapHeader = soapExtension; this.eRequestData = eRequestData;
        }
    }

    /// <summary>
    /// result, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadUserAccountsResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string eDataSet;
    }

    /// <summary>
    /// The body is empty. Only the header is sent.
    /// </summary>
    [MessageContract(WrapperName = "Ping")]
    public class PingRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        public PingRequest(QlmSoapHeader soapExtension) {
            QlmSoapHeader = soapExtension;
        }
    }

    /// <summary>
    /// The reply is read from "results".
    /// </summary>
    [MessageContract] public class PingResponse : ResultsReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "IsOperationEnabled")]
    public class IsOperationEnabledRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFeature;
        public IsOperationEnabledRequest(QlmSoapHeader soapExtension, string eFeature) {
            QlmSoapHeader = soapExtension; this.eFeature = eFeature;
        }
    }

    [MessageContract] public class IsOperationEnabledResponse : ResponseReply { }

    /// <summary>
    /// One member. The reply is read from "results".
    /// </summary>
    [MessageContract(WrapperName = "UsesAdminEncryption")]
    public class UsesAdminEncryptionRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eMethodName;
        public UsesAdminEncryptionRequest(QlmSoapHeader soapExtension, string eMethodName) {
            QlmSoapHeader = soapExtension; this.eMethodName = eMethodName;
        }
    }

    [MessageContract] public class UsesAdminEncryptionResponse : ResultsReply { }

    /// <summary>
    /// One member named user. The reply is read from "result".
    /// </summary>
    [MessageContract(WrapperName = "GetVendorID")]
    public class GetVendorIDRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string user;
        public GetVendorIDRequest(QlmSoapHeader soapExtension, string user) {
            QlmSoapHeader = soapExtension; this.user = user;
        }
    }

    [MessageContract] public class GetVendorIDResponse : ResultReply { }

    /// <summary>
    /// Four members. The two dates are DateTime values.
    /// </summary>
    [MessageContract(WrapperName = "GetServerInfoEx")]
    public class GetServerInfoExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string dbVersion;
        [MessageBodyMember(Order = 1)] public string productVersion;
        [MessageBodyMember(Order = 2)] public DateTime dateLastProductUpdate;
        [MessageBodyMember(Order = 3)] public DateTime dateLastAffiliatesUpdate;
        public GetServerInfoExRequest(QlmSoapHeader soapExtension, string dbVersion, string productVersion,
            DateTime dateLastProductUpdate, DateTime dateLastAffiliatesUpdate) {
            QlmSoapHeader = soapExtension; this.dbVersion = dbVersion; this.productVersion = productVersion;
            this.dateLastProductUpdate = dateLastProductUpdate;
            this.dateLastAffiliatesUpdate = dateLastAffiliatesUpdate;
        }
    }

    /// <summary>
    /// The reply repeats the request's members with the same names and Orders, without the header.
    /// </summary>
    [MessageContract]
    public class GetServerInfoExResponse {
        [MessageBodyMember(Order = 0)] public string dbVersion;
        [MessageBodyMember(Order = 1)] public string productVersion;
        [MessageBodyMember(Order = 2)] public DateTime dateLastProductUpdate;
        [MessageBodyMember(Order = 3)] public DateTime dateLastAffiliatesUpdate;
    }

    /// <summary>
    /// eClientLicenseKey leads. Its reply below omits it, so the reply's Orders run one lower.
    /// </summary>
    [MessageContract(WrapperName = "GetServerInfoEx2")]
    public class GetServerInfoEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eClientLicenseKey;
        [MessageBodyMember(Order = 1)] public string dbVersion;
        [MessageBodyMember(Order = 2)] public string productVersion;
        [MessageBodyMember(Order = 3)] public DateTime dateLastProductUpdate;
        [MessageBodyMember(Order = 4)] public DateTime dateLastAffiliatesUpdate;
        [MessageBodyMember(Order = 5)] public string serverLicenseKey;
        [MessageBodyMember(Order = 6)] public string portalLicenseKey;
        [MessageBodyMember(Order = 7)] public string webServiceVersion;
        public GetServerInfoEx2Request(QlmSoapHeader soapExtension, string eClientLicenseKey, string dbVersion,
            string productVersion, DateTime dateLastProductUpdate, DateTime dateLastAffiliatesUpdate,
            string serverLicenseKey, string portalLicenseKey, string webServiceVersion) {
            QlmSoapHeader = soapExtension; this.eClientLicenseKey = eClientLicenseKey; this.dbVersion = dbVersion;
            this.productVersion = productVersion; this.dateLastProductUpdate = dateLastProductUpdate;
            this.dateLastAffiliatesUpdate = dateLastAffiliatesUpdate; this.serverLicenseKey = serverLicenseKey;
            this.portalLicenseKey = portalLicenseKey; this.webServiceVersion = webServiceVersion;
        }
    }

    /// <summary>
    /// Reply Orders 0 to 6 match request Orders 1 to 7.
    /// </summary>
    [MessageContract]
    public class GetServerInfoEx2Response {
        [MessageBodyMember(Order = 0)] public string dbVersion;
        [MessageBodyMember(Order = 1)] public string productVersion;
        [MessageBodyMember(Order = 2)] public DateTime dateLastProductUpdate;
        [MessageBodyMember(Order = 3)] public DateTime dateLastAffiliatesUpdate;
        [MessageBodyMember(Order = 4)] public string serverLicenseKey;
        [MessageBodyMember(Order = 5)] public string portalLicenseKey;
        [MessageBodyMember(Order = 6)] public string webServiceVersion;
    }

    /// <summary>
    /// Same as Ex2, with portalLicenseKeys added at Order 8.
    /// </summary>
    [MessageContract(WrapperName = "GetServerInfoEx3")]
    public class GetServerInfoEx3Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eClientLicenseKey;
        [MessageBodyMember(Order = 1)] public string dbVersion;
        [MessageBodyMember(Order = 2)] public string productVersion;
        [MessageBodyMember(Order = 3)] public DateTime dateLastProductUpdate;
        [MessageBodyMember(Order = 4)] public DateTime dateLastAffiliatesUpdate;
        [MessageBodyMember(Order = 5)] public string serverLicenseKey;
        [MessageBodyMember(Order = 6)] public string portalLicenseKey;
        [MessageBodyMember(Order = 7)] public string webServiceVersion;
        [MessageBodyMember(Order = 8)] public string portalLicenseKeys;
        public GetServerInfoEx3Request(QlmSoapHeader soapExtension, string eClientLicenseKey, string dbVersion,
            string productVersion, DateTime dateLastProductUpdate, DateTime dateLastAffiliatesUpdate,
            string serverLicenseKey, string portalLicenseKey, string webServiceVersion, string portalLicenseKeys) {
            QlmSoapHeader = soapExtension; this.eClientLicenseKey = eClientLicenseKey; this.dbVersion = dbVersion;
            this.productVersion = productVersion; this.dateLastProductUpdate = dateLastProductUpdate;
            this.dateLastAffiliatesUpdate = dateLastAffiliatesUpdate; this.serverLicenseKey = serverLicenseKey;
            this.portalLicenseKey = portalLicenseKey; this.webServiceVersion = webServiceVersion;
            this.portalLicenseKeys = portalLicenseKeys;
        }
    }

    /// <summary>
    /// Reply Orders 0 to 7 match request Orders 1 to 8.
    /// </summary>
    [MessageContract]
    public class GetServerInfoEx3Response {
        [MessageBodyMember(Order = 0)] public string dbVersion;
        [MessageBodyMember(Order = 1)] public string productVersion;
        [MessageBodyMember(Order = 2)] public DateTime dateLastProductUpdate;
        [MessageBodyMember(Order = 3)] public DateTime dateLastAffiliatesUpdate;
        [MessageBodyMember(Order = 4)] public string serverLicenseKey;
        [MessageBodyMember(Order = 5)] public string portalLicenseKey;
        [MessageBodyMember(Order = 6)] public string webServiceVersion;
        [MessageBodyMember(Order = 7)] public string portalLicenseKeys;
    }

    /// <summary>
    /// Everything beyond the client key travels as a single XML string.
    /// </summary>
    [MessageContract(WrapperName = "GetServerInfoEx5")]
    public class GetServerInfoEx5Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eClientLicenseKey;
        [MessageBodyMember(Order = 1)] public string serverInfoXml;
        public GetServerInfoEx5Request(QlmSoapHeader soapExtension, string eClientLicenseKey, string serverInfoXml) {
            QlmSoapHeader = soapExtension; this.eClientLicenseKey = eClientLicenseKey;
            this.serverInfoXml = serverInfoXml;
        }
    }

    /// <summary>
    /// The reply returns the XML under the same element name.
    /// </summary>
    [MessageContract]
    public class GetServerInfoEx5Response {
        [MessageBodyMember(Order = 0)] public string serverInfoXml;
    }

    /// <summary>
    /// Property name then category.
    /// </summary>
    [MessageContract(WrapperName = "GetServerPropertyEx")]
    public class GetServerPropertyExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eProperty;
        [MessageBodyMember(Order = 1)] public string category;
        public GetServerPropertyExRequest(QlmSoapHeader soapExtension, string eProperty, string category) {
            QlmSoapHeader = soapExtension; this.eProperty = eProperty; this.category = category;
        }
    }

    /// <summary>
    /// value is at Order 0 and result follows at 1.
    /// </summary>
    [MessageContract]
    public class GetServerPropertyExResponse {
        [MessageBodyMember(Order = 0)] public string value;
        [MessageBodyMember(Order = 1)] public string result;
    }

    /// <summary>
    /// Name, category, then value.
    /// </summary>
    [MessageContract(WrapperName = "SetServerProperty")]
    public class SetServerPropertyRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePropertyName;
        [MessageBodyMember(Order = 1)] public string propertyCategory;
        [MessageBodyMember(Order = 2)] public string value;
        public SetServerPropertyRequest(QlmSoapHeader soapExtension, string ePropertyName, string propertyCategory,
            string value) {
            QlmSoapHeader = soapExtension; this.ePropertyName = ePropertyName;
            this.propertyCategory = propertyCategory; this.value = value;
        }
    }

    [MessageContract] public class SetServerPropertyResponse : ResultReply { }

    /// <summary>
    /// One XML string member.
    /// </summary>
    [MessageContract(WrapperName = "SetServerProperties")]
    public class SetServerPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePropertiesXml;
        public SetServerPropertiesRequest(QlmSoapHeader soapExtension, string ePropertiesXml) {
            QlmSoapHeader = soapExtension; this.ePropertiesXml = ePropertiesXml;
        }
    }

    [MessageContract] public class SetServerPropertiesResponse : ResultReply { }

    /// <summary>
    /// Filter then dataSet.
    /// </summary>
    [MessageContract(WrapperName = "DownloadServerProperties")]
    public class DownloadServerPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string dataSet;
        public DownloadServerPropertiesRequest(QlmSoapHeader soapExtension, string eFilter, string dataSet) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class DownloadServerPropertiesResponse : DataSetReply { }

    /// <summary>
    /// One XML string member.
    /// </summary>
    [MessageContract(WrapperName = "UploadServerProperties")]
    public class UploadServerPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePropertiesXml;
        public UploadServerPropertiesRequest(QlmSoapHeader soapExtension, string ePropertiesXml) {
            QlmSoapHeader = soapExtension; this.ePropertiesXml = ePropertiesXml;
        }
    }

    [MessageContract] public class UploadServerPropertiesResponse : ResultReply { }

    /// <summary>
    /// Same shape as UploadServerProperties. WrapperName selects the operation.
    /// </summary>
    [MessageContract(WrapperName = "UploadServerPropertiesEx")]
    public class UploadServerPropertiesExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePropertiesXml;
        public UploadServerPropertiesExRequest(QlmSoapHeader soapExtension, string ePropertiesXml) {
            QlmSoapHeader = soapExtension; this.ePropertiesXml = ePropertiesXml;
        }
    }

    [MessageContract] public class UploadServerPropertiesExResponse : ResultReply { }

    /// <summary>
    /// The request sends a lastProductUpdate date, and the reply carries one back under the same
    /// name.
    /// </summary>
    [MessageContract(WrapperName = "DownloadProducts")]
    public class DownloadProductsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public DateTime lastProductUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
        public DownloadProductsRequest(QlmSoapHeader soapExtension, string eRequest, DateTime lastProductUpdate,
            string eDataSet) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest; this.lastProductUpdate = lastProductUpdate;
            this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then the date, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadProductsResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public DateTime lastProductUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
    }

    /// <summary>
    /// overwrite is a bool at Order 3.
    /// </summary>
    [MessageContract(WrapperName = "UploadProducts")]
    public class UploadProductsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eVersion;
        [MessageBodyMember(Order = 1)] public string productsXml;
        [MessageBodyMember(Order = 2)] public DateTime updatedUtcDate;
        [MessageBodyMember(Order = 3)] public bool overwrite;
        public UploadProductsRequest(QlmSoapHeader soapExtension, string eVersion, string productsXml,
            DateTime updatedUtcDate, bool overwrite) {
            QlmSoapHeader = soapExtension; this.eVersion = eVersion; this.productsXml = productsXml;
            this.updatedUtcDate = updatedUtcDate; this.overwrite = overwrite;
        }
    }

    [MessageContract] public class UploadProductsResponse : ResultReply { }

    /// <summary>
    /// Same as UploadProducts from 0 to 2, without overwrite.
    /// </summary>
    [MessageContract(WrapperName = "UploadProducts_v2")]
    public class UploadProducts_v2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eVersion;
        [MessageBodyMember(Order = 1)] public string productsXml;
        [MessageBodyMember(Order = 2)] public DateTime updatedUtcDate;
        public UploadProducts_v2Request(QlmSoapHeader soapExtension, string eVersion, string productsXml,
            DateTime updatedUtcDate) {
            QlmSoapHeader = soapExtension; this.eVersion = eVersion; this.productsXml = productsXml;
            this.updatedUtcDate = updatedUtcDate;
        }
    }

    [MessageContract] public class UploadProducts_v2Response : ResultReply { }

    /// <summary>
    /// The XML comes first, then the three ints.
    /// </summary>
    [MessageContract(WrapperName = "UpdateProductLatestVersionInformation")]
    public class UpdateProductLatestVersionInformationRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eXmlVersionInformation;
        [MessageBodyMember(Order = 1)] public int productID;
        [MessageBodyMember(Order = 2)] public int majorVersion;
        [MessageBodyMember(Order = 3)] public int minorVersion;
        public UpdateProductLatestVersionInformationRequest(QlmSoapHeader soapExtension,
            string eXmlVersionInformation, int productID, int majorVersion, int minorVersion) {
            QlmSoapHeader = soapExtension; this.eXmlVersionInformation = eXmlVersionInformation;
            this.productID = productID; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
        }
    }

    [MessageContract] public class UpdateProductLatestVersionInformationResponse : ResultReply { }

    /// <summary>
    /// The request sends a lastAffiliateUpdate date, and the reply carries one back under the same
    /// name.
    /// </summary>
    [MessageContract(WrapperName = "DownloadAffiliates")]
    public class DownloadAffiliatesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public DateTime lastAffiliateUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
        public DownloadAffiliatesRequest(QlmSoapHeader soapExtension, string eRequest, DateTime lastAffiliateUpdate,
            string eDataSet) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest;
            this.lastAffiliateUpdate = lastAffiliateUpdate; this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then the date, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadAffiliatesResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public DateTime lastAffiliateUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
    }

    /// <summary>
    /// XML then a DateTime.
    /// </summary>
    [MessageContract(WrapperName = "UploadAffiliates")]
    public class UploadAffiliatesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eAffiliatesXml;
        [MessageBodyMember(Order = 1)] public DateTime updatedUtcDate;
        public UploadAffiliatesRequest(QlmSoapHeader soapExtension, string eAffiliatesXml, DateTime updatedUtcDate) {
            QlmSoapHeader = soapExtension; this.eAffiliatesXml = eAffiliatesXml;
            this.updatedUtcDate = updatedUtcDate;
        }
    }

    [MessageContract] public class UploadAffiliatesResponse : ResultReply { }

    /// <summary>
    /// The request sends a lastUpdate date, and the reply carries one back under the same name.
    /// </summary>
    [MessageContract(WrapperName = "DownloadOrganizations")]
    public class DownloadOrganizationsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public DateTime lastUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
        public DownloadOrganizationsRequest(QlmSoapHeader soapExtension, string eRequest, DateTime lastUpdate,
            string eDataSet) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest; this.lastUpdate = lastUpdate;
            this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then the date, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadOrganizationsResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public DateTime lastUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
    }

    /// <summary>
    /// XML then a DateTime.
    /// </summary>
    [MessageContract(WrapperName = "UploadOrganizations")]
    public class UploadOrganizationsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eOrganizationsXml;
        [MessageBodyMember(Order = 1)] public DateTime updatedUtcDate;
        public UploadOrganizationsRequest(QlmSoapHeader soapExtension, string eOrganizationsXml,
            DateTime updatedUtcDate) {
            QlmSoapHeader = soapExtension; this.eOrganizationsXml = eOrganizationsXml;
            this.updatedUtcDate = updatedUtcDate;
        }
    }

    [MessageContract] public class UploadOrganizationsResponse : ResultReply { }

    /// <summary>
    /// The request sends a lastVendorUpdate date, and the reply carries one back under the same
    /// name.
    /// </summary>
    [MessageContract(WrapperName = "DownloadVendors")]
    public class DownloadVendorsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public DateTime lastVendorUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
        public DownloadVendorsRequest(QlmSoapHeader soapExtension, string eRequest, DateTime lastVendorUpdate,
            string eDataSet) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest; this.lastVendorUpdate = lastVendorUpdate;
            this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then the date, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadVendorsResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public DateTime lastVendorUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
    }

    /// <summary>
    /// XML then a DateTime.
    /// </summary>
    [MessageContract(WrapperName = "UploadVendors")]
    public class UploadVendorsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eVendorsXml;
        [MessageBodyMember(Order = 1)] public DateTime updatedUtcDate;
        public UploadVendorsRequest(QlmSoapHeader soapExtension, string eVendorsXml, DateTime updatedUtcDate) {
            QlmSoapHeader = soapExtension; this.eVendorsXml = eVendorsXml; this.updatedUtcDate = updatedUtcDate;
        }
    }

    [MessageContract] public class UploadVendorsResponse : ResultReply { }

    /// <summary>
    /// Request string then eDataSet.
    /// </summary>
    [MessageContract(WrapperName = "DownloadQueries")]
    public class DownloadQueriesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public string eDataSet;
        public DownloadQueriesRequest(QlmSoapHeader soapExtension, string eRequest, string eDataSet) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest; this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadQueriesResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string eDataSet;
    }

    /// <summary>
    /// lastQueriesUpdate is inserted at Order 1, which moves eDataSet to 2.
    /// </summary>
    [MessageContract(WrapperName = "DownloadQueriesEx")]
    public class DownloadQueriesExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public DateTime lastQueriesUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
        public DownloadQueriesExRequest(QlmSoapHeader soapExtension, string eRequest, DateTime lastQueriesUpdate,
            string eDataSet) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest; this.lastQueriesUpdate = lastQueriesUpdate;
            this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then the date, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadQueriesExResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public DateTime lastQueriesUpdate;
        [MessageBodyMember(Order = 2)] public string eDataSet;
    }

    /// <summary>
    /// One XML string member.
    /// </summary>
    [MessageContract(WrapperName = "UploadQueries")]
    public class UploadQueriesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eQueriesXml;
        public UploadQueriesRequest(QlmSoapHeader soapExtension, string eQueriesXml) {
            QlmSoapHeader = soapExtension; this.eQueriesXml = eQueriesXml;
        }
    }

    [MessageContract] public class UploadQueriesResponse : ResultReply { }

    /// <summary>
    /// Request string then the providers XML.
    /// </summary>
    [MessageContract(WrapperName = "DownloadECommerceProviders")]
    public class DownloadECommerceProvidersRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eRequest;
        [MessageBodyMember(Order = 1)] public string eProvidersXml;
        public DownloadECommerceProvidersRequest(QlmSoapHeader soapExtension, string eRequest, string eProvidersXml) {
            QlmSoapHeader = soapExtension; this.eRequest = eRequest; this.eProvidersXml = eProvidersXml;
        }
    }

    /// <summary>
    /// result, then eProvidersXml.
    /// </summary>
    [MessageContract]
    public class DownloadECommerceProvidersResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string eProvidersXml;
    }

    /// <summary>
    /// One XML string member.
    /// </summary>
    [MessageContract(WrapperName = "UploadECommerceProviders")]
    public class UploadECommerceProvidersRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eProvidersXml;
        public UploadECommerceProvidersRequest(QlmSoapHeader soapExtension, string eProvidersXml) {
            QlmSoapHeader = soapExtension; this.eProvidersXml = eProvidersXml;
        }
    }

    [MessageContract] public class UploadECommerceProvidersResponse : ResultReply { }

    /// <summary>
    /// Key then eDataSet.
    /// </summary>
    [MessageContract(WrapperName = "DownloadComputerProperties")]
    public class DownloadComputerPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string eDataSet;
        public DownloadComputerPropertiesRequest(QlmSoapHeader soapExtension, string eActivationKey, string eDataSet) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.eDataSet = eDataSet;
        }
    }

    /// <summary>
    /// result, then eDataSet.
    /// </summary>
    [MessageContract]
    public class DownloadComputerPropertiesResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string eDataSet;
    }

    /// <summary>
    /// One XML string member.
    /// </summary>
    [MessageContract(WrapperName = "UploadComputerProperties")]
    public class UploadComputerPropertiesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string ePropertiesXml;
        public UploadComputerPropertiesRequest(QlmSoapHeader soapExtension, string ePropertiesXml) {
            QlmSoapHeader = soapExtension; this.ePropertiesXml = ePropertiesXml;
        }
    }

    [MessageContract] public class UploadComputerPropertiesResponse : ResultReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "GetActivationKeyFromOrder")]
    public class GetActivationKeyFromOrderRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eOrder;
        public GetActivationKeyFromOrderRequest(QlmSoapHeader soapExtension, string eOrder) {
            QlmSoapHeader = soapExtension; this.eOrder = eOrder;
        }
    }

    [MessageContract] public class GetActivationKeyFromOrderResponse : ResponseReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "GetActivationKeyFromUserData")]
    public class GetActivationKeyFromUserDataRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eUserData;
        public GetActivationKeyFromUserDataRequest(QlmSoapHeader soapExtension, string eUserData) {
            QlmSoapHeader = soapExtension; this.eUserData = eUserData;
        }
    }

    [MessageContract] public class GetActivationKeyFromUserDataResponse : ResponseReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "GetActivationKeyFromLegacyKey")]
    public class GetActivationKeyFromLegacyKeyRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eLegacyKey;
        public GetActivationKeyFromLegacyKeyRequest(QlmSoapHeader soapExtension, string eLegacyKey) {
            QlmSoapHeader = soapExtension; this.eLegacyKey = eLegacyKey;
        }
    }

    [MessageContract] public class GetActivationKeyFromLegacyKeyResponse : ResponseReply { }

    /// <summary>
    /// Table, filter, dataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetDataSet")]
    public class GetDataSetRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public string filter;
        [MessageBodyMember(Order = 2)] public string dataSet;
        public GetDataSetRequest(QlmSoapHeader soapExtension, string eTable, string filter, string dataSet) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.filter = filter; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetDataSetResponse : DataSetReply { }

    /// <summary>
    /// maxRecords is an int at Order 2. distinctFieldValue and uniqueIDField follow before dataSet.
    /// </summary>
    [MessageContract(WrapperName = "GetDataSetEx2")]
    public class GetDataSetEx2Request {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public string filter;
        [MessageBodyMember(Order = 2)] public int maxRecords;
        [MessageBodyMember(Order = 3)] public string distinctFieldValue;
        [MessageBodyMember(Order = 4)] public string uniqueIDField;
        [MessageBodyMember(Order = 5)] public string dataSet;
        public GetDataSetEx2Request(QlmSoapHeader soapExtension, string eTable, string filter, int maxRecords,
            string distinctFieldValue, string uniqueIDField, string dataSet) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.filter = filter;
            this.maxRecords = maxRecords; this.distinctFieldValue = distinctFieldValue;
            this.uniqueIDField = uniqueIDField; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetDataSetEx2Response : DataSetReply { }

    /// <summary>
    /// Four string members. The reply is a DataSetReply.
    /// </summary>
    [MessageContract(WrapperName = "GetDataSetFromFeatures")]
    public class GetDataSetFromFeaturesRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFeatures;
        [MessageBodyMember(Order = 1)] public string licenseInfoXml;
        [MessageBodyMember(Order = 2)] public string featureOperator;
        [MessageBodyMember(Order = 3)] public string dataSet;
        public GetDataSetFromFeaturesRequest(QlmSoapHeader soapExtension, string eFeatures, string licenseInfoXml,
            string featureOperator, string dataSet) {
            QlmSoapHeader = soapExtension; this.eFeatures = eFeatures; this.licenseInfoXml = licenseInfoXml;
            this.featureOperator = featureOperator; this.dataSet = dataSet;
        }
    }

    [MessageContract] public class GetDataSetFromFeaturesResponse : DataSetReply { }

    /// <summary>
    /// The data set travels as a byte array in both directions.
    /// </summary>
    [MessageContract(WrapperName = "GetCompressedDataSet")]
    public class GetCompressedDataSetRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public string filter;
        [MessageBodyMember(Order = 2)] public byte[] compressedDataSet;
        public GetCompressedDataSetRequest(QlmSoapHeader soapExtension, string eTable, string filter,
            byte[] compressedDataSet) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.filter = filter;
            this.compressedDataSet = compressedDataSet;
        }
    }

    /// <summary>
    /// result, then the byte array.
    /// </summary>
    [MessageContract]
    public class GetCompressedDataSetResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public byte[] compressedDataSet;
    }

    /// <summary>
    /// maxRecords is inserted at Order 2, which moves compressedDataSet to 3.
    /// </summary>
    [MessageContract(WrapperName = "GetCompressedDataSetEx")]
    public class GetCompressedDataSetExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public string filter;
        [MessageBodyMember(Order = 2)] public int maxRecords;
        [MessageBodyMember(Order = 3)] public byte[] compressedDataSet;
        public GetCompressedDataSetExRequest(QlmSoapHeader soapExtension, string eTable, string filter,
            int maxRecords, byte[] compressedDataSet) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.filter = filter;
            this.maxRecords = maxRecords; this.compressedDataSet = compressedDataSet;
        }
    }

    /// <summary>
    /// result, then the byte array.
    /// </summary>
    [MessageContract]
    public class GetCompressedDataSetExResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public byte[] compressedDataSet;
    }

    /// <summary>
    /// Same members and Orders as GetCompressedDataSetEx. Only WrapperName differs.
    /// </summary>
    [MessageContract(WrapperName = "GetTableDataForBackup")]
    public class GetTableDataForBackupRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public string filter;
        [MessageBodyMember(Order = 2)] public int maxRecords;
        [MessageBodyMember(Order = 3)] public byte[] compressedDataSet;
        public GetTableDataForBackupRequest(QlmSoapHeader soapExtension, string eTable, string filter, int maxRecords,
            byte[] compressedDataSet) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.filter = filter;
            this.maxRecords = maxRecords; this.compressedDataSet = compressedDataSet;
        }
    }

    /// <summary>
    /// result, then the byte array.
    /// </summary>
    [MessageContract]
    public class GetTableDataForBackupResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public byte[] compressedDataSet;
    }

    /// <summary>
    /// Table then the byte array.
    /// </summary>
    [MessageContract(WrapperName = "UpdateDataSetWithZip")]
    public class UpdateDataSetWithZipRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public byte[] compressedDataSet;
        public UpdateDataSetWithZipRequest(QlmSoapHeader soapExtension, string eTable, byte[] compressedDataSet) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.compressedDataSet = compressedDataSet;
        }
    }

    [MessageContract] public class UpdateDataSetWithZipResponse : ResultReply { }

    /// <summary>
    /// append is a bool at Order 2.
    /// </summary>
    [MessageContract(WrapperName = "UpdateWithHighLevelCommand")]
    public class UpdateWithHighLevelCommandRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eTable;
        [MessageBodyMember(Order = 1)] public byte[] compressedDataSet;
        [MessageBodyMember(Order = 2)] public bool append;
        public UpdateWithHighLevelCommandRequest(QlmSoapHeader soapExtension, string eTable, byte[] compressedDataSet,
            bool append) {
            QlmSoapHeader = soapExtension; this.eTable = eTable; this.compressedDataSet = compressedDataSet;
            this.append = append;
        }
    }

    [MessageContract] public class UpdateWithHighLevelCommandResponse : ResultReply { }

    /// <summary>
    /// The list travels in both directions as a string array.
    /// </summary>
    [MessageContract(WrapperName = "GetGenericEmailProviders")]
    public class GetGenericEmailProvidersRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string[] genericEmailProviders;
        public GetGenericEmailProvidersRequest(QlmSoapHeader soapExtension, string[] genericEmailProviders) {
            QlmSoapHeader = soapExtension; this.genericEmailProviders = genericEmailProviders;
        }
    }

    /// <summary>
    /// result, then the array.
    /// </summary>
    [MessageContract]
    public class GetGenericEmailProvidersResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string[] genericEmailProviders;
    }

    /// <summary>
    /// The list travels in both directions as a string array.
    /// </summary>
    [MessageContract(WrapperName = "GetBannedEmailProviders")]
    public class GetBannedEmailProvidersRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string[] bannedEmailProviders;
        public GetBannedEmailProvidersRequest(QlmSoapHeader soapExtension, string[] bannedEmailProviders) {
            QlmSoapHeader = soapExtension; this.bannedEmailProviders = bannedEmailProviders;
        }
    }

    /// <summary>
    /// result, then the array.
    /// </summary>
    [MessageContract]
    public class GetBannedEmailProvidersResponse {
        [MessageBodyMember(Order = 0)] public string result;
        [MessageBodyMember(Order = 1)] public string[] bannedEmailProviders;
    }

    /// <summary>
    /// licenseModel is sent as the ELicenseModel enum, unlike the int licenseModel of the
    /// key-creation messages.
    /// </summary>
    [MessageContract(WrapperName = "GetNonInstalledOrdersCount")]
    public class GetNonInstalledOrdersCountRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public ELicenseModel licenseModel;
        [MessageBodyMember(Order = 1)] public DateTime minDate;
        [MessageBodyMember(Order = 2)] public DateTime maxDate;
        public GetNonInstalledOrdersCountRequest(QlmSoapHeader soapExtension, ELicenseModel licenseModel,
            DateTime minDate, DateTime maxDate) {
            QlmSoapHeader = soapExtension; this.licenseModel = licenseModel; this.minDate = minDate;
            this.maxDate = maxDate;
        }
    }

    [MessageContract] public class GetNonInstalledOrdersCountResponse : ResponseReply { }

    /// <summary>
    /// One filter member.
    /// </summary>
    [MessageContract(WrapperName = "GetNonInstalledOrdersCountEx")]
    public class GetNonInstalledOrdersCountExRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public GetNonInstalledOrdersCountExRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class GetNonInstalledOrdersCountExResponse : ResponseReply { }

    /// <summary>
    /// type is the QlmEventType enum and eventID a plain int.
    /// </summary>
    [MessageContract(WrapperName = "RemoteLogEvent")]
    public class RemoteLogEventRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eSource;
        [MessageBodyMember(Order = 1)] public int eventID;
        [MessageBodyMember(Order = 2)] public QlmEventType type;
        [MessageBodyMember(Order = 3)] public string category;
        [MessageBodyMember(Order = 4)] public string details;
        public RemoteLogEventRequest(QlmSoapHeader soapExtension, string eSource, int eventID, QlmEventType type,
            string category, string details) {
            QlmSoapHeader = soapExtension; this.eSource = eSource; this.eventID = eventID; this.type = type;
            this.category = category; this.details = details;
        }
    }

    /// <summary>
    /// The reply has no body members.
    /// </summary>
    [MessageContract]
    public class RemoteLogEventResponse {
    }

    /// <summary>
    /// Thirteen members, with eSoftwareVersion first.
    /// </summary>
    [MessageContract(WrapperName = "AddInstall")]
    public class AddInstallRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eSoftwareVersion;
        [MessageBodyMember(Order = 1)] public string osVersion;
        [MessageBodyMember(Order = 2)] public string computerName;
        [MessageBodyMember(Order = 3)] public string computerID;
        [MessageBodyMember(Order = 4)] public string activationKey;
        [MessageBodyMember(Order = 5)] public string computerKey;
        [MessageBodyMember(Order = 6)] public bool trial;
        [MessageBodyMember(Order = 7)] public string productName;
        [MessageBodyMember(Order = 8)] public int majorVersion;
        [MessageBodyMember(Order = 9)] public int minorVersion;
        [MessageBodyMember(Order = 10)] public string customData1;
        [MessageBodyMember(Order = 11)] public string customData2;
        [MessageBodyMember(Order = 12)] public string customData3;
        public AddInstallRequest(QlmSoapHeader soapExtension, string eSoftwareVersion, string osVersion,
            string computerName, string computerID, string activationKey, string computerKey, bool trial,
            string productName, int majorVersion, int minorVersion, string customData1, string customData2,
            string customData3) {
            QlmSoapHeader = soapExtension; this.eSoftwareVersion = eSoftwareVersion; this.osVersion = osVersion;
            this.computerName = computerName; this.computerID = computerID; this.activationKey = activationKey;
            this.computerKey = computerKey; this.trial = trial; this.productName = productName;
            this.majorVersion = majorVersion; this.minorVersion = minorVersion; this.customData1 = customData1;
            this.customData2 = customData2; this.customData3 = customData3;
        }
    }

    /// <summary>
    /// The reply is read from "response".
    /// </summary>
    [MessageContract] public class AddInstallResponse : ResponseReply { }

    /// <summary>
    /// eInstallID is inserted at Order 0, which moves every AddInstall member one step down.
    /// softwareVersion carries no e prefix here.
    /// </summary>
    [MessageContract(WrapperName = "UpdateInstall")]
    public class UpdateInstallRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eInstallID;
        [MessageBodyMember(Order = 1)] public string softwareVersion;
        [MessageBodyMember(Order = 2)] public string osVersion;
        [MessageBodyMember(Order = 3)] public string computerName;
        [MessageBodyMember(Order = 4)] public string computerID;
        [MessageBodyMember(Order = 5)] public string activationKey;
        [MessageBodyMember(Order = 6)] public string computerKey;
        [MessageBodyMember(Order = 7)] public bool trial;
        [MessageBodyMember(Order = 8)] public string productName;
        [MessageBodyMember(Order = 9)] public int majorVersion;
        [MessageBodyMember(Order = 10)] public int minorVersion;
        [MessageBodyMember(Order = 11)] public string customData1;
        [MessageBodyMember(Order = 12)] public string customData2;
        [MessageBodyMember(Order = 13)] public string customData3;
        public UpdateInstallRequest(QlmSoapHeader soapExtension, string eInstallID, string softwareVersion,
            string osVersion, string computerName, string computerID, string activationKey, string computerKey,
            bool trial, string productName, int majorVersion, int minorVersion, string customData1,
            string customData2, string customData3) {
            QlmSoapHeader = soapExtension; this.eInstallID = eInstallID; this.softwareVersion = softwareVersion;
            this.osVersion = osVersion; this.computerName = computerName; this.computerID = computerID;
            this.activationKey = activationKey; this.computerKey = computerKey; this.trial = trial;
            this.productName = productName; this.majorVersion = majorVersion; this.minorVersion = minorVersion;
            this.customData1 = customData1; this.customData2 = customData2; this.customData3 = customData3;
        }
    }

    [MessageContract] public class UpdateInstallResponse : ResponseReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "UpdateLastAccessedDate")]
    public class UpdateLastAccessedDateRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eInstallID;
        public UpdateLastAccessedDateRequest(QlmSoapHeader soapExtension, string eInstallID) {
            QlmSoapHeader = soapExtension; this.eInstallID = eInstallID;
        }
    }

    [MessageContract] public class UpdateLastAccessedDateResponse : ResponseReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "RemoveInstall")]
    public class RemoveInstallRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eInstallID;
        public RemoveInstallRequest(QlmSoapHeader soapExtension, string eInstallID) {
            QlmSoapHeader = soapExtension; this.eInstallID = eInstallID;
        }
    }

    [MessageContract] public class RemoveInstallResponse : ResponseReply { }

    /// <summary>
    /// One member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "DeleteInstall")]
    public class DeleteInstallRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eInstallID;
        public DeleteInstallRequest(QlmSoapHeader soapExtension, string eInstallID) {
            QlmSoapHeader = soapExtension; this.eInstallID = eInstallID;
        }
    }

    [MessageContract] public class DeleteInstallResponse : ResponseReply { }

    /// <summary>
    /// One filter member. The reply is read from "response".
    /// </summary>
    [MessageContract(WrapperName = "DeleteInstalls")]
    public class DeleteInstallsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        public DeleteInstallsRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    [MessageContract] public class DeleteInstallsResponse : ResponseReply { }

    /// <summary>
    /// The constructor sets only the header and eFilter. sortOrder and language stay null unless
    /// assigned afterwards.
    /// </summary>
    [MessageContract(WrapperName = "AnalyticsGetAllInstalls")]
    public class AnalyticsGetAllInstallsRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string sortOrder;
        [MessageBodyMember(Order = 2)] public string language;
        public AnalyticsGetAllInstallsRequest(QlmSoapHeader soapExtension, string eFilter) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter;
        }
    }

    /// <summary>
    /// dataSet is at Order 0 and response follows at 1.
    /// </summary>
    [MessageContract]
    public class AnalyticsGetAllInstallsResponse {
        [MessageBodyMember(Order = 0)] public string dataSet;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// The constructor sets the header, eFilter and dateField. sortOrder and language stay null
    /// unless assigned.
    /// </summary>
    [MessageContract(WrapperName = "AnalyticsGetInstallsByDay")]
    public class AnalyticsGetInstallsByDayRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string dateField;
        [MessageBodyMember(Order = 2)] public string sortOrder;
        [MessageBodyMember(Order = 3)] public string language;
        public AnalyticsGetInstallsByDayRequest(QlmSoapHeader soapExtension, string eFilter, string dateField) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter; this.dateField = dateField;
        }
    }

    /// <summary>
    /// dataSet is at Order 0 and response follows at 1.
    /// </summary>
    [MessageContract]
    public class AnalyticsGetInstallsByDayResponse {
        [MessageBodyMember(Order = 0)] public string dataSet;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// The constructor sets the header, eFilter and dateField. sortOrder and language stay null
    /// unless assigned.
    /// </summary>
    [MessageContract(WrapperName = "AnalyticsGetUsersPerDay")]
    public class AnalyticsGetUsersPerDayRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eFilter;
        [MessageBodyMember(Order = 1)] public string dateField;
        [MessageBodyMember(Order = 2)] public string sortOrder;
        [MessageBodyMember(Order = 3)] public string language;
        public AnalyticsGetUsersPerDayRequest(QlmSoapHeader soapExtension, string eFilter, string dateField) {
            QlmSoapHeader = soapExtension; this.eFilter = eFilter; this.dateField = dateField;
        }
    }

    /// <summary>
    /// dataSet is at Order 0 and response follows at 1.
    /// </summary>
    [MessageContract]
    public class AnalyticsGetUsersPerDayResponse {
        [MessageBodyMember(Order = 0)] public string dataSet;
        [MessageBodyMember(Order = 1)] public string response;
    }

    /// <summary>
    /// Key then computerID.
    /// </summary>
    [MessageContract(WrapperName = "GetAnalyticsInfo")]
    public class GetAnalyticsInfoRequest {
        [MessageHeader] public QlmSoapHeader QlmSoapHeader;
        [MessageBodyMember(Order = 0)] public string eActivationKey;
        [MessageBodyMember(Order = 1)] public string computerID;
        public GetAnalyticsInfoRequest(QlmSoapHeader soapExtension, string eActivationKey, string computerID) {
            QlmSoapHeader = soapExtension; this.eActivationKey = eActivationKey; this.computerID = computerID;
        }
    }

    /// <summary>
    /// The reply body holds one AnalyticsInfo object under the element name "ai".
    /// </summary>
    [MessageContract]
    public class GetAnalyticsInfoResponse {
        [MessageBodyMember(Order = 0)] public AnalyticsInfo ai;
    }
}
