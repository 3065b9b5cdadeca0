/*
 * Records why creating a finance document failed, with the raw request data and when it happened.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class FinanceDocumentCreationErrorDto
    {
        public Guid FinanceDocumentId { get; set; }

        public Guid ClientId { get; set; }

        public Guid? OperationId { get; set; }

        public string ErrorMessage { get; set; }

        public string ErrorDetails { get; set; }

        public string CreationRequestRawData { get; set; }

        public DateTimeOffset CreatedAt { get; set; }
    }
}
