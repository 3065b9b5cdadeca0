/*
 * Recipient of a finance document, with name, email, addresses and country-specific metadata. The
 * Metadata property is read through RecipientMetadataConverter, so the runtime type matches the
 * JSON's Country.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities
{
    public class InvoiceRecipientDto
    {
        public InvoiceRecipientDto()
        {
        }

        /// <summary>
        /// DeliveryAddress is not set here and stays null until assigned.
        /// </summary>
        public InvoiceRecipientDto(ExternalReferenceDto externalReference, string firstname, string lastname, string email,
            BaseCustomerMetadata metadata, CustomerAddressDto billingAddress)
        {
            ExternalReference = externalReference;
            Firstname = firstname;
            Lastname = lastname;
            Email = email;
            Metadata = metadata;
            BillingAddress = billingAddress;
        }

        public ExternalReferenceDto ExternalReference { get; set; }

        [Required]
        public string Firstname { get; set; }

        [Required]
        public string Lastname { get; set; }

        [Required]
        public string Email { get; set; }

        [JsonConverter(typeof(RecipientMetadataConverter))]
        public BaseCustomerMetadata Metadata { get; set; }

        public CustomerAddressDto BillingAddress { get; set; }

        public CustomerAddressDto DeliveryAddress { get; set; }

        /// <summary>
        /// Returns null when Metadata is null or is not a TMetadata, for example asking for
        /// CustomerMetadata_FR when the JSON said BE.
        /// </summary>
        public TMetadata GetMetadata<TMetadata>()
            where TMetadata : BaseCustomerMetadata
        {
            return this.Metadata as TMetadata;
        }
    }
}
