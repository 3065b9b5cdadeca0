/*
 * Calls a remote invoicing API over a shared HttpClient. Login posts the credentials built from
 * the settings to the login URL and stores the returned access token as a Bearer header in the
 * HttpClient's default headers. Every later request sent through that HttpClient carries the
 * token, so calls that need authorization must come after Login. SendRequest turns an ApiContract
 * into a request against the base URL and sends it. The generic overload deserializes the JSON
 * reply, and the other only checks the status. Any non-success status throws
 * MyKey4InvoicingClientException with the status, the caller name and the response body.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using solneVik.Invoicing.Library.Dtos.Authentication;
using Newtonsoft.Json;

namespace solneVik.Invoicing.Library.Clients
{
    public class MyKey4InvoicingClient
    {
        /// <summary>
        /// The HttpClient is supplied from outside and never disposed here, and Login changes its
        /// default headers, which affects anyone else sharing the same instance.
        /// </summary>
        protected readonly HttpClient _httpClient;

        protected readonly MyKey4InvoicingClientSettings _settings;

        public MyKey4InvoicingClient(HttpClient httpClient, MyKey4InvoicingClientSettings settings)
        {
            _httpClient = httpClient;
            _settings = settings;
        }

        /// <summary>
        /// callerName is filled with the calling member's name through CallerMemberName and only
        /// ends up in the exception message.
        /// </summary>
        public async Task<LoginResponseDto> Login(CancellationToken cancellationToken, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "N/A")
        {
            var requestContent = new LoginRequestDto(this._settings).ToRequestContent();

            var httpRequest = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = new Uri(this._settings.MyKey4LoginUrl),
                Content = requestContent
            };

            var response = await _httpClient.SendAsync(httpRequest, cancellationToken);

            var resultObject = await ReadResponse<LoginResponseDto>(response, callerName);

            // A failed login throws inside ReadResponse before this line, so an existing header
            // stays in place.
            this._httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", resultObject.AccessToken);

            return resultObject;
        }

        public async Task<TResult> SendRequest<TResult>(ApiContract<TResult> contract, CancellationToken cancellationToken, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "N/A")
        {
            var httpRequest = this.BuildRequest(contract);

            var response = await _httpClient.SendAsync(httpRequest, cancellationToken);

            return await ReadResponse<TResult>(response, callerName);
        }

        public async Task SendRequest(ApiContract contract, CancellationToken cancellationToken, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "N/A")
        {
            var httpRequest = this.BuildRequest(contract);

            var response = await _httpClient.SendAsync(httpRequest, cancellationToken);

            // A successful response body is never read by this overload.
            if (!response.IsSuccessStatusCode)
            {
                throw new MyKey4InvoicingClientException(response.StatusCode, callerName, await response.Content.ReadAsStringAsync());
            }
        }

        protected HttpRequestMessage BuildRequest(ApiContract contract)
        {
            HttpContent body = null;
            if (contract.Body != null)
            {
                // When Body is null the request is sent with no content at all.
                body = new StringContent(JsonConvert.SerializeObject(contract.Body, JsonOptions.Value), Encoding.UTF8, "application/json");
            }

            return new HttpRequestMessage
            {
                Method = contract.Method,
                RequestUri = new Uri(new Uri(_settings.MyKey4BaseUrl), contract.RelativePathWithQueryParams),
                Content = body,
                Headers =
                {
                    Accept =
                    {
                        new MediaTypeWithQualityHeaderValue("application/json", 1.0),
                        new MediaTypeWithQualityHeaderValue("*/*", 0.5)
                    }
                }
            };
        }

        protected async Task<TType> ReadResponse<TType>(HttpResponseMessage response, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "N/A")
        {
            // The status is checked before any parsing, so error bodies reach the exception as raw
            // text.
            if (!response.IsSuccessStatusCode)
            {
                throw new MyKey4InvoicingClientException(response.StatusCode, callerName, await response.Content.ReadAsStringAsync());
            }

            TType responseObject;
            // For Unit the body is never read or parsed, which lets empty success responses pass
            // without a JSON error.
            if (typeof(TType) == typeof(Unit))
            {
                responseObject = default(TType);
            }
            else
            {
                responseObject = JsonConvert.DeserializeObject<TType>(await response.Content.ReadAsStringAsync(), JsonOptions.Value);
            }

            return responseObject;
        }
    }
}
