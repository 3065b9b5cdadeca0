/*
 * A document file carried as its base64-encoded content.
 */
namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public class FinanceDocumentFileDto
    {
        public string Filename { get; set; }

        public string MimeType { get; set; }

        public string Base64Content { get; set; }
    }
}
