// A stand-in for the invoicing web API and its sign-in endpoint, which cannot be had here. It
// answers only Login and the routes that src/Routes.cs builds, keeps everything in memory, and
// sends no callbacks. Start it with:
//   dotnet run --project stubs/InvoicingService -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using solneVik.Invoicing.Library;
using solneVik.Invoicing.Library.Dtos.Authentication;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Operations;
using solneVik.Invoicing.Library.Dtos.Providers;
using solneVik.Invoicing.Library.Dtos.Providers.Billit;
using solneVik.Invoicing.Library.Dtos.WebHooks;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Stubs.InvoicingService
{
    public class Program
    {
        private static readonly ConcurrentDictionary<string, DateTimeOffset> TokenExpiries = new ConcurrentDictionary<string, DateTimeOffset>();

        private static readonly Dictionary<Guid, ClientState> Clients = new Dictionary<Guid, ClientState>();

        public static void Main(string[] args)
        {
            var app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory }).Build();

            app.Use(async (context, next) =>
            {
                var authorization = context.Request.Headers.Authorization.ToString();
                if (context.Request.Path.StartsWithSegments("/invoicing")
                    && !(authorization.StartsWith("Bearer ") && TokenExpiries.TryGetValue(authorization.Substring(7), out var expiry) && expiry > DateTimeOffset.UtcNow))
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                await next();
            });
            app.MapPost("/connect/token", async (HttpRequest request) => IssueToken(await request.ReadFormAsync(), app.Configuration));

            var client = app.MapGroup("/invoicing/clients/{clientId:guid}");
            MapProviders(client);
            MapOperations(client);
            MapDocuments<InvoiceCreationRequestDto>(client, "invoices", "invoiceIds", id => new InvoiceCreationResponseDto(id));
            MapDocuments<CreditNoteCreationRequestDto>(client, "credit-notes", "creditNotesIds", id => new CreditNoteCreationResponseDto(id));
            client.MapPut("/invoices/{documentId:guid}", async (Guid clientId, Guid documentId, HttpRequest request) =>
            {
                var update = Read<InvoiceUpdateRequestDto>(await ReadBody(request));
                return With(clientId, s => Change(s.Document(documentId, DocumentType.Invoice), d => d.PaidStatus = update.PaidStatus));
            });
            MapFailures(client);
            MapWebhooks(client);

            app.Run();
        }

        private static IResult IssueToken(IFormCollection form, IConfiguration configuration)
        {
            if (form["client_id"] != configuration["ApiKey"] || form["client_secret"] != configuration["ApiSecret"])
            {
                return Json(new { error = "invalid_client" }, StatusCodes.Status401Unauthorized);
            }

            if (form["grant_type"] != "client_credentials")
            {
                return Json(new { error = "unsupported_grant_type" }, StatusCodes.Status400BadRequest);
            }

            var token = new LoginResponseDto { AccessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)), TokenType = "Bearer", ExpiresIn = 3600, Scope = "invoicing" };
            TokenExpiries[token.AccessToken] = DateTimeOffset.UtcNow + token.ExpirationDelay;
            return Json(token);
        }

        private static void MapProviders(RouteGroupBuilder client)
        {
            client.MapGet("/providers/", (Guid clientId) => With(clientId, s => Json(s.Providers.Values.Select(AsBase).ToList())));
            client.MapGet("/providers/{providerId:guid}", (Guid clientId, Guid providerId) => With(clientId, s => Found(s.Providers.TryGetValue(providerId, out var p) ? AsBase(p) : null)));
            client.MapGet("/providers/billit", (Guid clientId) => With(clientId, s => Json(s.Providers.Values)));
            client.MapGet("/providers/billit/{providerId:guid}", (Guid clientId, Guid providerId) => With(clientId, s => Found(s.Providers.GetValueOrDefault(providerId))));
            client.MapPost("/providers/billit", async (Guid clientId, HttpRequest request) =>
            {
                var dto = Read<BillitInvoiceProviderCreationRequestDto>(await ReadBody(request));
                return With(clientId, s => Json(new BaseInvoiceProviderCreationResponseDto(s.SaveProvider(Guid.NewGuid(), dto).Id)));
            });
            client.MapPut("/providers/billit/{providerId:guid}", async (Guid clientId, Guid providerId, HttpRequest request) =>
            {
                var dto = Read<BillitInvoiceProviderCreationRequestDto>(await ReadBody(request));
                return With(clientId, s => s.Providers.ContainsKey(providerId) ? Json(s.SaveProvider(providerId, dto)) : Results.NotFound());
            });
            client.MapDelete("/providers/billit/{providerId:guid}", (Guid clientId, Guid providerId) => With(clientId, s => s.Providers.Remove(providerId) ? Results.Ok() : Results.NotFound()));
        }

        private static void MapOperations(RouteGroupBuilder client)
        {
            client.MapPost("/providers/{providerId:guid}/operations/{operationId:guid}", (Guid clientId, Guid providerId, Guid operationId) => With(clientId, s =>
            {
                if (!s.Providers.ContainsKey(providerId))
                {
                    return Results.NotFound();
                }

                s.Operations[operationId] = new OperationProviderAssociationResponseDto(operationId, providerId);
                return Results.Ok();
            }));
            client.MapGet("/providers/{providerId:guid}/operations", (Guid clientId, Guid providerId) => With(clientId, s => s.Providers.ContainsKey(providerId) ? Json(s.Operations.Values.Where(o => o.ProviderId == providerId)) : Results.NotFound()));
            client.MapGet("/providers/operations/{operationId:guid}", (Guid clientId, Guid operationId) => With(clientId, s => Found(s.Operations.GetValueOrDefault(operationId))));
            client.MapDelete("/providers/operations/{operationId:guid}", (Guid clientId, Guid operationId) => With(clientId, s => s.Operations.Remove(operationId) ? Results.Ok() : Results.NotFound()));
        }

        /// <summary>
        /// The routes that invoices and credit notes share, under their own path and by-ids key.
        /// </summary>
        private static void MapDocuments<TRequest>(RouteGroupBuilder client, string path, string idsKey, Func<Guid, object> createdAnswer)
            where TRequest : DocumentCreationRequestDto, new()
        {
            var type = new TRequest().DocumentType;
            client.MapGet($"/{path}/{{documentId:guid}}", (Guid clientId, Guid documentId) => With(clientId, s => Found(s.Document(documentId, type)?.Details)));
            client.MapGet($"/{path}/by-ids", (Guid clientId, HttpRequest request) => With(clientId, s => Json(Ids(request, idsKey).Select(id => s.Document(id, type)?.Details).Where(d => d != null))));
            client.MapGet($"/{path}/{{documentId:guid}}/file-as-json", (Guid clientId, Guid documentId, FinanceDocumentFileType fileType) => fileType == FinanceDocumentFileType.None
                ? Results.Text("fileType must be InvoicePdf or PeppolXml.", statusCode: StatusCodes.Status400BadRequest)
                : With(clientId, s => Found(s.Document(documentId, type) is StoredDocument d ? DocumentFiles.Build(d, fileType) : null)));
            client.MapPut($"/{path}/{{documentId:guid}}/sync-with-provider", (Guid clientId, Guid documentId) => With(clientId, s => Change(s.Document(documentId, type), d =>
            {
                d.ProviderStatus = InvoiceProviderStatus.CreatedInProvider;
                d.ExternalProviderDocumentId = d.ExternalProviderDocumentId ?? "billit-" + Guid.NewGuid().ToString("N");
            })));
            client.MapPost($"/{path}", async (Guid clientId, HttpRequest request) => CreateDocument<TRequest>(clientId, null, await ReadBody(request), createdAnswer));
            client.MapPost($"/operations/{{operationId:guid}}/{path}", async (Guid clientId, Guid operationId, HttpRequest request) => CreateDocument<TRequest>(clientId, operationId, await ReadBody(request), createdAnswer));
        }

        private static IResult CreateDocument<TRequest>(Guid clientId, Guid? operationId, string body, Func<Guid, object> createdAnswer)
            where TRequest : DocumentCreationRequestDto
        {
            TRequest request;
            try
            {
                request = Read<TRequest>(body);
            }
            catch (Exception e) when (e is JsonException || e is ArgumentException)
            {
                return Results.Text(e.Message, statusCode: StatusCodes.Status400BadRequest);
            }

            var errors = new List<ValidationResult>();
            if (request == null || !Validator.TryValidateObject(request, new ValidationContext(request), errors, true))
            {
                return Results.Text(request == null ? "A request body is required." : string.Join("\n", errors.Select(e => e.ErrorMessage)), statusCode: StatusCodes.Status400BadRequest);
            }

            return With(clientId, s => Json(createdAnswer(s.CreateDocument(request, operationId, body))));
        }

        private static void MapFailures(RouteGroupBuilder client)
        {
            client.MapGet("/invoices-with-failures", (Guid clientId) => With(clientId, s => Json(s.Statuses())));
            client.MapGet("/invoices-with-failures/{documentId:guid}", (Guid clientId, Guid documentId) => With(clientId, s => Found(s.Statuses().FirstOrDefault(x => x.FinanceDocumentId == documentId))));
            client.MapGet("/invoices-with-failures/by-ids", (Guid clientId, HttpRequest request) =>
            {
                var ids = Ids(request, "invoiceIds");
                return With(clientId, s => Json(s.Statuses().Where(x => ids.Contains(x.FinanceDocumentId))));
            });
            client.MapGet("/invoices-with-failures/by-operations", (Guid clientId, HttpRequest request) =>
            {
                var ids = Ids(request, "operationsIds");
                return With(clientId, s => Json(s.Statuses().Where(x => ids.Contains((x.IsCreatedSuccessfully ? x.DocumentDetails.OperationId : x.ErrorDetails.OperationId) ?? Guid.Empty))));
            });
        }

        private static void MapWebhooks(RouteGroupBuilder client)
        {
            client.MapGet("/webhooks", (Guid clientId) => With(clientId, s => Json(s.Webhooks.Values)));
            client.MapGet("/webhooks/{webhookId:guid}", (Guid clientId, Guid webhookId) => With(clientId, s => Found(s.Webhooks.GetValueOrDefault(webhookId))));
            client.MapGet("/webhooks/by-ids", (Guid clientId, HttpRequest request) =>
            {
                var ids = Ids(request, "webHookIds");
                return With(clientId, s => Json(s.Webhooks.Values.Where(w => ids.Contains(w.Id))));
            });
            client.MapGet("/webhooks/by-url", (Guid clientId, string url) => With(clientId, s => Json(s.Webhooks.Values.Where(w => w.Url == url))));
            client.MapGet("/operations/{operationId:guid}/webhooks", (Guid clientId, Guid operationId) => With(clientId, s => Json(s.Webhooks.Values.Where(w => w.OperationId == operationId))));
            client.MapPost("/webhooks", async (Guid clientId, HttpRequest request) => CreateWebhook(clientId, null, Read<WebhookCreationRequestDto>(await ReadBody(request))));
            client.MapPost("/operations/{operationId:guid}/webhooks", async (Guid clientId, Guid operationId, HttpRequest request) => CreateWebhook(clientId, operationId, Read<WebhookCreationRequestDto>(await ReadBody(request))));
            client.MapDelete("/webhooks/{webhookId:guid}", (Guid clientId, Guid webhookId) => With(clientId, s => s.Webhooks.Remove(webhookId) ? Results.Ok() : Results.NotFound()));
        }

        private static IResult CreateWebhook(Guid clientId, Guid? operationId, WebhookCreationRequestDto dto)
        {
            if (!Uri.TryCreate(dto?.Url, UriKind.Absolute, out var url) || (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps))
            {
                return Results.Text("Url must be an absolute http or https URL.", statusCode: StatusCodes.Status400BadRequest);
            }

            return With(clientId, s =>
            {
                var id = Guid.NewGuid();
                s.Webhooks[id] = new WebhookDetailsDto(id, dto.Url, operationId, clientId);
                return Json(new WebhookCreationResponseDto { Id = id, Base64Sha256Secret = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)) });
            });
        }

        /// <summary>
        /// Runs the action on the client's state under one lock, creating the state on first use.
        /// </summary>
        private static IResult With(Guid clientId, Func<ClientState, IResult> action)
        {
            lock (Clients)
            {
                if (!Clients.TryGetValue(clientId, out var state))
                {
                    Clients[clientId] = state = new ClientState(clientId);
                }

                return action(state);
            }
        }

        private static IResult Change(StoredDocument document, Action<FinanceDocumentDetailsDto> change)
        {
            if (document == null)
            {
                return Results.NotFound();
            }

            change(document.Details);
            document.Details.LastUpdatedAt = DateTimeOffset.UtcNow;
            return Json(document.Details);
        }

        private static BaseInvoiceProviderDetailsDto AsBase(BillitInvoiceProviderDetailsDto provider) => new BaseInvoiceProviderDetailsDto(provider.Id, provider.ClientId, provider.ProviderType, provider.DisplayName, provider.IsDefaultProvider);

        private static HashSet<Guid> Ids(HttpRequest request, string key) => new HashSet<Guid>(request.Query[key].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse));

        private static async Task<string> ReadBody(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
            {
                return await reader.ReadToEndAsync();
            }
        }

        private static T Read<T>(string body) => JsonConvert.DeserializeObject<T>(body, JsonOptions.Value);

        private static IResult Json(object value, int statusCode = StatusCodes.Status200OK) => Results.Content(JsonConvert.SerializeObject(value, JsonOptions.Value), "application/json", Encoding.UTF8, statusCode);

        private static IResult Found(object value) => value == null ? Results.NotFound() : Json(value);
    }
}
