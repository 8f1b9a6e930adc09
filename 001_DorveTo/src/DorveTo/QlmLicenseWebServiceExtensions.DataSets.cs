/*
 * Exposes remote license-service calls as extension methods on QlmLicense. Each method resolves a
 * remote method name and its parameter names through StringResolver, pairs those names with the
 * caller's values, and passes them to InvokeWebService, which returns a raw response string.
 * Methods that fetch data then hand that response to ParseDataSetResponse, ParseBytesResponse or
 * ParseCompressedDataSetResponse; the parse helper's out string becomes the return value, and the
 * data lands in the ref or out argument. The methods shown keep no state of their own, so each
 * call needs only the instance and the service URL.
 */
namespace DorveTo;

public static partial class QlmLicenseWebServiceExtensions
{
    /// <summary>
    /// No parsing step follows the call, so the response string reaches the caller exactly as
    /// InvokeWebService returned it.
    /// </summary>
    public static string GetActivationKeyFromUserData(this QlmLicense instance, string webServiceUrl, string eUserData)
    {
        string retstr;


        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37847),
            new (string, object)[] { new(StringResolver.GetString(37880), eUserData) }
        );

        return retstr;
    }
    public static string GetActivationKeyFromLegacyKey(this QlmLicense instance, string webServiceUrl, string eLegacyKey)
    {
        string retstr;


        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37870),
            new (string, object)[] { new(StringResolver.GetString(37776), eLegacyKey) }
        );

        return retstr;
    }
    /// <summary>
    /// Despite its name, this method gets no boolean; it returns the raw response string, and the
    /// caller must read the answer from it.
    /// </summary>
    public static string UsesAdminEncryption(this QlmLicense instance, string webServiceUrl, string eMethodName)
    {
        string retstr;


        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37767),
            new (string, object)[] { new(StringResolver.GetString(37811), eMethodName) }
        );

        return retstr;
    }
    /// <summary>
    /// Because dataSet is ref rather than out, ParseDataSetResponse receives the caller's current
    /// value, so whether a failed response leaves it unchanged depends on that helper.
    /// </summary>
    public static string DownloadECommerceProviders(this QlmLicense instance, string webServiceUrl, string eRequest, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37745),
            new (string, object)[] { new(StringResolver.GetString(37687), eRequest) }
        );

        // The raw response is passed by value before the out argument overwrites retstr, so
        // reusing one variable loses nothing. The caller receives the parser's result string, not
        // the raw response.
        ParseDataSetResponse(retstr, ref dataSet, out retstr);
        return retstr;
    }
    public static string UploadECommerceProviders(this QlmLicense instance, string webServiceUrl, string eProvidersXml)
    {
        string retstr;


        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37676),
            new (string, object)[] { new(StringResolver.GetString(37589), eProvidersXml) }
        );

        return retstr;
    }
    /// <summary>
    /// Three pairs are sent in this fixed order; featureOperator travels as a plain string beside
    /// the two XML-bearing values.
    /// </summary>
    public static string GetDataSetFromFeatures(this QlmLicense instance, string webServiceUrl, string eFeatures, string licenseInfoXml, string featureOperator, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37575),
            new (string, object)[]
            {
                new(StringResolver.GetString(37614), eFeatures),
                new(StringResolver.GetString(37604), licenseInfoXml),
                new(StringResolver.GetString(37527), featureOperator)
            }
        );

        ParseDataSetResponse(retstr, ref dataSet, out retstr);

        return retstr;
    }

    public static string GetDataSet(this QlmLicense instance, string webServiceUrl, string eTable, string filter, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37511),
            new (string, object)[]
            {
                new(StringResolver.GetString(37562), eTable),
                new(StringResolver.GetString(37557), filter)
            }
        );

        ParseDataSetResponse(retstr, ref dataSet, out retstr);

        return retstr;
    }
    /// <summary>
    /// maxRecords is boxed into the object slot of its pair and is not range-checked here, so zero
    /// or negative values reach the service as given.
    /// </summary>
    public static string GetDataSetEx(this QlmLicense instance, string webServiceUrl, string eTable, string filter, int maxRecords, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37467),
            new (string, object)[]
            {
                new(StringResolver.GetString(37447), eTable),
                new(StringResolver.GetString(37502), filter),
                new(StringResolver.GetString(37497), maxRecords)
            }
        );

        ParseDataSetResponse(retstr, ref dataSet, out retstr);

        return retstr;
    }

    /// <summary>
    /// Sends five pairs, extending GetDataSetEx's table, filter and record limit with the
    /// distinct-value and unique-ID fields.
    /// </summary>
    public static string GetDataSetEx2(this QlmLicense instance, string webServiceUrl, string eTable, string filter, int maxRecords, string distinctFieldValue, string uniqueIDField, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37484),
            new (string, object)[]
            {
                new(StringResolver.GetString(37406), eTable),
                new(StringResolver.GetString(37401), filter),
                new(StringResolver.GetString(37392), maxRecords),
                new(StringResolver.GetString(37383), distinctFieldValue),
                new(StringResolver.GetString(37426), uniqueIDField)
            }
        );

        ParseDataSetResponse(retstr, ref dataSet, out retstr);

        return retstr;
    }
    public static string GetCompressedDataSet(this QlmLicense instance, string webServiceUrl, string eTable, string filter, ref string dataSet)
    {
        string retstr;
        // Starts as null so it is definitely assigned; it changes only through the out argument of
        // ParseBytesResponse.
        byte[]? bytes = null;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37412),
            new (string, object)[]
            {
                new(StringResolver.GetString(37329), eTable),
                new(StringResolver.GetString(37374), filter)
            }
        );


        // Both conditions must hold before decompressing, because a true parse result with no
        // bytes would give nothing to decompress. If either fails, dataSet keeps whatever the
        // caller passed in, while retstr still holds the parse helper's result.
        if (ParseBytesResponse(retstr, StringResolver.GetString(37360), out bytes, out retstr) && bytes is not null)
        {
            // Decompression happens on the client, so the caller gets text in dataSet instead of
            // bytes.
            dataSet = instance.DecompressBytesToString(bytes);
        }

        return retstr;
    }
    /// <summary>
    /// Unlike GetCompressedDataSet, this method returns the bytes still compressed through an out
    /// parameter, so the caller must decompress them, for example with DecompressBytesToString.
    /// </summary>
    public static string GetCompressedDataSetEx(this QlmLicense instance, string webServiceUrl, string eTable, string filter, int maxRecords, out byte[] compressedDataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37278),
            new (string, object)[]
            {
                new(StringResolver.GetString(37257), eTable),
                new(StringResolver.GetString(37248), filter),
                new(StringResolver.GetString(37307), maxRecords)
            }
        );

        // As an out parameter, compressedDataSet is always assigned by the helper, even when the
        // response cannot be parsed.
        ParseCompressedDataSetResponse(retstr, out compressedDataSet, out retstr);

        return retstr;
    }
    /// <summary>
    /// Uses the same three-pair request and compressed-bytes parsing as GetCompressedDataSetEx and
    /// differs only in the resolved method and parameter names.
    /// </summary>
    public static string GetTableDataForBackup(this QlmLicense instance, string webServiceUrl, string eTable, string filter, int maxRecords, out byte[] compressedDataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37210),
            new (string, object)[]
            {
                new(StringResolver.GetString(37238), eTable),
                new(StringResolver.GetString(37142), filter),
                new(StringResolver.GetString(37137), maxRecords)
            }
        );

        ParseCompressedDataSetResponse(retstr, out compressedDataSet, out retstr);

        return retstr;
    }
    /// <summary>
    /// Takes a single activation key and follows the same data-set parsing path as
    /// GetActivatedSystems below.
    /// </summary>
    public static string GetActivationLog(this QlmLicense instance, string webServiceUrl, string eActivationKey, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37162),
            new (string, object)[] { new(StringResolver.GetString(37083), eActivationKey) }
        );

        ParseDataSetResponse(retstr, ref dataSet, out retstr);
        return retstr;
    }
    /// <summary>
    /// The only differences from GetActivationLog are the remote method name and the parameter name
    /// resolved for the key.
    /// </summary>
    public static string GetActivatedSystems(this QlmLicense instance, string webServiceUrl, string eActivationKey, ref string dataSet)
    {
        string retstr;

        retstr = InvokeWebService(
            instance,
            webServiceUrl,
            StringResolver.GetString(37066),
            new (string, object)[] { new(StringResolver.GetString(37110), eActivationKey) }
        );

        ParseDataSetResponse(retstr, ref dataSet, out retstr);
        return retstr;
    }
}
