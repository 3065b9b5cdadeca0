/*
 * External provider handling an invoice, with None as the zero value.
 */
namespace solneVik.Invoicing.Library.Enums
{
    public enum InvoiceProviderType
    {
        None = 0,
        Billit = 1,
        Banqup = 2
    }
}
