/*
 * Runs license and web-service calls asynchronously through hand-built state machines that an
 * AsyncTaskMethodBuilder drives. Each entry point fills a machine's fields, sets State to -1 and
 * starts the builder, which then calls MoveNext. MoveNext starts the awaited work, and if it is
 * still pending it records State 0 and returns. A later MoveNext reads the result and completes
 * the builder's task. Exceptions fault that task, and State -2 marks a finished machine.
 */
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
						/// <summary>
						/// Any State other than 0 means a first run, so ActivateAsync is started.
						/// State 0 means a resumed run, which skips straight to reading the awaiter
						/// it stored earlier.
						/// </summary>
						void IAsyncStateMachine.MoveNext()
						{
								string result;
								try
								{
										if (State != 0)
										{
												Awaiter = ActivateAsync().ConfigureAwait(false).GetAwaiter();
												if (!Awaiter.IsCompleted)
												{
														State = 0;
														ActivationStateMachine self = this;
														// The builder calls MoveNext again once the task
														// finishes. State must already be 0 so that call
														// does not start a second activation.
														Builder.AwaitUnsafeOnCompleted(ref Awaiter, ref self);
														return;
												}
										}
										result = Awaiter.GetResult();
										Awaiter = default(ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter);
								}
								catch (Exception ex)
								{
										State = -2;
										Builder.SetException(ex);
										return;
								}
								State = -2;
								Builder.SetResult(result);
						}


						[DebuggerHidden]
						void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
						{
						}
				}

				/// <summary>
				/// Runs MethodInvoker.InvokeMethod on the thread pool and returns its string as
				/// this machine's task result.
				/// </summary>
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
												// The invoker carries the inputs for the pool
												// thread. ServiceUrl goes into serviceName and
												// MethodName into fallbackValue.
												Context = new MethodInvoker();
												Context.cancelToken = CancelToken;
												Context.serviceName = ServiceUrl;
												Context.license = License;
												Context.parameters = Parameters;
												Context.fallbackValue = MethodName;
												// The token is passed to Task.Run, so a token
												// already canceled before the work starts yields a
												// canceled task. GetResult then throws, and the
												// catch routes that to SetException.
												awaiter = Task.Run(new Func<string>(Context.InvokeMethod), Context.cancelToken).ConfigureAwait(false).GetAwaiter();
												if (!awaiter.IsCompleted)
												{
														State = 0;
														// The local awaiter does not survive the return, so
														// it is kept in a field. The else branch reads it
														// back, clears it and resets State to -1.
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
												State = -1;
										}
										Result = awaiter.GetResult();
										result = Result;
								}
								catch (Exception ex)
								{
										State = -2;
										// Context is dropped on both the fault path and the
										// success path, so a finished machine holds no invoker.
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
				/// <summary>
				/// The first MoveNext runs synchronously on the caller's thread until an await is
				/// still pending. webServiceUrl goes into Query and methodName into Body.
				/// </summary>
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

				/// <summary>
				/// Same pattern, plus the license. webServiceUrl goes into Name and methodName into
				/// Suffix.
				/// </summary>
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
