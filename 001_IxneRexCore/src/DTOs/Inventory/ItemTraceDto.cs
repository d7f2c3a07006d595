using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.DTOs.Inventory;

/// <summary>
/// A tracked unit or batch as found by a trace lookup, with where it came from and its movements.
/// </summary>
public class ItemTraceDto
{
    public string TrackId { get; set; } = string.Empty;
    public string ProductName { get; set; } = string.Empty;
    public string ItemCode { get; set; } = string.Empty;
    public string SerialNo { get; set; } = string.Empty;
    public string BatchNo { get; set; } = string.Empty;
    public string Expiry { get; set; } = string.Empty;
    public string PurchaseRef { get; set; } = string.Empty;
    public string PurchaseDate { get; set; } = string.Empty;
    public string Supplier { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public string Location { get; set; } = string.Empty;
    public ItemTrackLevel TrackLevel { get; set; }
    public List<TraceEventDto> History { get; set; } = new();
}
