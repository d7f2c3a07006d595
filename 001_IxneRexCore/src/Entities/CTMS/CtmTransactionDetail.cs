using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// One line of a stock movement: an item, and the cylinder when tracked by cylinder.
/// </summary>
public class CtmTransactionDetail : BaseEntity
{
    public long CtmTransactionDetailId { get; set; }
    public long? CtmTransactionId { get; set; }
    public CtmTransaction? Transaction { get; set; }
    public int LineNo { get; set; }
    public string? FYear { get; set; }
    public long ItemId { get; set; }
    public InvItem Item { get; set; } = null!;
    public long? CylinderId { get; set; }
    public CtmCylinder? Cylinder { get; set; }
    public string? CylinderName { get; set; }
    public string? TrackId { get; set; }
    public string? RefTrackId { get; set; }
    public string? BatchNo { get; set; }
    public string? CylinderRemarks { get; set; }
    public long? OwnerLedgerId { get; set; }
    public AccLedger? OwnerLedger { get; set; }
    public decimal CylinderQty { get; set; }
    /// <summary>
    /// Quantity billed; when zero the cylinder quantity is billed instead.
    /// </summary>
    public decimal BillingQty { get; set; }
    public decimal? Capacity { get; set; }
    public long? UnitId { get; set; }
    public InvUnit? Unit { get; set; }
    public decimal? Rate { get; set; }
    public decimal? RentAmount { get; set; }
}
