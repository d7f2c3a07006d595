namespace IxneRex.Core.DTOs.Inventory;

/// <summary>
/// A purchase document with the lines whose labels can be printed.
/// </summary>
public class PurchaseLabelPrintContext
{
    public long AccPurchaseId { get; set; }
    public string PurchaseNo { get; set; } = string.Empty;
    public string PurchaseDate { get; set; } = string.Empty;
    public List<PrintLabelItemDto> Items { get; set; } = new();
}
