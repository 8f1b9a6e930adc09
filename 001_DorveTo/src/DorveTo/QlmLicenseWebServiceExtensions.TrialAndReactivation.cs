/*
 * Exposes license-server operations as extension methods on QlmLicense that take a web service
 * URL: issuing activation keys, creating orders, creating computer-bound trial keys, reading
 * product features, validating licenses, fetching license files and reactivating keys. Every
 * method does the same thing. It passes the instance, the URL, an operation name and an array of
 * (name, value) pairs to InvokeWebService, then returns that string result unchanged. Nothing here
 * keeps state, and no method needs another to be called first. Two methods build their keys with
 * nameof and get the operation name from StringTable.GetErrorMessage; the others write both as
 * string literals.
 */
using System;

namespace DorveTo;

public static partial class QlmLicenseWebServiceExtensions
{
    // Accepts a Qlms web service URL instead of a  http/tcp port combination

    public static string IssueActivationKeyEx5(this QlmLicense instance,
                                             string webServiceUrl,
                                             string eEmail, // The customer's email address
                                             int productId, // The ID of the product
                                             int majorVersion, // The major version of the subscription
                                             int minorVersion, // The minor version of the subscription
                                             int numKeysToIssue, // Number of keys to issue
                                             int numSeats, // Number of seats
                                             int numFloatingSeats, // The number of floating license seats
                                             DateTime maintenancePlanExpiryDate, // The expiry date of the maintenance or license plan
                                             bool generic, // Create a generic license
                                             bool multipleActivationsKey, // license contains multiple activations
                                             string qlmVersion, // The client version
                                             int[] features, // The indexes of the features acquired by the customer
                                             string userData1, // Optional custom / extra data
                                             string affiliateID, // The affiliate ID
                                             DateTime expiryDate, // the expiry date of the key
                                             int expiryDuration, // the expiry duration of the key
                                             string orderID, // the web store order ID
                                             int orderStatus, // The initial order status
                                             string comment, // the order comments
                                             int licenseModel,  // The licensing model
                                             string productProperties) // The product license type flags
    {
        // The operation name comes from StringTable.GetErrorMessage with a numeric argument, not
        // from a literal, so the looked-up text must match what the service expects. Every key
        // comes from nameof, so renaming a parameter also renames the key sent to the service. All
        // 21 parameters after the URL are forwarded in declaration order. A null features array is
        // replaced with an empty int array: null is sent as int[0], while { 2, 5 } is sent as
        // given. The other reference arguments, such as eEmail or comment, go through even when
        // null.
        return InvokeWebService(instance, webServiceUrl,
                        StringTable.GetErrorMessage(45668),
                        new (string, object)[] {
                        (nameof(eEmail), eEmail),
                        (nameof(productId), productId),
                        (nameof(majorVersion), majorVersion),
                        (nameof(minorVersion), minorVersion),
                        (nameof(numKeysToIssue), numKeysToIssue),
                        (nameof(numSeats), numSeats),
                        (nameof(numFloatingSeats), numFloatingSeats),
                        (nameof(maintenancePlanExpiryDate), maintenancePlanExpiryDate),
                        (nameof(generic), generic),
                        (nameof(multipleActivationsKey), multipleActivationsKey),
                        (nameof(qlmVersion), qlmVersion),
                        (nameof(features), features ?? (new int[] { })),
                        (nameof(userData1), userData1),
                        (nameof(affiliateID), affiliateID),
                        (nameof(expiryDate), expiryDate),
                        (nameof(expiryDuration), expiryDuration),
                        (nameof(orderID), orderID),
                        (nameof(orderStatus), orderStatus),
                        (nameof(comment), comment),
                        (nameof(licenseModel), licenseModel),
                        (nameof(productProperties), productProperties) });

    }


