/*
 * Extension methods on QlmLicense that call named web service operations through InvokeWebService,
 * passing each argument as a (name, value) pair and returning the raw response string. The query,
 * vendor and user-account downloads then hand that response to a shared parser, which may update
 * the caller's ref timestamp and data-set arguments and replaces the returned string. The static
 * Parse methods hold no state and run separately: a caller passes them the string returned by the
 * matching request method and reads the values through out parameters.
 */
using DorveTo;
using System;
using System.Xml.Linq;

namespace DorveTo;

public static partial class QlmLicenseWebServiceExtensions
{
    // UpdateOrganizationContacts

    /// <returns>The updated organization.</returns>
    public static string UpdateOrganizationContacts(this QlmLicense instance, string webServiceUrl, string eOrganization,
        int primaryContactID, int secondaryContactID)
    {
        // The operation name and the parameter names are sent as literal strings, so renaming a C#
        // parameter changes nothing on the wire, but editing a string literal changes the request
        // itself.
        return InvokeWebService(instance, webServiceUrl, "UpdateOrganizationContacts", ("eOrganization", eOrganization),
            ("primaryContactID", primaryContactID), ("secondaryContactID", secondaryContactID));
    }

    // UploadQueries

    /// <returns>An upload query result in XML format.</returns>
    public static string UploadQueries(this QlmLicense instance, string webServiceUrl, string eQueriesXml)
    {
        return InvokeWebService(instance, webServiceUrl, "UploadQueries", ("eQueries", eQueriesXml));
    }

    // DownloadQueries

    /// <summary>
    /// Download the queries.
    /// </summary>
    /// <param name="webServiceUrl">The Web Service URL.</param>
    /// <param name="eRequest">The encrypted request. Create the request in XML and encrypt. Format to be determined by the Web Service developer.</param>
    /// <param name="lastQueriesUpdate">Last time the query file was downloaded.</param>
    /// <param name="dataSet">The Data Set containing the queries.</param>
    /// <returns>An XML string with the query file.</returns>
    public static string DownloadQueries(this QlmLicense instance, string webServiceUrl, string eRequest, ref DateTime lastQueriesUpdate, ref string dataSet)
    {
        // The incoming lastQueriesUpdate value goes to the service alongside the request.
        string result = InvokeWebService(instance, webServiceUrl, "DownloadQueries", ("eRequest", eRequest),
            ("lastQueriesUpdate", lastQueriesUpdate));
        // The raw response is passed in as result and then overwritten through the out argument,
        // so callers get the parser's result string rather than the raw response;
        // lastQueriesUpdate and dataSet are ref and may be changed by the parser.
        ParseDateTimeDataSetResponse(result, "Queries", ref lastQueriesUpdate, ref dataSet, out result);
        return result;
    }

    // DownloadVendors

    public static string DownloadVendors(this QlmLicense instance, string webServiceUrl, string eRequest, ref DateTime lastVendorUpdate, ref string dataSet)
    {
        string result = InvokeWebService(instance, webServiceUrl, "DownloadVendors", ("eRequest", eRequest),
            ("lastVendorUpdate", lastVendorUpdate));
        // Same flow as DownloadQueries, with "Vendors" passed to the shared parser in place of
        // "Queries".
        ParseDateTimeDataSetResponse(result, "Vendors", ref lastVendorUpdate, ref dataSet, out result);
        return result;
    }

    // GetProductByVendorProductID

    /// <returns>The XML for this product, with the attributes productID, major, minor, and result.</returns>
    public static string GetProductByVendorProductID(this QlmLicense instance, string webServiceUrl, string vendorProductID)
    {
        return InvokeWebService(instance, webServiceUrl, "GetProductByVendorProductID", ("vendorProductID", vendorProductID));
    }

    public static bool ParseGetProductByVendorProductIDResponse(string response, out int productID, out int major,
        out int minor, out string result)
    {
        // All outputs get defaults first, so they are defined even when the method returns false.
        productID = 0; major = 0; minor = 0; result = string.Empty;

        try
        {
            // When no product element is found, the method returns false with all outputs still at
            // their defaults.
            var product = FindResultElement(ExtractResultElement(response), "product");
            if (product == null)
                return false;

            string? productIDStr = (string?)product.Attribute("productID");
            // A missing or non-numeric attribute leaves its default; for example major="x" keeps
            // major at 0 and the method still returns true.
            if (productIDStr is not null && int.TryParse(productIDStr, out int productIDVal))
                productID = productIDVal;

            string? majorStr = (string?)product.Attribute("major");
            if (majorStr is not null && int.TryParse(majorStr, out int majorVal))
                major = majorVal;

            string? minorStr = (string?)product.Attribute("minor");
            if (minorStr is not null && int.TryParse(minorStr, out int minorVal))
                minor = minorVal;

            string? resultStr = (string?)product.Attribute("result");
            if (resultStr is not null)
                result = resultStr;
        }
        catch { return false; }
        // True means a product element was found, not that every attribute was present or parsed.
        return true;
    }

    // GetProductInfo

