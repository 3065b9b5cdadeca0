/*
 * Holds the fields shared by invoice and credit-note creation requests. Each subclass fixes
 * DocumentType, and the protected constructor fills the required fields and copies the items into
 * a new list.
 */
using solneVik.Invoicing.Library.Dtos.Invoices.Entities;
using solneVik.Invoicing.Library.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace solneVik.Invoicing.Library.Dtos.Invoices
{
    public abstract class DocumentCreationRequestDto
    {
        protected DocumentCreationRequestDto()
        {
        }

        protected DocumentCreationRequestDto(ExternalReferenceDto invoiceId, string orderNumber, InvoicePaidStatus orderStatus,
            InvoiceRecipientDto recipient, params OrderItemDto[] items)
        {
            InvoiceId = invoiceId;
            OrderNumber = orderNumber;
            OrderStatus = orderStatus;
            Recipient = recipient;
            // Calling with no items gives an empty list, but passing a null array makes the List
            // constructor throw.
            OrderItems = new List<OrderItemDto>(items);
        }

        [Required]
        public abstract DocumentType DocumentType { get; }

        [Required]
        public ExternalReferenceDto InvoiceId { get; set; }

        public string Reference { get; set; }

        public string InvoiceSubject { get; set; }

        [Required]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Defaults to the UTC time when the object is created unless the caller or the JSON
        /// overrides it.
        /// </summary>
        public DateTimeOffset OrderDate { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>
        /// Nullable, so a missing status stays null and fails Required validation instead of
        /// silently becoming the first enum value.
        /// </summary>
        [Required]
        public InvoicePaidStatus? OrderStatus { get; set; }

        public Guid? ProviderId { get; set; }

        public InvoiceRecipientDto Recipient { get; set; }

        public List<OrderItemDto> OrderItems { get; set; }

        /// <summary>
        /// Replaces only the recipient's email, and throws if Recipient is null.
        /// </summary>
        public void ApplyDebugValue(string debugEmailAddress)
        {
            Recipient.Email = debugEmailAddress;
        }
    }
}
