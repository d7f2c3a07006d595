using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Logistics;

// Control settings for the Logistics / Freight Forwarding module - one tunable row
// per branch. Toggles whether document numbers are auto-generated, whether cargo can
// be merged into a shipment, and which transport modes require a container.
public class LogisticsConfiguration : BaseEntity
{
    public long LogisticsConfigurationId { get; set; }
    /// <summary>
    /// Nullable, so a row can exist without a branch.
    /// </summary>
    public long? BranchId { get; set; }

    /// <summary>
    /// New rows start with numbering, consolidation and tracking switched on.
    /// </summary>
    public bool AutoGenerateNumbers { get; set; } = true;
    public bool EnableConsolidation { get; set; } = true;
    public bool EnableTracking { get; set; } = true;

    /// <summary>
    /// The container requirements default to false, so a container is optional for every transport
    /// mode until switched on.
    /// </summary>
    public bool RequireContainerForSea { get; set; }
    public bool RequireContainerForAir { get; set; }
    public bool RequireContainerForRoad { get; set; }

    /// <summary>
    /// Allows several rows per branch to exist while only some are in use.
    /// </summary>
    public bool IsActive { get; set; } = true;

    public string? Remarks { get; set; }
}
