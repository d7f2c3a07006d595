/*
 * A production plan header and its component lines. The header fixes a finished item, a bill of
 * materials, the plan quantity, a required date, and source and destination godowns, all as
 * required links. Each detail line records one component's required, available, open purchase and
 * shortage quantities in a given unit, ordered by Sequence.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Manufacturing;

namespace IxneRex.Core.Entities.Manufacturing;

public class MfgProductionPlan : BaseEntity
{
    public long MfgProductionPlanId { get; set; }
    public long BranchId { get; set; }

    public string PlanNo { get; set; } = string.Empty;
    public DateOnly PlanDate { get; set; }

    public long FinishedItemId { get; set; }
    public InvItem FinishedItem { get; set; } = null!;
    public long MfgBomId { get; set; }
    public MfgBom Bom { get; set; } = null!;

    public decimal PlanQuantity { get; set; }
    public DateOnly RequiredDate { get; set; }

    public long SourceGodownId { get; set; }
    public InvGodown SourceGodown { get; set; } = null!;
    public long DestinationGodownId { get; set; }
    public InvGodown DestinationGodown { get; set; } = null!;

    public MfgProductionPlanStatus Status { get; set; }
    public string? Remarks { get; set; }

    public ICollection<MfgProductionPlanDetail> Details { get; set; } = new List<MfgProductionPlanDetail>();
}

public class MfgProductionPlanDetail : BaseEntity
{
    public long MfgProductionPlanDetailId { get; set; }
    public long MfgProductionPlanId { get; set; }
    public MfgProductionPlan Plan { get; set; } = null!;

    public long ComponentItemId { get; set; }
    public InvItem ComponentItem { get; set; } = null!;
    public decimal RequiredQuantity { get; set; }
    public long InvUnitId { get; set; }
    public InvUnit Unit { get; set; } = null!;
    public decimal AvailableQuantity { get; set; }
    public decimal OpenPurchaseQuantity { get; set; }
    /// <summary>
    /// Stored, not computed here: a line with required 100, available 60 and open purchase 30 keeps
    /// whatever shortage value is saved, because the class derives nothing from the other three.
    /// </summary>
    public decimal ShortageQuantity { get; set; }
    public int Sequence { get; set; }
}
