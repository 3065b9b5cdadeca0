/*
 * Webhook as returned by the webhook routes; OperationId may be null, unlike ClientId.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.WebHooks
{
	public class WebhookDetailsDto
	{
		public Guid Id { get; set; }

		public string Url { get; set; }

		public Guid? OperationId { get; set; }

		public Guid ClientId { get; set; }

		public WebhookDetailsDto() { }

		public WebhookDetailsDto(Guid id, string url, Guid? operationId, Guid clientId)
		{
			Id = id;
			Url = url;
			OperationId = operationId;
			ClientId = clientId;
		}
	}
}