    /// <summary>
    /// Sends a smaller set of order fields than IssueActivationKeyEx5. It has no key count,
    /// floating seats, maintenance date, generic flag, comment, license model or product
    /// properties, and it adds a vendor string. The parameter order also differs: features comes
    /// straight after minorVersion, and the multiple-activations flag is named
    /// useMultipleActivationsKey, which becomes its key.
    /// </summary>
    public static string CreateOrder(this QlmLicense instance,
                                            string webServiceUrl,
                                             string eEmail, // The customer's email address
                                             int productId, // The ID of the product
                                             int majorVersion, // The major version of the subscription
                                             int minorVersion, // The minor version of the subscription
                                             int[] features, // The indexes of the features acquired by the customer
                                             int numSeats, // Number of seats
                                             bool useMultipleActivationsKey, // The license contains multiple activations
                                             string qlmVersion, // The client version
                                             string vendor, // vendor
                                             string userData1, // Optional custom / extra data
                                             string affiliateID, // The affiliate ID
                                             DateTime expiryDate, // the expiry date of the key
                                             int expiryDuration, // the expiry duration of the key
                                             string orderID, // the web store order ID
                                             int orderStatus) // The initial order status
    {

        // As in IssueActivationKeyEx5, nameof sets the 15 keys and a looked-up string sets the
        // operation name. Renaming useMultipleActivationsKey or any other parameter changes what
        // the service receives. A null features becomes an empty int array. Every other argument,
        // including a default DateTime expiryDate or a zero expiryDuration, is forwarded without
        // any check.
        return InvokeWebService(instance, webServiceUrl,
                        StringTable.GetErrorMessage(45103),
                        new (string, object)[] {
                        (nameof(eEmail), eEmail),
                        (nameof(productId), productId),
                        (nameof(majorVersion), majorVersion),
                        (nameof(minorVersion), minorVersion),
                        (nameof(features), features ?? (new int[] { })),
                        (nameof(numSeats), numSeats),
                        (nameof(useMultipleActivationsKey), useMultipleActivationsKey),
                        (nameof(qlmVersion), qlmVersion),
                        (nameof(vendor), vendor),
                        (nameof(userData1), userData1),
                        (nameof(affiliateID), affiliateID),
                        (nameof(expiryDate), expiryDate),
                        (nameof(expiryDuration), expiryDuration),
                        (nameof(orderID), orderID),
                        (nameof(orderStatus), orderStatus) });

    }

    /// <summary>
    /// Forwards an email and an arbitrary qlmArguments object. The object is handed to
    /// InvokeWebService as typed, so any conversion to wire form happens there and not here.
    /// </summary>
    public static string _CreateActivationKeyFromArgs(this QlmLicense instance,
                                            string webServiceUrl,
                                            string eEmail,
                                            object qlmArguments)
    {
        // The keys are literals rather than nameof, so renaming eEmail or qlmArguments leaves the
        // sent keys unchanged. Changing the literal text would change the request.
        return InvokeWebService(instance, webServiceUrl,
                "CreateActivationKeyFromArgsWS",
                new (string, object)[] {
                ("eEmail", eEmail),
                ("qlmArguments", qlmArguments) });
    }

    /// <summary>
    /// Unlike the order methods, features here is a string rather than an int array, and no null
    /// replacement is applied. A null features is sent as null. The same holds for userData1 and
    /// the other strings.
    /// </summary>
    public static string CreateComputerBoundTrialKey(this QlmLicense instance,
                                                string webServiceUrl,
                                                string eComputerId, //The encrypted computer ID
                                                string computerName, // The computer name
                                                int productId, // The ID of the product
                                                int majorVersion, // The major version of the subscription
                                                int minorVersion, // The minor version of the subscription
                                                string email, // The email of the user
                                                string features, // The indexes of the features acquired by the customer
                                                string affiliateID, // The affiliate ID
                                                string userData1)
    {
        // Nine pairs with literal keys, in parameter order. The product key is spelled productId
        // here, unlike productID in the validation and reactivation methods. Each spelling is sent
        // exactly as written.
        return InvokeWebService(instance, webServiceUrl,
                "CreateComputerBoundTrialKeyWS",
                new (string, object)[] {
                ("eComputerId", eComputerId),
                ("computerName", computerName),
                ("productId", productId),
                ("majorVersion", majorVersion),
                ("minorVersion", minorVersion),
                ("email", email),
                ("features", features),
                ("affiliateID", affiliateID),
                ("userData1", userData1) });
    }


