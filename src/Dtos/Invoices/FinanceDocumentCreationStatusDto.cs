/*
 * Outcome of a document creation: a success flag plus separate fields for the created details and
 * the error.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class FinanceDocumentCreationStatusDto
    {
        public Guid FinanceDocumentId { get; set; }

        public bool IsCreatedSuccessfully { get; set; }

        public FinanceDocumentDetailsDto DocumentDetails { get; set; }

        public FinanceDocumentCreationErrorDto ErrorDetails { get; set; }
    }
}
