/*
 * Destination master row per branch with a required code and name, plus optional country, port
 * code and airport code kept as plain text.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Logistics;

// Destination / port / airport master.
public class LogisticsDestination : MasterEntity
{
    public long LogisticsDestinationId { get; set; }
    public long BranchId { get; set; }

    public string DestinationCode { get; set; } = string.Empty;
    public string DestinationName { get; set; } = string.Empty;
    public string? Country { get; set; }
    public string? PortCode { get; set; }
    public string? AirportCode { get; set; }

    public string? Remarks { get; set; }
}
