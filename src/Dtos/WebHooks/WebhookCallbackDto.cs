/*
 * Holds a webhook callback's raw payload and base64 signature. The signature covers this exact
 * string, so verify it before parsing the payload with the shared JSON settings.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace solneVik.Invoicing.Library.Dtos.WebHooks
{
	public class WebhookCallbackDto
	{
		public string Base64Signature { get; set; }

		public string StringPayload { get; set; }

		public WebhookCallbackDto() { }

		public WebhookCallbackDto(string base64Signature, string stringPayload)
		{
			Base64Signature = base64Signature;
			StringPayload = stringPayload;
		}

		public WebhookCallbackContentDto DeserializePayload() => JsonConvert.DeserializeObject<WebhookCallbackContentDto>(StringPayload, JsonOptions.Value);

		/// <summary>
		/// Computes HMAC-SHA256 over the payload's UTF-8 bytes, keyed with the decoded secret, and
		/// requires a byte-for-byte match with the decoded signature. An empty signature or secret
		/// returns false, while malformed base64 throws FormatException.
		/// </summary>
		public bool VerifySignature(string base64Secret)
		{
			if (string.IsNullOrEmpty(Base64Signature) || string.IsNullOrEmpty(base64Secret))
			{
				return false;
			}

			var input = Encoding.UTF8.GetBytes(StringPayload);
			var signature = Convert.FromBase64String(Base64Signature);
			using (var sha = new HMACSHA256(Convert.FromBase64String(base64Secret)))
			{
				return sha.ComputeHash(input).SequenceEqual(signature);
			}
		}
	}
}
