/*
 * Wraps named operations of a QLM license web service as extension methods on QlmLicense. Each
 * method packs its arguments into an array of (name, value) tuples. It hands that array, the
 * instance, the service URL and an operation name equal to its own method name to
 * InvokeWebService, then returns that call's string unchanged. The methods keep no state of their
 * own, impose no call order on one another, and take webServiceUrl on every call. Numeric and
 * Boolean arguments are boxed into the tuples' object slots, so they reach InvokeWebService as
 * object.
 */
namespace DorveTo;

#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

public static partial class QlmLicenseWebServiceExtensions
{
    public static string DeleteLicenseFromHistoryTableEx(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerID, int licenseID)
    {
        // Sends three pairs in parameter order, and licenseID goes in as a boxed int. For example,
        // 42 becomes the tuple ("licenseID", 42) with an object value.
        var result = InvokeWebService(instance, webServiceUrl, "DeleteLicenseFromHistoryTableEx", new(string, object)[] {
                ("eActivationKey", eActivationKey),
                ("computerID", computerID),
                ("licenseID", licenseID)
          });
        return result;
    }

    public static string GetLicenseFile(this QlmLicense instance, string webServiceUrl, string activationKey, string computerKey, string computerID, int productID, int majorVersion, int minorVersion, bool oaep, bool sign)
    {
        // The tuple name, not the C# parameter name, is what InvokeWebService receives. Here
        // computerKey is sent under "eComputerKey", while activationKey keeps its own name.
        // Editing either string changes the argument name handed on, not just local naming. The
        // oaep and sign flags are passed through as given, because this method never reads them.
        var result = InvokeWebService(instance, webServiceUrl, "GetLicenseFile", new(string, object)[] {
                ("activationKey", activationKey),
                ("eComputerKey", computerKey),
                ("computerID", computerID),
                ("productID", productID),
                ("majorVersion", majorVersion),
                ("minorVersion", minorVersion),
                ("oaep", oaep),
                ("sign", sign)
          });
        return result;
    }

    /// <param name="eId">License key, customer email address, computer name, computer key, or computer ID</param>
    public static string DeleteIllegalComputer(this QlmLicense instance, string webServiceUrl, string eId)
    {
        // Sends the single identifier as one pair. Nothing here checks which of the documented
        // kinds eId holds, so the value goes through exactly as supplied.
        var result = InvokeWebService(instance, webServiceUrl, "DeleteIllegalComputer", new(string, object)[] {
                ("eId", eId)
          });
        return result;
    }

    public static string ResolveIllegalComputer(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerKey)
    {
        // As in GetLicenseFile, computerKey is sent under the name "eComputerKey" rather than its
        // parameter name.
        var result = InvokeWebService(instance, webServiceUrl, "ResolveIllegalComputer", new(string, object)[] {
                ("eActivationKey", eActivationKey),
                ("eComputerKey", computerKey)
          });
        return result;
    }

    /// <summary>
    /// Updates an existing user or creates a new user.
    /// </summary>
    /// <param name="webServiceUrl">The URL of the QLM web service.</param>
    /// <param name="updateIfExists">If true, existing user info is updated. If false, an error message appears upon duplicate email.</param>
    /// <param name="createUserAccount">Create a user account, when user is created.</param>
    /// <returns>OK or ERROR: {message}</returns>
    public static string AddUserEx5(this QlmLicense instance, string webServiceUrl, IQlmCustomerInfo customerInfo, bool updateIfExists, bool createUserAccount)
    {
        // Passes the whole customerInfo object as one tuple value rather than one pair per field,
        // unlike UpdateUserEx2 and UpdateUserEx3. The two flags travel alongside it as boxed
        // Booleans.
        var result = InvokeWebService(instance, webServiceUrl, "AddUserEx5", new(string, object)[] { ("customerInfo", customerInfo), ("updateIfExists", updateIfExists), ("createUserAccount", createUserAccount) });
        return result;
    }

    /// <param name="ePreviousEmail">Customer email that previously existed</param>
    public static string UpdateUserEx2(this QlmLicense instance, string webServiceUrl, string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany,
        string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes,
        bool includeInMailList, string affiliateID, bool privacyConsent)
    {
        // Sends eighteen pairs, one for each parameter after webServiceUrl, in declaration order.
        // ePreviousEmail and customerEmail are separate pairs, so a caller keeping the same
        // address passes it twice.
        var result = InvokeWebService(instance, webServiceUrl, "UpdateUserEx2", new(string, object)[] {
                ("ePreviousEmail", ePreviousEmail),
                ("customerName", customerName),
                ("customerEmail", customerEmail),
                ("customerPhone", customerPhone),
                ("customerFax", customerFax),
                ("customerMobile", customerMobile),
                ("customerCompany", customerCompany),
                ("customerAddress1", customerAddress1),
                ("customerAddress2", customerAddress2),
                ("customerCity", customerCity),
                ("customerState", customerState),
                ("customerZip", customerZip),
                ("customerCountry", customerCountry),
                ("customerIP", customerIP),
                ("customerNotes", customerNotes),
                ("includeInMailList", includeInMailList),
                ("affiliateID", affiliateID),
                ("privacyConsent", privacyConsent)
          });
        return result;
    }
    public static string UpdateUserEx3(this QlmLicense instance, string webServiceUrl, string ePreviousEmail, string customerName, string customerEmail, string customerPhone, string customerFax, string customerMobile, string customerCompany,
        string customerAddress1, string customerAddress2, string customerCity, string customerState, string customerZip, string customerCountry, string customerIP, string customerNotes,
        bool includeInMailList, string affiliateID, bool privacyConsent, int organizationID)
    {
        // Sends the same pairs as UpdateUserEx2 with organizationID appended last as a boxed int,
        // nineteen pairs in all. A change to the shared customer fields has to be made in both
        // methods.
        var result = InvokeWebService(instance, webServiceUrl, "UpdateUserEx3", new(string, object)[] {
                ("ePreviousEmail", ePreviousEmail),
                ("customerName", customerName),
                ("customerEmail", customerEmail),
                ("customerPhone", customerPhone),
                ("customerFax", customerFax),
                ("customerMobile", customerMobile),
                ("customerCompany", customerCompany),
                ("customerAddress1", customerAddress1),
                ("customerAddress2", customerAddress2),
                ("customerCity", customerCity),
                ("customerState", customerState),
                ("customerZip", customerZip),
                ("customerCountry", customerCountry),
                ("customerIP", customerIP),
                ("customerNotes", customerNotes),
                ("includeInMailList", includeInMailList),
                ("affiliateID", affiliateID),
                ("privacyConsent", privacyConsent),
                ("organizationID", organizationID)
          });
        return result;
    }

