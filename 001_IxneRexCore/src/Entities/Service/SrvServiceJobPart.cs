using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.Service;

/// <summary>
/// A single part line inside a job card.
/// Quantity decreases inventory stock when the job is marked Completed (stock issue).
/// </summary>
public class SrvServiceJobPart : BaseEntity
{
    public long SrvServiceJobPartId { get; set; }
    public long SrvServiceJobId { get; set; }
    public SrvServiceJob Job { get; set; } = null!;

    public long ItemId { get; set; }
    public InvItem Item { get; set; } = null!;

    /// <summary>
    /// Quantity issued from stock when the job completes. For example, 3 at 150 with 50 off gives
    /// Amount 400.
    /// </summary>
    public decimal Quantity { get; set; }
    public decimal Rate { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal GstRate { get; set; }
    /// <summary>
    /// GST is applied on top of this at GstRate, so tax is not included here.
    /// </summary>
    public decimal Amount { get; set; }   // pre-tax line total (Rate*Qty - discount)
    public string? Remarks { get; set; }

    // ── Inventory issue tracking ────────────────────────────────────
    public bool IsStockIssued { get; set; }
    public DateTime? IssuedOn { get; set; }
}
