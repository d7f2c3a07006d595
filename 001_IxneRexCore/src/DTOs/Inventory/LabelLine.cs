namespace IxneRex.Core.DTOs.Inventory;

/// <summary>
/// The printed content of one label; SymbolPayload is what the QR/barcode encodes.
/// </summary>
public class LabelLine
{
    public string ProductName { get; set; } = string.Empty;
    public string ProductCode { get; set; } = string.Empty;
    public string PurchaseRef { get; set; } = string.Empty;
    public string PurchaseDate { get; set; } = string.Empty;
    public string TrackId { get; set; } = string.Empty;
    public string BatchNo { get; set; } = string.Empty;
    public string Expiry { get; set; } = string.Empty;
    public string SerialNo { get; set; } = string.Empty;
    public string SymbolPayload { get; set; } = string.Empty;
}
