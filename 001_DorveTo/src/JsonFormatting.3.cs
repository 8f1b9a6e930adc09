using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using DorveTo;

internal static partial class JsonFormatting
{
		internal sealed partial class AsyncLicenseClient : SerializerBase
		{
				internal sealed partial class ActivationStateMachine : IAsyncStateMachine
				{
						void IAsyncStateMachine.MoveNext()
						{
								string result;
								try
								{
										// Any state other than 0 is the first entry and starts the
										// work; state 0 is the resume after the awaiter completes.
										if (State != 0)
										{
												Awaiter = ActivateAsync().ConfigureAwait(false).GetAwaiter();
												if (!Awaiter.IsCompleted)
												{
														State = 0;
														ActivationStateMachine self = this;
														Builder.AwaitUnsafeOnCompleted(ref Awaiter, ref self);
														return;
												}
										}
										result = Awaiter.GetResult();
										// The awaiter is cleared after its result is read so the
										// finished task is not kept alive by this instance.
										Awaiter = default(ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter);
								}
								catch (Exception ex)
								{
										// State -2 marks the machine as finished on both the
										// success and the failure path.
										State = -2;
										Builder.SetException(ex);
										return;
								}
								State = -2;
								Builder.SetResult(result);
						}

						private async Task<string> ActivateAsync()
						{
								// An empty ServiceUrl falls back to the license default; a
								// whitespace-only value is not replaced here and fails the check
								// below after trimming.
								string url = string.IsNullOrEmpty(ServiceUrl) ? License.DefaultWebServiceUrl : ServiceUrl;
								string normalizedUrl = url?.Trim();
								if (string.IsNullOrEmpty(normalizedUrl))
								{
										throw new ArgumentException(StringTable.GetErrorMessage(64233));
								}

								List<string> candidates = new List<string>();
								// A URL that already ends with the full endpoint suffix is tried
								// as-is; otherwise a separator is ensured and several endpoint
								// paths are tried in order.
								if (normalizedUrl.EndsWith(StringTable.GetErrorMessage(64191), StringComparison.OrdinalIgnoreCase))
								{
										candidates.Add(normalizedUrl);
								}
								else
								{
										if (!normalizedUrl.EndsWith(StringTable.GetErrorMessage(64171)))
										{
												normalizedUrl = string.Concat(normalizedUrl, StringTable.GetErrorMessage(64171));
										}
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64076)));
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64124)));
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64107)));
										// The first path is added again at the end, so it is
										// retried once more after the other two have failed.
										candidates.Add(string.Concat(normalizedUrl, StringTable.GetErrorMessage(64076)));
								}

								string serviceName = (ProductName ?? string.Empty).Trim();
								if (Parameters != null)
								{
										IDictionary<string, object> source = Parameters;
										// Keys are copied first because Parameters is reassigned
										// inside the loop; only the first case-insensitive match
										// is taken, then the loop stops.
										foreach (string key in new List<string>(source.Keys))
										{
												if (string.Equals(key, StringTable.GetErrorMessage(63918), StringComparison.OrdinalIgnoreCase))
												{
														object value = source[key];
														// A null value keeps the name from ProductName but
														// the key is still removed.
														if (value != null)
														{
																serviceName = value.ToString().Trim();
														}
														// The copy uses case-insensitive keys and drops the
														// matched entry, so the value used as the service
														// name is never also sent as a plain parameter; the
														// caller's dictionary is not modified.
														Dictionary<string, object> filtered = new Dictionary<string, object>(source, StringComparer.OrdinalIgnoreCase);
														filtered.Remove(key);
														Parameters = filtered;
														break;
												}
										}
								}

								if (serviceName.EndsWith(StringTable.GetErrorMessage(63732)))
								{
										serviceName = serviceName.TrimEnd('.');
								}

								string requestBody = BuildRequestBody(serviceName, Parameters);
								Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
								{
										{ StringTable.GetErrorMessage(63730), string.Concat(StringTable.GetErrorMessage(63555), serviceName, StringTable.GetErrorMessage(63542)) }
								};
								if (!string.IsNullOrWhiteSpace(License.ApiKey))
								{
										headers[StringTable.GetErrorMessage(63540)] = License.ApiKey;
								}

								// Cancellation is checked before each candidate, so a cancel stops
								// the remaining attempts instead of being recorded as lastError.
								Exception lastError = null;
								foreach (string candidateUrl in candidates)
								{
										if (CancelToken.IsCancellationRequested)
										{
												CancelToken.ThrowIfCancellationRequested();
										}
										try
										{
												// A MissingMethodException from the direct call is
												// swallowed so the same candidate still gets the
												// header-based POST; any other exception skips that
												// POST and moves on to the next candidate.
												try
												{
														string response = await RunOnThreadPoolAsync(License, candidateUrl, serviceName, Parameters, CancelToken).ConfigureAwait(false);
														// A blank or whitespace response counts as no
														// answer, not as success, so the next attempt still
														// runs.
														if (!string.IsNullOrWhiteSpace(response))
														{
																return response;
														}
												}
												catch (MissingMethodException)
												{
												}

												string fallback = await PostStringAsync(candidateUrl, requestBody, StringTable.GetErrorMessage(63524), headers, License, CancelToken).ConfigureAwait(false);
												if (!string.IsNullOrWhiteSpace(fallback))
												{
														return fallback;
												}
										}
										catch (Exception ex)
										{
												lastError = ex;
										}
								}

								// Reached only when no candidate returned a non-blank response;
								// rethrows the last failure, or a generic error if every attempt
								// returned blank without throwing.
								throw lastError ?? new InvalidOperationException(StringTable.GetErrorMessage(65484));
						}

						[DebuggerHidden]
						void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
						{
						}
				}

				internal sealed class RunOnThreadPoolStateMachine : IAsyncStateMachine
				{
						public int State;
						public AsyncTaskMethodBuilder<string> Builder;
						public QlmLicense License;
						public string MethodName;
						public string ServiceUrl;
						public IDictionary<string, object> Parameters;
						public CancellationToken CancelToken;
						private MethodInvoker Context;
						private string Result;
						private ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter Awaiter;

						public RunOnThreadPoolStateMachine()
						{
						}

						void IAsyncStateMachine.MoveNext()
						{
								string result;
								try
								{
										ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter awaiter;
										if (State != 0)
										{
												Context = new MethodInvoker();
												Context.cancelToken = CancelToken;
												Context.serviceName = ServiceUrl;
												Context.license = License;
												Context.parameters = Parameters;
												Context.fallbackValue = MethodName;
												// The synchronous invoke runs on the thread pool so
												// the caller's thread is not blocked; the token only
												// stops the task if it has not started yet.
												awaiter = Task.Run(new Func<string>(Context.InvokeMethod), Context.cancelToken).ConfigureAwait(false).GetAwaiter();
												if (!awaiter.IsCompleted)
												{
														State = 0;
														Awaiter = awaiter;
														RunOnThreadPoolStateMachine self = this;
														Builder.AwaitUnsafeOnCompleted(ref awaiter, ref self);
														return;
												}
										}
										else
										{
												awaiter = Awaiter;
												Awaiter = default(ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter);
												// State is reset to -1 while running, then set to -2
												// once a result or exception has been handed to the
												// builder.
												State = -1;
										}
										Result = awaiter.GetResult();
										result = Result;
								}
								catch (Exception ex)
								{
										State = -2;
										// Context is released on both paths so the captured
										// license and parameters are not kept after completion.
										Context = null;
										Builder.SetException(ex);
										return;
								}
								State = -2;
								Context = null;
								Builder.SetResult(result);
						}

						[DebuggerHidden]
						void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
						{
						}
				}
		}

		internal sealed partial class JsonSerializer : SerializerBase
		{
				private readonly QlmLicense License;
				private static readonly HashSet<string> AllowedMethods;

				public JsonSerializer()
				{
				}

				public JsonSerializer(QlmLicense license)
				{
						License = license;
				}

				private static bool IsAllowedMethod(string methodName)
				{
						// Null or whitespace names are rejected before the set lookup.
						return !string.IsNullOrWhiteSpace(methodName) && AllowedMethods.Contains(methodName);
				}

				public string Invoke(string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
				{
						// The overload without a license needs one given to the constructor; the
						// parameterless constructor leaves it null.
						if (License == null)
						{
								throw new InvalidOperationException(StringTable.GetErrorMessage(904));
						}
						return Invoke(License, webServiceUrl, methodName, parameters, timeoutMs);
				}

				[AsyncStateMachine(typeof(SerializeAsyncState))]
				[DebuggerStepThrough]
				public Task<string> InvokeAsync(string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
				{
						SerializeAsyncState stateMachine = new SerializeAsyncState();
						stateMachine.Owner = this;
						stateMachine.Query = webServiceUrl;
						stateMachine.Body = methodName;
						stateMachine.Parameters = parameters;
						stateMachine.Cancellation = ct;
						stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
						stateMachine.State = -1;
						stateMachine.Builder.Start(ref stateMachine);
						return stateMachine.Builder.Task;
				}

				public string Invoke(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs)
				{
						// Blocks until the async call completes; timeoutMs is not passed on, and
						// CancellationToken.None means the call cannot be cancelled.
						TaskAwaiter<string> awaiter = InvokeAsync(license, webServiceUrl, methodName, parameters, CancellationToken.None).GetAwaiter();
						string result = awaiter.GetResult();
						return result;
				}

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
						if (license.ClientInfo != null)
						{
								if (!string.IsNullOrWhiteSpace(license.ClientInfo.Name))
								{
										headers[StringTable.GetErrorMessage(787)] = license.ClientInfo.Name;
								}
								if (!string.IsNullOrWhiteSpace(license.ClientInfo.Version))
								{
										headers[StringTable.GetErrorMessage(774)] = license.ClientInfo.Version;
								}
						}

						DateTimeOffset now = DateTimeOffset.Now;
						TimeSpan offset = now.Offset;
						double offsetMinutes = offset.TotalMinutes;
						// The offset header is sent only when local time differs from UTC; at
						// offset zero it is left out. For example, UTC+5:30 gives 330 and UTC-8
						// gives -480.
						if (offsetMinutes != 0d)
						{
								headers[StringTable.GetErrorMessage(605)] = offsetMinutes.ToString(StringTable.GetErrorMessage(589));
						}

						// The API key header is set only when a non-blank key exists.
						if (!string.IsNullOrWhiteSpace(license.ApiKey))
						{
								headers[StringTable.GetErrorMessage(587)] = license.ApiKey;
						}
						return headers;
				}

				[AsyncStateMachine(typeof(LicenseFetchStateMachine))]
				[DebuggerStepThrough]
				public Task<string> InvokeAsync(QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct)
				{
						LicenseFetchStateMachine stateMachine = new LicenseFetchStateMachine();
						stateMachine.Builder = AsyncTaskMethodBuilder<string>.Create();
						stateMachine.License = license;
						stateMachine.Cancellation = ct;
						stateMachine.Owner = this;
						stateMachine.Name = webServiceUrl;
						stateMachine.Parameters = parameters;
						stateMachine.State = -1;
						stateMachine.Suffix = methodName;
						stateMachine.Builder.Start(ref stateMachine);
						return stateMachine.Builder.Task;
				}
		}
}
