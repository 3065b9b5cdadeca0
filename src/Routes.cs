/*
 * Catalogs the invoicing API's endpoints. Each method builds an ApiContract with the HTTP verb, a
 * path under /invoicing/clients/{clientId}, any body, and the response type the caller should
 * expect. The methods only build contracts and send nothing. Multi-id lookups put the ids in one
 * comma-separated query value. Creates that take an optional operation switch between a
 * client-level and an operation-scoped path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Providers;
using solneVik.Invoicing.Library.Dtos.Providers.Billit;
using solneVik.Invoicing.Library.Dtos.Operations;
using solneVik.Invoicing.Library.Dtos.WebHooks;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Library
{
	/// <summary>
	/// Response type for calls whose reply carries no data, such as deletes and operation links; it
	/// has no fields.
	/// </summary>
	public struct Unit { public static readonly Unit Value = new Unit(); }

	public static class Routes
	{
		/// <summary>
		/// Prefix of every route; a Guid formats as hex digits and hyphens, so the id needs no
		/// encoding.
		/// </summary>
		private static string BaseUrl(Guid clientId) => $"/invoicing/clients/{clientId}";

		public static class Providers
		{
			/// <summary>
			/// Lists the client's providers of any kind as the base details type.
			/// </summary>
			public static ApiContract<List<BaseInvoiceProviderDetailsDto>> GetByClient(Guid clientId) => ApiContract<List<BaseInvoiceProviderDetailsDto>>.Get(BaseUrl(clientId) + "/providers/");

			public static ApiContract<BaseInvoiceProviderDetailsDto> GetById(Guid clientId, Guid providerId) => ApiContract<BaseInvoiceProviderDetailsDto>.Get($"{BaseUrl(clientId)}/providers/{providerId}");
		}

		public static class BillitProvider
		{
			public static ApiContract<IEnumerable<BillitInvoiceProviderDetailsDto>> GetAllByClientId(Guid clientId) => ApiContract<IEnumerable<BillitInvoiceProviderDetailsDto>>.Get(BaseUrl(clientId) + "/providers/billit");

			public static ApiContract<BillitInvoiceProviderDetailsDto> GetById(Guid clientId, Guid providerId) => ApiContract<BillitInvoiceProviderDetailsDto>.Get($"{BaseUrl(clientId)}/providers/billit/{providerId}");

			/// <summary>
			/// Creation returns only the new provider's id; GetById fetches its details.
			/// </summary>
			public static ApiContract<BaseInvoiceProviderCreationResponseDto> Create(Guid clientId, BillitInvoiceProviderCreationRequestDto dto) => ApiContract<BaseInvoiceProviderCreationResponseDto>.Post(BaseUrl(clientId) + "/providers/billit", dto);

			/// <summary>
			/// The update reuses the creation DTO as its body but returns the full Billit details.
			/// </summary>
			public static ApiContract<BillitInvoiceProviderDetailsDto> Update(Guid clientId, Guid providerId, BillitInvoiceProviderCreationRequestDto dto) => ApiContract<BillitInvoiceProviderDetailsDto>.Put($"{BaseUrl(clientId)}/providers/billit/{providerId}", dto);

			/// <summary>
			/// Typed as Unit because no reply data is expected.
			/// </summary>
			public static ApiContract<Unit> Delete(Guid clientId, Guid providerId) => ApiContract<Unit>.Delete($"{BaseUrl(clientId)}/providers/billit/{providerId}");
		}

		public static class Operations
		{
			/// <summary>
			/// Operations are listed under a provider but read and deleted by operation id alone,
			/// with no provider in the path.
			/// </summary>
			public static ApiContract<IEnumerable<OperationProviderAssociationResponseDto>> GetByProviderId(Guid clientId, Guid providerId) => ApiContract<IEnumerable<OperationProviderAssociationResponseDto>>.Get($"{BaseUrl(clientId)}/providers/{providerId}/operations");

			public static ApiContract<OperationProviderAssociationResponseDto> GetById(Guid clientId, Guid operationId) => ApiContract<OperationProviderAssociationResponseDto>.Get($"{BaseUrl(clientId)}/providers/operations/{operationId}");

			/// <summary>
			/// Links an operation to a provider; both ids travel in the path, and the body is an
			/// empty anonymous object.
			/// </summary>
			public static ApiContract<Unit> Create(Guid clientId, Guid providerId, Guid operationId) => ApiContract<Unit>.Post($"{BaseUrl(clientId)}/providers/{providerId}/operations/{operationId}", new { });

			public static ApiContract<Unit> Delete(Guid clientId, Guid operationId) => ApiContract<Unit>.Delete($"{BaseUrl(clientId)}/providers/operations/{operationId}");
		}

		public static class Invoices
		{
			public static ApiContract<InvoiceDetailsDto> GetById(Guid clientId, Guid invoiceId) => ApiContract<InvoiceDetailsDto>.Get($"{BaseUrl(clientId)}/invoices/{invoiceId}");

			/// <summary>
			/// nameof yields the literal parameter name, so the query reads fileType= followed by
			/// the enum member's name as ToString formats it.
			/// </summary>
			public static ApiContract<FinanceDocumentFileDto> GetFile(Guid clientId, Guid invoiceId, FinanceDocumentFileType fileType) => ApiContract<FinanceDocumentFileDto>.Get($"{BaseUrl(clientId)}/invoices/{invoiceId}/file-as-json?{nameof(fileType)}={fileType}");

			/// <summary>
			/// Ids are joined with commas into one invoiceIds value: two ids give
			/// invoiceIds=&lt;first&gt;,&lt;second&gt;. An empty array leaves the value empty.
			/// </summary>
			public static ApiContract<IEnumerable<InvoiceDetailsDto>> GetByIds(Guid clientId, params Guid[] invoicesIds) => ApiContract<IEnumerable<InvoiceDetailsDto>>.Get(BaseUrl(clientId) + "/invoices/by-ids?invoiceIds=" + string.Join(",", invoicesIds.Select(i => i.ToString())));

			/// <summary>
			/// A null operationId posts to the client-level invoices path; a value posts under
			/// operations/{operationId}/invoices instead, with the same body and response type.
			/// </summary>
			public static ApiContract<InvoiceCreationResponseDto> Create(Guid clientId, Guid? operationId, DocumentCreationRequestDto dto) => operationId == null ? ApiContract<InvoiceCreationResponseDto>.Post(BaseUrl(clientId) + "/invoices", dto) : ApiContract<InvoiceCreationResponseDto>.Post($"{BaseUrl(clientId)}/operations/{operationId}/invoices", dto);

			public static ApiContract<InvoiceDetailsDto> Update(Guid clientId, Guid invoiceId, InvoiceUpdateRequestDto dto) => ApiContract<InvoiceDetailsDto>.Put($"{BaseUrl(clientId)}/invoices/{invoiceId}", dto);

			/// <summary>
			/// The PUT body is an empty anonymous object; the invoice id in the path is all the
			/// call carries.
			/// </summary>
			public static ApiContract<InvoiceDetailsDto> SyncWithProvider(Guid clientId, Guid invoiceId) => ApiContract<InvoiceDetailsDto>.Put($"{BaseUrl(clientId)}/invoices/{invoiceId}/sync-with-provider", new { });
		}

		public static class CreditNotes
		{
			public static ApiContract<CreditNotesDetailsDto> GetById(Guid clientId, Guid creditNoteId) => ApiContract<CreditNotesDetailsDto>.Get($"{BaseUrl(clientId)}/credit-notes/{creditNoteId}");

			public static ApiContract<FinanceDocumentFileDto> GetFile(Guid clientId, Guid creditNoteId, FinanceDocumentFileType fileType) => ApiContract<FinanceDocumentFileDto>.Get($"{BaseUrl(clientId)}/credit-notes/{creditNoteId}/file-as-json?{nameof(fileType)}={fileType}");

			/// <summary>
			/// Same comma joining as for invoices, but the query name here is creditNotesIds, which
			/// has to match the name the server reads.
			/// </summary>
			public static ApiContract<IEnumerable<CreditNotesDetailsDto>> GetByIds(Guid clientId, params Guid[] creditNotesIds) => ApiContract<IEnumerable<CreditNotesDetailsDto>>.Get($"{BaseUrl(clientId)}/credit-notes/by-ids?creditNotesIds=" + string.Join(",", creditNotesIds.Select(i => i.ToString())));

			/// <summary>
			/// Same null-or-operation switch as invoice creation, ending in credit-notes.
			/// </summary>
			public static ApiContract<CreditNoteCreationResponseDto> Create(Guid clientId, Guid? operationId, DocumentCreationRequestDto dto) => operationId == null ? ApiContract<CreditNoteCreationResponseDto>.Post(BaseUrl(clientId) + "/credit-notes", dto) : ApiContract<CreditNoteCreationResponseDto>.Post($"{BaseUrl(clientId)}/operations/{operationId}/credit-notes", dto);

			public static ApiContract<CreditNotesDetailsDto> SyncWithProvider(Guid clientId, Guid creditNoteId) => ApiContract<CreditNotesDetailsDto>.Put($"{BaseUrl(clientId)}/credit-notes/{creditNoteId}/sync-with-provider", new { });
		}

		/// <summary>
		/// Routes for documents whose creation failed; they share the invoices-with-failures path
		/// and reply with creation status objects.
		/// </summary>
		public static class FinanceDocumentsWithFailures
		{
			public static ApiContract<FinanceDocumentCreationStatusDto> GetById(Guid clientId, Guid financeDocumentId) => ApiContract<FinanceDocumentCreationStatusDto>.Get($"{BaseUrl(clientId)}/invoices-with-failures/{financeDocumentId}");

			/// <summary>
			/// The by-ids query reuses the invoiceIds name, while the operations lookup below uses
			/// operationsIds.
			/// </summary>
			public static ApiContract<IEnumerable<FinanceDocumentCreationStatusDto>> GetByIds(Guid clientId, params Guid[] financeDocumentsIds) => ApiContract<IEnumerable<FinanceDocumentCreationStatusDto>>.Get(BaseUrl(clientId) + "/invoices-with-failures/by-ids?invoiceIds=" + string.Join(",", financeDocumentsIds.Select(i => i.ToString())));

			public static ApiContract<IEnumerable<FinanceDocumentCreationStatusDto>> GetByOperationsIds(Guid clientId, params Guid[] operationsIds) => ApiContract<IEnumerable<FinanceDocumentCreationStatusDto>>.Get(BaseUrl(clientId) + "/invoices-with-failures/by-operations?operationsIds=" + string.Join(",", operationsIds.Select(i => i.ToString())));

			/// <summary>
			/// Lists failure statuses at client level, with no filter in the query.
			/// </summary>
			public static ApiContract<IEnumerable<FinanceDocumentCreationStatusDto>> GetByClientId(Guid clientId) => ApiContract<IEnumerable<FinanceDocumentCreationStatusDto>>.Get(BaseUrl(clientId) + "/invoices-with-failures");
		}

		public static class Webhooks
		{
			public static ApiContract<IEnumerable<WebhookDetailsDto>> GetByClientId(Guid clientId) => ApiContract<IEnumerable<WebhookDetailsDto>>.Get(BaseUrl(clientId) + "/webhooks");

			public static ApiContract<WebhookDetailsDto> GetById(Guid clientId, Guid webhookId) => ApiContract<WebhookDetailsDto>.Get($"{BaseUrl(clientId)}/webhooks/{webhookId}");

			/// <summary>
			/// The query name here is webHookIds, with the same comma joining.
			/// </summary>
			public static ApiContract<IEnumerable<WebhookDetailsDto>> GetByIds(Guid clientId, params Guid[] ids) => ApiContract<IEnumerable<WebhookDetailsDto>>.Get(BaseUrl(clientId) + "/webhooks/by-ids?webHookIds=" + string.Join(",", ids.Select(i => i.ToString())));

			/// <summary>
			/// Webhooks tied to one operation sit under the operations path, which is where Create
			/// puts them when operationId is set.
			/// </summary>
			public static ApiContract<IEnumerable<WebhookDetailsDto>> GetByOperationId(Guid clientId, Guid operationId) => ApiContract<IEnumerable<WebhookDetailsDto>>.Get($"{BaseUrl(clientId)}/operations/{operationId}/webhooks");

			/// <summary>
			/// WebUtility.UrlEncode escapes the callback URL, so characters such as ?, &amp; and /
			/// cannot break the query, and spaces become +.
			/// </summary>
			public static ApiContract<IEnumerable<WebhookDetailsDto>> GetByCallbackUrl(Guid clientId, string url) => ApiContract<IEnumerable<WebhookDetailsDto>>.Get(BaseUrl(clientId) + "/webhooks/by-url?url=" + WebUtility.UrlEncode(url));

			/// <summary>
			/// A null operationId registers a client-level webhook; otherwise it is created under
			/// the operation, on the same path GetByOperationId reads.
			/// </summary>
			public static ApiContract<WebhookCreationResponseDto> Create(Guid clientId, Guid? operationId, WebhookCreationRequestDto dto) => operationId == null ? ApiContract<WebhookCreationResponseDto>.Post(BaseUrl(clientId) + "/webhooks", dto) : ApiContract<WebhookCreationResponseDto>.Post($"{BaseUrl(clientId)}/operations/{operationId}/webhooks", dto);

			public static ApiContract<Unit> Delete(Guid clientId, Guid webhookId) => ApiContract<Unit>.Delete($"{BaseUrl(clientId)}/webhooks/{webhookId}");
		}
	}
}
