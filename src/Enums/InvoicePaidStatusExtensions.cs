/*
 * Decides whether a paid status counts as paid: Paid, Free, the four refund states in the array
 * and also Unknown return true; any other value returns false.
 */
using System.Linq;

namespace solneVik.Invoicing.Library.Enums
{
	public static class InvoicePaidStatusExtensions
	{
		private static readonly InvoicePaidStatus[] _paidStatuses = new[] { InvoicePaidStatus.Paid, InvoicePaidStatus.Free, InvoicePaidStatus.RefundRequested, InvoicePaidStatus.RefundDenied, InvoicePaidStatus.RefundedPartially, InvoicePaidStatus.RefundedTotally };

		public static bool IsPaid(this InvoicePaidStatus status) => status == InvoicePaidStatus.Unknown || _paidStatuses.Contains(status);
	}
}
