/*
 * Returns the identifier of a created credit note, with an empty constructor for deserialization.
 */
using System;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class CreditNoteCreationResponseDto
    {
        public CreditNoteCreationResponseDto()
        {
        }

        public CreditNoteCreationResponseDto(Guid creditNoteId)
        {
            CreditNoteId = creditNoteId;
        }

        public Guid CreditNoteId { get; set; }
    }
}
