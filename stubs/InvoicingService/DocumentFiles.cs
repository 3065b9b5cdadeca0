// Part of the stand-in for the invoicing web API (see Program.cs): the files of a document.
// The PDF is not rendered: its stand-in is the same facts as plain text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using solneVik.Invoicing.Library.Dtos.Invoices;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Dtos.Invoices.Entities.FR;
using solneVik.Invoicing.Library.Enums;

namespace solneVik.Invoicing.Stubs.InvoicingService
{
    public static class DocumentFiles
    {
        /// <summary>
        /// Builds the file from the stored request: a small XML document for PeppolXml, plain
        /// text standing in for InvoicePdf.
        /// </summary>
        public static FinanceDocumentFileDto Build(StoredDocument document, FinanceDocumentFileType fileType)
        {
            var request = document.Request;
            var number = document.Details.InvoiceNumber;
            var recipient = request.Recipient ?? new InvoiceRecipientDto();
            var items = request.OrderItems ?? new List<OrderItemDto>();
            var totalExcludingVat = items.Sum(i => i.Quantity * i.UnitPriceExcludingTax);
            var totalIncludingVat = items.Sum(i => i.Quantity * i.UnitPriceExcludingTax * (100 + i.VATPercentage) / 100);

            // A Peppol BIS invoice is UBL XML with namespaced elements. This stub instead writes
            // its own small element tree, named after the document type and with no namespace.
            var xml = new XElement(document.Details.DocumentType.ToString(),
                new XElement("Number", number),
                new XElement("IssueDate", request.OrderDate.ToString("yyyy-MM-dd")),
                new XElement("Recipient",
                    new XElement("Name", $"{recipient.Firstname} {recipient.Lastname}".Trim()),
                    new XElement("VatNumber", recipient.Metadata?.VatNumber),
                    recipient.Metadata is CustomerMetadata_FR french ? new XElement("Siren", french.Siren) : null),
                items.Select(i => new XElement("Line",
                    new XElement("Description", i.Description),
                    new XElement("Quantity", i.Quantity),
                    new XElement("UnitPriceExcludingVat", i.UnitPriceExcludingTax),
                    new XElement("VatPercentage", i.VATPercentage))),
                new XElement("TotalExcludingVat", Math.Round(totalExcludingVat, 2)),
                new XElement("TotalIncludingVat", Math.Round(totalIncludingVat, 2)));

            if (fileType == FinanceDocumentFileType.PeppolXml)
            {
                return File(number + ".xml", "application/xml", xml.ToString());
            }

            var text = string.Join("\n", xml.Descendants().Where(e => !e.HasElements).Select(e => $"{e.Name}: {e.Value}"));
            return File(number + ".txt", "text/plain", text);
        }

        private static FinanceDocumentFileDto File(string filename, string mimeType, string content)
        {
            return new FinanceDocumentFileDto { Filename = filename, MimeType = mimeType, Base64Content = Convert.ToBase64String(Encoding.UTF8.GetBytes(content)) };
        }
    }
}
