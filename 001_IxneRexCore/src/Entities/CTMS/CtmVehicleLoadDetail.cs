using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// One cylinder on a vehicle load, with the party it was delivered to and the DC it was posted to.
/// </summary>
public class CtmVehicleLoadDetail : BaseEntity
{
    public long CtmVehicleLoadDetailId { get; set; }
    public long CtmVehicleLoadId { get; set; }
    public CtmVehicleLoad? Load { get; set; }
    public int LineNo { get; set; }
    public long? CylinderId { get; set; }
    public CtmCylinder? Cylinder { get; set; }
    public string? CylinderName { get; set; }
    public string? QrCode { get; set; }
    public long ItemId { get; set; }
    public InvItem Item { get; set; } = null!;
    public long? UnitId { get; set; }
    public InvUnit? Unit { get; set; }
    public decimal Capacity { get; set; }
    public long? OwnerLedgerId { get; set; }
    public AccLedger? OwnerLedger { get; set; }
    public CtmVehicleLoadDetailStatus Status { get; set; }
    public long? DeliveredToLedgerId { get; set; }
    public AccLedger? DeliveredToLedger { get; set; }
    public string? DeliveredBy { get; set; }
    /// <summary>
    /// Sales DC this delivered line was posted to; null until a DC is created.
    /// </summary>
    public long? PostedToCtmTransactionId { get; set; }
    public string? Remarks { get; set; }
}
