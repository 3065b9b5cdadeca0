/*
 * Provider details common to all kinds; the generic provider routes return lists and single items
 * typed as this base class.
 */
using System;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Library.Dtos.Providers
{
	public class BaseInvoiceProviderDetailsDto
	{
		public Guid Id { get; set; }

		public Guid ClientId { get; set; }

		/// <summary>
		/// Virtual so a subclass can override it; the Billit subclass fixes it through the base
		/// constructor instead.
		/// </summary>
		public virtual InvoiceProviderType ProviderType { get; set; }
		public string DisplayName { get; set; }
		public bool IsDefaultProvider { get; set; }

		public BaseInvoiceProviderDetailsDto() { }

		public BaseInvoiceProviderDetailsDto(Guid id, Guid clientId, InvoiceProviderType providerType, string displayName, bool isDefaultProvider)
		{
			Id = id;
			ClientId = clientId;
			ProviderType = providerType;
			DisplayName = displayName;
			IsDefaultProvider = isDefaultProvider;
		}
	}
}
