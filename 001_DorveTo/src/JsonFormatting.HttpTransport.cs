/*
 * Sends license-service calls over HTTP and returns the response body as a string.
 * InvokeServiceMethodAsync picks a transport, and JsonSerializer.InvokeAsync builds one or two
 * candidate URLs from the endpoint and method name. For each URL it sends either a GET with a
 * query string or a POST with a serialized body, and returns the first non-blank reply.
 * DownloadStringAsync and PostBodyAsync run the blocking HttpWebRequest work on the thread pool.
 * They share the same timeout, proxy, credential and header setup, taken from the QlmLicense.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DorveTo;

internal static partial class JsonFormatting
{
    internal sealed partial class JsonSerializer : SerializerBase
    {
				/// <summary>
				/// Set only by the one-argument constructor; the overloads that take no license
				/// throw InvalidOperationException when it is null.
				/// </summary>
				private readonly QlmLicense License;
				/// <summary>
				/// Lookups ignore case, so "Get" and "GET" match the same entry; membership picks
				/// GET rather than POST in InvokeAsync.
				/// </summary>
				private static readonly HashSet<string> AllowedMethods = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

				public JsonSerializer()
				{
				}

				public JsonSerializer(QlmLicense license)
				{
						License = license;
				}

				/// <summary>
				/// A null or whitespace name is never allowed, so such calls take the POST path.
				/// </summary>
				private static bool IsAllowedMethod(string methodName)
				{
						return !string.IsNullOrWhiteSpace(methodName) && AllowedMethods.Contains(methodName);
				}

				public string Invoke(string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
				{
						if (License == null)
						{
								throw new InvalidOperationException(StringTable.GetErrorMessage(904));
						}
						return Invoke(License, webServiceUrl, methodName, parameters, timeoutMs);
				}

				public Task<string> InvokeAsync(string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
				{
						if (License == null)
						{
								throw new InvalidOperationException(StringTable.GetErrorMessage(904));
						}
						return InvokeAsync(License, webServiceUrl, methodName, parameters, ct);
				}

				public string Invoke(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
				{
						// Blocks the caller until the async call finishes. The awaits inside use
						// ConfigureAwait(false), so they do not need the caller's synchronization
						// context to resume. Timeouts come from License.Timeout in the download
						// and post helpers.
						TaskAwaiter<string> awaiter = InvokeAsync(license, webServiceUrl, methodName, parameters, CancellationToken.None).GetAwaiter();
						string result = awaiter.GetResult();
						return result;
				}

				/// <summary>
				/// Builds the per-request headers from the license. A field is added only when it
				/// is non-blank, and header names compare without case, so a later key with the
				/// same name replaces an earlier one.
				/// </summary>
				private Dictionary<string, string> BuildHeaders(QlmLicense license)
				{
						Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						if (!string.IsNullOrWhiteSpace(license.ActivationKey))
						{
								headers[StringTable.GetErrorMessage(893)] = license.ActivationKey;
						}
						if (!string.IsNullOrWhiteSpace(license.ComputerKey))
						{
								headers[StringTable.GetErrorMessage(865)] = license.ComputerKey;
						}
								if (!string.IsNullOrWhiteSpace(license.ApplicationName))
								{
										headers[StringTable.GetErrorMessage(787)] = license.ApplicationName;
								}
								if (!string.IsNullOrWhiteSpace(license.ApplicationVersion))
								{
										headers[StringTable.GetErrorMessage(774)] = license.ApplicationVersion;
								}

						// The local UTC offset is sent in minutes and only when non-zero. For
						// example, UTC+05:30 gives 330 and UTC-04:00 gives -240, formatted in the
						// current culture with the format string from the table.
						DateTimeOffset now = DateTimeOffset.Now;
						TimeSpan offset = now.Offset;
						double offsetMinutes = offset.TotalMinutes;
						if (offsetMinutes != 0d)
						{
								headers[StringTable.GetErrorMessage(605)] = offsetMinutes.ToString(StringTable.GetErrorMessage(589));
						}

						if (!string.IsNullOrWhiteSpace(license.ApiKey))
						{
								headers[StringTable.GetErrorMessage(587)] = license.ApiKey;
						}
						return headers;
				}

				/// <summary>
				/// Joins the parameters as name=value pairs, both escaped for a URL; values are
				/// written in the invariant culture.
				/// </summary>
				private static string BuildQueryString(IDictionary<string, object> parameters)
				{
						// A null dictionary gives an empty string, as does an empty one, so
						// InvokeAsync then adds no separator to the URL.
						if (parameters == null)
						{
								return string.Empty;
						}
						// Example: {"a b": 1.5} becomes "a%20b=1.5"; a null value becomes an empty
						// value, as in "k=".
						return string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? string.Empty)));
				}

        public async Task<string> InvokeAsync(QlmLicense License, string Name, string Suffix,
            IDictionary<string, object> Parameters, CancellationToken Cancellation)
        {
            // A blank Name falls back to the license's default URL; the result is trimmed, and a
            // null or blank result throws ArgumentException.
            var endpoint = (string.IsNullOrWhiteSpace(Name) ? License.DefaultWebServiceUrl : Name)?.Trim();
            if (string.IsNullOrWhiteSpace(endpoint))
                throw new ArgumentException(StringTable.GetErrorMessage(177));

            // Adds the table suffix only when it is missing, so calling again with a URL that
            // already ends in it does not double it.
            if (!endpoint.EndsWith(StringTable.GetErrorMessage(2013)))
                endpoint = endpoint + StringTable.GetErrorMessage(2013);

            var candidates = new List<string>();
            // If the endpoint already contains the table marker (compared without case), only
            // endpoint+Suffix is tried. Otherwise the bare endpoint is tried first, then
            // endpoint+Suffix.
            if (endpoint.IndexOf(StringTable.GetErrorMessage(2041), StringComparison.OrdinalIgnoreCase) >= 0)
            {
                candidates.Add(endpoint + Suffix);
            }
            else
            {
                candidates.Add(endpoint);
                candidates.Add(endpoint + Suffix);
            }

            var headers = BuildHeaders(License);
            // Decided once for all candidates: allowed names go out as GET with a query string,
            // the rest as POST with a serialized body.
            var done = IsAllowedMethod(Suffix);
            Exception error = null;

            foreach (var baseUrl in candidates)
            {
                // Checked between attempts only; a request already running is not interrupted by
                // the token here.
                if (Cancellation.IsCancellationRequested)
                    Cancellation.ThrowIfCancellationRequested();

                if (done)
                {
                    try
                    {
                        var key = BuildQueryString(Parameters);
                        var requestUrl = baseUrl + (string.IsNullOrWhiteSpace(key) ? "" : StringTable.GetErrorMessage(2021) + key);
                        var rawResponse = await DownloadStringAsync(requestUrl, headers, License, Cancellation).ConfigureAwait(false);
                        var prefix = rawResponse;
                        // A blank reply is not treated as success and records no error, so the
                        // loop moves on to the next candidate.
                        if (!string.IsNullOrWhiteSpace(prefix))
                            return prefix;
                    }
                    catch (Exception attemptError)
                    {
                        // Only the latest failure is kept; earlier ones are replaced.
                        error = attemptError;
                    }
                }
                else
                {
                    try
                    {
                        var first = SerializeDictionary(Parameters);
                        var rawResult = await PostBodyAsync(baseUrl, first, StringTable.GetErrorMessage(1970), headers, License, Cancellation).ConfigureAwait(false);
                        var result = rawResult;
                        if (!string.IsNullOrWhiteSpace(result))
                            return result;
                    }
                    catch (Exception fallbackError)
                    {
                        error = fallbackError;
                    }
                }
            }

            // Reached when no candidate returned a non-blank reply. The last stored exception is
            // rethrown; if every attempt returned blank without throwing, an
            // InvalidOperationException is thrown instead.
            throw error ?? new InvalidOperationException(StringTable.GetErrorMessage(1867));
        }
    }

    internal static async Task<string> InvokeMethodAsync(QlmLicense License, string ProductCode, string DefaultUrl,
        string PreferredUrl, IDictionary<string, object> Parameters, CancellationToken Token)
    {
        // PreferredUrl wins when non-blank, otherwise DefaultUrl; the choice is passed on as the
        // third argument.
        var endpoint = string.IsNullOrWhiteSpace(PreferredUrl) ? DefaultUrl : PreferredUrl;
        var result = await InvokeServiceMethodAsync(License, ProductCode, endpoint, Parameters, Token).ConfigureAwait(false);
        return result;
    }

    internal static async Task<string> InvokeServiceMethodAsync(QlmLicense License, string Url, string Key,
        IDictionary<string, object> Parameters, CancellationToken Token)
    {
        var useFallback = false;
        try
        {
            if (!string.IsNullOrWhiteSpace(Url))
                useFallback = true;
        }
        catch
        {
        }

        // A non-blank Url selects JsonSerializer; a null or blank one selects AsyncLicenseClient.
        SerializerBase transport = useFallback ? new JsonSerializer() : new AsyncLicenseClient();
        var result = await transport.InvokeAsync(License, Url, Key, Parameters, Token).ConfigureAwait(false);
        return result;
    }

    internal static async Task<string> DownloadStringAsync(string Url, IDictionary<string, string> Headers,
        QlmLicense License, CancellationToken Token)
    {
        // Task.Run's token only stops the work if it has not started yet. Once the request is
        // running, cancellation does not abort it, and only the timeouts below end it.
        var result = await Task.Run(() =>
        {
            if (Token.IsCancellationRequested)
                Token.ThrowIfCancellationRequested();

            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = StringTable.GetErrorMessage(33);
            // License.Timeout is in milliseconds; zero or a negative value falls back to 100000
            // (100 seconds), and the same value bounds each read and write.
            request.Timeout = License.Timeout > 0 ? License.Timeout : 100000;
            request.ReadWriteTimeout = request.Timeout;

            try
            {
                // Any failure while building the proxy sets Proxy to null, which makes the request
                // go direct with no proxy, and the call carries on.
                if (License.UseProxyServer && !string.IsNullOrWhiteSpace(License.ProxyHost))
                {
                    var proxy = new WebProxy(License.ProxyHost, License.ProxyPort);
                    if (!string.IsNullOrWhiteSpace(License.ProxyUser))
                        proxy.Credentials = new NetworkCredential(License.ProxyUser,
                            License.ProxyPassword ?? string.Empty, License.ProxyDomain ?? string.Empty);
                    request.Proxy = proxy;
                }
            }
            catch { request.Proxy = null; }

            try
            {
                // Failures while reading or applying service credentials are ignored, and the
                // request is sent without them.
                if (License.WebServiceUtils.Credentials != null && !string.IsNullOrWhiteSpace(License.WebServiceUtils.Credentials.User))
                    request.Credentials = new NetworkCredential(License.WebServiceUtils.Credentials.User,
                        License.WebServiceUtils.Credentials.Password ?? string.Empty, License.WebServiceUtils.Credentials.Domain ?? string.Empty);
            }
            catch { }

            if (Headers != null)
            {
                foreach (var header in Headers)
                {
                    try
                    {
                        // HttpWebRequest throws for restricted headers set through this indexer.
                        // Such headers are skipped one by one without stopping the others.
                        request.Headers[header.Key] = header.Value;
                    }
                    catch
                    {
                    }
                }
            }

            try
            {
                // The body is always decoded as UTF-8, whatever charset the server declares; a
                // null stream reads as an empty string.
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream ?? Stream.Null, Encoding.UTF8))
                    return reader.ReadToEnd() ?? string.Empty;
            }
            catch (WebException ex)
            {
                // A WebException that carries a response (an HTTP error status) is replaced by one
                // whose message holds the URL, the numeric status, the description and the error
                // body. The original is kept as the inner exception.
                if (ex.Response != null)
                {
                    using (var response = (HttpWebResponse)ex.Response)
                    using (var stream = response.GetResponseStream())
                    using (var reader = new StreamReader(stream ?? Stream.Null, Encoding.UTF8))
                    {
                        var errorBody = reader.ReadToEnd();
                        throw new WebException(
                            $"{StringTable.GetErrorMessage(2019)}{Url}{StringTable.GetErrorMessage(1943)}{(int)response.StatusCode}{StringTable.GetErrorMessage(64243)}{response.StatusDescription}{StringTable.GetErrorMessage(64108)}{errorBody}",
                            ex);
                    }
                }
                // Failures with no response, such as timeouts or connection errors, are rethrown
                // unchanged.
                throw;
            }
        }, Token).ConfigureAwait(false);
        return result;
    }

    internal static async Task<string> PostBodyAsync(string Url, string Body, string UserAgent,
        IDictionary<string, string> Headers, QlmLicense License, CancellationToken Token)
    {
        var result = await Task.Run(() =>
        {
            if (Token.IsCancellationRequested)
                Token.ThrowIfCancellationRequested();

            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = StringTable.GetErrorMessage(1613);
            // Set through the property because User-Agent is a restricted header; a User-Agent
            // entry in Headers is dropped by the loop below.
            request.UserAgent = UserAgent;
            request.Timeout = License.Timeout > 0 ? License.Timeout : 100000;
            request.ReadWriteTimeout = request.Timeout;

            try
            {
                if (License.UseProxyServer && !string.IsNullOrWhiteSpace(License.ProxyHost))
                {
                    var proxy = new WebProxy(License.ProxyHost, License.ProxyPort);
                    if (!string.IsNullOrWhiteSpace(License.ProxyUser))
                        proxy.Credentials = new NetworkCredential(License.ProxyUser,
                            License.ProxyPassword ?? string.Empty, License.ProxyDomain ?? string.Empty);
                    request.Proxy = proxy;
                }
            }
            catch { request.Proxy = null; }

            try
            {
                if (License.WebServiceUtils.Credentials != null && !string.IsNullOrWhiteSpace(License.WebServiceUtils.Credentials.User))
                    request.Credentials = new NetworkCredential(License.WebServiceUtils.Credentials.User,
                        License.WebServiceUtils.Credentials.Password ?? string.Empty, License.WebServiceUtils.Credentials.Domain ?? string.Empty);
            }
            catch { }

            if (Headers != null)
            {
                foreach (var header in Headers)
                {
                    try
                    {
                        request.Headers[header.Key] = header.Value;
                    }
                    catch
                    {
                    }
                }
            }

            // ContentLength must be set before GetRequestStream, because the request's headers are
            // fixed once the stream is obtained.
            var bytes = Encoding.UTF8.GetBytes(Body ?? string.Empty);
            request.ContentLength = bytes.Length;
            // Sits outside the try below, so a failure while connecting or writing the body goes
            // up as the raw exception, without the detailed message.
            using (var requestStream = request.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Flush();
            }

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream ?? Stream.Null, Encoding.UTF8))
                    return reader.ReadToEnd() ?? string.Empty;
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    using (var response = (HttpWebResponse)ex.Response)
                    using (var stream = response.GetResponseStream())
                    using (var reader = new StreamReader(stream ?? Stream.Null, Encoding.UTF8))
                    {
                        var errorBody = reader.ReadToEnd();
                        var bodyPayload = Body ?? string.Empty;
                        // Only the first 1024 characters of the body go into the error message.
                        // For example, a 3000-character body is cut to 1024 characters and then
                        // the table marker is added.
                        var bodySnippet = bodyPayload.Length <= 1024
                            ? bodyPayload
                            : bodyPayload.Substring(0, 1024) + StringTable.GetErrorMessage(1601);
                        throw new WebException(
                            $"{StringTable.GetErrorMessage(1661)}{Url}{StringTable.GetErrorMessage(1641)}{(int)response.StatusCode}{StringTable.GetErrorMessage(1633)}{response.StatusDescription}{StringTable.GetErrorMessage(1592)}{errorBody}{StringTable.GetErrorMessage(1591)}{bodySnippet}",
                            ex);
                    }
                }
                // As in DownloadStringAsync, errors with no HTTP response are rethrown as they
                // are.
                throw;
            }
        }, Token).ConfigureAwait(false);
        return result;
    }
}
