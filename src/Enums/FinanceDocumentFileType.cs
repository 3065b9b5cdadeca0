/*
 * Kinds of file for a finance document, with None as zero.
 */
namespace solneVik.Invoicing.Library.Enums
{
    public enum FinanceDocumentFileType
    {
        None = 0,
        InvoicePdf = 1,
        PeppolXml = 2
    }
}
