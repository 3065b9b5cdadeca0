/*
 * Exercises webhook callbacks in three ways: checking a signature against a Base64 secret,
 * deserializing the JSON payload into content, and Merge, which folds several callbacks for one
 * webhook into a single view. Merge keeps the newest entry per document.
 */
using System;
using System.Linq;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.WebHooks;
using solneVik.Invoicing.Library.Enums;
using Xunit;

namespace solneVik.Invoicing.Library.Tests
{
    public class WebhookTests
    {
        private static readonly Guid WebhookId = Guid.Parse("33333333-3333-3333-3333-333333333333");

        [Fact]
        public void VerifySignature_AcceptsOnlyTheHmacOfTheExactPayload()
        {
            // RFC 4231 test case 2: key "Jefe", data "what do ya want for nothing?".
            const string secret = "SmVmZQ==";
            // The secret is passed in Base64, and the signature is compared as a Base64 string.
            const string signature = "W9zBRr9gdU5qBCQmCJV1x1oAPwidJzmDnexYuWTsOEM=";

            Assert.True(new WebhookCallbackDto(signature, "what do ya want for nothing?").VerifySignature(secret));
            // Changing one character of the payload must fail the check. An empty secret must also
            // fail, even with the correct payload.
            Assert.False(new WebhookCallbackDto(signature, "what do ya want for nothing!").VerifySignature(secret));
            Assert.False(new WebhookCallbackDto(signature, "what do ya want for nothing?").VerifySignature(""));
        }

        [Fact]
        public void DeserializedCallbacks_MergeToTheNewestEntryPerDocument()
        {
            var a = Guid.NewGuid();
            var b = Guid.NewGuid();
            // Only the older callback goes through JSON, with the status given as an enum name.
            // The other two are built directly, with times offset from it: the failure one minute
            // later and newer one hour later.
            var older = new WebhookCallbackDto("sig", "{\"webhookId\":\"" + WebhookId + "\",\"timestamp\":\"2026-01-01T10:00:00+00:00\",\"documentsDetails\":[{\"financeDocumentId\":\"" + a + "\",\"paidStatus\":\"Unpaid\"}]}").DeserializePayload();
            var newer = new WebhookCallbackContentDto(WebhookId, older.Timestamp.AddHours(1), new[] { new FinanceDocumentDetailsDto { FinanceDocumentId = a, PaidStatus = InvoicePaidStatus.Paid } });
            var failure = new WebhookCallbackContentDto(WebhookId, older.Timestamp.AddMinutes(1), new[] { new FinanceDocumentCreationErrorDto { FinanceDocumentId = b, ErrorMessage = "no provider" } });

            Assert.Equal(InvoicePaidStatus.Unpaid, older.DocumentsDetails.Single().PaidStatus);
            // A payload with no errors array still yields an empty ErrorsDetails rather than null.
            Assert.Empty(older.ErrorsDetails);

            // Document a appears in both older and newer, and the merge keeps the Paid entry from
            // the later timestamp. The failure for b is kept alongside it, and the merged
            // timestamp is the latest one, newer's.
            var merged = WebhookCallbackContentDto.Merge(WebhookId, new[] { older, newer, failure });

            Assert.Equal(WebhookId, merged.WebhookId);
            Assert.Equal(newer.Timestamp, merged.Timestamp);
            Assert.Equal(InvoicePaidStatus.Paid, merged.DocumentsDetails.Single().PaidStatus);
            Assert.Equal("no provider", merged.ErrorsDetails.Single().ErrorMessage);

            // With no callbacks, Merge still returns content for the id, with
            // DateTimeOffset.MinValue as its timestamp and no details.
            var empty = WebhookCallbackContentDto.Merge(WebhookId, new WebhookCallbackContentDto[0]);
            Assert.Equal(DateTimeOffset.MinValue, empty.Timestamp);
            Assert.Empty(empty.DocumentsDetails);
        }
    }
}
