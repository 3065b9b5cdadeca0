/*
 * Country-independent customer identifiers; Country is virtual so country subclasses can give it
 * their own default.
 */
namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities
{
    using solneVik.Invoicing.Library.Enums;

    public class BaseCustomerMetadata
    {
        // ReSharper disable once StyleCop.SA1650
        public virtual MyKey4InvoicingCountry Country { get; set; }

        public string VatNumber { get; set; }

        public string PeppolId { get; set; }

        public string GlobalLocationNumber { get; set; }
    }
}
