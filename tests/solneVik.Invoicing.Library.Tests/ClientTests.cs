/*
 * Unit tests of MyKey4InvoicingClient and of the HttpClient SendRequest helper, run with no
 * network. Each HttpClient is built on a RecordingHandler that keeps every request it sees in
 * Requests and that request's body text in Bodies (null when none was sent). The handler answers
 * with whatever Status and Answer text the test sets. xUnit creates a new instance of the class
 * for each test, so every test starts with a fresh handler and index 0 is that test's own first
 * request. The tests check the URL, method, headers and JSON body the client builds from Routes,
 * how it reads answers, and what it throws on failed ones.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using solneVik.Invoicing.Library.Clients;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Dtos.Providers.Billit;
using solneVik.Invoicing.Library.Enums;
using Xunit;

namespace solneVik.Invoicing.Library.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Fixed ids, so expected URLs and JSON values can be written out in full.
        /// </summary>
        private static readonly Guid ClientId = Guid.Parse("11111111-1111-1111-1111-111111111111");

        private static readonly Guid DocumentId = Guid.Parse("22222222-2222-2222-2222-222222222222");

        /// <summary>
        /// The secret holds a slash so the login test can check that form values are URL-encoded.
        /// The base URL ends with a slash, and TypedCall_GetsBaseUrlPlusRoute_AndReadsTheAnswer
        /// checks that routes are joined to it without a double slash.
        /// </summary>
        private static readonly MyKey4InvoicingClientSettings Settings = new MyKey4InvoicingClientSettings
        {
            MyKey4BaseUrl = "https://api.invoicing.test/",
            MyKey4LoginUrl = "https://login.invoicing.test/connect/token",
            ApiKey = "key",
            ApiSecret = "s/cret"
        };

        private readonly RecordingHandler _handler = new RecordingHandler();

        private MyKey4InvoicingClient NewClient() => new MyKey4InvoicingClient(new HttpClient(_handler), Settings);

        /// <summary>
        /// Metadata and address are null so that
        /// CreateDocuments_PostCamelCaseBodies_ToClientOrOperationPath can check that null members
        /// are left out of the recipient JSON.
        /// </summary>
        private static InvoiceRecipientDto Recipient() => new InvoiceRecipientDto(new ExternalReferenceDto("crm", "c-1"), "Ann", "Lee", "ann@example.com", null, null);

        [Fact]
        public async Task Login_PostsClientCredentials_AndLaterRequestsCarryTheToken_EvenAfterAFailedLogin()
        {
            var client = NewClient();
            // An expires_in of 3600 seconds is expected to come back as an ExpirationDelay of
            // exactly one hour.
            _handler.Answer = "{\"access_token\":\"tok-1\",\"token_type\":\"Bearer\",\"expires_in\":3600,\"scope\":\"invoicing\"}";

            var login = await client.Login(CancellationToken.None);

            Assert.Equal(("tok-1", "Bearer", "invoicing"), (login.AccessToken, login.TokenType, login.Scope));
            Assert.Equal(TimeSpan.FromHours(1), login.ExpirationDelay);
            Assert.Equal(HttpMethod.Post, _handler.Requests[0].Method);
            Assert.Equal(Settings.MyKey4LoginUrl, _handler.Requests[0].RequestUri.ToString());
            // The client credentials go as a form body with fields in this order, and the slash of
            // s/cret is percent-encoded as %2F.
            Assert.Equal("client_id=key&client_secret=s%2Fcret&grant_type=client_credentials", _handler.Bodies[0]);

            // A second, refused login must throw with the 401 status and still leave the token
            // from the first login in use, as the last assertion shows.
            _handler.Status = HttpStatusCode.Unauthorized;
            _handler.Answer = "invalid_client";
            var error = await Assert.ThrowsAsync<MyKey4InvoicingClientException>(() => client.Login(CancellationToken.None));
            Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);

            _handler.Status = HttpStatusCode.OK;
            // Any JSON answer will do here, because only the Authorization header of this request
            // is checked.
            _handler.Answer = "{}";
            await client.SendRequest(Routes.Invoices.GetById(ClientId, DocumentId), CancellationToken.None);
            Assert.Equal("Bearer tok-1", _handler.Requests.Last().Headers.Authorization.ToString());
        }

        [Fact]
        public async Task TypedCall_GetsBaseUrlPlusRoute_AndReadsTheAnswer()
        {
            // Enum members arrive as their names and must be read back into the enums.
            _handler.Answer = "{\"financeDocumentId\":\"" + DocumentId + "\",\"documentType\":\"Invoice\",\"invoiceNumber\":\"INV-7\",\"paidStatus\":\"PaidPartially\",\"providerStatus\":\"CreatedInProvider\"}";

            var invoice = await NewClient().SendRequest(Routes.Invoices.GetById(ClientId, DocumentId), CancellationToken.None);

            Assert.Equal(DocumentId, invoice.FinanceDocumentId);
            Assert.Equal("INV-7", invoice.InvoiceNumber);
            Assert.Equal(InvoicePaidStatus.PaidPartially, invoice.PaidStatus);
            Assert.Equal(InvoiceProviderStatus.CreatedInProvider, invoice.ProviderStatus);
            var request = _handler.Requests.Single();
            Assert.Equal(HttpMethod.Get, request.Method);
            Assert.Equal($"https://api.invoicing.test/invoicing/clients/{ClientId}/invoices/{DocumentId}", request.RequestUri.ToString());
            // The client asks for JSON first, at quality 1.0, and accepts any other type at
            // quality 0.5.
            Assert.Equal(new[] { ("application/json", 1.0), ("*/*", 0.5) }, request.Headers.Accept.Select(a => (a.MediaType, a.Quality.Value)));
            // A GET sends no body, so the recorded body is null.
            Assert.Null(_handler.Bodies[0]);
        }

        [Fact]
        public async Task CreateDocuments_PostCamelCaseBodies_ToClientOrOperationPath()
        {
            var client = NewClient();
            var operationId = Guid.NewGuid();
            var invoice = new InvoiceCreationRequestDto(new ExternalReferenceDto("shop", "o-1"), "ORD-1", InvoicePaidStatus.Unpaid, Recipient(), new OrderItemDto(2, 10m, "Pen", 21m));
            // Both creation calls get this same answer, but only the first result is checked.
            _handler.Answer = "{\"invoiceId\":\"" + DocumentId + "\"}";

            var created = await client.SendRequest(Routes.Invoices.Create(ClientId, null, invoice), CancellationToken.None);
            await client.SendRequest(Routes.Invoices.Create(ClientId, operationId, invoice), CancellationToken.None);

            Assert.Equal(DocumentId, created.InvoiceId);
            // A null operation id posts to the client's invoices path. An operation id inserts
            // operations/{id} in front of invoices.
            Assert.Equal($"/invoicing/clients/{ClientId}/invoices", _handler.Requests[0].RequestUri.AbsolutePath);
            Assert.Equal($"/invoicing/clients/{ClientId}/operations/{operationId}/invoices", _handler.Requests[1].RequestUri.AbsolutePath);
            Assert.Equal("application/json", _handler.Requests[0].Content.Headers.ContentType.MediaType);
            var body = JObject.Parse(_handler.Bodies[0]);
            // Members are written in camelCase and enums as their names. The invoice's external
            // reference goes under the invoiceId key.
            Assert.Equal("Invoice", (string)body["documentType"]);
            Assert.Equal("Unpaid", (string)body["orderStatus"]);
            Assert.Equal("o-1", (string)body["invoiceId"]["externalId"]);
            Assert.Equal(10m, (decimal)body["orderItems"][0]["unitPriceExcludingTax"]);
            // Members left null, such as reference and the recipient's metadata, must be missing
            // from the body rather than written as null.
            Assert.False(body.ContainsKey("reference"));
            Assert.False(((JObject)body["recipient"]).ContainsKey("metadata"));

            var creditNote = new CreditNoteCreationRequestDto(new ExternalReferenceDto("shop", "r-1"), "ORD-1", InvoicePaidStatus.RefundRequested, Recipient()) { OriginalInvoiceMyKey4Id = DocumentId };
            // The answer carries operationId, a Guid distinct from DocumentId, so the check below
            // shows that the id is read from the answer.
            _handler.Answer = "{\"creditNoteId\":\"" + operationId + "\"}";
            var createdNote = await client.SendRequest(Routes.CreditNotes.Create(ClientId, null, creditNote), CancellationToken.None);

            Assert.Equal(operationId, createdNote.CreditNoteId);
            // Bodies[2] is the third request of this test, which is the credit note creation.
            var noteBody = JObject.Parse(_handler.Bodies[2]);
            Assert.Equal("CreditNote", (string)noteBody["documentType"]);
            Assert.Equal(DocumentId, (Guid)noteBody["originalInvoiceMyKey4Id"]);
        }

        [Fact]
        public async Task CallsWithNoResult_SendNoContent_AndAcceptAnEmptyAnswer()
        {
            var client = NewClient();
            _handler.Status = HttpStatusCode.NoContent;
            _handler.Answer = "";

            // With a 204 status and empty answer text, the typed delete must return default(Unit)
            // without failing on the empty text.
            var unit = await client.SendRequest(Routes.Webhooks.Delete(ClientId, DocumentId), CancellationToken.None);
            // The cast selects the SendRequest overload for a contract with no result, which must
            // also accept the empty 204 answer.
            await client.SendRequest((ApiContract)Routes.Operations.Delete(ClientId, DocumentId), CancellationToken.None);

            Assert.Equal(default(Unit), unit);
            Assert.All(_handler.Requests, r => Assert.Equal(HttpMethod.Delete, r.Method));
            // Neither DELETE request sends a body.
            Assert.Equal(new string[] { null, null }, _handler.Bodies);
            Assert.EndsWith($"/providers/operations/{DocumentId}", _handler.Requests[1].RequestUri.AbsolutePath);
        }

        [Fact]
        public async Task FailedAnswers_ThrowWithStatusCallerAndBody()
        {
            var client = NewClient();
            _handler.Status = HttpStatusCode.NotFound;
            _handler.Answer = "no such invoice";

            // One typed call and one untyped call, so both SendRequest paths are checked for the
            // same failed answer.
            var typed = await Assert.ThrowsAsync<MyKey4InvoicingClientException>(() => client.SendRequest(Routes.Invoices.GetById(ClientId, DocumentId), CancellationToken.None));
            var untyped = await Assert.ThrowsAsync<MyKey4InvoicingClientException>(() => client.SendRequest((ApiContract)Routes.Webhooks.Delete(ClientId, DocumentId), CancellationToken.None));

            foreach (var error in new[] { typed, untyped })
            {
                Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
                // CallingMethod is expected to name the test method that called SendRequest, even
                // though the call is made inside a lambda.
                Assert.Equal(nameof(FailedAnswers_ThrowWithStatusCallerAndBody), error.CallingMethod);
                // The message holds the numeric status in quotes, then the caller's name, then the
                // answer text exactly as received.
                Assert.Equal($"Response '404' for client method {nameof(FailedAnswers_ThrowWithStatusCallerAndBody)}: no such invoice", error.Message);
            }
        }

        [Fact]
        public async Task HttpClientHelpers_SendsTheContractAgainstTheBaseAddress()
        {
            // No MyKey4InvoicingClient or settings are used here. The helper sends the contract
            // through this HttpClient, resolving the route against its BaseAddress.
            var httpClient = new HttpClient(_handler) { BaseAddress = new Uri("https://api.invoicing.test/") };
            var provider = new BillitInvoiceProviderCreationRequestDto { DisplayName = "Main", IsDefaultProvider = true, ApiKey = "billit-key" };

            var response = await httpClient.SendRequest(Routes.BillitProvider.Create(ClientId, provider));

            // The helper returns the HttpResponseMessage itself rather than a result read from it.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var request = _handler.Requests.Single();
            Assert.Equal(HttpMethod.Post, request.Method);
            Assert.Equal($"https://api.invoicing.test/invoicing/clients/{ClientId}/providers/billit", request.RequestUri.ToString());
            Assert.Equal("application/json", request.Content.Headers.ContentType.MediaType);
            // CustomerId was never set and is left out of the body. Because the whole string is
            // compared, this also fixes the order and casing of the members.
            Assert.Equal("{\"apiKey\":\"billit-key\",\"displayName\":\"Main\",\"isDefaultProvider\":true}", _handler.Bodies[0]);
        }
    }
}
