/*
 * Kinds of finance document, with None as the zero value.
 */
namespace solneVik.Invoicing.Library.Enums
{
    public enum DocumentType
    {
        None = 0,
        Invoice = 1,
        CreditNote = 2
    }
}
