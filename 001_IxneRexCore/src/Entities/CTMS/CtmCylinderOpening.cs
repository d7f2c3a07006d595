/*
 * Stores an opening quantity of a cylinder and its item for a holding ledger in a branch.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Opening balance of a cylinder held by a ledger.
/// </summary>
public class CtmCylinderOpening : BaseEntity
{
    /// <summary>
    /// The name follows the type-name-plus-Id convention, so EF Core takes it as the key without
    /// [Key].
    /// </summary>
    public long CtmCylinderOpeningId { get; set; }
    public long BranchId { get; set; }
    public long CylinderId { get; set; }
    public CtmCylinder Cylinder { get; set; } = null!;
    public long ItemId { get; set; }
    public InvItem Item { get; set; } = null!;
    public long LedgerId { get; set; }
    public AccLedger Ledger { get; set; } = null!;
    /// <summary>
    /// Nullable, unlike LedgerId: the holder must always be given, but the owner may be left empty.
    /// </summary>
    public long? OwnerLedgerId { get; set; }
    public AccLedger? OwnerLedger { get; set; }
    public decimal OpeningQty { get; set; }
    public string? Remarks { get; set; }
}
