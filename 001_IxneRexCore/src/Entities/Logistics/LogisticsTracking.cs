/*
 * Tracking event rows carry a timestamp, free-text status, location and description, and four
 * optional links to an inward, outward or import cargo or a shipment. Nothing here limits an event
 * to a single target. UserId is an optional bare id with no navigation.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// A status / location event for a cargo or a shipment.
public class LogisticsTracking : BaseEntity
{
    public long LogisticsTrackingId { get; set; }
    public long BranchId { get; set; }

    public DateTime EventDate { get; set; }
    public string Status { get; set; } = string.Empty;
    public string? Location { get; set; }
    public string? Description { get; set; }

    public long? LogisticsInwardCargoId { get; set; }
    public LogisticsInwardCargo? InwardCargo { get; set; }
    public long? LogisticsOutwardCargoId { get; set; }
    public LogisticsOutwardCargo? OutwardCargo { get; set; }
    public long? LogisticsShipmentId { get; set; }
    public LogisticsShipment? Shipment { get; set; }
    public long? LogisticsImportCargoId { get; set; }
    public LogisticsImportCargo? ImportCargo { get; set; }

    public long? UserId { get; set; }
}
