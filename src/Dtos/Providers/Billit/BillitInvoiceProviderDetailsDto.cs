/*
 * Billit provider details with key and customer id; the full constructor always passes
 * InvoiceProviderType.Billit to the base, so callers cannot set another type through it.
 */
using System;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Library.Dtos.Providers.Billit
{
	public class BillitInvoiceProviderDetailsDto : BaseInvoiceProviderDetailsDto
	{
		public string ApiKey { get; set; }
		public string CustomerId { get; set; }

		public BillitInvoiceProviderDetailsDto() { }

		public BillitInvoiceProviderDetailsDto(Guid id, Guid clientId, string displayName, bool isDefaultProvider, string apiKey, string customerId) : base(id, clientId, InvoiceProviderType.Billit, displayName, isDefaultProvider)
		{
			ApiKey = apiKey;
			CustomerId = customerId;
		}
	}
}
