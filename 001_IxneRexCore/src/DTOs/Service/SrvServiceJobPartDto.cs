namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// One spare part line on a job, with its item name.
/// </summary>
public class SrvServiceJobPartDto
{
    public long SrvServiceJobPartId { get; set; }
    public long SrvServiceJobId { get; set; }
    public long ItemId { get; set; }
    public string? ItemName { get; set; }
    public decimal Quantity { get; set; }
    public decimal Rate { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal GstRate { get; set; }
    public decimal Amount { get; set; }
    public bool IsStockIssued { get; set; }
    public DateTime? IssuedOn { get; set; }
    public string? Remarks { get; set; }
}
