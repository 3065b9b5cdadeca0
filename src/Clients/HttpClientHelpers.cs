/*
 * Sends one JSON request described by an ApiContract through an HttpClient extension method. A
 * non-null Body is serialized with JsonOptions.Value as UTF-8 JSON, the relative path is resolved
 * against the client's BaseAddress, and the response is returned without checking its status.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace solneVik.Invoicing.Library.Clients
{
    public static class HttpClientHelpers
    {
        public static async Task<HttpResponseMessage> SendRequest(this HttpClient httpClient, ApiContract contract)
        {
            HttpContent httpContent = null;
            if (contract.Body != null)
            {
                httpContent = new StringContent(JsonConvert.SerializeObject(contract.Body, JsonOptions.Value), Encoding.UTF8, "application/json");
            }

            // Uri(base, relative) follows standard URI resolution, so a BaseAddress without a
            // trailing slash loses its last path segment.
            var request = new HttpRequestMessage
            {
                Method = contract.Method,
                RequestUri = new Uri(httpClient.BaseAddress, contract.RelativePathWithQueryParams),
                Content = httpContent,
            };
            // JSON is preferred at quality 1, and any other type is still accepted at 0.5.
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json", 1d));
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*", 0.5));

            return await httpClient.SendAsync(request);
        }
    }
}
