namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Input row for a spare part on a job card.
/// </summary>
public class SrvServiceJobPartEntryDto
{
    public long ItemId { get; set; }
    public decimal Quantity { get; set; }
    public decimal Rate { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal GstRate { get; set; }
    public decimal Amount { get; set; }
    public bool IsStockIssued { get; set; }
    public string? Remarks { get; set; }
}