    /// <summary>
    /// Updates an existing user.
    /// </summary>
    /// <param name="webServiceUrl">The URL of the QLM web service.</param>
    /// <param name="ePreviousEmail">Update which customer (previous email).</param>
    /// <returns>OK or ERROR: {message}</returns>
    public static string UpdateUserEx4(this QlmLicense instance, string webServiceUrl, string ePreviousEmail, IQlmCustomerInfo customerInfo)
    {
        // Like AddUserEx5, this sends the customer record as a single object value, placed next to
        // the ePreviousEmail pair.
        var result = InvokeWebService(instance, webServiceUrl, "UpdateUserEx4", new(string, object)[] { ("ePreviousEmail", ePreviousEmail), ("customerInfo", customerInfo) });
        return result;
    }

    public static string UpdatePrivacyConsent(this QlmLicense instance, string webServiceUrl, string eCustomerEmail, bool consent)
    {
        // consent is boxed and sent whether it is true or false, and the method has no branch on
        // its value.
        var result = InvokeWebService(instance, webServiceUrl, "UpdatePrivacyConsent", new(string, object)[] {
                ("eCustomerEmail", eCustomerEmail),
                ("consent", consent)
          });
        return result;
    }

    public static string DeleteUserEx(this QlmLicense instance, string webServiceUrl, string eCustomerEmail, bool deleteUserAccount)
    {
        // deleteUserAccount is only forwarded as a flag. This method deletes nothing itself and
        // returns whatever text InvokeWebService gives back.
        var result = InvokeWebService(instance, webServiceUrl, "DeleteUserEx", new(string, object)[] {
                ("eCustomerEmail", eCustomerEmail),
                ("deleteUserAccount", deleteUserAccount)
          });
        return result;
    }

    public static string IsLicenseKeyValid(this QlmLicense instance, string webServiceUrl, string eActivationKey)
    {
        // Although the name suggests a yes/no answer, the result is the raw string from
        // InvokeWebService with no parsing here. Callers must interpret that text themselves.
        var result = InvokeWebService(instance, webServiceUrl, "IsLicenseKeyValid", new(string, object)[] {
                ("eActivationKey", eActivationKey)
          });
        return result;
    }
    public static string IsLicenseKeyActivated(this QlmLicense instance, string webServiceUrl, string eActivationKey, string computerID)
    {
        // Both the key and computerID are sent as pairs, and the answer again comes back as
        // unparsed text rather than a bool.
        var result = InvokeWebService(instance, webServiceUrl, "IsLicenseKeyActivated", new(string, object)[] {
                ("eActivationKey", eActivationKey),
                ("computerID", computerID)
          });
        return result;
    }

    public static string GetRemainingActivations(this QlmLicense instance, string webServiceUrl, string eActivationKey)
    {
        // The remaining count arrives as a string, and nothing here converts it to a number, so
        // callers that need an int must parse it and handle text that is not numeric.
        var result = InvokeWebService(instance, webServiceUrl, "GetRemainingActivations", new(string, object)[] {
                ("eActivationKey", eActivationKey)
          });
        return result;
    }

    public static string AddOrganization(this QlmLicense instance, string webServiceUrl, QlmOrganizationInfo organizationInfo)
    {
        // AddOrganization, UpdateOrganization and DeleteOrganization send the same single
        // organizationInfo pair and differ only in the operation name string. A wrong name here
        // would silently run a different operation on the same data.
        var result = InvokeWebService(instance, webServiceUrl, "AddOrganization", new(string, object)[] { ("organizationInfo", organizationInfo) });
        return result;
    }

    public static string UpdateOrganization(this QlmLicense instance, string webServiceUrl, QlmOrganizationInfo organizationInfo)
    {
        var result = InvokeWebService(instance, webServiceUrl, "UpdateOrganization", new(string, object)[] { ("organizationInfo", organizationInfo) });
        return result;
    }

    public static string DeleteOrganization(this QlmLicense instance, string webServiceUrl, QlmOrganizationInfo organizationInfo)
    {
        var result = InvokeWebService(instance, webServiceUrl, "DeleteOrganization", new(string, object)[] { ("organizationInfo", organizationInfo) });
        return result;
    }

    public static string GetOrganization(this QlmLicense instance, string webServiceUrl, int organizationID, string eOrganizationName)
    {
        // Both organizationID and eOrganizationName are sent on every call, because this method
        // does not choose between them. The trailing comma after the last pair is allowed in C#
        // array initializers and adds no element.
        var result = InvokeWebService(instance, webServiceUrl, "GetOrganization", new(string, object)[] {
                ("organizationID", organizationID),
                ("eOrganizationName", eOrganizationName),
          });
        return result;
    }
}
