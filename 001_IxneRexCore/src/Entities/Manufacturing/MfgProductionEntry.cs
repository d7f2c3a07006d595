using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Manufacturing;

namespace IxneRex.Core.Entities.Manufacturing;

/// <summary>
/// Actual production execution record. Created either from an Approved
/// MfgProductionPlan (via Convert-to-Entry, copying Bom + component qtys)
/// or as a standalone walk-in entry where the supervisor manually edits
/// component quantities before Confirming.
///
/// On Confirm: atomically post an InvStockLedger row per component (type
/// Adjustment with negative quantity = "Materials Consumed" virtual voucher)
/// and a positive ledger row for the finished item into DestinationGodown.
/// </summary>
public class MfgProductionEntry : BaseEntity
{
    /// <summary>
    /// A confirmed entry has moved stock; reversing it needs matching stock entries.
    /// </summary>
    public long MfgProductionEntryId { get; set; }
    public long BranchId { get; set; }

    public string ProductionNo { get; set; } = string.Empty;
    public DateOnly ProductionDate { get; set; }

    /// <summary>Optional traceback to the source plan. Null for standalone entries.</summary>
    public long? MfgProductionPlanId { get; set; }
    public MfgProductionPlan? Plan { get; set; }

    /// <summary>Mirrors Plan.FinishedItemId when sourced from a plan; editable for standalone entries.</summary>
    public long FinishedItemId { get; set; }
    public InvItem FinishedItem { get; set; } = null!;

    /// <summary>Mirrors Plan.MfgBomId when sourced from a plan; editable for standalone entries.</summary>
    public long MfgBomId { get; set; }
    public MfgBom Bom { get; set; } = null!;

    /// <summary>Actual quantity produced. May differ from plan's planned qty.</summary>
    public decimal ProductionQuantity { get; set; }
    public long FinishedItemUnitId { get; set; }
    public InvUnit FinishedItemUnit { get; set; } = null!;

    /// <summary>Where components are consumed from at Confirm time.</summary>
    public long SourceGodownId { get; set; }
    public InvGodown SourceGodown { get; set; } = null!;

    /// <summary>Where finished output is received at Confirm time.</summary>
    public long DestinationGodownId { get; set; }
    public InvGodown DestinationGodown { get; set; } = null!;

    public MfgProductionStatus Status { get; set; }

    /// <summary>
    /// Total should equal material plus labour plus overhead.
    /// </summary>
    public decimal MaterialCost { get; set; }
    public decimal LabourCost { get; set; }
    public decimal OverheadCost { get; set; }
    public decimal TotalCost { get; set; }

    public string? FinishedGoodsBatchNo { get; set; }
    public string? FinishedGoodsSerialNumbers { get; set; }

    public string? Remarks { get; set; }
    /// <summary>
    /// Set on cancellation.
    /// </summary>
    public string? CancelledBy { get; set; }
    public DateTime? CancelledOn { get; set; }

    public ICollection<MfgProductionEntryDetail> Details { get; set; } = new List<MfgProductionEntryDetail>();
}
