namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// One tracking event; Status holds the status name as text.
/// </summary>
public class LogisticsTrackingDto
{
    public long Id { get; set; }
    public DateTime EventDate { get; set; }
    public string Status { get; set; } = string.Empty;
    public string? Location { get; set; }
    public string? Description { get; set; }
    public long? LogisticsInwardCargoId { get; set; }
    public long? LogisticsOutwardCargoId { get; set; }
    public long? LogisticsShipmentId { get; set; }
    public long? LogisticsImportCargoId { get; set; }
}
