/*
 * Probes a service base URL to decide whether it answers like the expected service. It tries a
 * fixed list of candidate paths under the base URL, then the base URL itself, in order. Each
 * candidate gets a GET, and a POST with a fixed body if the GET is not successful. The first
 * successful response whose trimmed body contains any of four marker strings yields true.
 * Exceptions are swallowed, so failures end as false rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal static partial class JsonFormatting {
   public static async Task<bool> CheckConnectionAsync(string ServiceUrl, DorveTo.QlmLicense License) {
      if (string.IsNullOrWhiteSpace(ServiceUrl)) return false;
      try {
         HttpClient client = new HttpClient();
         try {
            // A positive license timeout in milliseconds is used; a null license or a zero or
            // negative timeout falls back to 5000 ms, applied to each request.
            int step = License != null && License.Timeout > 0 ? License.Timeout : 5000;
            client.Timeout = TimeSpan.FromMilliseconds(step);

            var baseUrl = ServiceUrl.TrimEnd('/');
            string[] candidateUrls = [
               baseUrl + StringTable.GetErrorMessage(1280),
               baseUrl + StringTable.GetErrorMessage(1222),
               baseUrl + StringTable.GetErrorMessage(1183),
               baseUrl + StringTable.GetErrorMessage(64415),
               baseUrl + StringTable.GetErrorMessage(64431),
               baseUrl
            ];
            foreach (var current in candidateUrls) {
               try {
                  HttpResponseMessage firstResponse = await client.GetAsync(current).ConfigureAwait(false);
                  // The POST response replaces the GET response, so only the POST outcome is
                  // checked below.
                  if (!firstResponse.IsSuccessStatusCode) {
                     var content2 = new StringContent(
                        StringTable.GetErrorMessage(65410),
                        Encoding.UTF8, StringTable.GetErrorMessage(65355));
                     firstResponse = await client.PostAsync(current, content2).ConfigureAwait(false);
                  }
                  if (firstResponse.IsSuccessStatusCode) {
                     var content = await firstResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

                     if (!string.IsNullOrWhiteSpace(content)) {
                        var label = content.Trim();
                        if (label.Contains(StringTable.GetErrorMessage(64832)) ||
                            label.Contains(StringTable.GetErrorMessage(64871)) ||
                            label.Contains(StringTable.GetErrorMessage(64793)) ||
                            label.Contains(StringTable.GetErrorMessage(65355))) {
                           return true;
                        }
                     }
                  }
               }
               catch { }
            }
         }
         finally {
            client.Dispose();
         }
      }
      catch {
      }
      // Reached when every candidate failed, threw or lacked a marker, or when setup threw.
      return false;
   }
   /// <summary>
   /// Declares invocation of a named web-service method with a parameter map, returning a string.
   /// Overloads exist with or without a license, and as async with a cancellation token or sync
   /// with a millisecond timeout.
   /// </summary>
   internal interface SerializerBase {
      Task<string> InvokeAsync(DorveTo.QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct);
      string Invoke(DorveTo.QlmLicense license, string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs);
      Task<string> InvokeAsync(string webServiceUrl, string methodName, IDictionary<string, object> parameters, CancellationToken ct);
      string Invoke(string webServiceUrl, string methodName, IDictionary<string, object> parameters, int timeoutMs);
   }
}