    /// <summary>
    /// Same request as CreateComputerBoundTrialKey, with qlmVersion added as a tenth, final pair.
    /// It targets a separate literal operation name.
    /// </summary>
    public static string CreateComputerBoundTrialKeyEx(this QlmLicense instance,
                                                string webServiceUrl,
                                                string eComputerId, //The encrypted computer ID
                                                string computerName, // The computer name
                                                int productId, // The ID of the product
                                                int majorVersion, // The major version of the subscription
                                                int minorVersion, // The minor version of the subscription
                                                string email, // The email of the user
                                                string features, // The indexes of the features acquired by the customer
                                                string affiliateID, // The affiliate ID
                                                string userData1,
                                                string qlmVersion)
    {
        // Keys are literals, so the parameter names and the sent keys can diverge without any
        // compile error. Keep the two lists aligned by hand when adding a parameter.
        return InvokeWebService(instance, webServiceUrl,
                "CreateComputerBoundTrialKeyExWS",
                new (string, object)[] {
                ("eComputerId", eComputerId),
                ("computerName", computerName),
                ("productId", productId),
                ("majorVersion", majorVersion),
                ("minorVersion", minorVersion),
                ("email", email),
                ("features", features),
                ("affiliateID", affiliateID),
                ("userData1", userData1),
                ("qlmVersion", qlmVersion) });
    }

    /// <summary>
    /// Identifies the product both by name (eProductName) and by id and version numbers. All four
    /// are sent together, and nothing here chooses between them.
    /// </summary>
    public static string GetProductFeatures(this QlmLicense instance,
                                            string webServiceUrl,
                                            string eProductName, // The name of the product
                                            int productId, // The ID of the product
                                            int majorVersion, // The major version of the subscription
                                            int minorVersion)
    {
        // Four literal-keyed pairs. A zero productId or version numbers are forwarded like any
        // other value.
        return InvokeWebService(instance, webServiceUrl,
                "GetProductFeaturesWS",
                new (string, object)[] {
                ("eProductName", eProductName),
                ("productId", productId),
                ("majorVersion", majorVersion),
                ("minorVersion", minorVersion) });
    }


    /// <summary>
    /// Takes exactly the same parameters as ValidateLicenseKeyEx and builds the same 13 pairs in
    /// the same order. The two differ only in the operation name: ValidateLicenseWS here,
    /// ValidateLicenseKeyExWS there. Callers pick the server operation by picking the method.
    /// </summary>
    public static string ValidateLicenseHttp(this QlmLicense instance,
                                             string webServiceUrl,
                                             string activationKey,
                                             string computerKey,
                                             string computerID,
                                             string computerName,
                                             string qlmVersion,
                                             string userData1,
                                             string affiliateID,
                                             string email,
                                             int productID,
                                             int majorVersion,
                                             int minorVersion,
                                             bool oaep,
                                             bool sign)
    {
        // The oaep and sign booleans are passed through as values, and nothing in this method acts
        // on them. Keys use productID with a capital D, matching the reactivation methods rather
        // than the trial and feature methods.
        return InvokeWebService(instance, webServiceUrl,
                                            "ValidateLicenseWS",
                                            new (string, object)[] {
                                            ("activationKey", activationKey),
                                            ("computerKey", computerKey),
                                            ("computerID", computerID),
                                            ("computerName", computerName),
                                            ("qlmVersion", qlmVersion),
                                            ("userData1", userData1),
                                            ("affiliateID", affiliateID),
                                            ("email", email),
                                            ("productID", productID),
                                            ("majorVersion", majorVersion),
                                            ("minorVersion", minorVersion),
                                            ("oaep", oaep),
                                            ("sign", sign) });
    }

    /// <summary>
    /// Sends a subset of the validation fields: the activation key, computer key, computer id,
    /// product id and version, plus the oaep and sign flags. It has no computer name, version
    /// string, user data, affiliate or email. It reuses the same key spellings as
    /// ValidateLicenseHttp.
    /// </summary>
    public static string GetLicenseFileHttp(this QlmLicense instance,
                        string webServiceUrl,
                        string activationKey,
                        string computerKey,
                        string computerID,
                        int productID,
                        int majorVersion,
                        int minorVersion,
                        bool oaep,
                        bool sign)
    {
        // Eight literal-keyed pairs in parameter order. A null activationKey or computerKey is
        // forwarded as null, because nothing here checks them.
        return InvokeWebService(instance, webServiceUrl,
                                            "GetLicenseFileWS",
                                            new (string, object)[] {
                                            ("activationKey", activationKey),
                                            ("computerKey", computerKey),
                                            ("computerID", computerID),
                                            ("productID", productID),
                                            ("majorVersion", majorVersion),
                                            ("minorVersion", minorVersion),
                                            ("oaep", oaep),
                                            ("sign", sign) });
    }


