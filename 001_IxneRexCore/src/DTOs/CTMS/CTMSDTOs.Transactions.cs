/*
 * Data shapes for transaction screens: empty receipt summaries and details, invoice-to-DC links,
 * and production batches with their items, counters and create or update requests. Most classes
 * only carry values; the derived members recompute on every read from fields in the same object.
 * CtmProductionBatchDto extends the row shape with the operator, edit flag and item list, and
 * CtmProductionCountersDto extends the shared save result so one response carries both the outcome
 * and the updated counts.
 */
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.DTOs.CTMS;

public class CtmEmptySummaryDto
{
    public DateTime Date { get; set; }
    public List<CtmEmptySummaryRowDto> Rows { get; set; } = [];
    /// <summary>
    /// Sums row counts: rows of 3 and 2 give 5; no rows give 0.
    /// </summary>
    public int TotalCylinders => Rows.Sum(x => x.Count);
    /// <summary>
    /// Counts distinct ledgers, so two rows for the same ledger count once.
    /// </summary>
    public int TotalParties => Rows.Select(x => x.LedgerId).Distinct().Count();
}

public class CtmEmptyReceiptLineDto
{
    /// <summary>
    /// A line can carry a name without a cylinder id.
    /// </summary>
    public long? CylinderId { get; set; }
    public string CylinderName { get; set; } = "";
    public string? ItemName { get; set; }
    public decimal Qty { get; set; }
    public decimal? Capacity { get; set; }
    public string? UnitSymbol { get; set; }
}

public class CtmEmptyReceiptDetailDto
{
    public long TransactionId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime RefDate { get; set; }
    public string PartyName { get; set; } = "";
    public string? TruckNo { get; set; }
    public string StatusName { get; set; } = "";
    public string? Remarks { get; set; }
    public List<CtmEmptyReceiptLineDto> Lines { get; set; } = [];
}

public class CtmInvoiceDcLinkDto
{
    public long CtmInvoiceDcLinkId { get; set; }
    public long? SalesTransactionId { get; set; }
    public long CtmTransactionId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime RefDate { get; set; }
    public string InvoiceNo { get; set; } = "";
    public DateTime InvoiceDate { get; set; }
    public long LedgerId { get; set; }
    public string LedgerName { get; set; } = "";
    public bool IsVoid { get; set; }
    public string? Remarks { get; set; }
}

public class CtmProductionBatchRowDto
{
    public long Id { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime BatchDate { get; set; }
    public DateTime StartedOn { get; set; }
    public DateTime? ClosedOn { get; set; }
    public string? ClosedBy { get; set; }
    public string? OperatorName { get; set; }
    public int TargetQty { get; set; }
    public int CompletedQty { get; set; }
    /// <summary>
    /// Clamped at zero: target 10 with 12 completed gives 0, not -2.
    /// </summary>
    public int RemainingQty => Math.Max(0, TargetQty - CompletedQty);
    public CtmProductionBatchStatus Status { get; set; }
    /// <summary>
    /// Enum member name, following Status on each read.
    /// </summary>
    public string StatusName => Status.ToString();
    public string? StockInRefNo { get; set; }
    public string? Remarks { get; set; }
}

public class CtmProductionBatchDto : CtmProductionBatchRowDto
{
    public long OperatorUserId { get; set; }
    /// <summary>
    /// Editable in every status except Closed.
    /// </summary>
    public bool CanEdit => Status != CtmProductionBatchStatus.Closed;
    /// <summary>
    /// A target of 0 is never reached, however many are completed; target 5 with 5 completed is
    /// reached.
    /// </summary>
    public bool TargetReached => TargetQty > 0 && CompletedQty >= TargetQty;
    public List<CtmProductionBatchItemDto> Items { get; set; } = [];
}

public class CtmProductionBatchItemDto
{
    public long Id { get; set; }
    public int LineNo { get; set; }
    public long CylinderId { get; set; }
    public string CylinderName { get; set; } = "";
    public string? TrackId { get; set; }
    public DateTime AddedOn { get; set; }
    public string? AddedBy { get; set; }
    public string CurrentStatusName { get; set; } = "";
}

public class CtmProductionCountersDto : CtmSaveResultDto
{
    public int TargetQty { get; set; }
    public int CompletedQty { get; set; }
    /// <summary>
    /// Set by the sender, not computed as in the row shape, so it must be filled with TargetQty and
    /// CompletedQty.
    /// </summary>
    public int RemainingQty { get; set; }
    public CtmProductionBatchStatus Status { get; set; }
    public string StatusName => Status.ToString();
    /// <summary>
    /// Same rule as the batch view: a zero target never counts as reached.
    /// </summary>
    public bool TargetReached => TargetQty > 0 && CompletedQty >= TargetQty;
    public long? ItemId { get; set; }
    public string? CylinderName { get; set; }
    public string? CurrentStatusName { get; set; }
}

public class CtmProductionCreateDto
{
    /// <summary>
    /// Defaults to the local date when the object is created.
    /// </summary>
    public DateTime BatchDate { get; set; } = DateTime.Today;
    public int TargetQty { get; set; }
    public string? Remarks { get; set; }
}

public class CtmProductionHeaderUpdateDto
{
    public int TargetQty { get; set; }
    public string? Remarks { get; set; }
}
