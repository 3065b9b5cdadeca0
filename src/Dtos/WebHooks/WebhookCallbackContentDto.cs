/*
 * Content of one webhook callback: produced documents and creation errors, stamped with the
 * webhook id and a time. Merge folds several callbacks into one, keeping for each finance document
 * id only the entry from the newest callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solneVik.Invoicing.Library.Dtos.Invoices;

namespace solneVik.Invoicing.Library.Dtos.WebHooks
{
	public class WebhookCallbackContentDto
	{
		public Guid WebhookId { get; set; }

		public DateTimeOffset Timestamp { get; set; }

		/// <summary>
		/// Starts as an empty array, so a callback built with only errors still has a non-null,
		/// empty details array, and the reverse for the errors array.
		/// </summary>
		public FinanceDocumentDetailsDto[] DocumentsDetails { get; set; } = new FinanceDocumentDetailsDto[0];

		public FinanceDocumentCreationErrorDto[] ErrorsDetails { get; set; } = new FinanceDocumentCreationErrorDto[0];

		public WebhookCallbackContentDto() { }

		public WebhookCallbackContentDto(Guid webhookId, DateTimeOffset timestamp, FinanceDocumentDetailsDto[] invoiceDetails)
		{
			WebhookId = webhookId;
			Timestamp = timestamp;
			DocumentsDetails = invoiceDetails;
		}

		public WebhookCallbackContentDto(Guid webhookId, DateTimeOffset timestamp, FinanceDocumentCreationErrorDto[] errorDetails)
		{
			WebhookId = webhookId;
			Timestamp = timestamp;
			ErrorsDetails = errorDetails;
		}

		/// <summary>
		/// Newest first, only the first entry per FinanceDocumentId is kept: if callbacks at 10:00
		/// and 10:05 both list document A, the 10:05 entry wins. Details and errors are checked
		/// separately, so one document can appear in both.
		/// </summary>
		public static WebhookCallbackContentDto Merge(Guid webHookId, IEnumerable<WebhookCallbackContentDto> input)
		{
			var detailsResult = new List<FinanceDocumentDetailsDto>();
			var errorsResult = new List<FinanceDocumentCreationErrorDto>();

			// Null or empty input gives empty arrays and DateTimeOffset.MinValue as the timestamp.
			if (input == null || !input.Any())
			{
				return new WebhookCallbackContentDto() { WebhookId = webHookId, Timestamp = DateTimeOffset.MinValue };
			}

			foreach (var item in input.OrderByDescending(i => i.Timestamp))
			{
				foreach (var detail in item.DocumentsDetails)
				{
					if (!detailsResult.Any(d => d.FinanceDocumentId == detail.FinanceDocumentId))
					{
						detailsResult.Add(detail);
					}
				}

				foreach (var error in item.ErrorsDetails)
				{
					if (!errorsResult.Any(e => e.FinanceDocumentId == error.FinanceDocumentId))
					{
						errorsResult.Add(error);
					}
				}
			}

			var mergedResponse = new WebhookCallbackContentDto()
			{
				Timestamp = input.Max(i => i.Timestamp),
				WebhookId = webHookId,
				ErrorsDetails = errorsResult.ToArray(),
				DocumentsDetails = detailsResult.ToArray()
			};

			return mergedResponse;
		}
	}
}
