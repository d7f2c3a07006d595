using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Sales;

namespace IxneRex.Core.Entities.Sales;

/// <summary>
/// Sales Payment grid (Cash / Cheque / UPI / Card / etc).
/// Sum should generally equal Sales.NetAmount but partial payment is allowed
/// (the remainder stays as BalanceAmount on the Sales transaction).
/// </summary>
public class SalesPayment : BaseEntity
{
    /// <summary>
    /// One tender row; an invoice may hold several of mixed modes.
    /// </summary>
    public long SalesPaymentId { get; set; }
    public long SalesTransactionId { get; set; }
    public SalesTransaction SalesTransaction { get; set; } = null!;

    public string PaymentNo { get; set; } = string.Empty;
    public DateOnly PaymentDate { get; set; }
    public SalesPaymentMode PaymentMode { get; set; }
    /// <summary>
    /// Summed against NetAmount to give the header BalanceAmount.
    /// </summary>
    public decimal Amount { get; set; }

    /// <summary>For Bank/Cheque modes - cash ledger to debit.</summary>
    public long? LedgerId { get; set; }
    public AccLedger? Ledger { get; set; }

    public string? ReferenceNo { get; set; }
    public string? Narration { get; set; }
}
