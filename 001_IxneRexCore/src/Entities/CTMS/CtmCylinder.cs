using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Cylinder master: one physical cylinder, the gas (item) it holds, its owner and where it is now.
/// </summary>
public class CtmCylinder : MasterEntity
{
    public long CtmCylinderId { get; set; }
    public long BranchId { get; set; }
    public string CylinderName { get; set; } = string.Empty;
    public string? OriginalNo { get; set; }
    public string? QrCode { get; set; }
    public string? QrImage { get; set; }
    public string? TrackId { get; set; }
    public decimal Capacity { get; set; }
    public long UnitId { get; set; }
    public InvUnit Unit { get; set; } = null!;
    public long CurrentItemId { get; set; }
    public InvItem CurrentItem { get; set; } = null!;
    public long OwnerLedgerId { get; set; }
    public AccLedger OwnerLedger { get; set; } = null!;
    /// <summary>
    /// Party now holding the cylinder; null while it is not with a party.
    /// </summary>
    public long? CurrentLedgerId { get; set; }
    public AccLedger? CurrentLedger { get; set; }
    public DateTime? PurchaseOn { get; set; }
    public DateTime? TestOn { get; set; }
    public int NextTestDurationDays { get; set; }
    public CtmCylinderStatus Status { get; set; }
    public CtmCylinderMovementStatus MovementStatus { get; set; }
    /// <summary>
    /// Text naming the document behind the last status change, e.g. "Loaded / VEHLOAD-2526-00001".
    /// </summary>
    public string? StatusRef { get; set; }
    public DateTime? StatusOn { get; set; }
    public string? Remarks { get; set; }
    public ICollection<CtmCylinderItemHistory> ItemHistories { get; set; } = new List<CtmCylinderItemHistory>();
}
