namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Service revenue report row: one posted bill.
/// </summary>
public class SrvServiceRevenueRowDto
{
    public DateTime BillingDate { get; set; }
    public string BillingNo { get; set; } = "";
    public string ServiceNumber { get; set; } = "";
    public string? CustomerName { get; set; }
    public decimal TaxableAmount { get; set; }
    public decimal GstAmount { get; set; }
    public decimal TotalAmount { get; set; }
}
