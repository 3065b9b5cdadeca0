/*
 * Postal address of a customer. The string fields are marked Required, so validation rejects an
 * address missing the name, street, number, city or zip code.
 */
using solneVik.Invoicing.Library.Enums;
using System.ComponentModel.DataAnnotations;

namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities
{
    public class CustomerAddressDto
    {
        public CustomerAddressDto()
        {
        }

        public CustomerAddressDto(string customerFullName, string street, string streetNumber,
            string city, string zipCode, MyKey4InvoicingCountry countryCode)
        {
            CustomerFullName = customerFullName;
            Street = street;
            StreetNumber = streetNumber;
            City = city;
            ZipCode = zipCode;
            CountryCode = countryCode;
        }

        [Required]
        public string CustomerFullName { get; set; }

        [Required]
        public string Street { get; set; }

        [Required]
        public string StreetNumber { get; set; }

        [Required]
        public string City { get; set; }

        [Required]
        public string ZipCode { get; set; }

        /// <summary>
        /// Not marked Required: the enum always has a value, so an unset code stays at its default
        /// member.
        /// </summary>
        public MyKey4InvoicingCountry CountryCode { get; set; }
    }
}
