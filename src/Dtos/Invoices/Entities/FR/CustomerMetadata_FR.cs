/*
 * French customer metadata whose Country defaults to FR, and which adds a SIREN number next to the
 * VAT number.
 */
namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities.FR
{
    using solneVik.Invoicing.Library.Enums;

    public class CustomerMetadata_FR : BaseCustomerMetadata
    {
        public CustomerMetadata_FR()
        {
        }

        public CustomerMetadata_FR(string vatNumber, string siren)
        {
            VatNumber = vatNumber;
            Siren = siren;
        }

        public override MyKey4InvoicingCountry Country { get; set; } = MyKey4InvoicingCountry.FR;

        public string Siren { get; set; }
    }
}
