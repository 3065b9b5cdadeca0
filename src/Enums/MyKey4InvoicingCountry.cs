/*
 * Country codes FR and BE for invoicing, with None as zero.
 */
namespace solneVik.Invoicing.Library.Enums
{
    public enum MyKey4InvoicingCountry
    {
        None = 0,
        FR = 1,
        BE = 2
    }
}
