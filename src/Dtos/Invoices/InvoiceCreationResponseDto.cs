/*
 * Returns the identifier of a created invoice, with an empty constructor for deserialization.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class InvoiceCreationResponseDto
    {
        public InvoiceCreationResponseDto()
        {
        }

        public InvoiceCreationResponseDto(Guid invoiceId)
        {
            InvoiceId = invoiceId;
        }

        public Guid InvoiceId { get; set; }
    }
}
