// Part of the stand-in for the invoicing web API (see Program.cs): one client's data, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Operations;
using solneVik.Invoicing.Library.Dtos.Providers.Billit;
using solneVik.Invoicing.Library.Dtos.WebHooks;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Stubs.InvoicingService
{
    /// <summary>
    /// A created invoice or credit note with the request it was made from, which its files are
    /// built from.
    /// </summary>
    public class StoredDocument
    {
        public FinanceDocumentDetailsDto Details { get; set; }

        public DocumentCreationRequestDto Request { get; set; }
    }

    /// <summary>
    /// Everything the service keeps for one client. Callers hold the lock in Program.With.
    /// </summary>
    public class ClientState
    {
        private readonly Dictionary<(string, string), Guid> _recipientIds = new Dictionary<(string, string), Guid>();

        private readonly Dictionary<DocumentType, int> _lastNumbers = new Dictionary<DocumentType, int>();

        public ClientState(Guid clientId)
        {
            ClientId = clientId;
        }

        public Guid ClientId { get; }

        public Dictionary<Guid, BillitInvoiceProviderDetailsDto> Providers { get; } = new Dictionary<Guid, BillitInvoiceProviderDetailsDto>();

        public Dictionary<Guid, OperationProviderAssociationResponseDto> Operations { get; } = new Dictionary<Guid, OperationProviderAssociationResponseDto>();

        public Dictionary<Guid, StoredDocument> Documents { get; } = new Dictionary<Guid, StoredDocument>();

        public Dictionary<Guid, FinanceDocumentCreationErrorDto> Failures { get; } = new Dictionary<Guid, FinanceDocumentCreationErrorDto>();

        public Dictionary<Guid, WebhookDetailsDto> Webhooks { get; } = new Dictionary<Guid, WebhookDetailsDto>();

        /// <summary>
        /// Creates or replaces a provider; a new default provider makes every other one not default.
        /// </summary>
        public BillitInvoiceProviderDetailsDto SaveProvider(Guid providerId, BillitInvoiceProviderCreationRequestDto dto)
        {
            if (dto.IsDefaultProvider)
            {
                foreach (var provider in Providers.Values)
                {
                    provider.IsDefaultProvider = false;
                }
            }

            return Providers[providerId] = new BillitInvoiceProviderDetailsDto(providerId, ClientId, dto.DisplayName, dto.IsDefaultProvider, dto.ApiKey, dto.CustomerId);
        }

        public StoredDocument Document(Guid documentId, DocumentType type) => Documents.TryGetValue(documentId, out var document) && document.Details.DocumentType == type ? document : null;

        /// <summary>
        /// Stores the document under the request's provider, else the operation's, else the
        /// client's default one; with none of them, records a creation failure instead.
        /// </summary>
        public Guid CreateDocument(DocumentCreationRequestDto request, Guid? operationId, string rawRequest)
        {
            var id = Guid.NewGuid();
            var now = DateTimeOffset.UtcNow;
            var providerId = request.ProviderId
                ?? (operationId.HasValue && Operations.TryGetValue(operationId.Value, out var operation) ? operation.ProviderId : (Guid?)null)
                ?? Providers.Values.FirstOrDefault(p => p.IsDefaultProvider)?.Id;

            if (providerId == null || !Providers.ContainsKey(providerId.Value))
            {
                Failures[id] = new FinanceDocumentCreationErrorDto
                {
                    FinanceDocumentId = id,
                    ClientId = ClientId,
                    OperationId = operationId,
                    ErrorMessage = providerId == null ? "No invoice provider: none was given, associated with the operation or set as default." : $"Invoice provider {providerId} not found.",
                    CreationRequestRawData = rawRequest,
                    CreatedAt = now
                };
                return id;
            }

            var details = request is CreditNoteCreationRequestDto creditNote
                ? new CreditNotesDetailsDto { OriginalInvoiceId = creditNote.OriginalInvoiceMyKey4Id }
                : (FinanceDocumentDetailsDto)new InvoiceDetailsDto();
            _lastNumbers.TryGetValue(request.DocumentType, out var lastNumber);
            _lastNumbers[request.DocumentType] = lastNumber + 1;
            var reference = request.Recipient?.ExternalReference;
            var recipientKey = reference == null ? (id.ToString(), null) : (reference.ExternalSource, reference.ExternalId);
            if (!_recipientIds.TryGetValue(recipientKey, out var recipientId))
            {
                _recipientIds[recipientKey] = recipientId = Guid.NewGuid();
            }

            details.FinanceDocumentId = id;
            details.DocumentType = request.DocumentType;
            details.InvoiceNumber = $"{(request.DocumentType == DocumentType.Invoice ? "INV" : "CN")}-{lastNumber + 1:D5}";
            details.PaidStatus = request.OrderStatus.Value;
            details.ProviderStatus = InvoiceProviderStatus.CreationRequested;
            details.IsInvoiceFileAvailable = true;
            details.OperationId = operationId;
            details.ProviderId = providerId.Value;
            details.RecipientId = recipientId;
            details.CreatedAt = details.LastUpdatedAt = now;
            Documents[id] = new StoredDocument { Details = details, Request = request };
            return id;
        }

        /// <summary>
        /// Every created document and every creation failure of the client.
        /// </summary>
        public IEnumerable<FinanceDocumentCreationStatusDto> Statuses()
        {
            return Documents.Values
                .Select(d => new FinanceDocumentCreationStatusDto { FinanceDocumentId = d.Details.FinanceDocumentId, IsCreatedSuccessfully = true, DocumentDetails = d.Details })
                .Concat(Failures.Values.Select(e => new FinanceDocumentCreationStatusDto { FinanceDocumentId = e.FinanceDocumentId, ErrorDetails = e }));
        }
    }
}
