using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DorveTo;

internal static partial class JsonFormatting
{
    /// <summary>
    /// Each of these entry points fills a hand-built state machine and starts it. State -1 marks
    /// "not yet started", and the returned task finishes when the machine completes.
    /// </summary>
    private static Task<string> PostBodyAsync(string url, string body, string contentType, IDictionary<string, string> headers, QlmLicense license, CancellationToken ct)
    {
        var stateMachine = new PostBodyStateMachine();
        stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
        stateMachine.Url = url;
        stateMachine.Body = body;
        stateMachine.UserAgent = contentType;
        stateMachine.Headers = headers;
        stateMachine.License = license;
        stateMachine.Token = ct;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    private static Task<string> DownloadStringAsync(string url, IDictionary<string, string> headers, QlmLicense license, CancellationToken ct)
    {
        var stateMachine = new DownloadStringStateMachine();
        stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
        stateMachine.Url = url;
        stateMachine.Headers = headers;
        stateMachine.License = license;
        stateMachine.Token = ct;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    internal static Task<string> InvokeMethodAsync(QlmLicense license, string webServiceUrl, string clientMethodName, string serverMethodName, IDictionary<string, object> parameters, CancellationToken ct)
    {
        var stateMachine = new InvokeMethodStateMachine();
        stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
        stateMachine.License = license;
        // The argument names do not match the field names here, so check what each field holds
        // before reordering the arguments.
        stateMachine.ProductCode = webServiceUrl;
        stateMachine.DefaultUrl = clientMethodName;
        stateMachine.PreferredUrl = serverMethodName;
        stateMachine.Parameters = parameters;
        stateMachine.Token = ct;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    internal static Task<string> InvokeServiceMethodAsync(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
    {
        var stateMachine = new InvokeServiceMethodStateMachine();
        stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
        stateMachine.License = license;
        stateMachine.Url = webServiceUrl;
        stateMachine.Key = methodName;
        stateMachine.Parameters = parameters;
        stateMachine.Token = ct;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    private static Task<bool> CheckConnectionAsync(string webServiceUrl, QlmLicense license)
    {
        var stateMachine = new CheckConnectionStateMachine();
        stateMachine.Builder = AsyncTaskMethodBuilder<bool>.Create();
        stateMachine.ServiceUrl = webServiceUrl;
        stateMachine.License = license;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    internal sealed partial class AsyncLicenseClient : SerializerBase
    {
        private readonly QlmLicense license;

        public AsyncLicenseClient()
        {
        }

        public AsyncLicenseClient(QlmLicense license)
        {
            this.license = license;
        }

        /// <summary>
        /// Needs the licence given to the constructor; the parameterless constructor leaves it
        /// null, so this overload then throws instead of sending a request without a licence.
        /// </summary>
        public string Invoke(string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
        {
            if (license == null)
            {
                throw new InvalidOperationException(StringTable.GetErrorMessage(3676));
            }

            return Invoke(license, webServiceUrl, methodName, parameters, timeoutMs);
        }

        public Task<string> InvokeAsync(string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
        {
            var stateMachine = new InvokeAsyncStateMachine();
            stateMachine.builder = AsyncTaskMethodBuilder<string>.Create();
            stateMachine.owner = this;
            stateMachine.endpoint = webServiceUrl;
            stateMachine.methodName = methodName;
            stateMachine.parameters = parameters;
            stateMachine.cancelToken = ct;
            stateMachine.state = -1;
            stateMachine.builder.Start(ref stateMachine);
            return stateMachine.builder.Task;
        }

        public string Invoke(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
        {
            // Blocks the calling thread until the async call finishes. timeoutMs is accepted but
            // never passed on, and the token is None, so the call cannot be cut short from here.
            // Calling this on the Windows Forms UI thread can deadlock if the async path resumes
            // on that thread.
            return InvokeAsync(license, webServiceUrl, methodName, parameters, CancellationToken.None).GetAwaiter().GetResult();
        }

        public Task<string> InvokeAsync(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
        {
            var stateMachine = new ActivationStateMachine();
            stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
            stateMachine.ServiceUrl = webServiceUrl;
            stateMachine.ProductName = methodName;
            stateMachine.Parameters = parameters;
            stateMachine.CancelToken = ct;
            stateMachine.owner = this;
            stateMachine.License = license;
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
            return stateMachine.Builder.Task;
        }

        /// <summary>
        /// Builds the request envelope as text. The method name is escaped, written once to open
        /// the method element and once to close it, and every parameter goes in between in
        /// dictionary order. A null or empty dictionary gives an envelope with no parameters.
        /// </summary>
        private static string BuildRequestXml(string methodName, IDictionary<string, object> parameters)
        {
            var builder = new StringBuilder();
            builder.Append(StringTable.GetErrorMessage(3502));
            builder.Append(StringTable.GetErrorMessage(3647));
            builder.Append(StringTable.GetErrorMessage(3484));
            builder.Append(StringTable.GetErrorMessage(3229));
            builder.Append(StringTable.GetErrorMessage(3401));
            builder.AppendFormat(StringTable.GetErrorMessage(3453), XmlValueEscaper.Escape(methodName));

            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    var key = parameter.Key;

                    // A null key becomes an empty name, so the entry is still written and does not
                    // throw during escaping.
                    if (key == null)
                    {
                        key = string.Empty;
                    }

                    var name = XmlValueEscaper.Escape(key);

                    // A null value gets its own format that carries only the name, so the server
                    // can tell a missing value from an empty string.
                    if (parameter.Value == null)
                    {
                        builder.AppendFormat(StringTable.GetErrorMessage(960), name);
                    }
                    else if (parameter.Value is string text)
                    {
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, XmlValueEscaper.Escape(text));
                    }
                    else if (parameter.Value is DateTime date)
                    {
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, XmlValueEscaper.Escape(date.ToString(StringTable.GetErrorMessage(1003), CultureInfo.InvariantCulture)));
                    }
                    else if (parameter.Value is int[] numbers)
                    {
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, XmlValueEscaper.Escape(string.Join(StringTable.GetErrorMessage(1001), numbers)));
                    }
                    else if (parameter.Value is IEnumerable items && !(parameter.Value is string))
                    {
                        var values = new List<string>();
                        foreach (var item in items)
                        {
                            // Null items become empty strings, so each item keeps its place in the
                            // joined list. For example, {"a", null, "b"} keeps three slots with
                            // the middle one empty.
                            var value = item != null ? item.ToString() : null;
                            if (value == null)
                            {
                                value = string.Empty;
                            }

                            values.Add(value);
                        }

                        // Collections use format 806 rather than 1016, so the server may expect
                        // them in a different element shape than single values.
                        builder.AppendFormat(StringTable.GetErrorMessage(806), name, XmlValueEscaper.Escape(string.Join(StringTable.GetErrorMessage(1001), values)));
                    }
                    else
                    {
                        // Any other value is sent as its ToString text, which for numbers follows
                        // the current culture because no format provider is given.
                        builder.AppendFormat(StringTable.GetErrorMessage(1016), name, XmlValueEscaper.Escape(parameter.Value.ToString()));
                    }
                }
            }

            builder.AppendFormat(StringTable.GetErrorMessage(717), XmlValueEscaper.Escape(methodName));
            builder.Append(StringTable.GetErrorMessage(755));
            return builder.ToString();
        }

        /// <summary>
        /// Maps null to an empty string before encoding, so callers always get a string back.
        /// </summary>
        private static string EncodeValue(string s)
        {
            var value = s;
            if (s == null)
            {
                value = string.Empty;
            }

            return TextEncoder.Encode(value);
        }
    }
}
