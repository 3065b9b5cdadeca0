/*
 * Request to create a credit note: it reuses the shared document fields and fixes DocumentType to
 * CreditNote.
 */
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Enums;
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class CreditNoteCreationRequestDto : DocumentCreationRequestDto
    {
        public override DocumentType DocumentType => DocumentType.CreditNote;

        /// <summary>
        /// Optional link to the invoice being credited; neither constructor sets it, so callers
        /// assign it after construction.
        /// </summary>
        public Guid? OriginalInvoiceMyKey4Id { get; set; }

        public CreditNoteCreationRequestDto()
        {
        }

        public CreditNoteCreationRequestDto(ExternalReferenceDto invoiceId, string orderNumber, InvoicePaidStatus orderStatus,
            InvoiceRecipientDto recipient, params OrderItemDto[] items)
            : base(invoiceId, orderNumber, orderStatus, recipient, items)
        {
        }
    }
}