    /// <summary>
    /// The smallest reactivation request: an activation key, a computer id sent under the key pcid,
    /// and the product id and version. The extended variants below add more pairs to this same set.
    /// </summary>
    public static string ReactivateLicense(this QlmLicense instance,
                                            string webServiceUrl,
                                            string eActivationKey, // the activation key to reactivate
                                            string pcid, // the computer ID
                                            int productID,
                                            int majorVersion,
                                            int minorVersion)
    {
        // Five pairs with literal keys. The computer id travels as pcid, not computerID as in the
        // validation methods.
        return InvokeWebService(instance, webServiceUrl,
                                            "ReactivateLicenseWS",
                                            new (string, object)[] {
                                            ("eActivationKey", eActivationKey),
                                            ("pcid", pcid),
                                            ("productID", productID),
                                            ("majorVersion", majorVersion),
                                            ("minorVersion", minorVersion) });
    }


    /// <summary>
    /// Extends ReactivateLicense with computerName, placed after pcid, and with clientVersion as
    /// the last pair. It targets ReactivateLicenseExWS.
    /// </summary>
    public static string ReactivateLicenseEx(this QlmLicense instance,
                                            string webServiceUrl,
                                            string eActivationKey, // the activation key to reactivate
                                            string pcid, // the computer ID
                                            string computerName,
                                            int productID,
                                            int majorVersion,
                                            int minorVersion,
                                            string clientVersion)
    {
        // Seven literal-keyed pairs. The order here matches the parameter order, with computerName
        // third and clientVersion last.
        return InvokeWebService(instance, webServiceUrl,
                                            "ReactivateLicenseExWS",
                                            new (string, object)[] {
                                            ("eActivationKey", eActivationKey),
                                            ("pcid", pcid),
                                            ("computerName", computerName),
                                            ("productID", productID),
                                            ("majorVersion", majorVersion),
                                            ("minorVersion", minorVersion),
                                            ("clientVersion", clientVersion) });
    }

    /// <summary>
    /// Takes the same parameters as ReactivateLicenseEx plus a trailing qlmVersion string. Both
    /// clientVersion and qlmVersion are sent as separate pairs, so callers set the two
    /// independently.
    /// </summary>
    public static string ReactivateLicenseEx2(this QlmLicense instance,
                                            string webServiceUrl,
                                            string eActivationKey, // the activation key to reactivate
                                            string pcid, // the computer ID
                                            string computerName,
                                            int productID,
                                            int majorVersion,
                                            int minorVersion,
                                            string clientVersion,
                                            string qlmVersion)
    {
        // The operation name is the literal ReactivateLicenseExWS, the same string
        // ReactivateLicenseEx sends. The two requests differ only in the extra qlmVersion pair at
        // the end.
        return InvokeWebService(instance, webServiceUrl,
                                            "ReactivateLicenseExWS",
                                            new (string, object)[] {
                                            ("eActivationKey", eActivationKey),
                                            ("pcid", pcid),
                                            ("computerName", computerName),
                                            ("productID", productID),
                                            ("majorVersion", majorVersion),
                                            ("minorVersion", minorVersion),
                                            ("clientVersion", clientVersion),
                                            ("qlmVersion", qlmVersion) });
    }

    /// <summary>
    /// Parameter list, pair order and key spellings are the same as ValidateLicenseHttp, so a
    /// change to one usually belongs in both. Only the operation name sent differs.
    /// </summary>
    public static string ValidateLicenseKeyEx(this QlmLicense instance,
                                            string webServiceUrl,
                                            string activationKey,
                                            string computerKey,
                                            string computerID,
                                            string computerName,
                                            string qlmVersion,
                                            string userData1,
                                            string affiliateID,
                                            string email,
                                            int productID,
                                            int majorVersion,
                                            int minorVersion,
                                            bool oaep,
                                            bool sign)
    {
        // Thirteen literal-keyed pairs, forwarded without checks. The result is returned as the
        // raw string from InvokeWebService, and this method does no parsing.
        return InvokeWebService(instance, webServiceUrl,
                                            "ValidateLicenseKeyExWS",
                                            new (string, object)[] {
                                            ("activationKey", activationKey),
                                            ("computerKey", computerKey),
                                            ("computerID", computerID),
                                            ("computerName", computerName),
                                            ("qlmVersion", qlmVersion),
                                            ("userData1", userData1),
                                            ("affiliateID", affiliateID),
                                            ("email", email),
                                            ("productID", productID),
                                            ("majorVersion", majorVersion),
                                            ("minorVersion", minorVersion),
                                            ("oaep", oaep),
                                            ("sign", sign) });

    }
}
