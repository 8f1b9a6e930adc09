// The WCF client of the licence server (DorveTo.QlmWebService.QlmService derives from it). Each
// XxxAsync runs the synchronous operation of QlmServiceSoap through Call, the one way of calling.
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace DorveTo.QlmAspService {

    public partial class QlmServiceSoapClient : ClientBase<QlmServiceSoap> {

        /// <summary>The XML namespace of the whole contract: operations, messages and data types.</summary>
        public const string Namespace = "http://www.vendor.example/qlmweb";

        /// <summary>Names a client endpoint of the application's configuration.</summary>
        public enum EndpointConfiguration {
            /// <summary>
            /// ToString of this member is the endpoint name looked up in configuration, so renaming
            /// it changes which endpoint element is read.
            /// </summary>
            QlmServiceSoap,
        }

        /// <summary>
        /// The name is resolved against the application's client configuration when the client is
        /// constructed. If no endpoint of that name exists, construction fails before any call is
        /// made.
        /// </summary>
        public QlmServiceSoapClient(EndpointConfiguration endpointConfiguration) :
                base(endpointConfiguration.ToString()) {
        }

        /// <summary>
        /// The binding and address come from the caller, so no endpoint configuration is read for
        /// this client.
        /// </summary>
        public QlmServiceSoapClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Runs a synchronous operation and hands back its completed task. A SOAP fault (an older
        /// server without the operation) stays in the task, so .Result throws it wrapped in an
        /// AggregateException; a transport failure is thrown at once as the WebException that the
        /// callers turn into their connection error.
        /// </summary>
        private Task<T> Call<T>(Func<QlmServiceSoap, T> operation) {
            // Everything runs synchronously on the caller's thread, and the returned task is
            // already complete. An await on it therefore continues inline with no thread switch.
            // This includes building the request, since that happens inside the operation
            // delegate.
            try {
                // The first call also creates and opens the channel behind the Channel property. A
                // failure to reach the endpoint at that point goes through the same filter as a
                // failure during the exchange.
                return Task.FromResult(operation(Channel));
            }
            catch (Exception ex) when ((ex is CommunicationException && !(ex is FaultException)) || ex is TimeoutException) {
                // FaultException derives from CommunicationException, so it has to be excluded
                // here to reach the faulted-task path. TimeoutException is not a
                // CommunicationException, so it is tested on its own. If the transport already
                // wrapped a WebException, that one is rethrown so its status and response survive.
                // Otherwise a new one is built with no response: Timeout for a TimeoutException,
                // and ConnectFailure for every other non-fault CommunicationException, such as a
                // ProtocolException or a call on a faulted channel.
                throw ex.InnerException as WebException ?? new WebException(ex.Message, ex,
                    ex is TimeoutException ? WebExceptionStatus.Timeout : WebExceptionStatus.ConnectFailure, null);
            }
            catch (Exception ex) {
                // Any other exception goes into the task, including one thrown by a request
                // constructor inside the delegate. With .Result it then arrives wrapped in an
                // AggregateException; with await it arrives unwrapped. Callers therefore meet
                // errors in two places: a WebException at the call itself, and everything else
                // when the task is read.
                return Task.FromException<T>(ex);
            }
        }

        /// <summary>
        /// Every wrapper hands its parameters to the request constructor in the same order. Many
        /// neighbouring parameters share a type, so swapping two of them still compiles and sends
        /// each value under the other's element. Keep the two lists aligned. Compared with
        /// ActivateKeyForUserEx4, this variant only appends enforceProductProperties.
        /// </summary>
        public Task<ActivateKeyForUserEx5Response> ActivateKeyForUserEx5Async(QlmSoapHeader soapExtension,
            string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion,
            int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType,
            bool privacyConsent, string clientVersion, bool incrementActivationCount, string enforceProductProperties) =>
            Call(c => c.ActivateKeyForUserEx5(new ActivateKeyForUserEx5Request(soapExtension, eActivationKey, email,
                pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID,
                computerType, privacyConsent, clientVersion, incrementActivationCount, enforceProductProperties)));
        /// <summary>
        /// Compared with ActivateKeyForUser, this appends computerType, privacyConsent,
        /// clientVersion and incrementActivationCount after affiliateID. The first eleven positions
        /// are the same, so a call can move between the two variants by adding or removing trailing
        /// arguments.
        /// </summary>
        public Task<ActivateKeyForUserEx4Response> ActivateKeyForUserEx4Async(QlmSoapHeader soapExtension,
            string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion,
            int minorVersion, string qlmVersion, string userData1, string affiliateID, int computerType,
            bool privacyConsent, string clientVersion, bool incrementActivationCount) =>
            Call(c => c.ActivateKeyForUserEx4(new ActivateKeyForUserEx4Request(soapExtension, eActivationKey, email,
                pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID,
                computerType, privacyConsent, clientVersion, incrementActivationCount)));
        public Task<ActivateKeyForUserResponse> ActivateKeyForUserAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string email, string pcid, string computerName, int productID, int majorVersion,
            int minorVersion, string qlmVersion, string userData1, string affiliateID) =>
            Call(c => c.ActivateKeyForUser(new ActivateKeyForUserRequest(soapExtension, eActivationKey, email, pcid,
                computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID)));
        /// <summary>
        /// eFieldName and fieldValue take the place of the single activation key used by the other
        /// ActivateKey operations. Apart from that, the order matches ActivateKeyForUser up to
        /// affiliateID, with computerType at the end.
        /// </summary>
        public Task<ActivateKeyByFieldResponse> ActivateKeyByFieldAsync(QlmSoapHeader soapExtension,
            string eFieldName, string fieldValue, string email, string pcid, string computerName, int productID,
            int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID,
            int computerType) =>
            Call(c => c.ActivateKeyByField(new ActivateKeyByFieldRequest(soapExtension, eFieldName, fieldValue, email,
                pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1, affiliateID,
                computerType)));
        /// <summary>
        /// Here email comes after computerType, not next to the key as in the ActivateKeyForUser
        /// family. A call copied from those methods would put the email string into pcid and still
        /// compile.
        /// </summary>
        public Task<ActivateKeyByAuthorizationCodeEx2Response> ActivateKeyByAuthorizationCodeEx2Async(
            QlmSoapHeader soapExtension, string eAuthCode, string pcid, string computerName, int productID,
            int majorVersion, int minorVersion, string qlmVersion, string userData1, string affiliateID,
            int computerType, string email, string appVersion, bool incrementActivationCount) =>
            Call(c => c.ActivateKeyByAuthorizationCodeEx2(new ActivateKeyByAuthorizationCodeEx2Request(soapExtension,
                eAuthCode, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1,
                affiliateID, computerType, email, appVersion, incrementActivationCount)));
        /// <summary>
        /// The argument layout follows ActivateKeyByAuthorizationCodeEx2 with username and ePwd in
        /// front and no email parameter. appVersion and incrementActivationCount keep their
        /// trailing positions.
        /// </summary>
        public Task<ActivateKeyByBasicAuthenticationResponse> ActivateKeyByBasicAuthenticationAsync(
            QlmSoapHeader soapExtension, string username, string ePwd, string pcid, string computerName,
            int productID, int majorVersion, int minorVersion, string qlmVersion, string userData1,
            string affiliateID, int computerType, string appVersion, bool incrementActivationCount) =>
            Call(c => c.ActivateKeyByBasicAuthentication(new ActivateKeyByBasicAuthenticationRequest(soapExtension,
                username, ePwd, pcid, computerName, productID, majorVersion, minorVersion, qlmVersion, userData1,
                affiliateID, computerType, appVersion, incrementActivationCount)));
        public Task<AuthenticateUserResponse> AuthenticateUserAsync(QlmSoapHeader soapExtension, string username,
            string ePwd) =>
            Call(c => c.AuthenticateUser(new AuthenticateUserRequest(soapExtension, username, ePwd)));
        public Task<RequestAuthorizationCodeForActivationResponse> RequestAuthorizationCodeForActivationAsync(
            QlmSoapHeader soapExtension, string eEmail, string pcid, int productID, int majorVersion, int minorVersion) =>
            Call(c => c.RequestAuthorizationCodeForActivation(new RequestAuthorizationCodeForActivationRequest(
                soapExtension, eEmail, pcid, productID, majorVersion, minorVersion)));
        /// <summary>
        /// Compared with RequestAuthorizationCodeForActivation, mobile is inserted right after
        /// eEmail, and authProvider and accessToken are appended. A positional call copied from the
        /// older variant shifts pcid into mobile.
        /// </summary>
        public Task<RequestAuthorizationCodeForActivationExResponse> RequestAuthorizationCodeForActivationExAsync(
            QlmSoapHeader soapExtension, string eEmail, string mobile, string pcid, int productID, int majorVersion,
            int minorVersion, int authProvider, string accessToken) =>
            Call(c => c.RequestAuthorizationCodeForActivationEx(new RequestAuthorizationCodeForActivationExRequest(
                soapExtension, eEmail, mobile, pcid, productID, majorVersion, minorVersion, authProvider, accessToken)));
        public Task<ReactivateLicenseResponse> ReactivateLicenseAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string pcid, int productID, int majorVersion, int minorVersion,
            string clientVersion) =>
            Call(c => c.ReactivateLicense(new ReactivateLicenseRequest(soapExtension, eActivationKey, pcid, productID,
                majorVersion, minorVersion, clientVersion)));
        /// <summary>
        /// computerName is inserted after pcid, and qlmVersion is appended after clientVersion,
        /// compared with ReactivateLicense.
        /// </summary>
        public Task<ReactivateLicenseExResponse> ReactivateLicenseExAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string pcid, string computerName, int productID, int majorVersion,
            int minorVersion, string clientVersion, string qlmVersion) =>
            Call(c => c.ReactivateLicenseEx(new ReactivateLicenseExRequest(soapExtension, eActivationKey, pcid,
                computerName, productID, majorVersion, minorVersion, clientVersion, qlmVersion)));
        public Task<ReleaseKeyEx2Response> ReleaseKeyEx2Async(QlmSoapHeader soapExtension, string fieldName,
            string eFieldValue, string computerID, string computerKey, bool logRelease) =>
            Call(c => c.ReleaseKeyEx2(new ReleaseKeyEx2Request(soapExtension, fieldName, eFieldValue, computerID,
                computerKey, logRelease)));
        /// <summary>
        /// This appends useActivationCount and adminMode to the ReleaseKeyEx2 arguments. The first
        /// six positions are the same.
        /// </summary>
        public Task<ReleaseKeyEx4Response> ReleaseKeyEx4Async(QlmSoapHeader soapExtension, string fieldName,
            string eFieldValue, string computerID, string computerKey, bool logRelease, bool useActivationCount,
            bool adminMode) =>
            Call(c => c.ReleaseKeyEx4(new ReleaseKeyEx4Request(soapExtension, fieldName, eFieldValue, computerID,
                computerKey, logRelease, useActivationCount, adminMode)));
        public Task<DeleteLicenseResponse> DeleteLicenseAsync(QlmSoapHeader soapExtension, string fieldName,
            string eFieldValue, bool historyTable) =>
            Call(c => c.DeleteLicense(new DeleteLicenseRequest(soapExtension, fieldName, eFieldValue, historyTable)));
        /// <summary>
        /// Compared with DeleteLicense, computerId and computerKey are inserted before
        /// historyTable, so a call with three trailing arguments does not carry over by position.
        /// </summary>
        public Task<DeleteMultipleActivationsKeyLicenseExResponse> DeleteMultipleActivationsKeyLicenseExAsync(
            QlmSoapHeader soapExtension, string fieldName, string eFieldValue, string computerId, string computerKey,
            bool historyTable) =>
            Call(c => c.DeleteMultipleActivationsKeyLicenseEx(new DeleteMultipleActivationsKeyLicenseExRequest(
                soapExtension, fieldName, eFieldValue, computerId, computerKey, historyTable)));
        public Task<DeleteLicenseFromHistoryTableResponse> DeleteLicenseFromHistoryTableAsync(
            QlmSoapHeader soapExtension, string eActivationKey, string computerID) =>
            Call(c => c.DeleteLicenseFromHistoryTable(new DeleteLicenseFromHistoryTableRequest(soapExtension,
                eActivationKey, computerID)));
        /// <summary>
        /// This appends licenseID to the DeleteLicenseFromHistoryTable arguments.
        /// </summary>
        public Task<DeleteLicenseFromHistoryTableExResponse> DeleteLicenseFromHistoryTableExAsync(
            QlmSoapHeader soapExtension, string eActivationKey, string computerID, int licenseID) =>
            Call(c => c.DeleteLicenseFromHistoryTableEx(new DeleteLicenseFromHistoryTableExRequest(soapExtension,
                eActivationKey, computerID, licenseID)));
        public Task<DeleteIllegalComputerResponse> DeleteIllegalComputerAsync(QlmSoapHeader soapExtension, string eId) =>
            Call(c => c.DeleteIllegalComputer(new DeleteIllegalComputerRequest(soapExtension, eId)));
        public Task<ResolveIllegalComputerResponse> ResolveIllegalComputerAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerKey) =>
            Call(c => c.ResolveIllegalComputer(new ResolveIllegalComputerRequest(soapExtension, eActivationKey,
                computerKey)));
        public Task<IsIllegalComputerResponse> IsIllegalComputerAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion) =>
            Call(c => c.IsIllegalComputer(new IsIllegalComputerRequest(soapExtension, eActivationKey, computerKey,
                computerID, computerName, qlmVersion)));
        /// <summary>
        /// Each IsIllegalComputer variant from here on appends to the previous one: autoActivate
        /// here, computerType in Ex2, and applicationVersion in Ex3. A caller falling back to an
        /// older operation can drop trailing arguments without reordering.
        /// </summary>
        public Task<IsIllegalComputerExResponse> IsIllegalComputerExAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion,
            bool autoActivate) =>
            Call(c => c.IsIllegalComputerEx(new IsIllegalComputerExRequest(soapExtension, eActivationKey, computerKey,
                computerID, computerName, qlmVersion, autoActivate)));
        public Task<IsIllegalComputerEx2Response> IsIllegalComputerEx2Async(QlmSoapHeader soapExtension,
            string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion,
            bool autoActivate, int computerType) =>
            Call(c => c.IsIllegalComputerEx2(new IsIllegalComputerEx2Request(soapExtension, eActivationKey,
                computerKey, computerID, computerName, qlmVersion, autoActivate, computerType)));
        public Task<IsIllegalComputerEx3Response> IsIllegalComputerEx3Async(QlmSoapHeader soapExtension,
            string eActivationKey, string computerKey, string computerID, string computerName, string qlmVersion,
            bool autoActivate, int computerType, string applicationVersion) =>
            Call(c => c.IsIllegalComputerEx3(new IsIllegalComputerEx3Request(soapExtension, eActivationKey,
                computerKey, computerID, computerName, qlmVersion, autoActivate, computerType, applicationVersion)));
        public Task<IsLicenseKeyValidResponse> IsLicenseKeyValidAsync(QlmSoapHeader soapExtension,
            string eActivationKey) =>
            Call(c => c.IsLicenseKeyValid(new IsLicenseKeyValidRequest(soapExtension, eActivationKey)));
        public Task<IsLicenseKeyActivatedResponse> IsLicenseKeyActivatedAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerID) =>
            Call(c => c.IsLicenseKeyActivated(new IsLicenseKeyActivatedRequest(soapExtension, eActivationKey,
                computerID)));
        public Task<GetRemainingActivationsResponse> GetRemainingActivationsAsync(QlmSoapHeader soapExtension,
            string eActivationKey) =>
            Call(c => c.GetRemainingActivations(new GetRemainingActivationsRequest(soapExtension, eActivationKey)));
        /// <summary>
        /// offlineExpiryDate is passed with whatever DateTimeKind the caller gave it. Nothing here
        /// converts it.
        /// </summary>
        public Task<CheckOutForOfflineUsageResponse> CheckOutForOfflineUsageAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerID, DateTime offlineExpiryDate) =>
            Call(c => c.CheckOutForOfflineUsage(new CheckOutForOfflineUsageRequest(soapExtension, eActivationKey,
                computerID, offlineExpiryDate)));
        /// <summary>
        /// features is an int array here but a string from CreateActivationKeyWithExpiryDateEx2 on.
        /// A value cannot be handed unchanged from one variant to the other.
        /// </summary>
        public Task<CreateActivationKeyResponse> CreateActivationKeyAsync(QlmSoapHeader soapExtension, string eEmail,
            int productId, int majorVersion, int minorVersion, int[] features, int numSeats,
            bool useMultipleActivationsKey, string qlmVersion, string vendor, string userData1, string affiliateID) =>
            Call(c => c.CreateActivationKey(new CreateActivationKeyRequest(soapExtension, eEmail, productId,
                majorVersion, minorVersion, features, numSeats, useMultipleActivationsKey, qlmVersion, vendor,
                userData1, affiliateID)));
        public Task<CreateActivationKeyWithExpiryDateResponse> CreateActivationKeyWithExpiryDateAsync(
            QlmSoapHeader soapExtension, string eEmail, int productId, int majorVersion, int minorVersion,
            int[] features, int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration) =>
            Call(c => c.CreateActivationKeyWithExpiryDate(new CreateActivationKeyWithExpiryDateRequest(soapExtension,
                eEmail, productId, majorVersion, minorVersion, features, numSeats, useMultipleActivationsKey,
                qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration)));
        public Task<CreateActivationKeyWithExpiryDateEx2Response> CreateActivationKeyWithExpiryDateEx2Async(
            QlmSoapHeader soapExtension, string eEmail, int productId, int majorVersion, int minorVersion,
            string features, int numSeats, bool useMultipleActivationsKey, string qlmVersion, string vendor,
            string userData1, string affiliateID, DateTime expiryDate, int expiryDuration) =>
            Call(c => c.CreateActivationKeyWithExpiryDateEx2(new CreateActivationKeyWithExpiryDateEx2Request(
                soapExtension, eEmail, productId, majorVersion, minorVersion, features, numSeats,
                useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate, expiryDuration)));
        /// <summary>
        /// numKeysToCreate sits before numSeats, and numFloatingSeats after it. An Ex2-shaped
        /// positional call therefore lands its seat count in numKeysToCreate. For example, an Ex2
        /// call asking for 5 seats would ask Ex3 for 5 keys. maintenance and generic are appended
        /// after expiryDuration.
        /// </summary>
        public Task<CreateActivationKeyWithExpiryDateEx3Response> CreateActivationKeyWithExpiryDateEx3Async(
            QlmSoapHeader soapExtension, string eEmail, int productId, int majorVersion, int minorVersion,
            string features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey,
            string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, bool maintenance, bool generic) =>
            Call(c => c.CreateActivationKeyWithExpiryDateEx3(new CreateActivationKeyWithExpiryDateEx3Request(
                soapExtension, eEmail, productId, majorVersion, minorVersion, features, numKeysToCreate, numSeats,
                numFloatingSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate,
                expiryDuration, maintenance, generic)));
        /// <summary>
        /// This appends licenseModel to the Ex3 arguments, with nothing else changed.
        /// </summary>
        public Task<CreateActivationKeyWithExpiryDateEx4Response> CreateActivationKeyWithExpiryDateEx4Async(
            QlmSoapHeader soapExtension, string eEmail, int productId, int majorVersion, int minorVersion,
            string features, int numKeysToCreate, int numSeats, int numFloatingSeats, bool useMultipleActivationsKey,
            string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, bool maintenance, bool generic, int licenseModel) =>
            Call(c => c.CreateActivationKeyWithExpiryDateEx4(new CreateActivationKeyWithExpiryDateEx4Request(
                soapExtension, eEmail, productId, majorVersion, minorVersion, features, numKeysToCreate, numSeats,
                numFloatingSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1, affiliateID, expiryDate,
                expiryDuration, maintenance, generic, licenseModel)));
        /// <summary>
        /// The key settings travel in one QlmArguments object instead of separate parameters. A
        /// field added to that type needs no new wrapper here.
        /// </summary>
        public Task<CreateActivationKeyFromArgsResponse> CreateActivationKeyFromArgsAsync(QlmSoapHeader soapExtension,
            string eEmail, QlmArguments args) =>
            Call(c => c.CreateActivationKeyFromArgs(new CreateActivationKeyFromArgsRequest(soapExtension, eEmail, args)));
        /// <summary>
        /// The IssueActivationKey arguments put numKeysToIssue before numSeats and
        /// numFloatingSeats, and features after qlmVersion. This is a different order from the
        /// CreateActivationKeyWithExpiryDate family, so arguments cannot be copied across by
        /// position.
        /// </summary>
        public Task<IssueActivationKeyEx3Response> IssueActivationKeyEx3Async(QlmSoapHeader soapExtension,
            string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats,
            int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion,
            int[] features, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration,
            string orderID, int orderStatus, string comment, int licenseModel) =>
            Call(c => c.IssueActivationKeyEx3(new IssueActivationKeyEx3Request(soapExtension, eEmail, productId,
                majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenance, generic,
                multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration,
                orderID, orderStatus, comment, licenseModel)));
        /// <summary>
        /// This appends productProperties to the Ex3 arguments.
        /// </summary>
        public Task<IssueActivationKeyEx4Response> IssueActivationKeyEx4Async(QlmSoapHeader soapExtension,
            string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats,
            int numFloatingSeats, bool maintenance, bool generic, bool multipleActivationsKey, string qlmVersion,
            int[] features, string userData1, string affiliateID, DateTime expiryDate, int expiryDuration,
            string orderID, int orderStatus, string comment, int licenseModel, string productProperties) =>
            Call(c => c.IssueActivationKeyEx4(new IssueActivationKeyEx4Request(soapExtension, eEmail, productId,
                majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenance, generic,
                multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate, expiryDuration,
                orderID, orderStatus, comment, licenseModel, productProperties)));
        /// <summary>
        /// The ninth position is a DateTime maintenancePlanExpiryDate here, where Ex4 has bool
        /// maintenance. A call copied from Ex4 stops compiling at that argument instead of sending
        /// the wrong value.
        /// </summary>
        public Task<IssueActivationKeyEx5Response> IssueActivationKeyEx5Async(QlmSoapHeader soapExtension,
            string eEmail, int productId, int majorVersion, int minorVersion, int numKeysToIssue, int numSeats,
            int numFloatingSeats, DateTime maintenancePlanExpiryDate, bool generic, bool multipleActivationsKey,
            string qlmVersion, int[] features, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, string orderID, int orderStatus, string comment, int licenseModel,
            string productProperties) =>
            Call(c => c.IssueActivationKeyEx5(new IssueActivationKeyEx5Request(soapExtension, eEmail, productId,
                majorVersion, minorVersion, numKeysToIssue, numSeats, numFloatingSeats, maintenancePlanExpiryDate,
                generic, multipleActivationsKey, qlmVersion, features, userData1, affiliateID, expiryDate,
                expiryDuration, orderID, orderStatus, comment, licenseModel, productProperties)));
        /// <summary>
        /// The order follows CreateActivationKeyWithExpiryDate, with orderID and orderStatus
        /// appended.
        /// </summary>
        public Task<CreateOrderResponse> CreateOrderAsync(QlmSoapHeader soapExtension, string eEmail, int productId,
            int majorVersion, int minorVersion, int[] features, int numSeats, bool useMultipleActivationsKey,
            string qlmVersion, string vendor, string userData1, string affiliateID, DateTime expiryDate,
            int expiryDuration, string orderID, int orderStatus) =>
            Call(c => c.CreateOrder(new CreateOrderRequest(soapExtension, eEmail, productId, majorVersion,
                minorVersion, features, numSeats, useMultipleActivationsKey, qlmVersion, vendor, userData1,
                affiliateID, expiryDate, expiryDuration, orderID, orderStatus)));
        public Task<CreateComputerBoundTrialKeyExResponse> CreateComputerBoundTrialKeyExAsync(
            QlmSoapHeader soapExtension, string eComputerId, string computerName, int productId, int majorVersion,
            int minorVersion, string email, string features, string affiliateID, string userData1, string qlmVersion) =>
            Call(c => c.CreateComputerBoundTrialKeyEx(new CreateComputerBoundTrialKeyExRequest(soapExtension,
                eComputerId, computerName, productId, majorVersion, minorVersion, email, features, affiliateID,
                userData1, qlmVersion)));
        public Task<GetProductFeaturesResponse> GetProductFeaturesAsync(QlmSoapHeader soapExtension,
            string eProductName, int productId, int majorVersion, int minorVersion) =>
            Call(c => c.GetProductFeatures(new GetProductFeaturesRequest(soapExtension, eProductName, productId,
                majorVersion, minorVersion)));
        public Task<GetProductInfoResponse> GetProductInfoAsync(QlmSoapHeader soapExtension, string eProductName,
            int productID, int major, int minor) =>
            Call(c => c.GetProductInfo(new GetProductInfoRequest(soapExtension, eProductName, productID, major, minor)));
        /// <summary>
        /// Here the caller builds the request, so an exception raised while building it is thrown
        /// before Call runs and never lands in the task. This differs from the wrappers that build
        /// their request inside the delegate.
        /// </summary>
        public Task<GetProductByVendorProductIDResponse> GetProductByVendorProductIDAsync(GetProductByVendorProductIDRequest request) => Call(c => c.GetProductByVendorProductID(request));
        public Task<RenewSubscriptionExResponse> RenewSubscriptionExAsync(QlmSoapHeader soapExtension,
            string eActivationKey, DateTime expiryDate, int quantity, bool floating, string productProperties) =>
            Call(c => c.RenewSubscriptionEx(new RenewSubscriptionExRequest(soapExtension, eActivationKey, expiryDate,
                quantity, floating, productProperties)));
        /// <summary>
        /// This appends qlmVersion to the RenewSubscriptionEx arguments.
        /// </summary>
        public Task<RenewSubscriptionEx2Response> RenewSubscriptionEx2Async(QlmSoapHeader soapExtension,
            string eActivationKey, DateTime expiryDate, int quantity, bool floating, string productProperties,
            string qlmVersion) =>
            Call(c => c.RenewSubscriptionEx2(new RenewSubscriptionEx2Request(soapExtension, eActivationKey,
                expiryDate, quantity, floating, productProperties, qlmVersion)));
        public Task<RenewMaintenancePlanExResponse> RenewMaintenancePlanExAsync(QlmSoapHeader soapExtension,
            string eActivationKey, DateTime renewalDate) =>
            Call(c => c.RenewMaintenancePlanEx(new RenewMaintenancePlanExRequest(soapExtension, eActivationKey,
                renewalDate)));
        public Task<CancelMaintenancePlanResponse> CancelMaintenancePlanAsync(CancelMaintenancePlanRequest request) => Call(c => c.CancelMaintenancePlan(request));
        public Task<CancelMaintenancePlanByFilterResponse> CancelMaintenancePlanByFilterAsync(CancelMaintenancePlanByFilterRequest request) => Call(c => c.CancelMaintenancePlanByFilter(request));
        public Task<GetMaintenancePlanRenewalDateResponse> GetMaintenancePlanRenewalDateAsync(GetMaintenancePlanRenewalDateRequest request) => Call(c => c.GetMaintenancePlanRenewalDate(request));
        public Task<GetMaintenancePlanRenewalDateByComputerKeyResponse> GetMaintenancePlanRenewalDateByComputerKeyAsync(GetMaintenancePlanRenewalDateByComputerKeyRequest request) => Call(c => c.GetMaintenancePlanRenewalDateByComputerKey(request));
        public Task<SetMaintenancePlanRenewalDateResponse> SetMaintenancePlanRenewalDateAsync(SetMaintenancePlanRenewalDateRequest request) => Call(c => c.SetMaintenancePlanRenewalDate(request));
        public Task<GetSubscriptionExpiryDateResponse> GetSubscriptionExpiryDateAsync(GetSubscriptionExpiryDateRequest request) => Call(c => c.GetSubscriptionExpiryDate(request));
        /// <summary>
        /// dtExpiry and expiryDuration are separate arguments and are both sent as given. Nothing
        /// here derives one from the other.
        /// </summary>
        public Task<UpgradeLicenseResponse> UpgradeLicenseAsync(QlmSoapHeader soapExtension, string eActivationKey,
            int productID, int majorVersion, int minorVersion, string qlmVersion, int[] features, DateTime dtExpiry,
            int expiryDuration, string comment) =>
            Call(c => c.UpgradeLicense(new UpgradeLicenseRequest(soapExtension, eActivationKey, productID,
                majorVersion, minorVersion, qlmVersion, features, dtExpiry, expiryDuration, comment)));
        public Task<UpgradeLicenseExResponse> UpgradeLicenseExAsync(UpgradeLicenseExRequest request) => Call(c => c.UpgradeLicenseEx(request));
        public Task<UpdateLicenseInfoResponse> UpdateLicenseInfoAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string xmlData, string tableName, string filter) =>
            Call(c => c.UpdateLicenseInfo(new UpdateLicenseInfoRequest(soapExtension, eActivationKey, xmlData,
                tableName, filter)));
        /// <summary>
        /// This appends version to the UpdateLicenseInfo arguments.
        /// </summary>
        public Task<UpdateLicenseInfoExResponse> UpdateLicenseInfoExAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string xmlData, string tableName, string filter, string version) =>
            Call(c => c.UpdateLicenseInfoEx(new UpdateLicenseInfoExRequest(soapExtension, eActivationKey, xmlData,
                tableName, filter, version)));
        public Task<UpdateLicenseInfoEx2Response> UpdateLicenseInfoEx2Async(UpdateLicenseInfoEx2Request request) => Call(c => c.UpdateLicenseInfoEx2(request));
        public Task<UpdateOrderStatusResponse> UpdateOrderStatusAsync(QlmSoapHeader soapExtension, string eOrderID,
            int orderStatus) =>
            Call(c => c.UpdateOrderStatus(new UpdateOrderStatusRequest(soapExtension, eOrderID, orderStatus)));
        public Task<UpdateLoggingLevelResponse> UpdateLoggingLevelAsync(QlmSoapHeader soapExtension, int loggingLevel) =>
            Call(c => c.UpdateLoggingLevel(new UpdateLoggingLevelRequest(soapExtension, loggingLevel)));
        public Task<ArchiveLicensesResponse> ArchiveLicensesAsync(QlmSoapHeader soapExtension, string eActivationKeys,
            bool revoked, bool expiredTrials, int expiredDays, DateTime from, DateTime to, bool simulate) =>
            Call(c => c.ArchiveLicenses(new ArchiveLicensesRequest(soapExtension, eActivationKeys, revoked,
                expiredTrials, expiredDays, from, to, simulate)));
        public Task<UnarchiveLicensesResponse> UnarchiveLicensesAsync(QlmSoapHeader soapExtension,
            string eActivationKeys) =>
            Call(c => c.UnarchiveLicenses(new UnarchiveLicensesRequest(soapExtension, eActivationKeys)));
        public Task<EnableGenericResponse> EnableGenericAsync(EnableGenericRequest request) => Call(c => c.EnableGeneric(request));
        public Task<GetLicenseInfoResponse> GetLicenseInfoAsync(GetLicenseInfoRequest request) => Call(c => c.GetLicenseInfo(request));
        public Task<GetLicenseKeyInformationExResponse> GetLicenseKeyInformationExAsync(GetLicenseKeyInformationExRequest request) => Call(c => c.GetLicenseKeyInformationEx(request));
        public Task<GetActivationLogResponse> GetActivationLogAsync(GetActivationLogRequest request) => Call(c => c.GetActivationLog(request));
        public Task<GetActivationLogLicenseInfoResponse> GetActivationLogLicenseInfoAsync(GetActivationLogLicenseInfoRequest request) => Call(c => c.GetActivationLogLicenseInfo(request));
        public Task<GetActivatedSystemsResponse> GetActivatedSystemsAsync(GetActivatedSystemsRequest request) => Call(c => c.GetActivatedSystems(request));
        public Task<GetDashboardInfoResponse> GetDashboardInfoAsync(QlmSoapHeader soapExtension, string eCustomSearch,
            int recentOrdersPeriod, int upcomingRenewalsPeriod) =>
            Call(c => c.GetDashboardInfo(new GetDashboardInfoRequest(soapExtension, eCustomSearch, recentOrdersPeriod,
                upcomingRenewalsPeriod)));
        public Task<GetDashboardInfoExResponse> GetDashboardInfoExAsync(QlmSoapHeader soapExtension,
            string eCustomSearch, int recentOrdersPeriod, int upcomingRenewalsPeriod, string affiliateID) =>
            Call(c => c.GetDashboardInfoEx(new GetDashboardInfoExRequest(soapExtension, eCustomSearch,
                recentOrdersPeriod, upcomingRenewalsPeriod, affiliateID)));
        public Task<GetDashboardLicenseInfoResponse> GetDashboardLicenseInfoAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerKey, string computerID) =>
            Call(c => c.GetDashboardLicenseInfo(new GetDashboardLicenseInfoRequest(soapExtension, eActivationKey,
                computerKey, computerID)));
        public Task<GetFloatingLicenseLocationResponse> GetFloatingLicenseLocationAsync(QlmSoapHeader soapExtension,
            string eActivationKey) =>
            Call(c => c.GetFloatingLicenseLocation(new GetFloatingLicenseLocationRequest(soapExtension, eActivationKey)));
        public Task<SetFloatingLicenseLocationResponse> SetFloatingLicenseLocationAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string location) =>
            Call(c => c.SetFloatingLicenseLocation(new SetFloatingLicenseLocationRequest(soapExtension,
                eActivationKey, location)));
        public Task<SetUserDataResponse> SetUserDataAsync(SetUserDataRequest request) => Call(c => c.SetUserData(request));
        public Task<SetUserDataInActivationLogResponse> SetUserDataInActivationLogAsync(SetUserDataInActivationLogRequest request) => Call(c => c.SetUserDataInActivationLog(request));
        public Task<GetUserDataFromActivationLogResponse> GetUserDataFromActivationLogAsync(GetUserDataFromActivationLogRequest request) => Call(c => c.GetUserDataFromActivationLog(request));
        public Task<GetProductPropertiesResponse> GetProductPropertiesAsync(GetProductPropertiesRequest request) => Call(c => c.GetProductProperties(request));
        public Task<SetProductPropertiesResponse> SetProductPropertiesAsync(SetProductPropertiesRequest request) => Call(c => c.SetProductProperties(request));
        public Task<UpgradeProductPropertiesResponse> UpgradeProductPropertiesAsync(UpgradeProductPropertiesRequest request) => Call(c => c.UpgradeProductProperties(request));
        public Task<GetLatestVersionResponse> GetLatestVersionAsync(GetLatestVersionRequest request) => Call(c => c.GetLatestVersion(request));
        public Task<GetLatestEligibleVersionResponse> GetLatestEligibleVersionAsync(GetLatestEligibleVersionRequest request) => Call(c => c.GetLatestEligibleVersion(request));
        /// <summary>
        /// Unlike most wrappers, the key and computer parameters have no e prefix. They are passed
        /// under these names as they stand.
        /// </summary>
        public Task<GetEligibleVersionResponse> GetEligibleVersionAsync(QlmSoapHeader soapExtension,
            string activationKey, string computerKey, int productID, int majorVersion, int minorVersion) =>
            Call(c => c.GetEligibleVersion(new GetEligibleVersionRequest(soapExtension, activationKey, computerKey,
                productID, majorVersion, minorVersion)));
        public Task<AddUserEx2Response> AddUserEx2Async(QlmSoapHeader soapExtension, string customerName,
            string eCustomerEmail, string customerPhone, string customerFax, string customerMobile,
            string customerCompany, string customerAddress1, string customerAddress2, string customerCity,
            string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes,
            bool includeInMailList, string affiliateID, bool updateIfExists, bool privacyConsent) =>
            Call(c => c.AddUserEx2(new AddUserEx2Request(soapExtension, customerName, eCustomerEmail, customerPhone,
                customerFax, customerMobile, customerCompany, customerAddress1, customerAddress2, customerCity,
                customerState, customerZip, customerCountry, customerIP, customerNotes, includeInMailList,
                affiliateID, updateIfExists, privacyConsent)));
        /// <summary>
        /// Customer fields travel in one QlmCustomerInfo instead of the long positional list of
        /// AddUserEx2. That removes the risk of misordered adjacent strings.
        /// </summary>
        public Task<AddUserEx5Response> AddUserEx5Async(QlmSoapHeader soapExtension, QlmCustomerInfo customerInfo,
            bool updateIfExists, bool createUserAccount) =>
            Call(c => c.AddUserEx5(new AddUserEx5Request(soapExtension, customerInfo, updateIfExists,
                createUserAccount)));
        /// <summary>
        /// ePreviousEmail comes first, and customerEmail is a separate argument further on. The two
        /// are distinct values and must not be merged into one parameter.
        /// </summary>
        public Task<UpdateUserEx2Response> UpdateUserEx2Async(QlmSoapHeader soapExtension, string ePreviousEmail,
            string customerName, string customerEmail, string customerPhone, string customerFax,
            string customerMobile, string customerCompany, string customerAddress1, string customerAddress2,
            string customerCity, string customerState, string customerZip, string customerCountry, string customerIP,
            string customerNotes, bool includeInMailList, string affiliateID, bool privacyConsent) =>
            Call(c => c.UpdateUserEx2(new UpdateUserEx2Request(soapExtension, ePreviousEmail, customerName,
                customerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1,
                customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP,
                customerNotes, includeInMailList, affiliateID, privacyConsent)));
        /// <summary>
        /// This appends organizationID to the UpdateUserEx2 arguments.
        /// </summary>
        public Task<UpdateUserEx3Response> UpdateUserEx3Async(QlmSoapHeader soapExtension, string ePreviousEmail,
            string customerName, string customerEmail, string customerPhone, string customerFax,
            string customerMobile, string customerCompany, string customerAddress1, string customerAddress2,
            string customerCity, string customerState, string customerZip, string customerCountry, string customerIP,
            string customerNotes, bool includeInMailList, string affiliateID, bool privacyConsent, int organizationID) =>
            Call(c => c.UpdateUserEx3(new UpdateUserEx3Request(soapExtension, ePreviousEmail, customerName,
                customerEmail, customerPhone, customerFax, customerMobile, customerCompany, customerAddress1,
                customerAddress2, customerCity, customerState, customerZip, customerCountry, customerIP,
                customerNotes, includeInMailList, affiliateID, privacyConsent, organizationID)));
        /// <summary>
        /// Here too the positional customer fields are replaced by one QlmCustomerInfo. Only
        /// ePreviousEmail stays separate.
        /// </summary>
        public Task<UpdateUserEx4Response> UpdateUserEx4Async(QlmSoapHeader soapExtension, string ePreviousEmail,
            QlmCustomerInfo customerInfo) =>
            Call(c => c.UpdateUserEx4(new UpdateUserEx4Request(soapExtension, ePreviousEmail, customerInfo)));
        public Task<DeleteUserResponse> DeleteUserAsync(QlmSoapHeader soapExtension, string eCustomerEmail,
            bool deleteUserAccount) =>
            Call(c => c.DeleteUser(new DeleteUserRequest(soapExtension, eCustomerEmail, deleteUserAccount)));
        public Task<UpdatePrivacyConsentResponse> UpdatePrivacyConsentAsync(QlmSoapHeader soapExtension,
            string eCustomerEmail, bool consent) =>
            Call(c => c.UpdatePrivacyConsent(new UpdatePrivacyConsentRequest(soapExtension, eCustomerEmail, consent)));
        public Task<SubscribeToMailListResponse> SubscribeToMailListAsync(QlmSoapHeader soapExtension,
            string eCustomerEmail, bool includeInMailList) =>
            Call(c => c.SubscribeToMailList(new SubscribeToMailListRequest(soapExtension, eCustomerEmail,
                includeInMailList)));
        public Task<GetCustomerInfoResponse> GetCustomerInfoAsync(GetCustomerInfoRequest request) => Call(c => c.GetCustomerInfo(request));
        public Task<GetCustomersInfoResponse> GetCustomersInfoAsync(GetCustomersInfoRequest request) => Call(c => c.GetCustomersInfo(request));
        public Task<GetCustomerInfoFromActivationKeyResponse> GetCustomerInfoFromActivationKeyAsync(GetCustomerInfoFromActivationKeyRequest request) => Call(c => c.GetCustomerInfoFromActivationKey(request));
        public Task<GetCustomersEmailsResponse> GetCustomersEmailsAsync(GetCustomersEmailsRequest request) => Call(c => c.GetCustomersEmails(request));
        public Task<GetUserDataResponse> GetUserDataAsync(GetUserDataRequest request) => Call(c => c.GetUserData(request));
        public Task<GetOrderResponse> GetOrderAsync(GetOrderRequest request) => Call(c => c.GetOrder(request));
        public Task<AddOrganizationResponse> AddOrganizationAsync(QlmSoapHeader soapExtension,
            QlmOrganizationInfo organizationInfo) =>
            Call(c => c.AddOrganization(new AddOrganizationRequest(soapExtension, organizationInfo)));
        public Task<UpdateOrganizationResponse> UpdateOrganizationAsync(QlmSoapHeader soapExtension,
            QlmOrganizationInfo organizationInfo) =>
            Call(c => c.UpdateOrganization(new UpdateOrganizationRequest(soapExtension, organizationInfo)));
        public Task<DeleteOrganizationResponse> DeleteOrganizationAsync(QlmSoapHeader soapExtension,
            QlmOrganizationInfo organizationInfo) =>
            Call(c => c.DeleteOrganization(new DeleteOrganizationRequest(soapExtension, organizationInfo)));
        public Task<GetOrganizationResponse> GetOrganizationAsync(GetOrganizationRequest request) => Call(c => c.GetOrganization(request));
        public Task<GetOrganizationsResponse> GetOrganizationsAsync(GetOrganizationsRequest request) => Call(c => c.GetOrganizations(request));
        public Task<UpdateCustomerOrganizationResponse> UpdateCustomerOrganizationAsync(QlmSoapHeader soapExtension,
            string eOrganization, string customerEmail) =>
            Call(c => c.UpdateCustomerOrganization(new UpdateCustomerOrganizationRequest(soapExtension, eOrganization,
                customerEmail)));
        public Task<UpdateCustomersOrganizationByDomainResponse> UpdateCustomersOrganizationByDomainAsync(
            QlmSoapHeader soapExtension, string eOrganization) =>
            Call(c => c.UpdateCustomersOrganizationByDomain(new UpdateCustomersOrganizationByDomainRequest(
                soapExtension, eOrganization)));
        public Task<UpdateOrganizationContactsResponse> UpdateOrganizationContactsAsync(QlmSoapHeader soapExtension,
            string eOrganization, int primaryContactID, int secondaryContactID) =>
            Call(c => c.UpdateOrganizationContacts(new UpdateOrganizationContactsRequest(soapExtension, eOrganization,
                primaryContactID, secondaryContactID)));
        public Task<GetUserGroupResponse> GetUserGroupAsync(GetUserGroupRequest request) => Call(c => c.GetUserGroup(request));
        public Task<CreateUserAccountResponse> CreateUserAccountAsync(QlmSoapHeader soapExtension,
            string eUserAccount, QlmUserAccount ua) =>
            Call(c => c.CreateUserAccount(new CreateUserAccountRequest(soapExtension, eUserAccount, ua)));
        public Task<UpdateUserAccountResponse> UpdateUserAccountAsync(QlmSoapHeader soapExtension,
            string eUserAccount, QlmUserAccount ua) =>
            Call(c => c.UpdateUserAccount(new UpdateUserAccountRequest(soapExtension, eUserAccount, ua)));
        public Task<DeleteUserAccountResponse> DeleteUserAccountAsync(QlmSoapHeader soapExtension, string eUserAccount) =>
            Call(c => c.DeleteUserAccount(new DeleteUserAccountRequest(soapExtension, eUserAccount)));
        public Task<UnlockUserAccountResponse> UnlockUserAccountAsync(QlmSoapHeader soapExtension, string userAccount) =>
            Call(c => c.UnlockUserAccount(new UnlockUserAccountRequest(soapExtension, userAccount)));
        public Task<UploadUserAccountsResponse> UploadUserAccountsAsync(QlmSoapHeader soapExtension,
            string eUserAccountsXml) =>
            Call(c => c.UploadUserAccounts(new UploadUserAccountsRequest(soapExtension, eUserAccountsXml)));
        public Task<DownloadUserAccountsResponse> DownloadUserAccountsAsync(DownloadUserAccountsRequest request) => Call(c => c.DownloadUserAccounts(request));
        /// <summary>
        /// A server that cannot be reached makes this throw a WebException at the call itself. A
        /// server that answers with a fault returns a faulted task. A reachability check has to
        /// handle both.
        /// </summary>
        public Task<PingResponse> PingAsync(QlmSoapHeader soapExtension) =>
            Call(c => c.Ping(new PingRequest(soapExtension)));
        public Task<IsOperationEnabledResponse> IsOperationEnabledAsync(QlmSoapHeader soapExtension, string eFeature) =>
            Call(c => c.IsOperationEnabled(new IsOperationEnabledRequest(soapExtension, eFeature)));
        public Task<UsesAdminEncryptionResponse> UsesAdminEncryptionAsync(QlmSoapHeader soapExtension,
            string eMethodName) =>
            Call(c => c.UsesAdminEncryption(new UsesAdminEncryptionRequest(soapExtension, eMethodName)));
        public Task<GetVendorIDResponse> GetVendorIDAsync(QlmSoapHeader soapExtension, string user) =>
            Call(c => c.GetVendorID(new GetVendorIDRequest(soapExtension, user)));
        /// <summary>
        /// This operation takes no header and no request message, and it returns a bare string. Its
        /// errors still follow the same split between thrown WebException and faulted task.
        /// </summary>
        public Task<string> GetWebServiceVersionAsync() =>
            Call(c => c.GetWebServiceVersion());
        public Task<GetServerInfoExResponse> GetServerInfoExAsync(GetServerInfoExRequest request) => Call(c => c.GetServerInfoEx(request));
        public Task<GetServerInfoEx2Response> GetServerInfoEx2Async(GetServerInfoEx2Request request) => Call(c => c.GetServerInfoEx2(request));
        public Task<GetServerInfoEx3Response> GetServerInfoEx3Async(GetServerInfoEx3Request request) => Call(c => c.GetServerInfoEx3(request));
        public Task<GetServerInfoEx5Response> GetServerInfoEx5Async(GetServerInfoEx5Request request) => Call(c => c.GetServerInfoEx5(request));
        public Task<GetServerPropertyExResponse> GetServerPropertyExAsync(GetServerPropertyExRequest request) => Call(c => c.GetServerPropertyEx(request));
        public Task<SetServerPropertyResponse> SetServerPropertyAsync(SetServerPropertyRequest request) => Call(c => c.SetServerProperty(request));
        public Task<SetServerPropertiesResponse> SetServerPropertiesAsync(SetServerPropertiesRequest request) => Call(c => c.SetServerProperties(request));
        public Task<DownloadServerPropertiesResponse> DownloadServerPropertiesAsync(DownloadServerPropertiesRequest request) => Call(c => c.DownloadServerProperties(request));
        public Task<UploadServerPropertiesResponse> UploadServerPropertiesAsync(UploadServerPropertiesRequest request) => Call(c => c.UploadServerProperties(request));
        public Task<UploadServerPropertiesExResponse> UploadServerPropertiesExAsync(UploadServerPropertiesExRequest request) => Call(c => c.UploadServerPropertiesEx(request));
        public Task<DownloadProductsResponse> DownloadProductsAsync(DownloadProductsRequest request) => Call(c => c.DownloadProducts(request));
        /// <summary>
        /// updatedUtcDate is sent with the caller's DateTimeKind. Nothing here converts it to UTC
        /// despite the name.
        /// </summary>
        public Task<UploadProductsResponse> UploadProductsAsync(QlmSoapHeader soapExtension, string eVersion,
            string productsXml, DateTime updatedUtcDate, bool overwrite) =>
            Call(c => c.UploadProducts(new UploadProductsRequest(soapExtension, eVersion, productsXml, updatedUtcDate,
                overwrite)));
        /// <summary>
        /// The _v2 variant drops the overwrite argument of UploadProducts. The other four arguments
        /// keep their order.
        /// </summary>
        public Task<UploadProducts_v2Response> UploadProducts_v2Async(QlmSoapHeader soapExtension, string eVersion,
            string productsXml, DateTime updatedUtcDate) =>
            Call(c => c.UploadProducts_v2(new UploadProducts_v2Request(soapExtension, eVersion, productsXml,
                updatedUtcDate)));
        public Task<UpdateProductLatestVersionInformationResponse> UpdateProductLatestVersionInformationAsync(
            QlmSoapHeader soapExtension, string eXmlVersionInformation, int productID, int majorVersion,
            int minorVersion) =>
            Call(c => c.UpdateProductLatestVersionInformation(new UpdateProductLatestVersionInformationRequest(
                soapExtension, eXmlVersionInformation, productID, majorVersion, minorVersion)));
        public Task<DownloadAffiliatesResponse> DownloadAffiliatesAsync(DownloadAffiliatesRequest request) => Call(c => c.DownloadAffiliates(request));
        /// <summary>
        /// updatedUtcDate is passed unconverted here too, as in the other upload wrappers that take
        /// a date.
        /// </summary>
        public Task<UploadAffiliatesResponse> UploadAffiliatesAsync(QlmSoapHeader soapExtension,
            string eAffiliatesXml, DateTime updatedUtcDate) =>
            Call(c => c.UploadAffiliates(new UploadAffiliatesRequest(soapExtension, eAffiliatesXml, updatedUtcDate)));
        public Task<DownloadOrganizationsResponse> DownloadOrganizationsAsync(DownloadOrganizationsRequest request) => Call(c => c.DownloadOrganizations(request));
        public Task<UploadOrganizationsResponse> UploadOrganizationsAsync(QlmSoapHeader soapExtension,
            string eOrganizationsXml, DateTime updatedUtcDate) =>
            Call(c => c.UploadOrganizations(new UploadOrganizationsRequest(soapExtension, eOrganizationsXml,
                updatedUtcDate)));
        public Task<DownloadVendorsResponse> DownloadVendorsAsync(DownloadVendorsRequest request) => Call(c => c.DownloadVendors(request));
        public Task<UploadVendorsResponse> UploadVendorsAsync(QlmSoapHeader soapExtension, string eVendorsXml,
            DateTime updatedUtcDate) =>
            Call(c => c.UploadVendors(new UploadVendorsRequest(soapExtension, eVendorsXml, updatedUtcDate)));
        public Task<DownloadQueriesResponse> DownloadQueriesAsync(DownloadQueriesRequest request) => Call(c => c.DownloadQueries(request));
        public Task<DownloadQueriesExResponse> DownloadQueriesExAsync(DownloadQueriesExRequest request) => Call(c => c.DownloadQueriesEx(request));
        public Task<UploadQueriesResponse> UploadQueriesAsync(QlmSoapHeader soapExtension, string eQueriesXml) =>
            Call(c => c.UploadQueries(new UploadQueriesRequest(soapExtension, eQueriesXml)));
        public Task<DownloadECommerceProvidersResponse> DownloadECommerceProvidersAsync(DownloadECommerceProvidersRequest request) => Call(c => c.DownloadECommerceProviders(request));
        public Task<UploadECommerceProvidersResponse> UploadECommerceProvidersAsync(QlmSoapHeader soapExtension,
            string eProvidersXml) =>
            Call(c => c.UploadECommerceProviders(new UploadECommerceProvidersRequest(soapExtension, eProvidersXml)));
        public Task<DownloadComputerPropertiesResponse> DownloadComputerPropertiesAsync(DownloadComputerPropertiesRequest request) => Call(c => c.DownloadComputerProperties(request));
        public Task<UploadComputerPropertiesResponse> UploadComputerPropertiesAsync(QlmSoapHeader soapExtension,
            string ePropertiesXml) =>
            Call(c => c.UploadComputerProperties(new UploadComputerPropertiesRequest(soapExtension, ePropertiesXml)));
        public Task<GetActivationKeyFromOrderResponse> GetActivationKeyFromOrderAsync(QlmSoapHeader soapExtension,
            string eOrder) =>
            Call(c => c.GetActivationKeyFromOrder(new GetActivationKeyFromOrderRequest(soapExtension, eOrder)));
        public Task<GetActivationKeyFromUserDataResponse> GetActivationKeyFromUserDataAsync(
            QlmSoapHeader soapExtension, string eUserData) =>
            Call(c => c.GetActivationKeyFromUserData(new GetActivationKeyFromUserDataRequest(soapExtension, eUserData)));
        public Task<GetActivationKeyFromLegacyKeyResponse> GetActivationKeyFromLegacyKeyAsync(
            QlmSoapHeader soapExtension, string eLegacyKey) =>
            Call(c => c.GetActivationKeyFromLegacyKey(new GetActivationKeyFromLegacyKeyRequest(soapExtension,
                eLegacyKey)));
        public Task<GetDataSetResponse> GetDataSetAsync(GetDataSetRequest request) => Call(c => c.GetDataSet(request));
        public Task<GetDataSetEx2Response> GetDataSetEx2Async(GetDataSetEx2Request request) => Call(c => c.GetDataSetEx2(request));
        public Task<GetDataSetFromFeaturesResponse> GetDataSetFromFeaturesAsync(GetDataSetFromFeaturesRequest request) => Call(c => c.GetDataSetFromFeatures(request));
        public Task<GetCompressedDataSetResponse> GetCompressedDataSetAsync(GetCompressedDataSetRequest request) => Call(c => c.GetCompressedDataSet(request));
        public Task<GetCompressedDataSetExResponse> GetCompressedDataSetExAsync(GetCompressedDataSetExRequest request) => Call(c => c.GetCompressedDataSetEx(request));
        public Task<GetTableDataForBackupResponse> GetTableDataForBackupAsync(GetTableDataForBackupRequest request) => Call(c => c.GetTableDataForBackup(request));
        /// <summary>
        /// The compressed bytes are forwarded exactly as given. Nothing here compresses or checks
        /// them.
        /// </summary>
        public Task<UpdateDataSetWithZipResponse> UpdateDataSetWithZipAsync(QlmSoapHeader soapExtension,
            string eTable, byte[] compressedDataSet) =>
            Call(c => c.UpdateDataSetWithZip(new UpdateDataSetWithZipRequest(soapExtension, eTable, compressedDataSet)));
        /// <summary>
        /// This appends append to the UpdateDataSetWithZip arguments.
        /// </summary>
        public Task<UpdateWithHighLevelCommandResponse> UpdateWithHighLevelCommandAsync(QlmSoapHeader soapExtension,
            string eTable, byte[] compressedDataSet, bool append) =>
            Call(c => c.UpdateWithHighLevelCommand(new UpdateWithHighLevelCommandRequest(soapExtension, eTable,
                compressedDataSet, append)));
        public Task<GetGenericEmailProvidersResponse> GetGenericEmailProvidersAsync(GetGenericEmailProvidersRequest request) => Call(c => c.GetGenericEmailProviders(request));
        public Task<GetBannedEmailProvidersResponse> GetBannedEmailProvidersAsync(GetBannedEmailProvidersRequest request) => Call(c => c.GetBannedEmailProviders(request));
        /// <summary>
        /// minDate and maxDate are sent with the caller's DateTimeKind.
        /// </summary>
        public Task<GetNonInstalledOrdersCountResponse> GetNonInstalledOrdersCountAsync(QlmSoapHeader soapExtension,
            ELicenseModel licenseModel, DateTime minDate, DateTime maxDate) =>
            Call(c => c.GetNonInstalledOrdersCount(new GetNonInstalledOrdersCountRequest(soapExtension, licenseModel,
                minDate, maxDate)));
        public Task<GetNonInstalledOrdersCountExResponse> GetNonInstalledOrdersCountExAsync(
            QlmSoapHeader soapExtension, string eFilter) =>
            Call(c => c.GetNonInstalledOrdersCountEx(new GetNonInstalledOrdersCountExRequest(soapExtension, eFilter)));
        public Task<RemoteLogEventResponse> RemoteLogEventAsync(QlmSoapHeader soapExtension, string eSource,
            int eventID, QlmEventType type, string category, string details) =>
            Call(c => c.RemoteLogEvent(new RemoteLogEventRequest(soapExtension, eSource, eventID, type, category,
                details)));
        public Task<AddInstallResponse> AddInstallAsync(QlmSoapHeader soapExtension, string eSoftwareVersion,
            string osVersion, string computerName, string computerID, string activationKey, string computerKey,
            bool trial, string productName, int majorVersion, int minorVersion, string customData1,
            string customData2, string customData3) =>
            Call(c => c.AddInstall(new AddInstallRequest(soapExtension, eSoftwareVersion, osVersion, computerName,
                computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion, customData1,
                customData2, customData3)));
        /// <summary>
        /// Compared with AddInstall, eInstallID is inserted before the version string, which loses
        /// its e prefix here. Every later argument moves one position to the right.
        /// </summary>
        public Task<UpdateInstallResponse> UpdateInstallAsync(QlmSoapHeader soapExtension, string eInstallID,
            string softwareVersion, string osVersion, string computerName, string computerID, string activationKey,
            string computerKey, bool trial, string productName, int majorVersion, int minorVersion,
            string customData1, string customData2, string customData3) =>
            Call(c => c.UpdateInstall(new UpdateInstallRequest(soapExtension, eInstallID, softwareVersion, osVersion,
                computerName, computerID, activationKey, computerKey, trial, productName, majorVersion, minorVersion,
                customData1, customData2, customData3)));
        public Task<UpdateLastAccessedDateResponse> UpdateLastAccessedDateAsync(QlmSoapHeader soapExtension,
            string eInstallID) =>
            Call(c => c.UpdateLastAccessedDate(new UpdateLastAccessedDateRequest(soapExtension, eInstallID)));
        public Task<RemoveInstallResponse> RemoveInstallAsync(QlmSoapHeader soapExtension, string eInstallID) =>
            Call(c => c.RemoveInstall(new RemoveInstallRequest(soapExtension, eInstallID)));
        public Task<DeleteInstallResponse> DeleteInstallAsync(QlmSoapHeader soapExtension, string eInstallID) =>
            Call(c => c.DeleteInstall(new DeleteInstallRequest(soapExtension, eInstallID)));
        public Task<DeleteInstallsResponse> DeleteInstallsAsync(QlmSoapHeader soapExtension, string eFilter) =>
            Call(c => c.DeleteInstalls(new DeleteInstallsRequest(soapExtension, eFilter)));
        public Task<AnalyticsGetAllInstallsResponse> AnalyticsGetAllInstallsAsync(AnalyticsGetAllInstallsRequest request) => Call(c => c.AnalyticsGetAllInstalls(request));
        public Task<AnalyticsGetInstallsByDayResponse> AnalyticsGetInstallsByDayAsync(AnalyticsGetInstallsByDayRequest request) => Call(c => c.AnalyticsGetInstallsByDay(request));
        public Task<AnalyticsGetUsersPerDayResponse> AnalyticsGetUsersPerDayAsync(AnalyticsGetUsersPerDayRequest request) => Call(c => c.AnalyticsGetUsersPerDay(request));
        public Task<GetAnalyticsInfoResponse> GetAnalyticsInfoAsync(QlmSoapHeader soapExtension,
            string eActivationKey, string computerID) =>
            Call(c => c.GetAnalyticsInfo(new GetAnalyticsInfoRequest(soapExtension, eActivationKey, computerID)));
        /// <summary>
        /// From here to the end, the operations take plain arguments with no QlmSoapHeader and
        /// return a string. The error rules of Call still apply.
        /// </summary>
        public Task<string> LoginAsync(string userName, string ePassword) =>
            Call(c => c.Login(userName, ePassword));
        public Task<string> MobileAppLoginAsync(string userName, string ePassword, string deviceId, string deviceName,
            bool forceLogin) =>
            Call(c => c.MobileAppLogin(userName, ePassword, deviceId, deviceName, forceLogin));
        public Task<string> MobileAppVerifySessionAsync(string userName, string ePassword, string deviceId,
            string deviceName) =>
            Call(c => c.MobileAppVerifySession(userName, ePassword, deviceId, deviceName));
        public Task<string> MobileAppLogoutAsync(string eUserName, string deviceId, string sessionToken) =>
            Call(c => c.MobileAppLogout(eUserName, deviceId, sessionToken));
        public Task<string> ValidateLicenseKeyExAsync(string activationKey, string computerKey, string computerID,
            string computerName, string qlmVersion, string userData1, string affiliateID, string email, int productID,
            int majorVersion, int minorVersion, bool oaep, bool sign) =>
            Call(c => c.ValidateLicenseKeyEx(activationKey, computerKey, computerID, computerName, qlmVersion, userData1,
                affiliateID, email, productID, majorVersion, minorVersion, oaep, sign));
        /// <summary>
        /// aLogUserData1 is inserted between userData1 and affiliateID. A call shaped for
        /// ValidateLicenseKeyEx would send its affiliateID as aLogUserData1 and its email as
        /// affiliateID, and still compile.
        /// </summary>
        public Task<string> ValidateLicenseKeyEx2Async(string activationKey, string computerKey, string computerID,
            string computerName, string qlmVersion, string userData1, string aLogUserData1, string affiliateID,
            string email, int productID, int majorVersion, int minorVersion, bool oaep, bool sign) =>
            Call(c => c.ValidateLicenseKeyEx2(activationKey, computerKey, computerID, computerName, qlmVersion,
                userData1, aLogUserData1, affiliateID, email, productID, majorVersion, minorVersion, oaep, sign));
        /// <summary>
        /// oaep and sign stay in the last two positions, as in the ValidateLicenseKey variants.
        /// </summary>
        public Task<string> GetLicenseFileAsync(string activationKey, string computerKey, string computerID,
            int productID, int majorVersion, int minorVersion, bool oaep, bool sign) =>
            Call(c => c.GetLicenseFile(activationKey, computerKey, computerID, productID, majorVersion, minorVersion,
                oaep, sign));
    }
}
