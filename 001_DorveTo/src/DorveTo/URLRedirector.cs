/*
 * Picks the web service URL to use by downloading an XML document from a redirector URL and
 * reading the text of its QlmActiveUrl root element. If no usable URL comes back, the supplied
 * default is returned. Results are kept in a static cache keyed by the lower-cased redirector URL,
 * and every instance shares that cache.
 */
using System;
using System.Collections.Concurrent;
using System.Xml;

namespace DorveTo
{
	[Serializable]
	public class URLRedirector
	{
		private static readonly ConcurrentDictionary<string, string> cacheActiveUrls = new ConcurrentDictionary<string, string>();

		public string GetActiveUrl(string redirectorUrl, string defaultWebServiceUrl, bool reload, bool useCaching)
		{
			string activeUrl = string.Empty;
			if (string.IsNullOrWhiteSpace(redirectorUrl))
			{
				return defaultWebServiceUrl;
			}
			// The cache is read only when reload is false and caching is on. A blank cached entry
			// falls through to a fresh download.
			if (!reload && useCaching && cacheActiveUrls.TryGetValue(redirectorUrl.ToLower(), out activeUrl) && !string.IsNullOrWhiteSpace(activeUrl))
			{
				return activeUrl;
			}
			try
			{
				using TimeoutWebClient webClient = new TimeoutWebClient();
				webClient.Timeout = 5000;
				webClient.Credentials = null;
				string answer = webClient.DownloadString(redirectorUrl);
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(answer);
				// The root element must be named QlmActiveUrl; any other document leaves activeUrl
				// empty, so the default is returned.
				XmlNode xmlNode = xmlDocument.SelectSingleNode("QlmActiveUrl");
				if (xmlNode != null)
				{
					activeUrl = xmlNode.InnerText;
					if (!string.IsNullOrWhiteSpace(activeUrl) && useCaching)
					{
						cacheActiveUrls.AddOrUpdate(redirectorUrl.ToLower(), activeUrl, (string k, string v) => activeUrl);
					}
				}
			}
			catch
			{
				// When the download or the XML parse fails, the default is cached under the
				// redirector key. Later cached calls then return it without going to the network
				// until reload is true.
				if (useCaching && !string.IsNullOrWhiteSpace(defaultWebServiceUrl))
				{
					cacheActiveUrls.AddOrUpdate(redirectorUrl.ToLower(), defaultWebServiceUrl, (string k, string v) => defaultWebServiceUrl);
				}
			}
			if (string.IsNullOrWhiteSpace(activeUrl))
			{
				activeUrl = defaultWebServiceUrl;
			}
			return activeUrl;
		}
	}
}
