/*
 * Banqup creation request: adds key, secret and space id to the base request's display name and
 * default flag.
 */
namespace solneVik.Invoicing.Library.Dtos.Providers.Banqup
{
	public class BanqupInvoiceProviderCreationRequestDto : BaseInvoiceProviderCreationRequestDto
	{
		public string ApiKey { get; set; }
		public string ApiSecret { get; set; }
		public string SpaceId { get; set; }

		public BanqupInvoiceProviderCreationRequestDto() { }
	}
}
