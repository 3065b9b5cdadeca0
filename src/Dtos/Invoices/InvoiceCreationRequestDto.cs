/*
 * Request to create an invoice. It reuses every shared document field and fixes DocumentType to
 * Invoice; the constructor simply forwards to the base.
 */
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class InvoiceCreationRequestDto : DocumentCreationRequestDto
    {
        public override DocumentType DocumentType => DocumentType.Invoice;

        public InvoiceCreationRequestDto()
        {
        }

        public InvoiceCreationRequestDto(ExternalReferenceDto invoiceId, string orderNumber, InvoicePaidStatus orderStatus,
            InvoiceRecipientDto recipient, params OrderItemDto[] items)
            : base(invoiceId, orderNumber, orderStatus, recipient, items)
        {
        }
    }
}
