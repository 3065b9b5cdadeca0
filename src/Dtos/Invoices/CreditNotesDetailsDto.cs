/*
 * Document details with an optional reference to the credited invoice.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class CreditNotesDetailsDto : FinanceDocumentDetailsDto
    {
        public Guid? OriginalInvoiceId { get; set; }
    }
}
