/*
 * Checks three behaviours of the invoice DTOs: recipient metadata JSON becomes a country-specific
 * metadata type, IsPaid accepts a fixed set of paid statuses, and ApplyDebugValue redirects the
 * recipient email. Each test builds its input inline, and the tests share no state.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities.BE;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities.FR;
using solneVik.Invoicing.Library.Enums;
using Xunit;

namespace solneVik.Invoicing.Library.Tests
{
    public class DocumentTests
    {
        /// <summary>
        /// Wraps a metadata JSON fragment in a recipient with a fixed email and deserializes it
        /// with JsonOptions.Value, so the tests read metadata through those settings rather than
        /// default ones.
        /// </summary>
        private static InvoiceRecipientDto ReadRecipient(string metadata) => JsonConvert.DeserializeObject<InvoiceRecipientDto>("{\"email\":\"ann@example.com\",\"metadata\":" + metadata + "}", JsonOptions.Value);

        [Fact]
        public void RecipientMetadata_IsReadAsTheCountrysOwnType()
        {
            // The French case gives the country as a name string and the Belgian case below gives
            // it as a number, so both spellings are covered.
            var french = ReadRecipient("{\"country\":\"FR\",\"vatNumber\":\"FR40303265045\",\"siren\":\"303265045\"}").GetMetadata<CustomerMetadata_FR>();
            var belgian = ReadRecipient("{\"country\":2,\"vatNumber\":\"BE0403170701\"}").Metadata;

            Assert.Equal(("FR40303265045", "303265045"), (french.VatNumber, french.Siren));
            Assert.IsType<CustomerMetadata_BE>(belgian);
            Assert.Equal(("BE0403170701", MyKey4InvoicingCountry.BE), (belgian.VatNumber, belgian.Country));
            // Metadata without a country cannot be mapped to a country type, so reading it throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => ReadRecipient("{\"vatNumber\":\"FR1\"}"));
        }

        [Fact]
        public void IsPaid_CountsSettledRefundFreeAndUnknownStatuses()
        {
            // Asks IsPaid of every enum value, so the expected array is the complete set of paid
            // statuses in the order Enum.GetValues returns them; a new status that counts as paid
            // fails this test until it is listed.
            var paid = Enum.GetValues(typeof(InvoicePaidStatus)).Cast<InvoicePaidStatus>().Where(s => s.IsPaid());

            Assert.Equal(new[] { InvoicePaidStatus.Paid, InvoicePaidStatus.RefundRequested, InvoicePaidStatus.RefundDenied, InvoicePaidStatus.RefundedPartially, InvoicePaidStatus.RefundedTotally, InvoicePaidStatus.Free, InvoicePaidStatus.Unknown }, paid);
        }

        [Fact]
        public void ApplyDebugValue_ReplacesTheRecipientsEmail()
        {
            var invoice = new InvoiceCreationRequestDto { Recipient = new InvoiceRecipientDto { Email = "ann@example.com" } };

            invoice.ApplyDebugValue("debug@example.com");

            Assert.Equal("debug@example.com", invoice.Recipient.Email);
        }
    }
}
