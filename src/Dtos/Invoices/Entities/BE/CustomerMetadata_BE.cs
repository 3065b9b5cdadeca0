/*
 * Belgian customer metadata whose Country defaults to BE, with an optional VAT number set through
 * the constructor.
 */
namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities.BE
{
    using solneVik.Invoicing.Library.Enums;

    public class CustomerMetadata_BE : BaseCustomerMetadata
    {
        public CustomerMetadata_BE()
        {
        }

        public CustomerMetadata_BE(string vatNumber)
        {
            VatNumber = vatNumber;
        }

        public override MyKey4InvoicingCountry Country { get; set; } = MyKey4InvoicingCountry.BE;
    }
}
