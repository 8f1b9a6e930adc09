/// <summary>
/// A WebClient that gives each request it creates a timeout in milliseconds, which is 5000 unless
/// changed.
/// </summary>
internal class TimeoutWebClient : System.Net.WebClient
{
	protected override System.Net.WebRequest GetWebRequest(System.Uri address)
	{
		System.Net.WebRequest webRequest = base.GetWebRequest(address);
		if (webRequest != null)
		{
			// Each request from this client gets the client's timeout.
			webRequest.Timeout = Timeout;
		}
		return webRequest;
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int timeout = 5000;

	/// <summary>
	/// Set this before making a request, because GetWebRequest reads the value each time it builds
	/// one.
	/// </summary>
	public int Timeout
	{
		get
		{
			return timeout;
		}
		set
		{
			timeout = value;
		}
	}
}
