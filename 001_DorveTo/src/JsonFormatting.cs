/*
 * Starts licensing web-service calls (posting a body, downloading a string, invoking a method,
 * checking a connection) as tasks. Each method creates a state machine, gives it a fresh
 * AsyncTaskMethodBuilder, copies its arguments into the machine's fields, sets State to -1, starts
 * the builder and returns the builder's task. The request work runs inside each state machine's
 * step method, not here. The two AsyncLicenseClient overloads follow the same pattern and also
 * store the client instance as the owner.
 */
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
    /// The contentType argument is stored in the field named UserAgent. The URL, body, headers,
    /// license and token are copied unchanged.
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
        // The starting state must be set before Start, because Start runs the machine's first step
        // immediately.
        stateMachine.State = -1;
        // Start runs the first step on the calling thread until the machine first suspends. Every
        // field has to be filled in before this line, or that step sees default values.
        stateMachine.Builder.Start(ref stateMachine);
        // If the first step finished without suspending, this task is already complete when the
        // caller receives it.
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// Follows the same launch order as PostBodyAsync, but there is no body or content type to
    /// store.
    /// </summary>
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

    /// <summary>
    /// The arguments go into fields with other names: webServiceUrl into ProductCode,
    /// clientMethodName into DefaultUrl and serverMethodName into PreferredUrl.
    /// </summary>
    internal static Task<string> InvokeMethodAsync(QlmLicense license, string webServiceUrl, string clientMethodName, string serverMethodName, IDictionary<string, object> parameters, CancellationToken ct)
    {
        var stateMachine = new InvokeMethodStateMachine();
        stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
        stateMachine.License = license;
        stateMachine.ProductCode = webServiceUrl;
        stateMachine.DefaultUrl = clientMethodName;
        stateMachine.PreferredUrl = serverMethodName;
        stateMachine.Parameters = parameters;
        stateMachine.Token = ct;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
        return stateMachine.Builder.Task;
    }

    /// <summary>
    /// webServiceUrl is stored in Url and methodName in Key.
    /// </summary>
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

    /// <summary>
    /// Returns a bool task and takes no cancellation token, so a caller cannot cancel this check.
    /// </summary>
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

        /// <summary>
        /// Passing this as the owner lets the state machine reach the client instance after it
        /// resumes. This overload takes no license.
        /// </summary>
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


        /// <summary>
        /// methodName is stored in ProductName. The owner and the license are assigned last, which
        /// is fine because every assignment still comes before Start.
        /// </summary>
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
    }
}
