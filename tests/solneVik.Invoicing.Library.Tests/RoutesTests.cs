/*
 * Pins the exact relative path and query string each route builder produces from a client id,
 * document ids, a file type or a callback URL. Fixed GUIDs keep the expected strings predictable.
 * Each route is checked on its own because their query keys differ: invoiceIds, creditNotesIds,
 * operationsIds and webHookIds.
 */
using System;
using solneVik.Invoicing.Library.Enums;
using Xunit;

namespace solneVik.Invoicing.Library.Tests
{
    public class RoutesTests
    {
        [Fact]
        public void QueryStrings_UseEachRoutesOwnKeyAndEncoding()
        {
            // Repeated-digit GUIDs make it easy to see which id landed where when an assertion
            // fails.
            var c = Guid.Parse("11111111-1111-1111-1111-111111111111");
            var a = Guid.Parse("aaaaaaaa-aaaa-aaaa-aaaa-aaaaaaaaaaaa");
            var b = Guid.Parse("bbbbbbbb-bbbb-bbbb-bbbb-bbbbbbbbbbbb");
            var root = $"/invoicing/clients/{c}";

            // Several ids are joined with commas under one key rather than repeated as separate
            // key=value pairs.
            Assert.Equal($"{root}/invoices/by-ids?invoiceIds={a},{b}", Routes.Invoices.GetByIds(c, a, b).RelativePathWithQueryParams);
            Assert.Equal($"{root}/credit-notes/by-ids?creditNotesIds={a},{b}", Routes.CreditNotes.GetByIds(c, a, b).RelativePathWithQueryParams);
            Assert.Equal($"{root}/invoices-with-failures/by-ids?invoiceIds={a}", Routes.FinanceDocumentsWithFailures.GetByIds(c, a).RelativePathWithQueryParams);
            Assert.Equal($"{root}/invoices-with-failures/by-operations?operationsIds={a},{b}", Routes.FinanceDocumentsWithFailures.GetByOperationsIds(c, a, b).RelativePathWithQueryParams);
            Assert.Equal($"{root}/webhooks/by-ids?webHookIds={b}", Routes.Webhooks.GetByIds(c, b).RelativePathWithQueryParams);
            Assert.Equal($"{root}/invoices/{a}/file-as-json?fileType=PeppolXml", Routes.Invoices.GetFile(c, a, FinanceDocumentFileType.PeppolXml).RelativePathWithQueryParams);
            Assert.Equal($"{root}/credit-notes/{a}/file-as-json?fileType=InvoicePdf", Routes.CreditNotes.GetFile(c, a, FinanceDocumentFileType.InvoicePdf).RelativePathWithQueryParams);
            // The callback URL is percent-encoded as a whole, so its own ?, = and & become %3F,
            // %3D and %26 and do not split the outer query.
            Assert.Equal($"{root}/webhooks/by-url?url=https%3A%2F%2Fshop.test%2Fhook%3Fa%3D1%26b%3D2", Routes.Webhooks.GetByCallbackUrl(c, "https://shop.test/hook?a=1&b=2").RelativePathWithQueryParams);
            // A route without parameters keeps its trailing slash and gets no question mark.
            Assert.Equal($"{root}/providers/", Routes.Providers.GetByClient(c).RelativePathWithQueryParams);
        }
    }
}
