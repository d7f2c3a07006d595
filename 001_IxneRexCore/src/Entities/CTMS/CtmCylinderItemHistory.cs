using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Audit row written when a cylinder's current item (gas) is changed.
/// </summary>
public class CtmCylinderItemHistory : BaseEntity
{
    public long CtmCylinderItemHistoryId { get; set; }
    public long CtmCylinderId { get; set; }
    public CtmCylinder Cylinder { get; set; } = null!;
    public long OldItemId { get; set; }
    public InvItem OldItem { get; set; } = null!;
    public long NewItemId { get; set; }
    public InvItem NewItem { get; set; } = null!;
    public DateTime ChangedOn { get; set; }
    public string? Remarks { get; set; }
}
