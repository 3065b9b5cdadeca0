/*
 * Maps the snake_case fields of a token response onto properties and derives the token lifetime as
 * a TimeSpan.
 */
using Newtonsoft.Json;
using System;

namespace solneVik.Invoicing.Library.Dtos.Authentication
{
    public class LoginResponseDto
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Computed from ExpiresIn and never serialized; for example, expires_in 3600 gives one
        /// hour.
        /// </summary>
        [JsonIgnore]
        public TimeSpan ExpirationDelay => TimeSpan.FromSeconds(ExpiresIn);
    }
}
