using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Refilling batch of a production operator; closing it posts one stock-in for its cylinders.
/// </summary>
public class CtmProductionBatch : BaseEntity
{
    public long CtmProductionBatchId { get; set; }
    public long BranchId { get; set; }
    public string RefNo { get; set; } = string.Empty;
    public DateTime BatchDate { get; set; }
    public DateTime StartedOn { get; set; }
    public DateTime? ClosedOn { get; set; }
    public string? ClosedBy { get; set; }
    public long OperatorUserId { get; set; }
    public string? OperatorName { get; set; }
    public int TargetQty { get; set; }
    public int CompletedQty { get; set; }
    public CtmProductionBatchStatus Status { get; set; }
    /// <summary>
    /// Stock-in posted when the batch was closed.
    /// </summary>
    public long? CtmTransactionId { get; set; }
    public string? StockInRefNo { get; set; }
    public string? Remarks { get; set; }
    public ICollection<CtmProductionBatchItem> Items { get; set; } = new List<CtmProductionBatchItem>();
}
