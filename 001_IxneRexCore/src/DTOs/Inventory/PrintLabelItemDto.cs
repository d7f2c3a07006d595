using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.DTOs.Inventory;

/// <summary>
/// One purchase line offered for label printing, with its tracking level, batch, expiry and
/// serials.
/// </summary>
public class PrintLabelItemDto
{
    public long AccPurchaseItemId { get; set; }
    public long? InvItemId { get; set; }
    public string ItemName { get; set; } = string.Empty;
    public string ItemCode { get; set; } = string.Empty;
    public string UnitName { get; set; } = string.Empty;
    public decimal PurchaseQty { get; set; }
    public decimal PrintableQty { get; set; }
    public ItemTrackLevel TrackLevel { get; set; }
    public string BatchNo { get; set; } = string.Empty;
    public string Expiry { get; set; } = string.Empty;
    public List<string> Serials { get; set; } = new();
}
