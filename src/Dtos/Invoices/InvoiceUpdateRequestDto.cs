/*
 * Update request that carries only the invoice's new paid status.
 */
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class InvoiceUpdateRequestDto
    {
        public InvoicePaidStatus PaidStatus { get; set; }
    }
}