    public static string GetProductInfo(this QlmLicense instance, string webServiceUrl, string eProductName, int productID, int major, int minor)
    {
        return InvokeWebService(instance, webServiceUrl, "GetProductInfo", ("eProductName", eProductName),
            ("productID", productID), ("major", major), ("minor", minor));
    }

    public static IQlmProductInfo ParseGetProductInfoResponse(string response)
    {
        // Null, empty or whitespace-only responses yield null without attempting to parse.
        if (string.IsNullOrWhiteSpace(response))
            return null;

        try
        {
            // Unlike ParseGetProductByVendorProductIDResponse, the response is parsed here
            // directly with XElement.Parse; it does not go through ExtractResultElement.
            var responseNode = XElement.Parse(response);
            var productInfoNode = FindResultElement(responseNode, "product", "ProductInfo");
            if (productInfoNode == null)
                return null;
            var productInfo = new QlmProductInfo();
            string? productID = FindResultElement(productInfoNode, "ProductID")?.Value;
            // int.TryParse returns false for a null string, so a missing ProductID element leaves
            // the property at its default.
            if (int.TryParse(productID, out int productIDVal))
                productInfo.ProductID = productIDVal;

            string? productName = FindResultElement(productInfoNode, "Name")?.Value;
            // Missing text elements become empty strings rather than null.
            productInfo.ProductName = productName != null ? productName : string.Empty;

            string? major = FindResultElement(productInfoNode, "Major")?.Value;
            if (int.TryParse(major, out int majorVal))
                productInfo.MajorVersion = majorVal;

            string? minor = FindResultElement(productInfoNode, "Minor")?.Value;
            if (int.TryParse(minor, out int minorVal))
                productInfo.MinorVersion = minorVal;

            string? version = FindResultElement(productInfoNode, "Version")?.Value;
            ((IQlmProductInfo)productInfo).Version = version != null ? version : string.Empty;

            string? type = FindResultElement(productInfoNode, "Type")?.Value;
            productInfo.Type = type != null ? type : string.Empty;

            string? publishingVendorID = FindResultElement(productInfoNode, "PublishingVendorID")?.Value;
            // The PublishingVendorID element is stored in the ManufacturerVendorID property.
            productInfo.ManufacturerVendorID = publishingVendorID != null ? publishingVendorID : string.Empty;

            string? publisherVendorID = FindResultElement(productInfoNode, "PublisherVendorID")?.Value;
            productInfo.PublisherVendorID = publisherVendorID != null ? publisherVendorID : string.Empty;

            string? vendorProductID = FindResultElement(productInfoNode, "VendorProductID")?.Value;
            productInfo.VendorProductID = vendorProductID != null ? vendorProductID : string.Empty;

            var extendedPropertyNode = FindResultElement(productInfoNode, "ExtendedProperties", "ExtendedProperty");
            // The expiration date is set only if an ExtendedProperty element is found and its text
            // parses as a DateTime under the current culture; otherwise DemoExpirationDate is left
            // untouched.
            if (extendedPropertyNode != null && DateTime.TryParse(extendedPropertyNode.Value, out DateTime expiration))
                productInfo.DemoExpirationDate = expiration;

            return productInfo;

        }
        catch { }
        // Any exception while parsing is swallowed, so malformed XML and a missing product element
        // both return null and callers cannot tell them apart.
        return null;
    }

    // DownloadUserAccounts

    public static string DownloadUserAccounts(this QlmLicense instance, string webServiceUrl, string eRequestData, ref string dataSet)
    {
        // This operation takes its data under the parameter name "request", not "eRequest" as the
        // other downloads do.
        string result = InvokeWebService(instance, webServiceUrl, "DownloadUserAccounts", ("request", eRequestData));
        // As in the other downloads, dataSet may be filled by the parser, and result is replaced
        // with the parser's output.
        ParseDataSetResponse(result, ref dataSet, out result);
        return result;
    }

    // GetVendorID

    public static string GetVendorID(this QlmLicense instance, string webServiceUrl, string user)
    {
        return InvokeWebService(instance, webServiceUrl, "GetVendorID", ("user", user));
    }

    public static bool ParseGetVendorIDResponse(string response, out string vendorID, out string result)
    {
        vendorID = string.Empty;
        result = string.Empty;

        // ParseStringResponse assigns both outputs itself, and its boolean is returned unchanged;
        // "vendorID" is the name passed to it for the value to read.
        return ParseStringResponse(response, "vendorID", out vendorID, out result);
    }

    // GetActivationKeyFromOrder

    /// <returns>An encrypted activation key.</returns>
    public static string GetActivationKeyFromOrder(this QlmLicense instance, string webServiceUrl, string eOrder)
    {
        return InvokeWebService(instance, webServiceUrl, "GetActivationKeyFromOrder", ("eOrder", eOrder));
    }

    public static bool ParseGetActivationKeyResponse(string response, out string activationKey, out string result)
    {
        activationKey = string.Empty;
        result = string.Empty;

        // The same shared string parser is used here, with "activationKey" as the name passed in.
        return ParseStringResponse(response, "activationKey", out activationKey, out result);
    }
}
