using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.Manufacturing;

/// <summary>
/// Per-branch production-module settings. Singleton per Branch — defaults
/// for godowns at production-entry time and behavioural flags for entry
/// lines like scrap tracking and advanced BOM expansion.
/// </summary>
public class MfgConfiguration : BaseEntity
{
    /// <summary>
    /// One row per branch.
    /// </summary>
    public long MfgConfigurationId { get; set; }
    public long BranchId { get; set; }

    public bool EnableScrapEntry { get; set; }
    /// <summary>
    /// When on, component lines may themselves be expanded from their own BOM.
    /// </summary>
    public bool EnableMultiLevelBom { get; set; }

    /// <summary>Where raw materials are consumed from (default godown at entry time).</summary>
    public long? DefaultSourceGodownId { get; set; }
    public InvGodown? DefaultSourceGodown { get; set; }

    /// <summary>Where finished goods land (default godown at entry time).</summary>
    public long? DefaultDestinationGodownId { get; set; }
    public InvGodown? DefaultDestinationGodown { get; set; }
}
