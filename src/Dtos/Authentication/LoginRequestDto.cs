/*
 * Copies the API key and secret from the client settings and turns them into a form-encoded
 * client-credentials token request body.
 */
using solneVik.Invoicing.Library.Clients;
using System.Collections.Generic;
using System.Net.Http;

namespace solneVik.Invoicing.Library.Dtos.Authentication
{
    public class LoginRequestDto
    {
        public LoginRequestDto(MyKey4InvoicingClientSettings settings)
        {
            ClientId = settings.ApiKey;
            ClientSecret = settings.ApiSecret;
        }

        private LoginRequestDto()
        {
        }

        public string ClientId { get; private set; }

        public string ClientSecret { get; private set; }

        /// <summary>
        /// Sends client_id and client_secret with a fixed grant_type of client_credentials, so the
        /// token endpoint needs no other fields from this object.
        /// </summary>
        public FormUrlEncodedContent ToRequestContent()
        {
            return new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "client_id", this.ClientId },
                { "client_secret", this.ClientSecret },
                { "grant_type", "client_credentials" },
            });
        }
    }
}
