/*
 * Runs one end-to-end call sequence against the invoicing API through MyKey4InvoicingClient, each
 * step built by a Routes factory and sent with SendRequest. Login must come first, because the
 * client attaches the token it receives to every later request. Each step feeds the next: the
 * creation answer gives the invoice id, and the fetched details give the FinanceDocumentId that
 * the sync and file calls take. Any failed answer surfaces as MyKey4InvoicingClientException and
 * ends the run with exit code 1, while success returns 0.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using solneVik.Invoicing.Library;
using solneVik.Invoicing.Library.Clients;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities.FR;
using solneVik.Invoicing.Library.Dtos.Providers.Billit;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Examples
{
    /// <summary>
    /// Signs in, creates a default provider and an invoice, syncs the invoice with the provider and
    /// prints it with its Peppol XML file. Arguments: base URL, login URL, API key, API secret.
    /// </summary>
    public class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // Needs at least four arguments in the order given above. With fewer, indexing args
            // throws IndexOutOfRangeException here, outside the try, so the run ends with an
            // unhandled exception rather than exit code 1.
            var settings = new MyKey4InvoicingClientSettings { MyKey4BaseUrl = args[0], MyKey4LoginUrl = args[1], ApiKey = args[2], ApiSecret = args[3] };
            var client = new MyKey4InvoicingClient(new HttpClient(), settings);
            // A new client id on each run, so the provider and invoice below start with no earlier
            // data under that id. The stub service creates a client's state on the first use of an
            // id.
            var clientId = Guid.NewGuid();
            // None means no call below can be cancelled.
            var cancellationToken = CancellationToken.None;
            try
            {
                await client.Login(cancellationToken);
                // Made the default provider because the invoice below is created with no operation
                // id. When a request names no provider, the stub service falls back to the
                // client's default one, and with none it records a creation failure instead of an
                // invoice.
                var provider = new BillitInvoiceProviderCreationRequestDto { DisplayName = "Billit", IsDefaultProvider = true, ApiKey = "billit-key", CustomerId = "customer-1" };
                await client.SendRequest(Routes.BillitProvider.Create(clientId, provider), cancellationToken);

                var address = new CustomerAddressDto("Marie Curie", "Rue Pierre et Marie Curie", "11", "Paris", "75005", MyKey4InvoicingCountry.FR);
                var recipient = new InvoiceRecipientDto(new ExternalReferenceDto("crm", "customer-42"), "Marie", "Curie", "marie@example.com", new CustomerMetadata_FR("FR40303265045", "303265045"), address);
                var request = new InvoiceCreationRequestDto(new ExternalReferenceDto("shop", "order-1001"), "1001", InvoicePaidStatus.Unpaid, recipient,
                    new OrderItemDto(2, 12.50m, "Notebook", 20m), new OrderItemDto(1, 4.20m, "Pen", 5.5m));
                // The creation answer carries only the new id, so the full details are fetched
                // next.
                var created = await client.SendRequest(Routes.Invoices.Create(clientId, null, request), cancellationToken);

                var invoice = await client.SendRequest(Routes.Invoices.GetById(clientId, created.InvoiceId), cancellationToken);
                // Replaces the fetched details with those the sync call answers, so the status
                // printed below is the one after syncing. Against the stub service that status is
                // CreatedInProvider.
                invoice = await client.SendRequest(Routes.Invoices.SyncWithProvider(clientId, invoice.FinanceDocumentId), cancellationToken);
                // The file comes back inside the JSON answer as Base64 text, not as raw bytes.
                var file = await client.SendRequest(Routes.Invoices.GetFile(clientId, invoice.FinanceDocumentId, FinanceDocumentFileType.PeppolXml), cancellationToken);

                Console.WriteLine($"Invoice {invoice.InvoiceNumber}: provider status {invoice.ProviderStatus}, paid: {invoice.PaidStatus.IsPaid()}");
                Console.WriteLine($"{file.Filename} ({file.MimeType}):");
                // Decodes the Base64 content to bytes, then reads those bytes as UTF-8 text, which
                // is how the stub service encodes its files.
                Console.WriteLine(Encoding.UTF8.GetString(Convert.FromBase64String(file.Base64Content)));
                return 0;
            }
            catch (MyKey4InvoicingClientException e)
            {
                // Prints the numeric code followed by its enum name, for example 401
                // (Unauthorized) when the key or secret is refused at login.
                Console.Error.WriteLine($"Failed with {(int)e.StatusCode} ({e.StatusCode}): {e.Message}");
                return 1;
            }
        }
    }
}
