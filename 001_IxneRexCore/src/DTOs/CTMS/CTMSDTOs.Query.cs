/*
 * Plain data shapes that queries fill for reporting: per-party, per-item and per-owner outstanding
 * balances, ageing with rental figures, cylinder history, movement listings, reconciliation,
 * invoice/DC candidates and the zoom drill-down rows. The classes carry no behaviour beyond two
 * computed balances, which recompute on every read from their opening, outward and inward fields,
 * so setting those three is enough and the balance itself cannot be assigned. The two formulas run
 * in opposite directions: the party balance counts what has gone out to a party, the
 * reconciliation balance counts what the store holds. Every other figure, including the other
 * Balance properties, is whatever the filling query assigns.
 */
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.DTOs.CTMS;

/// <summary>
/// Each row pairs one ledger with one item, so one ledger holding two items appears as two rows.
/// </summary>
public class CtmPartyOutstandingDto
{
    public long LedgerId { get; set; }
    public string LedgerName { get; set; } = "";
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    public decimal Opening { get; set; }
    public decimal Outward { get; set; }
    public decimal Inward { get; set; }
    /// <summary>
    /// Quantity still with the party: opening 2, outward 5 and inward 3 give 4; more inward than
    /// opening plus outward yields a negative figure, not zero.
    /// </summary>
    public decimal Balance => Opening + Outward - Inward;
    /// <summary>
    /// Free text from the query; nothing here ties it to Balance.
    /// </summary>
    public string Status { get; set; } = "";
}

public class CtmItemOutstandingDto
{
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    /// <summary>
    /// Null when the row has no owner, in which case OwnerName is null too only if the query leaves
    /// it so.
    /// </summary>
    public long? OwnerLedgerId { get; set; }
    public string? OwnerName { get; set; }
    /// <summary>
    /// A stored figure, unlike the party row's computed Balance, so the query must supply it.
    /// </summary>
    public decimal Balance { get; set; }
}

public class CtmOwnerOutstandingDto
{
    public long OwnerLedgerId { get; set; }
    public string OwnerName { get; set; } = "";
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    public decimal Balance { get; set; }
}

public class CtmAgeingDto
{
    public long CylinderId { get; set; }
    public string CylinderName { get; set; } = "";
    public long LedgerId { get; set; }
    public string LedgerName { get; set; } = "";
    public long? OwnerLedgerId { get; set; }
    public string? OwnerName { get; set; }
    /// <summary>
    /// DaysOutstanding and RentalDue are plain fields; nothing here derives them from this date or
    /// DailyRate, so the query must keep them consistent.
    /// </summary>
    public DateTime? OutstandingSince { get; set; }
    public int DaysOutstanding { get; set; }
    public decimal DailyRate { get; set; }
    public decimal RentalDue { get; set; }
}

public class CtmCylinderHistoryDto
{
    public long CtmTransactionId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime RefDate { get; set; }
    public CtmMoveType MoveType { get; set; }
    public CtmTransactionStatus Status { get; set; }
    public long LedgerId { get; set; }
    public string LedgerName { get; set; } = "";
    public string? TruckNo { get; set; }
    /// <summary>
    /// Nullable, so a history row can exist without a rate.
    /// </summary>
    public decimal? Rate { get; set; }
    public decimal BillingQty { get; set; }
    public string? CylinderRemarks { get; set; }
}

public class CtmMovementDto
{
    public long CtmTransactionId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime RefDate { get; set; }
    public CtmMoveType MoveType { get; set; }
    public CtmTransactionStatus Status { get; set; }
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    /// <summary>
    /// A movement row may name only an item with no particular cylinder; CylinderQty and BillingQty
    /// are kept apart and may differ.
    /// </summary>
    public long? CylinderId { get; set; }
    public string? CylinderName { get; set; }
    public long LedgerId { get; set; }
    public string LedgerName { get; set; } = "";
    public decimal CylinderQty { get; set; }
    public decimal BillingQty { get; set; }
    public string? TruckNo { get; set; }
    public string? Remarks { get; set; }
}

public class CtmReconciliationDto
{
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    public long? OwnerLedgerId { get; set; }
    public string? OwnerName { get; set; }
    public decimal Opening { get; set; }
    public decimal Outward { get; set; }
    public decimal Inward { get; set; }
    /// <summary>
    /// The store's balance: opening 2, inward 5 and outward 3 give 4.
    /// </summary>
    public decimal Balance => Opening + Inward - Outward;
    /// <summary>
    /// Assigned by the query, not computed from Balance.
    /// </summary>
    public decimal OutstandingPerCylinder { get; set; }
}

public class CtmInvoiceDcDto
{
    public long CtmTransactionId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime RefDate { get; set; }
    public long LedgerId { get; set; }
    public string LedgerName { get; set; } = "";
    public decimal GrandTotal { get; set; }
    public int LineCount { get; set; }
    public string? Remarks { get; set; }
    public string? PreparationError { get; set; }
}

public class CtmZoomItemSummaryDto
{
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    /// <summary>
    /// Whole counts here, while the other report balances are decimal.
    /// </summary>
    public int OutstandingQty { get; set; }
}

public class CtmZoomOwnerSummaryDto
{
    public long OwnerLedgerId { get; set; }
    public string OwnerShortName { get; set; } = "";
    public int OutstandingQty { get; set; }
}

public class CtmZoomCylinderDetailDto
{
    public string CylinderNo { get; set; } = "";
    public string? OriginalNo { get; set; }
    public string? TrackNo { get; set; }
    public string PartyName { get; set; } = "";
    public string OwnerShortName { get; set; } = "";
    public string ItemName { get; set; } = "";
    public decimal Capacity { get; set; }
    /// <summary>
    /// Holds its own text; changing Capacity does not update it.
    /// </summary>
    public string CapacityDisplay { get; set; } = "";
    public string UnitSymbol { get; set; } = "";
    public DateTime OutwardDate { get; set; }
    /// <summary>
    /// Stored, not computed from OutwardDate.
    /// </summary>
    public int DaysWithParty { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string TransactionType { get; set; } = "";
    public decimal OutwardQuantity { get; set; }
    public decimal InwardQuantity { get; set; }
    public decimal CurrentBalance { get; set; }
    public string PreviousStatus { get; set; } = "";
    public string Status { get; set; } = "";
}

public class CtmZoomCountDetailDto
{
    public string ItemName { get; set; } = "";
    public int CylinderCount { get; set; }
    public string Status { get; set; } = "";
    public int BillQty { get; set; }
    public DateTime OutwardDate { get; set; }
    public int DaysWithParty { get; set; }
}
