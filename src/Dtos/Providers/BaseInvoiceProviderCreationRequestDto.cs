/*
 * Fields shared by every provider creation request; abstract, so only provider-specific subclasses
 * are built.
 */
namespace solneVik.Invoicing.Library.Dtos.Providers
{
	public abstract class BaseInvoiceProviderCreationRequestDto
	{
		public string DisplayName { get; set; }
		public bool IsDefaultProvider { get; set; }

		protected BaseInvoiceProviderCreationRequestDto() { }
	}
}
