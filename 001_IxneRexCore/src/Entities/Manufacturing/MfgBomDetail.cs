using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.Manufacturing;

/// <summary>
/// Ingredient line on an MfgBom. Quantity = how much of this component is
/// consumed per 1 unit of the finished item (NOT per BOM total). When a
/// production entry runs at quantity 50, consumption = Quantity * 50 * (1 +
/// ScrapPercent/100).
/// </summary>
public class MfgBomDetail : BaseEntity
{
    /// <summary>
    /// Per-unit requirement. For example, 0.2 kg with 5% scrap at 50 units gives 0.2*50*1.05 = 10.5
    /// kg.
    /// </summary>
    public long MfgBomDetailId { get; set; }
    public long MfgBomId { get; set; }
    public MfgBom Bom { get; set; } = null!;

    public long ComponentItemId { get; set; }
    public InvItem ComponentItem { get; set; } = null!;

    /// <summary>
    /// Quantity per 1 unit of finished goods. Stored in component's InvUnitId.
    /// </summary>
    public decimal Quantity { get; set; }

    /// <summary>
    /// May differ from the finished item's unit, so conversion is needed.
    /// </summary>
    public long InvUnitId { get; set; }
    public InvUnit Unit { get; set; } = null!;

    /// <summary>
    /// Expected process loss (% of input). At production time consumption
    /// = Quantity * Factor * (1 + ScrapPercent/100). Over-consumption beyond
    /// this triggers normal stock warnings.
    /// </summary>
    public decimal ScrapPercent { get; set; }

    /// <summary>
    /// Order in which this component is staged or consumed in the workflow
    /// (cosmetic ordering only; no DAG validation).
    /// </summary>
    public int Sequence { get; set; }

    public string? Remarks { get; set; }
}
