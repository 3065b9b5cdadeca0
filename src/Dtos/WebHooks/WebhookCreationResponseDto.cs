/*
 * Result of creating a webhook: its Id and a base64-encoded secret.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.WebHooks
{
	public class WebhookCreationResponseDto
	{
		public Guid Id { get; set; }

		public string Base64Sha256Secret { get; set; }

		public WebhookCreationResponseDto() { }
	}
}
