/*
 * Billit creation body; Routes also sends it unchanged as the body of a Billit provider update.
 */
namespace solneVik.Invoicing.Library.Dtos.Providers.Billit
{
	public class BillitInvoiceProviderCreationRequestDto : BaseInvoiceProviderCreationRequestDto
	{
		public string ApiKey { get; set; }

		public string CustomerId { get; set; }

		public BillitInvoiceProviderCreationRequestDto() { }
	}
}
