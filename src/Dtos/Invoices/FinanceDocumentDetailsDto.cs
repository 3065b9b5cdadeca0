/*
 * State of a created invoice or credit note: its numbers, its paid status and provider status,
 * whether a file is available, and the operation, provider and recipient it belongs to.
 */
using solneVik.Invoicing.Library.Clients;
using solneVik.Invoicing.Library.Enums;
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class FinanceDocumentDetailsDto
    {
        public Guid FinanceDocumentId { get; set; }

        public DocumentType DocumentType { get; set; }

        public string InvoiceNumber { get; set; }

        public string ExternalProviderDocumentId { get; set; }

        public InvoicePaidStatus PaidStatus { get; set; }

        public InvoiceProviderStatus ProviderStatus { get; set; }

        /// <summary>
        /// Defaults to an empty string, so a missing message reads as "" rather than null.
        /// </summary>
        public string ProviderStatusMessage { get; set; } = string.Empty;

        public bool IsInvoiceFileAvailable { get; set; }

        public Guid? OperationId { get; set; }

        public Guid ProviderId { get; set; }

        public Guid RecipientId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset LastUpdatedAt { get; set; }
    }
}
