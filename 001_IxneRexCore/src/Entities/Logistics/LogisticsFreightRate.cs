/*
 * Freight rate master row per branch: a rate and minimum charge for each destination, direction,
 * transport mode and basis, with an optional currency and an effective date window.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// Destination-wise freight rates per direction and transport mode, valid for an
// effective date range.
public class LogisticsFreightRate : MasterEntity
{
    public long LogisticsFreightRateId { get; set; }
    public long BranchId { get; set; }

    /// <summary>
    /// Plain text, not a link to LogisticsDestination, unlike the cargo and shipment entities,
    /// which keep both text and an optional master id.
    /// </summary>
    public string Destination { get; set; } = string.Empty;
    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }
    public FreightBasis Basis { get; set; }
    public decimal Rate { get; set; }
    public string? Currency { get; set; }
    public decimal MinimumCharge { get; set; }

    public DateOnly EffectiveFrom { get; set; }
    public DateOnly? EffectiveTo { get; set; }

    public string? Remarks { get; set; }
}
