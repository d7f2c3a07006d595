using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Manufacturing;

namespace IxneRex.Core.Entities.Manufacturing;

/// <summary>
/// Bill of Materials — recipe header for a finished item. Each Bom has 1..N
/// detail rows (the ingredients consumed to produce one unit of the finished
/// item). Version supports recipe revisioning — only one Active Bom per
/// (Branch, FinishedItem) at a time, but older versions can be retained for
/// audit trail of past production entries.
/// </summary>
public class MfgBom : BaseEntity
{
    /// <summary>
    /// Recipe for a finished item; entries reference a specific version.
    /// </summary>
    public long MfgBomId { get; set; }
    public long BranchId { get; set; }

    public string BomCode { get; set; } = string.Empty;

    public long FinishedItemId { get; set; }
    public InvItem FinishedItem { get; set; } = null!;

    /// <summary>
    /// UoM in which this BOM's component quantities are expressed (e.g. Pcs, Kg).
    /// Defaults to the finished item's own UoM at BOM-save time.
    /// </summary>
    public long FinishedItemUnitId { get; set; }
    public InvUnit FinishedItemUnit { get; set; } = null!;

    /// <summary>
    /// Starts at 1. Raise it for a new recipe instead of editing one that production entries
    /// already used.
    /// </summary>
    public int Version { get; set; } = 1;

    public DateOnly EffectiveFrom { get; set; }
    public DateOnly? EffectiveTo { get; set; }

    /// <summary>
    /// Only one Active per branch and finished item; the rule is not enforced here.
    /// </summary>
    public MfgBomStatus Status { get; set; }
    public string? Remarks { get; set; }

    public ICollection<MfgBomDetail> Details { get; set; } = new List<MfgBomDetail>();
}
