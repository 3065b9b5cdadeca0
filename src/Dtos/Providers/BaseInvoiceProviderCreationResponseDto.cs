/*
 * Carries the Id of a created provider; the parameterless constructor leaves it as Guid.Empty
 * until set.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Providers
{
	public class BaseInvoiceProviderCreationResponseDto
	{
		public Guid Id { get; set; }

		public BaseInvoiceProviderCreationResponseDto() { }

		public BaseInvoiceProviderCreationResponseDto(Guid id)
		{
			Id = id;
		}
	}
}
