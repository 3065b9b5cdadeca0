/*
 * Payment and refund states of an invoice. None is the zero value, and Unknown is a separate
 * explicit state.
 */
namespace solneVik.Invoicing.Library.Enums
{
    public enum InvoicePaidStatus
    {
        None = 0,
        Unpaid = 1,
        PaidPartially = 2,
        Paid = 3,
        RefundRequested = 4,
        RefundDenied = 5,
        RefundedPartially = 6,
        RefundedTotally = 7,
        Free = 8,
        Unknown = 9
    }
}
