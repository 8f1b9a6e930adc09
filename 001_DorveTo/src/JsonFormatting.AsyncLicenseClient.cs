/*
 * Sends a named operation with a parameter dictionary to a license web service and returns the
 * reply as a string. The async entry point takes the given URL or the license's default and turns
 * it into an ordered list of candidate endpoints. It takes an optional service-name override out
 * of the parameters and builds one XML body and one header set for all attempts. For each
 * candidate it first tries a reflective call on a service client, or on the license itself for
 * three log operations, then posts the XML body if that gave no reply. The first non-blank reply
 * wins, and otherwise the last failure is rethrown; ConvertValue turns dictionary values into the
 * types that reflected parameters expect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DorveTo;
using DorveTo.QlmWebService;

internal static partial class JsonFormatting
{
    internal sealed partial class AsyncLicenseClient : SerializerBase
    {
        /// <summary>
        /// Set only by the one-argument constructor. The overloads that take no license argument
        /// throw when it is null.
        /// </summary>
        private readonly QlmLicense license;

        /// <summary>
        /// Leaves the license null, so only the overloads that take a QlmLicense argument can be
        /// used on such an instance.
        /// </summary>
        public AsyncLicenseClient()
        {
        }

        public AsyncLicenseClient(QlmLicense license)
        {
            this.license = license;
        }

        public string Invoke(string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
        {
            if (license == null)
            {
                // Thrown synchronously, before any network work starts.
                throw new InvalidOperationException(StringTable.GetErrorMessage(3676));
            }

            return Invoke(license, webServiceUrl, methodName, parameters, timeoutMs);
        }

        public Task<string> InvokeAsync(string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
        {
            if (license == null)
            {
                // This method is not async, so a missing license throws at the call itself instead
                // of faulting the returned task.
                throw new InvalidOperationException(StringTable.GetErrorMessage(3676));
            }

            return InvokeAsync(license, webServiceUrl, methodName, parameters, ct);
        }

        /// <summary>
        /// Blocks the calling thread until the async path finishes. GetAwaiter().GetResult()
        /// rethrows the original exception rather than an AggregateException, and
        /// CancellationToken.None means the call cannot be cancelled.
        /// </summary>
        public string Invoke(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
        {
            return InvokeAsync(license, webServiceUrl, methodName, parameters, CancellationToken.None).GetAwaiter().GetResult();
        }

						/// <summary>
						/// The third argument names the operation and becomes serviceName. License
						/// must not be null, because its ApiKey is read on every call whatever URL
						/// is given.
						/// </summary>
						public async Task<string> InvokeAsync(QlmLicense License, string ServiceUrl, string ProductName, IDictionary<string, object> Parameters, CancellationToken CancelToken)
						{
								// A null or empty ServiceUrl falls back to the license default. A
								// whitespace-only URL survives this step but becomes empty after
								// Trim, and then fails the check below.
								string url = string.IsNullOrEmpty(ServiceUrl) ? License.DefaultWebServiceUrl : ServiceUrl;
								string normalizedUrl = url?.Trim();
								if (string.IsNullOrEmpty(normalizedUrl))
								{
										throw new ArgumentException(StringTable.GetErrorMessage(64233));
								}

								// The order of this list is the order in which endpoints are
								// tried.
								List<string> candidates = new List<string>();
								// A URL that already ends with this table suffix (compared
								// case-insensitively) is used unchanged as the only candidate.
								if (normalizedUrl.EndsWith(StringTable.GetErrorMessage(64191), StringComparison.OrdinalIgnoreCase))
								{
										candidates.Add(normalizedUrl);
								}
								else
								{
										// Ordinal, case-sensitive check, so the separator entry is
										// appended only when it is missing and is never doubled.
										if (!normalizedUrl.EndsWith(StringTable.GetErrorMessage(64171)))
										{
												normalizedUrl = string.Concat(normalizedUrl, StringTable.GetErrorMessage(64171));
										}
										// The first and fourth candidates use the same suffix, so
										// that endpoint is attempted again after the other two
										// have failed or returned blank.
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64076)));
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64124)));
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64107)));
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64076)));
								}

								// Defaults to the trimmed operation name, or to an empty string
								// when it is null.
								string serviceName = (ProductName ?? string.Empty).Trim();
								if (Parameters != null)
								{
										IDictionary<string, object> source = Parameters;
										// Only the first key that matches the table entry
										// (ignoring case) is used. Keys are snapshotted into a
										// list before the scan.
										foreach (string key in new List<string>(source.Keys))
										{
												if (string.Equals(key, StringTable.GetErrorMessage(63918), StringComparison.OrdinalIgnoreCase))
												{
														object value = source[key];
														if (value != null)
														{
																// A null value keeps the operation name, but the key
																// is still removed below.
																serviceName = value.ToString().Trim();
														}
														// The caller's dictionary is never changed: a
														// case-insensitive copy without the key replaces
														// Parameters for the rest of the call. Source keys
														// that differ only by case make this constructor
														// throw ArgumentException.
														Dictionary<string, object> filtered = new Dictionary<string, object>(source, StringComparer.OrdinalIgnoreCase);
														filtered.Remove(key);
														Parameters = filtered;
														break;
												}
										}
								}

								if (serviceName.EndsWith(StringTable.GetErrorMessage(63732)))
								{
										// TrimEnd removes every trailing period, so "Op.." becomes
										// "Op".
										serviceName = serviceName.TrimEnd('.');
								}

								// Built once, before the loop, and reused unchanged for every
								// candidate.
								string requestBody = BuildRequestXml(serviceName, Parameters);
								// The header dictionary ignores case, so the optional key header
								// below overwrites any entry whose name differs only by case.
								Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
								{
										{ StringTable.GetErrorMessage(63730), string.Concat(StringTable.GetErrorMessage(63555), serviceName, StringTable.GetErrorMessage(63542)) }
								};
								// The API key header is added only when the key is non-blank.
								if (!string.IsNullOrWhiteSpace(License.ApiKey))
								{
										headers[StringTable.GetErrorMessage(63540)] = License.ApiKey;
								}

								// Holds only the most recent failure. Errors from earlier
								// candidates are replaced.
								Exception lastError = null;
								foreach (string candidateUrl in candidates)
								{
										// Cancellation is checked before each candidate. An
										// OperationCanceledException thrown inside an attempt is
										// caught and recorded below, and the loop then rethrows on
										// the next pass.
										if (CancelToken.IsCancellationRequested)
										{
												CancelToken.ThrowIfCancellationRequested();
										}
										try
										{
												// Only MissingMethodException from the reflective
												// path is swallowed here, so the XML post still
												// runs. Any other exception skips the post for this
												// candidate and is recorded by the outer catch.
												try
												{
														string response = await InvokeServiceAsync(License, candidateUrl, serviceName, Parameters, CancelToken).ConfigureAwait(false);
														// A blank or whitespace reply is not accepted and
														// falls through to the post.
														if (!string.IsNullOrWhiteSpace(response))
														{
																return response;
														}
												}
												catch (MissingMethodException)
												{
												}

												// Posts the prebuilt body to the same candidate URL
												// with the shared headers. Its third argument is a
												// table entry.
												string fallback = await PostBodyAsync(candidateUrl, requestBody, StringTable.GetErrorMessage(63524), headers, License, CancelToken).ConfigureAwait(false);
												if (!string.IsNullOrWhiteSpace(fallback))
												{
														return fallback;
												}
										}
										catch (Exception ex)
										{
												// The loop always continues to the next candidate
												// after a failure.
												lastError = ex;
										}
								}

								// If every candidate returned a blank reply without throwing,
								// lastError is still null and a generic InvalidOperationException
								// is raised instead.
								throw lastError ?? new InvalidOperationException(StringTable.GetErrorMessage(65484));
						}

        /// <summary>
        /// Concatenates fixed opening fragments from the string table, an element opened with the
        /// escaped method name, one formatted entry per parameter, and the closing fragments. Every
        /// name and value goes through SecurityElement.Escape, which replaces &lt;, &gt;, &amp;, "
        /// and '.
        /// </summary>
        private static string BuildRequestXml(string methodName, IDictionary<string, object> parameters)
        {
            var builder = new StringBuilder();
            builder.Append(StringTable.GetErrorMessage(3502));
            builder.Append(StringTable.GetErrorMessage(3647));
            builder.Append(StringTable.GetErrorMessage(3484));
            builder.Append(StringTable.GetErrorMessage(3229));
            builder.Append(StringTable.GetErrorMessage(3401));
            builder.AppendFormat(StringTable.GetErrorMessage(3453), SecurityElement.Escape(methodName));

            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    var key = parameter.Key;

                    // A null key becomes an empty name instead of throwing.
                    if (key == null)
                    {
                        key = string.Empty;
                    }

                    var name = SecurityElement.Escape(key);

                    // A null value uses a name-only format with no value slot.
                    if (parameter.Value == null)
                    {
                        builder.AppendFormat(StringTable.GetErrorMessage(960), name);
                    }
                    else if (parameter.Value is string text)
                    {
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, SecurityElement.Escape(text));
                    }
                    else if (parameter.Value is DateTime date)
                    {
                        // Dates are formatted with a table format string and the invariant
                        // culture, so the text does not depend on the machine's locale.
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, SecurityElement.Escape(date.ToString(StringTable.GetErrorMessage(1003), CultureInfo.InvariantCulture)));
                    }
                    else if (parameter.Value is int[] numbers)
                    {
                        // Tested before the general IEnumerable branch, so int arrays use the
                        // single-value format rather than the list format.
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, SecurityElement.Escape(string.Join(StringTable.GetErrorMessage(1001), numbers)));
                    }
                    else if (parameter.Value is IEnumerable items && !(parameter.Value is string))
                    {
                        // Null items become empty strings, so positions are kept. For example, {
                        // "a", null, "b" } joins as "a", "" and "b" with the table separator
                        // between them.
                        var values = new List<string>();
                        foreach (var item in items)
                        {
                            var value = item != null ? item.ToString() : null;
                            if (value == null)
                            {
                                value = string.Empty;
                            }

                            values.Add(value);
                        }

                        builder.AppendFormat(StringTable.GetErrorMessage(806), name, SecurityElement.Escape(string.Join(StringTable.GetErrorMessage(1001), values)));
                    }
                    else
                    {
                        // Every other type falls back to ToString() with the current culture, so a
                        // number like a double can format differently from one machine to another.
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, SecurityElement.Escape(parameter.Value.ToString()));
                    }
                }
            }

            // The closing element repeats the escaped method name, matching the opening element.
            builder.AppendFormat(StringTable.GetErrorMessage(717), SecurityElement.Escape(methodName));
            builder.Append(StringTable.GetErrorMessage(755));
            return builder.ToString();
        }

        /// <summary>
        /// Treats null as an empty string before HTML-encoding.
        /// </summary>
        private static string EncodeValue(string s)
        {
            var value = s;
            if (s == null)
            {
                value = string.Empty;
            }

            return WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Runs all of its work on a thread-pool thread because the reflective calls below block.
        /// The three log operations are first tried through a LogService method on the license.
        /// Every other operation, or a failed log attempt, goes to a service client created for the
        /// endpoint, whose matching method is called reflectively.
        /// </summary>
        private static async Task<string> InvokeServiceAsync(
            QlmLicense license,
            string endpoint,
            string methodName,
            IDictionary<string, object> parameters,
            CancellationToken ct)
        {
            return await Task
                .Run(() =>
                {
                    // This is the only cancellation check. Once the reflective calls start, the
                    // token is not observed.
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }

                    // Any failure in the log path is swallowed by the bare catch and falls through
                    // to the service-client path. This includes an AmbiguousMatchException from
                    // GetMethod when LogService has overloads, and exceptions thrown by LogService
                    // itself.
                    try
                    {
                        // Only these three operation names, compared case-insensitively, take the
                        // LogService path.
                        var logMethodNames = new[] { "ReadLogItem", "UpdateLogItem", "DeleteLogItem" };
                        if (logMethodNames.Any(name => string.Equals(name, methodName, StringComparison.OrdinalIgnoreCase)))
                        {
                            var serviceType = license.GetType();
                            var loggingMethod = serviceType.GetMethod(
                                "LogService",
                                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                            if (loggingMethod != null)
                            {
                                var loggingParameters = loggingMethod.GetParameters();
                                var loggingArguments = new object[loggingParameters.Length];
                                for (var i = 0; i < loggingParameters.Length; i++)
                                {
                                    var parameter = loggingParameters[i];
                                    // Out and ref parameters are never filled from the dictionary.
                                    // They only receive a placeholder.
                                    if (parameter.IsOut || parameter.ParameterType.IsByRef)
                                    {
                                        loggingArguments[i] = parameter.ParameterType.IsValueType
                                            ? Activator.CreateInstance(parameter.ParameterType.GetElementType() ?? typeof(object))
                                            : null;
                                        continue;
                                    }
                                    object supplied = null;
                                    // Each parameter is matched against its own name plus listed
                                    // aliases. For example, licFile accepts the keys "licFile",
                                    // "lic_file" or "licKeyFile". The first dictionary entry in
                                    // enumeration order whose key matches any alias, ignoring
                                    // case, wins.
                                    var names = new List<string>();
                                    names.Add(parameter.Name);
                                    if (string.Equals(parameter.Name, "licServerEndpoint", StringComparison.OrdinalIgnoreCase)) names.Add("endpoint");
                                    if (string.Equals(parameter.Name, "licFile", StringComparison.OrdinalIgnoreCase)) { names.Add("lic_file"); names.Add("licKeyFile"); }
                                    if (string.Equals(parameter.Name, "gen", StringComparison.OrdinalIgnoreCase)) { names.Add("gen"); names.Add("generation_no"); }
                                    if (string.Equals(parameter.Name, "codename", StringComparison.OrdinalIgnoreCase)) names.Add("gen_code_name");
                                    if (string.Equals(parameter.Name, "hash", StringComparison.OrdinalIgnoreCase)) names.Add("hashCode");
                                    if (string.Equals(parameter.Name, "tokenFile", StringComparison.OrdinalIgnoreCase)) names.Add("tokenFile");
                                    if (string.Equals(parameter.Name, "productID", StringComparison.OrdinalIgnoreCase)) names.Add("productID");
                                    if (string.Equals(parameter.Name, "productName", StringComparison.OrdinalIgnoreCase)) names.Add("productName");
                                    if (string.Equals(parameter.Name, "licenseKind", StringComparison.OrdinalIgnoreCase)) names.Add("licenseKind");
                                    if (string.Equals(parameter.Name, "appDetails", StringComparison.OrdinalIgnoreCase)) names.Add("appDetails");

                                    if (parameters != null)
                                    {
                                        foreach (var kv in parameters)
                                        {
                                            if (names.Contains(kv.Key, StringComparer.OrdinalIgnoreCase))
                                            {
                                                supplied = kv.Value;
                                                break;
                                            }
                                        }
                                    }
                                    // An unmatched licServerEndpoint receives the candidate
                                    // endpoint being tried.
                                    if (supplied == null && string.Equals(parameter.Name, "licServerEndpoint", StringComparison.OrdinalIgnoreCase))
                                        supplied = endpoint;
                                    if (supplied == null)
                                    {
                                        // Unsupplied parameters take their declared default,
                                        // otherwise the type default (zero or null).
                                        if (parameter.HasDefaultValue)
                                            loggingArguments[i] = parameter.DefaultValue;
                                        else
                                            loggingArguments[i] = parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
                                    }
                                    else
                                    {
                                        loggingArguments[i] = ConvertValue(supplied, parameter.ParameterType);
                                    }
                                }
                                var loggingResult = loggingMethod.Invoke(license, loggingArguments);

                                // The first out or ref argument that holds a string after the call
                                // is the reply. Failing that, a string return value is the reply,
                                // and any other result yields an empty string.
                                for (var i = 0; i < loggingParameters.Length; i++)
                                {
                                    if (!loggingParameters[i].IsOut && !loggingParameters[i].ParameterType.IsByRef)
                                        continue;
                                    var updated = loggingArguments[i];
                                    var updatedText = updated as string;
                                    if (updatedText != null)
                                        return updatedText ?? string.Empty;
                                }
                                var loggingText = loggingResult as string;
                                if (loggingText != null)
                                    return loggingText ?? string.Empty;
                                return string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }

                    QlmService service = null;
                    try
                    {
                        // Builds a service client bound to this candidate endpoint, using the
                        // license GUID and its SOAP-extension flag.
                        service = license.CreateServiceWithEndpoint(endpoint, license.GUID, license.EnableSoapExtension);
                    }
                    catch (MissingMethodException)
                    {
                        service = license.CreateServiceWithEndpoint(endpoint, license.GUID, license.EnableSoapExtension);
                    }
                    // Surfaces as a failed attempt, which the caller records as the last error.
                    if(service == null)
                    {
                        throw new Exception("service is null!");
                    }
                    object serviceObject = service;
                    var serviceTypeLocal = serviceObject.GetType();
                    // The plain name is searched before the "Async" name. Once the plain name has
                    // any overload, the Async variants are never considered.
                    // The client names the analytics operations without the "Analytics" prefix
                    // and the "Ex" ending of their service names (AnalyticsAddInstallEx is
                    // AddInstallAsync); those are searched last.
                    var clientName = methodName.StartsWith("Analytics", StringComparison.OrdinalIgnoreCase)
                        ? Regex.Replace(methodName.Substring("Analytics".Length), "Ex$", string.Empty) : methodName;
                    // Order of search: exact name, name plus "Async", then the shortened client
                    // name plus "Async". For a name without the Analytics prefix, clientName
                    // equals methodName, so the third entry repeats the second.
                    var methodNames = new[] { methodName, methodName + "Async", clientName + "Async" };
                    var candidates = new List<MethodInfo>();
                    foreach (var candidate in methodNames)
                    {
                        // Collects every public instance overload with the name, ignoring case.
                        // The loop stops at the first name that yields any.
                        candidates.AddRange(serviceTypeLocal.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => string.Equals(m.Name, candidate, StringComparison.OrdinalIgnoreCase)));
                        if (candidates.Count > 0)
                            break;
                    }
                    if (candidates.Count == 0)
                        throw new NotSupportedException(string.Format("The selected license server endpoint does not support {0} or {0}Async.", methodName));

                    Exception lastError = null;
                    // Overloads are tried in reflection order. The first one that does not throw
                    // wins, even if its reply is empty.
                    foreach (var method in candidates)
                    {
                        try
                        {
                            var methodParameters = method.GetParameters();
                            var arguments = new object[methodParameters.Length];
                            for (var i = 0; i < methodParameters.Length; i++)
                            {
                                var param = methodParameters[i];
                                object supplied = null;
                                if (parameters != null && parameters.Count > 0)
                                {
                                    // FirstOrDefault returns a default pair with a null key when
                                    // nothing matches, which the blank-key test below detects. An
                                    // entry with a blank key is also treated as no match.
                                    var match = parameters.FirstOrDefault(kv => string.Equals(kv.Key, param.Name, StringComparison.OrdinalIgnoreCase));
                                    if (!string.IsNullOrWhiteSpace(match.Key))
                                        supplied = match.Value;
                                }
                                // A missing soapExtension argument is filled from the shared
                                // static setting.
                                if (supplied == null && string.Equals(param.Name, "soapExtension", StringComparison.OrdinalIgnoreCase))
                                    supplied = DorveTo.QlmWebServiceUtils.soapExtension;
                                // Positional fallback applies only when the dictionary has exactly
                                // as many entries as the method has parameters. For example, with
                                // two entries and two parameters, an unmatched second parameter
                                // takes the second entry's value, in enumeration order. It also
                                // applies when a named match held null.
                                if (supplied == null && parameters != null && parameters.Count == methodParameters.Length)
                                {
                                    try
                                    {
                                        var ordered = parameters.ElementAt(i);
                                        supplied = ordered.Value;
                                    }
                                    catch
                                    {
                                        supplied = null;
                                    }
                                }
                                if (supplied == null)
                                {
                                    if (param.HasDefaultValue)
                                        arguments[i] = param.DefaultValue;
                                    else
                                        arguments[i] = param.ParameterType.IsValueType ? Activator.CreateInstance(param.ParameterType) : null;
                                }
                                else
                                {
                                    arguments[i] = ConvertValue(supplied, param.ParameterType);
                                }
                            }

                            // Exceptions from the target arrive wrapped in
                            // TargetInvocationException and are unwrapped in the catch below.
                            var invokeResult = method.Invoke(serviceObject, arguments);
                            var task = invokeResult as Task;
                            if (task != null)
                            {
                                // Blocks until the returned task completes. A faulted task
                                // rethrows here and is caught below.
                                task.GetAwaiter().GetResult();
                                // Only a method declared to return Task<T> yields a Result. A plain Task
                                // leaves the result null, and it then falls to the out-parameter scan.
                                var resultProperty = method.ReturnType.IsGenericType ? task.GetType().GetProperty("Result") : null;
                                if (resultProperty != null)
                                {
                                    invokeResult = resultProperty.GetValue(task);
                                }
                                else
                                {
                                    invokeResult = null;
                                }
                            }
                            // A string result is returned as it is.
                            var text = invokeResult as string;
                            if (text != null)
                                return text ?? string.Empty;
                            if (invokeResult != null)
                            {
                                // GetProperty is case-sensitive: it looks for "Value" first, then
                                // a lowercase "result" property.
                                var valueProperty = invokeResult.GetType().GetProperty("Value") ?? invokeResult.GetType().GetProperty("result");
                                if (valueProperty != null)
                                {
                                    var propertyValue = valueProperty.GetValue(invokeResult);
                                    return (propertyValue != null ? propertyValue.ToString() : null) ?? string.Empty;
                                }
                                // The client's reply messages hold the reply in a public field.
                                var valueField = invokeResult.GetType().GetFields().FirstOrDefault(f => f.Name == "result" || f.Name == "response" || f.Name == "results");
                                if (valueField != null)
                                {
                                    var fieldValue = valueField.GetValue(invokeResult);
                                    return (fieldValue != null ? fieldValue.ToString() : null) ?? string.Empty;
                                }
                                // Any other result object is reported through its own ToString().
                                return invokeResult.ToString();
                            }
                            // Reached when the result is null, which covers a void method, a plain
                            // Task, or a null return. The reply is then the first out parameter
                            // named "result" or typed out string.
                            for (var j = 0; j < methodParameters.Length; j++)
                            {
                                var outParameter = methodParameters[j];
                                if (outParameter.IsOut && string.Equals(outParameter.Name, "result", StringComparison.OrdinalIgnoreCase))
                                {
                                    var updated = arguments[j];
                                    return (updated != null ? updated.ToString() : null) ?? string.Empty;
                                }
                                if (outParameter.IsOut && outParameter.ParameterType == typeof(string).MakeByRefType())
                                {
                                    var updated = arguments[j];
                                    return (updated != null ? updated.ToString() : null) ?? string.Empty;
                                }
                            }
                            // The call succeeded but produced nothing readable. That still ends
                            // the search, and the caller then tries the XML post.
                            return string.Empty;
                        }
                        catch (global::System.Reflection.TargetInvocationException tie)
                        {
                            // Stores the target's own exception so the caller sees the real cause.
                            // The next overload is still tried.
                            lastError = tie.InnerException ?? tie;
                        }
                        catch (Exception ex)
                        {
                            lastError = ex;
                        }
                    }
                    // Thrown inside Task.Run, so it faults the task and surfaces at the await in
                    // InvokeAsync, where the outer catch records it for that candidate.
                    throw lastError ?? new NotSupportedException("The selected license server endpoint could not invoke " + methodName + ".");
                })
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Tries conversions from most direct to most general: type default for null, the value
        /// itself when assignable, then arrays, enums, Guid, Convert.ChangeType, a TypeDescriptor
        /// converter, and finally ChangeType applied to the value's text. A failure in that last
        /// step propagates to the caller's catch.
        /// </summary>
        private static object ConvertValue(
            object value,
            Type targetType)
        {
            if (value == null)
            {
                return targetType.IsValueType
                    ? global::System.Activator.CreateInstance(targetType)
                    : null;
            }
            var valueType = value.GetType();
            if (targetType.IsAssignableFrom(valueType))
                return value;
            // Nullable targets are unwrapped, so the string "5" aimed at int? converts as int and
            // gives 5.
            var sourceType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (sourceType.IsArray)
            {
                var elementType = sourceType.GetElementType() ?? typeof(object);
                var stringValue = value as string;
                if (stringValue != null)
                {
                    // Comma-separated text is split, trimmed, and stripped of empty entries, so "
                    // 1, 2,,3" for int[] becomes [1, 2, 3]. Each item uses invariant-culture
                    // ChangeType.
                    var itemValues = stringValue
                        .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(item => item.Trim())
                        .ToArray();
                    var itemArray = Array.CreateInstance(elementType, itemValues.Length);
                    for (var i = 0; i < itemValues.Length; i++)
                    {
                        itemArray.SetValue(global::System.Convert.ChangeType(itemValues[i], elementType, global::System.Globalization.CultureInfo.InvariantCulture), i);
                    }
                    return itemArray;
                }
                var enumerable = value as IEnumerable;
                if (enumerable != null && !(value is string))
                {
                    var items = new List<object>();
                    foreach (var item in enumerable)
                    {
                        // Other sequences convert element by element through this same method, so
                        // nested arrays and enums are handled recursively.
                        items.Add(ConvertValue(item, elementType));
                    }
                    var convertedArray = Array.CreateInstance(elementType, items.Count);
                    for (var i = 0; i < items.Count; i++)
                    {
                        convertedArray.SetValue(items[i], i);
                    }
                    return convertedArray;
                }
                // A single non-sequence value is wrapped as a one-element array.
                var singleArray = Array.CreateInstance(elementType, 1);
                singleArray.SetValue(ConvertValue(value, elementType), 0);
                return singleArray;
            }
            if (sourceType.IsEnum)
            {
                var enumText = value as string;
                if (enumText != null)
                    return Enum.Parse(sourceType, enumText, true);
                return Enum.ToObject(sourceType, global::System.Convert.ChangeType(value, Enum.GetUnderlyingType(sourceType), global::System.Globalization.CultureInfo.InvariantCulture));
            }
            if (sourceType == typeof(Guid))
            {
                var text = value as string;
                // Only strings are parsed here. Other values continue to the general conversion
                // below.
                if (text != null)
                    return new Guid(text);
            }
            try
            {
                return global::System.Convert.ChangeType(value, sourceType, global::System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                // Used only when ChangeType throws, for example for types that do not implement
                // IConvertible.
                var converter = TypeDescriptor.GetConverter(sourceType);
                if (converter != null && converter.CanConvertFrom(valueType))
                {
                    return converter.ConvertFrom(null, global::System.Globalization.CultureInfo.InvariantCulture, value);
                }
                var text = global::System.Convert.ToString(value);
                return global::System.Convert.ChangeType(text, sourceType, global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
