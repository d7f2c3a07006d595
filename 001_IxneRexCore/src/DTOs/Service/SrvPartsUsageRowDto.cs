namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Parts-usage report row: quantity and amount of one item used on jobs.
/// </summary>
public class SrvPartsUsageRowDto
{
    public long ItemId { get; set; }
    public string ItemName { get; set; } = "";
    public decimal Quantity { get; set; }
    public decimal Amount { get; set; }
}
