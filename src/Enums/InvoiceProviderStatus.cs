/*
 * Progress of an invoice with its provider, including a failed Peppol send.
 */
namespace solneVik.Invoicing.Library.Enums
{
    public enum InvoiceProviderStatus
    {
        None = 0,
        CreationRequested = 1,
        CreatedInProvider = 2,
        SentToCustomer = 3,
        PeppolSendFailed = 4
    }
}
