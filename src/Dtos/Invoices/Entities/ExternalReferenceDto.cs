/*
 * Identifies a record in another system by its source name and its id there, each required and at
 * most 100 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities
{
    public class ExternalReferenceDto
    {
        public ExternalReferenceDto()
        {
        }

        public ExternalReferenceDto(string externalSource, string externalId)
        {
            ExternalSource = externalSource;
            ExternalId = externalId;
        }

        [Required]
        [MaxLength(100)]
        public string ExternalSource { get; set; }

        [Required]
        [MaxLength(100)]
        public string ExternalId { get; set; }
    }
}
