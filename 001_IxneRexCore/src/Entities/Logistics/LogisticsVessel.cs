/*
 * Vessel master row per branch. Only the name is required, and the shipping line is free text
 * rather than a link to LogisticsShippingLine.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Logistics;

// Vessel master of a shipping line (name + IMO no).
public class LogisticsVessel : MasterEntity
{
    public long LogisticsVesselId { get; set; }
    public long BranchId { get; set; }

    public string VesselName { get; set; } = string.Empty;
    public string? VesselCode { get; set; }
    public string? ImoNumber { get; set; }
    public string? ShippingLine { get; set; }

    public string? Remarks { get; set; }
}
