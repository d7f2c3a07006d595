using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// A cylinder scanned into a production batch. Removed rows stay for line numbering and audit.
/// </summary>
public class CtmProductionBatchItem : BaseEntity
{
    public long CtmProductionBatchItemId { get; set; }
    public long CtmProductionBatchId { get; set; }
    public CtmProductionBatch? Batch { get; set; }
    public long BranchId { get; set; }
    public int LineNo { get; set; }
    public long CylinderId { get; set; }
    public CtmCylinder? Cylinder { get; set; }
    public string CylinderName { get; set; } = string.Empty;
    public long ItemId { get; set; }
    public long UnitId { get; set; }
    public decimal Capacity { get; set; }
    public DateTime AddedOn { get; set; }
    public string? AddedBy { get; set; }
    public bool Removed { get; set; }
    public DateTime? RemovedOn { get; set; }
    public string? RemovedBy { get; set; }
    /// <summary>
    /// Stock-in line the cylinder was posted on when the batch closed.
    /// </summary>
    public long? CtmTransactionDetailId { get; set; }
}
