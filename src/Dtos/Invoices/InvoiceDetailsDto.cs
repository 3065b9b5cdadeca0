/*
 * Invoice details that reuse the shared document fields unchanged.
 */
namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class InvoiceDetailsDto : FinanceDocumentDetailsDto
    {
    }
}
